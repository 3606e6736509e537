/*
 * Loads and saves the site-group settings kept in Config/SiteGroup.config as an XML-serialized
 * SiteGroupConfig. The static constructor fixes the file path once, GetConfig reads the file
 * through SiteCache, and UpdateConfig writes it back. The cached copy is inserted with a
 * CacheDependency on the same file. The client base class and IsEnable read their settings through
 * GetConfig.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Caching;
using DradeZo.SiteGroup.WebService.Common;
using DradeZo.Framework.Components;
using System.Xml;
using System.Xml.Serialization;

namespace DradeZo.SiteFactory.Bll.SiteGroup
{
    public static class SiteGroupSetting
    {
        static SiteGroupSetting()
        {
            m_ConfigFilePath = string.Empty;
            // Resolved once, on first use of the class: inside a request via Server.MapPath,
            // otherwise relative to the application's base directory.
            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                m_ConfigFilePath = context.Server.MapPath("~/Config/SiteGroup.config");
            }
            else
            {
                m_ConfigFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/SiteGroup.config");
            }
        }
        public static SiteGroupConfig GetConfig()
        {
            SiteGroupConfig config = null;
            // The cache key is CK_SiteConfigCode_SiteGroupConfig. The entry is read twice, so if
            // it disappears between the two reads, config stays null and the file is read again.
            if (SiteCache.Get("CK_SiteConfigCode_" + typeof(SiteGroupConfig).Name) != null)
                config = SiteCache.Get("CK_SiteConfigCode_" + typeof(SiteGroupConfig).Name) as SiteGroupConfig;
            if (config == null && File.Exists(m_ConfigFilePath))
            {
                try
                {
                    SiteGroupConfig content = new SiteGroupConfig();
                    using (XmlTextReader reader = new XmlTextReader(m_ConfigFilePath))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(SiteGroupConfig));
                        content = serializer.Deserialize(reader) as SiteGroupConfig;
                    }

                    config = content;
                    // The CacheDependency ties the cached object to the config file, including
                    // writes made by UpdateConfig.
                    SiteCache.Insert("CK_SiteConfigCode_" + typeof(SiteGroupConfig).Name, content, new CacheDependency(m_ConfigFilePath));
                }
                catch (Exception e)
                {
                    // Deserialization errors are rethrown as a plain Exception that carries only
                    // the original message.
                    throw new Exception(e.Message.ToString());
                }
            }
            // Reached when the file is missing. The default, with SiteGroup_Enable false, is not
            // cached, so every call without a cached entry checks for the file again.
            if (config == null)
            {
                SiteGroupConfig defaultConfig = new SiteGroupConfig();
                defaultConfig.SiteGroup_Enable = false;
                config = defaultConfig;
            }
            return config;
        }
        public static bool UpdateConfig(SiteGroupConfig siteGroupConfig)
        {
            // A null settings object is rejected without touching the file. Otherwise the file is
            // created or overwritten, and any failure, such as a locked or read-only file, yields
            // false.
            if (siteGroupConfig == null)
                return false;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SiteGroupConfig));
                using (XmlTextWriter writer = new XmlTextWriter(m_ConfigFilePath, Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    // An empty prefix and namespace stop the serializer from adding the xsi and
                    // xsd declarations to the root element.
                    ns.Add(string.Empty, string.Empty);
                    serializer.Serialize(writer, siteGroupConfig, ns);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        static string m_ConfigFilePath;
        /// <summary>
        /// 是否开启站群管理
        /// </summary>
        public static bool IsEnable
        {
            get
            {
                // Goes through GetConfig, so it reads false whenever the config file is absent.
                return GetConfig().SiteGroup_Enable;
            }
        }
    }

    /// <summary>
    /// A settings bag that XmlSerializer maps property by property. With no serialization
    /// attributes, the root element is SiteGroupConfig and each child element is named after its
    /// property.
    /// </summary>
    public class SiteGroupConfig
    {
        private bool m_SiteGroup_Enable;
        private string m_SiteGroup_Key;
        private int m_SiteGroup_AppID;
        private string m_SiteGroup_Url;
        private bool m_SiteGroup_EnableIP;
        private string m_SiteGroup_ServerIP;
        private bool m_SiteGroup_IsAuthentication;
        private string m_SiteGroup_AuthName;
        private string m_SiteGroup_AuthPassWord;

        /// <summary>
        /// 说明 站群是否启用
        /// </summary>
        ///
        public bool SiteGroup_Enable
        {
            get { return this.m_SiteGroup_Enable; }
            set { this.m_SiteGroup_Enable = value; }

        }

        /// <summary>
        /// 说明 站群加密Key
        /// </summary>
        ///
        public string SiteGroup_Key
        {
            // Passed with the authentication info to SignHelper.FormatAuthKey when building the
            // auth header string.
            get { return this.m_SiteGroup_Key; }
            set { this.m_SiteGroup_Key = value; }

        }

        /// <summary>
        /// 说明 站群程序ID
        /// </summary>
        ///
        public int SiteGroup_AppID
        {
            get { return this.m_SiteGroup_AppID; }
            // Copied into AuthenticationInfo.Appid by AddAuthSoapHeader.
            set { this.m_SiteGroup_AppID = value; }
        }

        /// <summary>
        /// 说明 站群WebService地址
        /// </summary>
        ///
        public string SiteGroup_Url
        {
            // The SOAP client uses this as its endpoint and, with authentication on, as the URI
            // its NTLM credential is registered for.
            get { return this.m_SiteGroup_Url; }
            set { this.m_SiteGroup_Url = value; }
        }

        /// <summary>
        /// 说明 站群是否开启IP授权
        /// </summary>
        ///
        public bool SiteGroup_EnableIP
        {
            get { return this.m_SiteGroup_EnableIP; }
            set { this.m_SiteGroup_EnableIP = value; }
        }

        /// <summary>
        /// 说明 站群可调用站点城名
        /// </summary>
        ///
        public string SiteGroup_ServerIP
        {
            get { return this.m_SiteGroup_ServerIP; }
            set { this.m_SiteGroup_ServerIP = value; }
        }

        /// <summary>
        /// 说明 是否开启安全认证
        /// </summary>
        ///
        public bool SiteGroup_IsAuthentication
        {
            // When true, the client constructor uses SiteGroup_AuthName and SiteGroup_AuthPassWord
            // as NTLM credentials instead of the default credentials.
            get { return this.m_SiteGroup_IsAuthentication; }
            set { this.m_SiteGroup_IsAuthentication = value; }

        }

        /// <summary>
        /// 说明 安全认证账号
        /// </summary>
        ///
        public string SiteGroup_AuthName
        {
            get { return this.m_SiteGroup_AuthName; }
            set { this.m_SiteGroup_AuthName = value; }

        }

        /// <summary>
        /// 说明 安全认证账号
        /// </summary>
        ///
        public string SiteGroup_AuthPassWord
        {
            get { return this.m_SiteGroup_AuthPassWord; }
            set { this.m_SiteGroup_AuthPassWord = value; }

        }
    }
}
