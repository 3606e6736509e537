/*
 * An admin page with no server-side logic of its own: loading it does nothing beyond what
 * AdminPage provides.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
	/// <summary>
	/// StudentGuide 的摘要说明
	/// </summary>
	public partial class StudentGuide : AdminPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{

		}
	}
}
