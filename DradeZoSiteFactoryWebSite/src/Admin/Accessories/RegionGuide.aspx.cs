/*
 * Admin page whose load handler is empty; it declares the Ods2 data source field, which this class
 * never configures or reads.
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
	public class RegionGuide : AdminPage
	{
		protected System.Web.UI.WebControls.ObjectDataSource Ods2;
		protected void Page_Load(object sender, EventArgs e) { }

	}
}
