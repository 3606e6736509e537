/*
 * On first load, sets the page title and points the embedded validity-log control at the signed-in
 * user's name, with search type 10 and field 1.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Info
{
	public partial class ValidLog : UserPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
            if (!IsPostBack)
			{
                Page.Title = Resources.DynamicPageResources.User_Info_ValidLog_Page;
				SystemValidLog.SearchType = 10;
				SystemValidLog.Field = 1;
				SystemValidLog.Keyword = PEContext.Current.User.UserName;
			}
		}
	}
}
