namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class CustomFormManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvModel;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsModel;
    }
}
