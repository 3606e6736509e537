using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Checking;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// PresentGuide
    /// 功能说明：客户促销导航页面
    /// </summary>
    public partial class PresentGuide : AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
           
        }
    }
}
