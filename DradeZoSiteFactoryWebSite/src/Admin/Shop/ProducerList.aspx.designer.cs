namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProducerList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnAddProducer;
        protected global::System.Web.UI.WebControls.Repeater RptProducerType;
        protected global::System.Web.UI.WebControls.Repeater RepProducers;
        protected global::DradeZo.Framework.Controls.AspNetPager Pager;
    }
}
