namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ReplyStatistic
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvReplyStat;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsReplyStat;
    }
}
