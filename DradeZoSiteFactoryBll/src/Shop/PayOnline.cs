/*
 * Supplies the shop with a cookie-name suffix taken from the site's virtual path.
 */
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 在线支付与购物车的公共方法
    /// </summary>
    public sealed class PayOnline
    {
        private PayOnline() { }

        /// <summary>
        /// 站点的应用程序名（虚拟目录去掉斜杠，根目录为空），购物车 Cookie 名“Cart”后面所带，使同一主机上各站点的购物车分开
        /// </summary>
        public static string GetApplicationName()
        {
            // A null path gives an empty name, and every slash is removed, e.g. "/shop/" gives
            // "shop".
            return (SiteConfig.SiteInfo.VirtualPath ?? string.Empty).Replace("/", string.Empty);
        }
    }
}
