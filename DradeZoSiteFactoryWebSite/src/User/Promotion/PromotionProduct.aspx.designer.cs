namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    public partial class PromotionProduct
    {
        protected global::System.Web.UI.WebControls.Literal LitTitle;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvPromotion;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsPromotion;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.HtmlControls.HtmlInputText TxtKeyWord;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton BtnSearch;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::System.Web.UI.WebControls.Literal Literal18;
        protected global::System.Web.UI.WebControls.Literal Literal17;
        protected global::System.Web.UI.WebControls.Literal Literal11;
        protected global::System.Web.UI.WebControls.Literal Literal12;
        protected global::System.Web.UI.WebControls.Literal Literal13;
        protected global::System.Web.UI.WebControls.Literal Literal14;
        protected global::System.Web.UI.WebControls.Literal Literal15;
        protected global::System.Web.UI.WebControls.Literal Literal16;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitBtnSearch;
    }
}
