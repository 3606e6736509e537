/*
 * Code-behind for the add-contact guide page; it adds no behavior beyond the admin base page.
 */
using System;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 添加联系人导航
    /// </summary>
    public partial class ContacterGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
