namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProducerManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvProducer;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsProducer;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete;
    }
}
