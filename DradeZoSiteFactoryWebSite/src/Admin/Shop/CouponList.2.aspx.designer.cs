namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CouponList
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LblAll;
        protected global::System.Web.UI.WebControls.LinkButton LinkAll;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LblUnUse;
        protected global::System.Web.UI.WebControls.LinkButton LinkUnUse;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LblUse;
        protected global::System.Web.UI.WebControls.LinkButton LinkUse;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvCoupon;
        protected global::System.Web.UI.WebControls.HiddenField HdnType;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsCoupon;
    }
}
