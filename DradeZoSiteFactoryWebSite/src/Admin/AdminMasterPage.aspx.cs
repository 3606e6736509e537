/*
 * Code-behind for the shared admin master page; its load handler does nothing on any request.
 */
using System;
using System.Web;
using System.Web.UI;
namespace DradeZo.SiteFactory.WebSite.Admin
{
    /// <summary>
    /// 后台通用模板页面
    /// </summary>
    public partial class AdminMasterPage : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
