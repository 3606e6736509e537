namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class Saleroom
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Literal LtrDate;
        protected global::Microsoft.Reporting.WebForms.ReportViewer RpvSale;
    }
}
