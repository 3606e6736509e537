/*
 * Holds the file entries nested in a folder rule, keyed by their path. The configuration runtime
 * creates entries through CreateNewElement, accepts only tags named file through IsElementName,
 * and keys them through GetElementKey. The indexers and the typed enumerator let callers read
 * entries by position or by path.
 */
using System.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    public class FileElementCollection : ConfigurationElementCollection, System.Collections.Generic.IEnumerable<FileElement>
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
                return "file";
            }
        }

        /// <summary>
        /// Returning true makes a second file entry with the same path an error while the
        /// configuration loads, rather than a silent extra entry.
        /// </summary>
        protected override bool ThrowOnDuplicate
        {
            get
            {
                return true;
            }
        }

        public FileElement this[int index]
        {
            get
            {
                return (FileElement)(BaseGet(index));
            }
            // Assigning by position replaces: an element already at that index is removed first,
            // then the new one is inserted at the same index.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        public FileElement this[string name]
        {
            get
            {
                return BaseGet(name) as FileElement;
            }
        }

        /// <summary>
        /// True only when the keyed lookup by path finds an entry; a missing path gives null from
        /// the as-cast and so false.
        /// </summary>
        public bool Contains(string elementName)
        {
            if (this[elementName] != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hides the base non-generic enumerator so foreach yields typed elements; Count is read
        /// once before yielding starts.
        /// </summary>
        public new System.Collections.Generic.IEnumerator<FileElement> GetEnumerator()
        {
            int count = Count;
            for (int i = 0; i < count; i++)
            {
                yield return this[i];
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new FileElement();
        }

        protected override ConfigurationElement CreateNewElement(string elementName)
        {
            return new FileElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((FileElement)element).Path;
        }

        protected override bool IsElementName(string elementName)
        {
            return elementName == "file";
        }
    }
}
