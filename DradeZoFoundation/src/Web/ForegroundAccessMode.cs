using System.ComponentModel.DataAnnotations;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 站点前台的访问方式
    /// </summary>
    public enum ForegroundAccessMode
    {
        /// <summary>
        /// 目录：默认域名/站点子域名/…
        /// </summary>
        [Display(Name = "目录")]
        Path = 0,

        /// <summary>
        /// 子域名：站点子域名.默认域名/…
        /// </summary>
        [Display(Name = "子域名")]
        Subdomain = 1,

        /// <summary>
        /// 站点自己的域名
        /// </summary>
        [Display(Name = "站点域名")]
        SiteDomain = 2
    }
}
