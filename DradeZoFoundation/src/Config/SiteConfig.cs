/*
 * Site configuration loaded and saved through BaseConfig, with helpers that build the foreground
 * site address from the scheme, the default domain and the port. The port helper drops the port
 * when it is 0 or the scheme's default, so addresses never carry :80 or :443.
 */
using System.ComponentModel;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.Config
{
    /// <summary>
    /// 站点群的网站配置
    /// </summary>
    [DisplayName("网站配置")]
    public class SiteConfig : BaseConfig<SiteConfig>
    {
        /// <summary>
        /// 默认站点的域名
        /// </summary>
        [Text("默认站点域名")]
        public string DefaultDomain { get; set; } = "localhost";

        /// <summary>
        /// 前台是否使用 HTTPS
        /// </summary>
        [Boolean("前台使用HTTPS")]
        public bool ForegroundHttps { get; set; }

        /// <summary>
        /// 前台端口；0 为协议的默认端口
        /// </summary>
        [Integer("前台端口")]
        public int ForegroundPort { get; set; }

        /// <summary>
        /// 管理路径是否启用目录域名
        /// </summary>
        [Boolean("管理路径启用目录域名")]
        public bool ManagePathEnableCatalogDomain { get; set; }

        /// <summary>
        /// 外部站点接口的地址
        /// </summary>
        [Text("外部站点接口地址")]
        public string ExternalSiteApi { get; set; }

        /// <summary>
        /// 默认站点的地址（含协议和端口，不以 / 结尾）
        /// </summary>
        public string GetDefaultSiteUrl()
        {
            // With HTTPS on and port 8443 the result ends in localhost:8443; with port 443 it has
            // no port suffix.
            return GetForegroundScheme() + "://" + DefaultDomain + GetForegroundPort();
        }

        public string GetForegroundScheme()
        {
            return ForegroundHttps ? "https" : "http";
        }

        /// <summary>
        /// 前台协议：nginx 为 true 时为经前端代理访问的协议（配置），否则为当前请求到达本程序的协议（没有请求时同配置）
        /// </summary>
        public string GetForegroundScheme(bool nginx)
        {
            // When nginx is false and a request exists, the request's own scheme wins, so behind a
            // proxy that ends TLS it reads http even with ForegroundHttps on.
            return nginx ? GetForegroundScheme() : Compatible.HttpContextTemp.Current?.Request.Scheme ?? GetForegroundScheme();
        }

        /// <summary>
        /// 前台端口（":端口"）；默认端口时为空
        /// </summary>
        public string GetForegroundPort()
        {
            // Negative ports also give an empty string.
            return ForegroundPort > 0 && ForegroundPort != (ForegroundHttps ? 443 : 80) ? ":" + ForegroundPort : string.Empty;
        }
    }
}
