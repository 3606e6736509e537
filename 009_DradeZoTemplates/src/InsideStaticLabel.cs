using DradeZo.Accessories;
using DradeZo.Common;
using DradeZo.Components;
using DradeZo.Providers;

namespace DradeZo.Templates
{
    /// <summary>
    /// Exposes site-wide values to templates; every getter reads m_SiteInfo or m_SiteOption, so
    /// both must be set before any call or a NullReferenceException follows.
    /// </summary>
    public class InsideStaticLabel : IInsideStaticLabel
    {
        #region 静态调用字段
        /// <summary>
        /// Cache key under which this object is stored; keep it unique among cache entries.
        /// </summary>
        private const string m_InsideStaticLabelCacheKey = "pe_InsideStaticLabelObject";
        private SiteInfo m_SiteInfo;
        private SiteOption m_SiteOption;
        private string m_InstallDir;
        #endregion
        #region 实现接口方法
        public string SiteName()
        {
            return m_SiteInfo.SiteName;
        }

        public string SiteTitle()
        {
            return m_SiteInfo.SiteTitle;
        }

        public string InstallDir()
        {
            return m_InstallDir;
        }

        public string SitePath()
        {
            return m_SiteInfo.SiteUrl;
        }

        public string Logo()
        {
            return m_SiteInfo.LogoUrl;
        }

        public string Banner()
        {
            return m_SiteInfo.BannerUrl;
        }

        public string WebmasterEmail()
        {
            return m_SiteInfo.WebmasterEmail;
        }

        public string Webmaster()
        {
            return m_SiteInfo.Webmaster;
        }

        public string UpLoadDir()
        {
            return m_SiteOption.UploadDir;
        }

        public string Copyright()
        {
            return m_SiteInfo.Copyright;
        }

        public string ManageDir()
        {
            return m_SiteOption.ManageDir;
        }

        public string ADdir()
        {
            return m_SiteOption.AdvertisementDir;
        }

        public string MetaKeywords()
        {
            return m_SiteInfo.MetaKeywords;
        }

        public string MetaDescription()
        {
            return m_SiteInfo.MetaDescription;
        }

        public int HitsOfHot()
        {
            return m_SiteOption.HitsOfHot;
        }

        public string CreateHtmlPath()
        {
            return m_SiteOption.CreateHtmlPath;
        }

        #region cms修改
        /// <summary>
        /// 字符类型转换为int类型
        /// </summary>
        public int Convert2Int(string a1)
        {
            // Parsing is delegated to DataSecurity.CLng, so bad input follows that helper's rules
            // rather than throwing here.
            return DataSecurity.CLng(a1);
        }

        /// <summary>
        /// 截取字符串长度
        /// </summary>
        public string CutText(string oringstr, string len, string substr)
        {
            // Length stays a string, as passed from template markup; StringHelper.CutString
            // interprets it.
            return StringHelper.CutString(oringstr, len, substr);
        }

        /// <summary>
        /// 替换字符串
        /// </summary>
        public string ReplaceText(string a1, string a2, string a3)
        {
            // Argument order is swapped on purpose: a1 is the source, a3 the text to find and a2
            // the replacement, matched ignoring case.
            return StringHelper.ReplaceIgnoreCase(a1, a3, a2);
        }
        #endregion

        /// <summary>
        /// 敏感字过滤
        /// </summary>
        public string FiltText(string a1)
        {
            // Sensitive words are replaced using WordReplace's word list.
            return WordReplace.ReplaceText(a1);
        }
        /// <summary>
        /// 敏感字替换函数，用于搜索关键词
        /// </summary>
        public string FiltKey(string a1)
        {
            // Returns the keyword unchanged; no filtering is applied to search keywords.
            return a1;
        }
        #endregion
    }
}
