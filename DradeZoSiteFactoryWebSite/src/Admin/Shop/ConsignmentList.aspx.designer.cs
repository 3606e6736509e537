namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ConsignmentList
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrAllOrder;
        protected System.Web.UI.WebControls.LinkButton LinkAll;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrUnSender;
        protected System.Web.UI.WebControls.LinkButton LinkUnSend;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrUnSign;
        protected System.Web.UI.WebControls.LinkButton LinkUnSign;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrParticalSend;
        protected System.Web.UI.WebControls.LinkButton LinkParticalSend;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrSend;
        protected System.Web.UI.WebControls.LinkButton LinkSend;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrSign;
        protected System.Web.UI.WebControls.LinkButton LinkSign;
        protected DradeZo.Framework.Controls.ExtendedGridView GdvOrderList;
        protected System.Web.UI.WebControls.HiddenField HdnOrderType;
        protected System.Web.UI.WebControls.ObjectDataSource OdsOrder;
    }
}
