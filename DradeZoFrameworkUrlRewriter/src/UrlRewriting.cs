/*
 * Reads the urlrewritingnet section on every access. When the section is absent or is not a
 * UrlRewriteSection, an empty section is returned instead of null.
 */
using System.Configuration;
using DradeZo.Framework.UrlRewriter.Configuration;

namespace DradeZo.Framework.UrlRewriter
{
    /// <summary>
    /// 地址重写的规则：web.config 中的 urlrewritingnet 节（没有此节时没有规则）
    /// </summary>
    public static class UrlRewriting
    {
        /// <summary>
        /// 地址重写的设置
        /// </summary>
        public static UrlRewriteSection Configuration
        {
            get { return ConfigurationManager.GetSection("urlrewritingnet") as UrlRewriteSection ?? new UrlRewriteSection(); }
        }
    }
}
