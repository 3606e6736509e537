/*
 * Defines a configuration element that holds a default collection of page entries and a required
 * NoCheckType mode. The constructor adds two static descriptors to a shared property collection,
 * which the Properties override returns. Page and Mode then read and write their values through
 * the base indexer, keyed by those descriptors.
 */
namespace DradeZo.Web.Configuration
{
    using System.Configuration;
    using DradeZo.Web;
    using DradeZo.SiteFactory.Web.Configuration;

    /// <summary>
    /// 免登陆验证页面配置
    /// </summary>
    public sealed class NoCheckAdminLoginElement : ConfigurationElement
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public NoCheckAdminLoginElement()
        {
            m_Properties.Add(m_Page);
            m_Properties.Add(m_Mode);
        }

        /// <summary>
        /// 属性集合
        /// </summary>
        protected override ConfigurationPropertyCollection Properties
        {
            // Because this is overridden, the configuration system uses the descriptors below
            // instead of the ConfigurationProperty attributes on Page and Mode.
            get { return m_Properties; }
        }

        /// <summary>
        /// 页面名
        /// </summary>
        [ConfigurationProperty("page", IsDefaultCollection = true)]
        public SecurityCheckPageElementCollection Page
        {
            get { return (SecurityCheckPageElementCollection)base[m_Page]; }
        }

        /// <summary>
        /// 不验证模式
        /// </summary>
        [ConfigurationProperty("mode", DefaultValue = NoCheckType.OnlyList, IsRequired = true)]
        public NoCheckType Mode
        {
            get { return (NoCheckType)base[m_Mode]; }
            set { this[m_Mode] = value; }
        }

        private static ConfigurationPropertyCollection m_Properties = new ConfigurationPropertyCollection();

        /// <summary>
        /// A null name with IsDefaultCollection lets the collection's child elements sit directly
        /// inside this element, with no wrapping tag.
        /// </summary>
        private static readonly ConfigurationProperty m_Page =
            new ConfigurationProperty(null, typeof(SecurityCheckPageElementCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);

        /// <summary>
        /// Marked required, so the attribute must appear in the configuration. OnlyList is the
        /// default value.
        /// </summary>
        private static readonly ConfigurationProperty m_Mode =
            new ConfigurationProperty( "mode",
                                       typeof(NoCheckType),
                                       NoCheckType.OnlyList,
                                       ConfigurationPropertyOptions.IsRequired );
    }
}
