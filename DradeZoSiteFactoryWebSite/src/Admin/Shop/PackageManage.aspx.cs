/*
 * Code-behind for the package-type list page; its load handler is empty, so the listing is left to
 * the page's grid and object data source.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 代码：PackageManage
    /// 功能说明：包装类型管理
    /// </summary>
    public partial class PackageManage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
