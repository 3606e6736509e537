/*
 * Describes one folder rule for a plug-in: a required key path, a required mode, and a nested
 * default collection of file entries that can override the mode for single files. The constructor
 * registers the static descriptors in the shared property collection that Properties returns.
 * Because the file collection is the default collection, file tags are read directly as children
 * of the folder tag.
 */
using System;
using System.Configuration;
using System.Globalization;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{

    public sealed class FolderElement : ConfigurationElement
    {
        private static readonly ConfigurationProperty _Path = new ConfigurationProperty(
            "path", typeof(string),
            string.Empty, ConfigurationPropertyOptions.IsRequired |
            ConfigurationPropertyOptions.IsKey);

        private static readonly ConfigurationProperty _Mode = new
            ConfigurationProperty("mode", typeof(PageModuleMode), null,
                ConfigurationPropertyOptions.IsRequired);

        private static readonly ConfigurationProperty _File = new
            ConfigurationProperty(null, typeof(FileElementCollection), null,
                ConfigurationPropertyOptions.IsDefaultCollection);

        private static ConfigurationPropertyCollection _Properties = new ConfigurationPropertyCollection();

        //构造参数
        public FolderElement()
        {
            _Properties.Add(_Path);

            _Properties.Add(_Mode);

            _Properties.Add(_File);
        }

        /// <summary>
        /// FolderElementCollection uses this constructor when it creates an element for a given
        /// name, and that name becomes the path.
        /// </summary>
        public FolderElement(string elementName)
            : this()
        {
            // This constructor fills the shared property collection through the parameterless
            // constructor before setting the path.
            Path = elementName;
        }

        [ConfigurationProperty("path", IsRequired = true, IsKey = true)]
        public string Path
        {
            get
            {
                // The stored path is returned lower-cased with the current culture, so both the
                // collection key and the text matched against URLs are lower case. For example, a
                // configured path of /Admin/ reads back as /admin/.
                return ((string)(base[_Path])).ToLower(CultureInfo.CurrentCulture);
            }
            set
            {
                base[_Path] = value;
            }
        }

        [ConfigurationProperty("mode", IsRequired = true)]
        public PageModuleMode Mode
        {
            get
            {
                return (PageModuleMode)(base[_Mode]);
            }
            set
            {
                base[_Mode] = value;
            }
        }

        [ConfigurationProperty("file", IsDefaultCollection = true)]
        public FileElementCollection File
        {
            get
            {
                return ((FileElementCollection)(base[_File]));
            }
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return _Properties;
            }
        }
    }
}
