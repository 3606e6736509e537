/*
 * Admin page that stores the current context's admin user name in a public field.
 */
using System;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
	
    public partial class ChangeUser : AdminPage
    {
        public string username;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included.
            username = PEContext.Current.Admin.UserName;
        }
    }
}
