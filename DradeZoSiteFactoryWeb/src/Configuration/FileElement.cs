/*
 * Describes one file entry of a folder rule: a required path that acts as the entry's key, and a
 * required mode. The constructor registers the static property descriptors in the shared
 * collection that the Properties override returns. The accessors read and write through those
 * descriptors, so that collection decides which XML attributes the configuration runtime loads.
 */
using System;
using System.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    //Represents a single configuration element
    public class FileElement : ConfigurationElement
    {
        private static readonly ConfigurationProperty _Path = new
          ConfigurationProperty("path", typeof(System.String),
              string.Empty, ConfigurationPropertyOptions.IsRequired |
              ConfigurationPropertyOptions.IsKey);

        private static readonly ConfigurationProperty _Mode = new
            ConfigurationProperty("mode", typeof(PageModuleMode), null,
                ConfigurationPropertyOptions.IsRequired);
         
        private static ConfigurationPropertyCollection _Properties = new ConfigurationPropertyCollection();

        public FileElement()
        {
            _Properties.Add(_Path);

            _Properties.Add(_Mode);
        }


        /// <summary>
        /// ModuleController tests whether the request URL contains this text anywhere, ignoring
        /// case, so a bare file name such as login.aspx matches in any path under the folder.
        /// </summary>
        [ConfigurationProperty("path", IsRequired = true, IsKey = true)]
        public string Path
        {
            get
            {
                return (string)(base[_Path]);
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

        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return _Properties;
            }
        }
    }
}
