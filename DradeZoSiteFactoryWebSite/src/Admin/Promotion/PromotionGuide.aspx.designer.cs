namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class PromotionGuide
    {
        protected global::System.Web.UI.WebControls.TextBox TxtKeyWord;
        protected global::System.Web.UI.WebControls.TextBox TxtCommission1;
        protected global::System.Web.UI.WebControls.TextBox TxtCommission2;
        protected global::System.Web.UI.WebControls.TextBox TxtCommission3;
        protected global::System.Web.UI.WebControls.TextBox TxtCommission4;
    }
}
