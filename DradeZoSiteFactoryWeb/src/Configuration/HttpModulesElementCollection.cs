/*
 * Holds the per-plug-in entries under the pageModule section, one per name. The runtime creates
 * entries through CreateNewElement and keys them by Name. ModuleController calls the string
 * indexer with a plug-in's class name and treats a null result as no configuration for that
 * plug-in.
 */
using System;
using System.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    public class HttpModulesElementCollection : ConfigurationElementCollection, System.Collections.Generic.IEnumerable<HttpModulesElement>
    {
        //Gets the type of the System.Configuration.ConfigurationElementCollection
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMap;
            }

        }

        protected override string ElementName
        {
            get
            {
                return "httpModules";
            }
        }


        /// <summary>
        /// Assigning an index removes the entry there, if any, before inserting the new one in its
        /// place.
        /// </summary>
        public HttpModulesElement this[int index]
        {
            get
            {
                return (HttpModulesElement)(BaseGet(index));
            }
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// A name with no entry returns null after the cast; ModuleController then gives that
        /// plug-in the Include mode.
        /// </summary>
        public HttpModulesElement this[string name]
        {
            get
            {
                return (HttpModulesElement)(BaseGet(name));
            }
        }

        /// <summary>
        /// Count is read once, before yielding starts.
        /// </summary>
        public new System.Collections.Generic.IEnumerator<HttpModulesElement> GetEnumerator()
        {
            int count = Count;
            for (int i = 0; i < count; i++)
            {
                yield return this[i];
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new HttpModulesElement();
        }

        protected override ConfigurationElement CreateNewElement(String elementName)
        {
            return new HttpModulesElement(elementName);
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((HttpModulesElement)element).Name;
        }
    }
}
