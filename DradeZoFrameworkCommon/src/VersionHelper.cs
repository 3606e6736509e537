using System;
using DradeZo.Framework.Components;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// 产品版本：站点信息（SiteInfo.config）中的产品名称 Product。
    /// 升级程序把旧版的 eShop 和 PririFen 都写成 PririFen。
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// 是否是 PririFen（网店）产品，不区分大小写
        /// </summary>
        public static bool IsPririFen
        {
            get { return IsProduct("PririFen"); }
        }

        /// <summary>
        /// 是否是 SmartGov（政务）产品，不区分大小写
        /// </summary>
        public static bool IsSmartGov
        {
            get { return IsProduct("SmartGov"); }
        }

        /// <summary>
        /// 是否显示 PririFen（网店）的说明：只在 PririFen 产品中显示
        /// </summary>
        public static bool ShowPririFen
        {
            get { return IsPririFen; }
        }

        private static bool IsProduct(string product)
        {
            return string.Compare(SiteConfig.SiteInfo.Product, product, StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
