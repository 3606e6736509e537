using System.Globalization;
using System.Web;
using System.Web.Caching;
using System.Xml;
using DradeZo.Framework.Components;

namespace DradeZo.Api
{
    /// <summary>
    /// 用户中心（UCenter）整合的设置，读自 ~/Config/API_UC.config（2.9 的升级程序把它从 API 目录移到这里）：
    /// Config/UCSettings 下每项为 &lt;Item&gt;&lt;Key&gt;名称&lt;/Key&gt;&lt;Value&gt;值&lt;/Value&gt;&lt;/Item&gt;，
    /// 名称为 UC_Enable（是否启用）、UC_Api（用户中心网址）、UC_Key（通信密钥）和 UC_AppId（本站在用户中心的应用ID）。
    /// </summary>
    public static class API_UC
    {
        private const string CacheKey = "CK_System_XmlDocument_API_UC_Config";

        /// <summary>
        /// 是否启用了用户中心整合
        /// </summary>
        public static bool IsAPiEnable()
        {
            return GetSetting("UC_Enable").ToLower(CultureInfo.CurrentCulture) == "true";
        }

        /// <summary>
        /// 某项设置的值，没有此项时为空串
        /// </summary>
        internal static string GetSetting(string key)
        {
            XmlDocument doc = SiteCache.Get(CacheKey) as XmlDocument;
            if (doc == null)
            {
                string path = HttpContext.Current.Server.MapPath("~/Config/API_UC.config");
                doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                SiteCache.Insert(CacheKey, doc, new CacheDependency(path));
            }
            foreach (XmlNode item in doc.SelectNodes("Config/UCSettings/Item"))
            {
                if (item["Key"] != null && item["Key"].InnerText == key)
                {
                    return item["Value"] == null ? string.Empty : item["Value"].InnerText.Trim();
                }
            }
            return string.Empty;
        }
    }
}
