/*
 * Admin page for the promotion order guide; its load handler does nothing.
 */
using System;
using System.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    /// <summary>
    /// 推广订单默认
    /// </summary>
    public partial class PromotionOrderGuide : Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
