namespace DradeZo.SiteFactory.WebSite.User.Info
{
	public partial class PointLog
	{
		protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;

		protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;

		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::DradeZo.SiteFactory.WebSite.Controls.PointLog SystemPointLog;
	}
}
