namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProducerGuide
    {
        protected global::System.Web.UI.WebControls.Repeater RptProducerTypeList;
    }
}
