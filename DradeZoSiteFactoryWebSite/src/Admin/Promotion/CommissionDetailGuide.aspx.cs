/*
 * Code-behind for a page that declares a date picker and a regex validator but runs no server-side
 * logic: Page_Load is empty and no handlers exist.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Analytics;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    /// <summary>
    /// 设置时间
    /// </summary>
	
	public partial class CommissionDetailGuide : AdminPage
	{		

		protected void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		
	}
}
