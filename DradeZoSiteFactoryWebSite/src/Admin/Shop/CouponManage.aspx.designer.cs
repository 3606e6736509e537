namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CouponManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvCoupon;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsCoupon;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete;
    }
}
