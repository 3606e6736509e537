namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class PackageManage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvPackage;
        protected System.Web.UI.WebControls.ObjectDataSource OdsPackage;
    }
}
