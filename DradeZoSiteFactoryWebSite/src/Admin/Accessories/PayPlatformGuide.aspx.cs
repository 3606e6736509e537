/*
 * Admin page whose load handler is empty, so this class adds nothing beyond what AdminPage
 * provides.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Collection;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
	public class PayPlatformGuide : AdminPage
	{
		protected void Page_Load(object sender, EventArgs e) { }

	}
}
