/*
 * Admin promotion page whose code-behind does nothing on load; its five text boxes are only
 * declared, not read or filled here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;


namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    /// <summary>
    /// 推广配置
    /// </summary>
    public partial class PromotionGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
