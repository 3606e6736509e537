/*
 * Code-behind for the payment-method navigation page; its load handler is empty, so it adds no
 * behavior beyond the AdminPage base class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Checking;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 代码：PaymentTypeGuide
    /// 功能说明：付款方式管理导航页面
    /// </summary>
    public partial class PaymentTypeGuide : AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
           
        }
    }
}
