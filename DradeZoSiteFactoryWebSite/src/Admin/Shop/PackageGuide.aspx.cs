/*
 * Code-behind for the package-type navigation page; its load handler is empty, so it adds nothing
 * beyond the AdminPage base.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 代码：PackageGuide
    /// 功能说明：包装类型功能导航
    /// </summary>
    public partial class PackageGuide : AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
           
        }
    }
}
