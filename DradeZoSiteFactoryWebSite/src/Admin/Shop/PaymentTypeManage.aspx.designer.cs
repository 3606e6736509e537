namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class PaymentTypeManage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView ExtendedGridView1;
        protected System.Web.UI.WebControls.ObjectDataSource OdsPaymentType;
    }
}
