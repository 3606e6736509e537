/*
 * Code-behind for the price help page; it adds no logic beyond the admin page base, since
 * Page_Load is empty and form1 is its only declared control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class PriceHelp : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected HtmlForm form1;

        #region 页面加载
        /// <summary>
        /// 页面加载事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
        #endregion
    }
}
