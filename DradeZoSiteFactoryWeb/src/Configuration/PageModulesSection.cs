/*
 * Root of the pageModule configuration, which ModuleController reads from the path
 * dradezo.web/pageModule. It carries an ignore list of file extensions for requests that get no
 * plug-ins at all. It also holds the plug-in entries as its default collection.
 */
using System.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    public sealed class PageModulesSection : ConfigurationSection
    {
        /// <summary>
        /// The ignore value is searched as plain text for the request's extension, ignoring case.
        /// With ignore set to .css,.jpg, a request for ~/a/site.css has the extension .css, which
        /// is found, so that request is skipped.
        /// </summary>
        private static readonly ConfigurationProperty _Ignore = new ConfigurationProperty("ignore", typeof(string), string.Empty, ConfigurationPropertyOptions.IsRequired);

        private static readonly ConfigurationProperty _HttpModules = new ConfigurationProperty(null,typeof(HttpModulesElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);

        private static ConfigurationPropertyCollection _Properties = new ConfigurationPropertyCollection();

        public PageModulesSection()
        {
            _Properties.Add(_Ignore);

            _Properties.Add(_HttpModules);
        }

        [ConfigurationProperty("ignore", IsRequired = true)]
        public string Ignore
        {
            get
            {
                return (string)(base[_Ignore]);
            }
            set
            {
                base[_Ignore] = value;
            }
        }

        [ConfigurationProperty("httpModules", IsDefaultCollection = true)]
        public HttpModulesElementCollection HttpModules
        {
            get
            {
                return (HttpModulesElementCollection)(base[_HttpModules]);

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
