using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 站点信息
    /// </summary>
    [Serializable]
    public class SiteInfo
    {
        /// <summary>
        /// 产品名称，如 SiteFactory
        /// </summary>
        public string Product { get; set; }

        /// <summary>
        /// 产品版本，如 Standard
        /// </summary>
        public string Edition { get; set; }

        /// <summary>
        /// 产品版本类别
        /// </summary>
        public ProductEditionOptions ProductEditionOption { get; set; }

        /// <summary>
        /// 产品类别
        /// </summary>
        public ProductOptions ProductOption { get; set; }

        /// <summary>
        /// 启用的模块，SiteConfig.CheckModule 检查它
        /// </summary>
        public ModuleOptions ModuleOption { get; set; }

        /// <summary>
        /// 网站名称
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// 网站标题
        /// </summary>
        public string SiteTitle { get; set; }

        /// <summary>
        /// 网站地址
        /// </summary>
        public string SiteUrl { get; set; }

        /// <summary>
        /// 网站的虚拟目录，以 / 结尾
        /// </summary>
        public string VirtualPath { get; set; }

        /// <summary>
        /// 站长
        /// </summary>
        public string Webmaster { get; set; }

        /// <summary>
        /// 站长信箱，也是站点发信的地址
        /// </summary>
        public string WebmasterEmail { get; set; }

        /// <summary>
        /// 网站标志地址
        /// </summary>
        public string LogoUrl { get; set; }

        /// <summary>
        /// 网站横幅地址
        /// </summary>
        public string BannerUrl { get; set; }

        /// <summary>
        /// 版权信息
        /// </summary>
        public string Copyright { get; set; }

        /// <summary>
        /// 网页关键字
        /// </summary>
        public string MetaKeywords { get; set; }

        /// <summary>
        /// 网页说明
        /// </summary>
        public string MetaDescription { get; set; }
    }
}
