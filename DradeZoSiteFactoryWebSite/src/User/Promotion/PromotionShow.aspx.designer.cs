namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    public partial class PromotionShow
    {
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedImage extendedImage;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitTitle;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitShowProduct;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitShowInfo;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitGetCode;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitBtn;
    }
}
