using System;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 总销量统计。
    /// </summary>
    public partial class TotalSaleGuide : AdminPage
    {
        /// <summary>
        /// 页面加载。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
