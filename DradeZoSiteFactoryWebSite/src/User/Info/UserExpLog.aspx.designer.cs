namespace DradeZo.SiteFactory.WebSite.User.Info
{
	public partial class UserExpLog
	{
		protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;

		protected global::DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;

		protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;

		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::DradeZo.Framework.Controls.ExtendedGridView EgvUserExpLog;

		protected global::System.Web.UI.WebControls.ObjectDataSource OdsUserExpLog;

		protected global::System.Web.UI.WebControls.HiddenField HdnUserName;
	}
}
