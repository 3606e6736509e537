/*
 * Configures one plug-in by name: a required key name, a default mode that falls back to Include,
 * and a nested default collection of folder rules. It derives from ConfigurationSection, but
 * HttpModulesElementCollection creates and keys it as a child element. ModuleController looks it
 * up by the plug-in's class name and starts from DefaultMode before any folder rule applies.
 */
using System;
using System.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    public sealed class HttpModulesElement : ConfigurationSection
    {
        /// <summary>
        /// The key flag on this descriptor is what the runtime sees, because the Properties
        /// override hands it this static collection rather than the attribute on Name.
        /// </summary>
        private static readonly ConfigurationProperty _Name = new ConfigurationProperty("name", typeof(string), string.Empty, ConfigurationPropertyOptions.IsRequired | ConfigurationPropertyOptions.IsKey);

        private static readonly ConfigurationProperty _DefaultMode = new ConfigurationProperty("defaultMode", typeof(PageModuleMode), PageModuleMode.Include, ConfigurationPropertyOptions.IsRequired);

        private static readonly ConfigurationProperty _Catalog = new ConfigurationProperty(null, typeof(FolderElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);

        private static ConfigurationPropertyCollection _Properties = new ConfigurationPropertyCollection();

        //构造参数
        public HttpModulesElement()
        {
            _Properties.Add(_Name);

            _Properties.Add(_DefaultMode);

            _Properties.Add(_Catalog);
        }

        /// <summary>
        /// The collection uses this constructor to create an entry for a given name; the shared
        /// descriptors are registered first, then the name is stored.
        /// </summary>
        public HttpModulesElement(String elementname)
            : this()
        {
            Name = elementname;
        }

        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get
            {
                return (string)(base[_Name]);
            }
            set
            {
                base[_Name] = value;
            }
        }

        [ConfigurationProperty("defaultMode", DefaultValue = PageModuleMode.Include, IsRequired = true)]
        public PageModuleMode DefaultMode
        {
            get
            {
                return (PageModuleMode)(base[_DefaultMode]);
            }
            set
            {
                base[_DefaultMode] = value;
            }
        }

        [ConfigurationProperty("catalog", IsDefaultCollection = true)]
        public FolderElementCollection Catalog
        {
            get
            {
                return ((FolderElementCollection)(base[_Catalog]));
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
