namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class PrintOrder
    {
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel lblPrintOrder;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnPrint;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnShowButton;
    }
}
