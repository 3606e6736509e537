namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class CommissionDetail
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrAll;
        protected System.Web.UI.WebControls.LinkButton LinkAll;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrGathered;
        protected System.Web.UI.WebControls.LinkButton LinkGathered;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrUnGather;
        protected System.Web.UI.WebControls.LinkButton LinkUnGather;
        protected DradeZo.Framework.Controls.ExtendedGridView GdvCommissionDetail;
        protected System.Web.UI.WebControls.HiddenField HdnCommissionStatus;
        protected System.Web.UI.WebControls.ObjectDataSource OdsCommission;
    }
}
