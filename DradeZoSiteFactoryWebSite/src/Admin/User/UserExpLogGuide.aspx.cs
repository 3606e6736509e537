/*
 * Backs the admin points guide page; Page_Load is empty, so no server-side logic runs on load.
 */
using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    /// <summary>
    /// 用户积分向导.
    /// </summary>
    public partial class UserExpLogGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
