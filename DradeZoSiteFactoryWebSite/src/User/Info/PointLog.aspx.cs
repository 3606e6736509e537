/*
 * On first load, sets the page title and points the embedded point-log control at the signed-in
 * user's name, with search type 10 and field 1.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Info
{
	public partial class PointLog : UserPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
            if (!IsPostBack)
			{
                Page.Title = Resources.DynamicPageResources.User_Info_PointLog_Page;
				SystemPointLog.SearchType = 10;
				SystemPointLog.Field = 1;
				SystemPointLog.Keyword = PEContext.Current.User.UserName;
			}
		}
	}
}
