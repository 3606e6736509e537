using System;using DradeZo.SiteFactory.Web.UI;using System.Web.UI.HtmlControls;namespace DradeZo.SiteFactory.WebSite.Admin.Shop{public partial class SaleCountGuide : AdminPage{protected void Page_Load(object sender,EventArgs e)
{
}}}
