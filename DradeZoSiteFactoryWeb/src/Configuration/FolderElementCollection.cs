/*
 * Holds the folder rules of one plug-in entry, keyed by each folder's lower-cased path. The
 * runtime creates folders through CreateNewElement and keys them with GetElementKey. Request
 * matching walks them by position, and callers can also fetch one by key.
 */
using System;
using System.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{

    //Represents a strongly typed collection of configuration elements

    public class FolderElementCollection : ConfigurationElementCollection, System.Collections.Generic.IEnumerable<FolderElement>
    {
        public FolderElementCollection()
        {
        }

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
                return "folder";
            }
        }

        public FolderElement this[int index]
        {
            get
            {
                return ((FolderElement)(BaseGet(index)));
            }
            // Setting an index first removes any folder already there, then inserts the new one at
            // that position, so the count stays the same.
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
        /// Looks up a folder by key, which is the lower-cased path that GetElementKey returns; a
        /// key with no folder yields null after the cast.
        /// </summary>
        public FolderElement this[string path]
        {
            get
            {
                return (FolderElement)BaseGet(path) ;
            }
        }

        /// <summary>
        /// Count is read once and folders are yielded by position, typed as FolderElement.
        /// </summary>
        public new System.Collections.Generic.IEnumerator<FolderElement> GetEnumerator()
        {
            int count = Count;
            for (int i = 0; i < count; i++)
            {
                yield return this[i];
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new FolderElement();
        }

        /// <summary>
        /// The name passed in is set as the new folder's path by the FolderElement constructor.
        /// </summary>
        protected override ConfigurationElement CreateNewElement(String elementName)
        {
            return new FolderElement(elementName);
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((FolderElement)element).Path;
        }
    }
}
