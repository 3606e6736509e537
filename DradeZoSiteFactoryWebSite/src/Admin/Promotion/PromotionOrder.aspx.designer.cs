namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class PromotionOrder
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrAll;

        protected System.Web.UI.WebControls.LinkButton LinkAll;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrUnSureOrder;

        protected System.Web.UI.WebControls.LinkButton LinkUnSureOrder;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrUnPayOrder;

        protected System.Web.UI.WebControls.LinkButton LinkUnPay;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrUnPayFinish;

        protected System.Web.UI.WebControls.LinkButton LinkUnPayFinish;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrUnSend;

        protected System.Web.UI.WebControls.LinkButton LinkUnSend;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrUnSign;

        protected System.Web.UI.WebControls.LinkButton LinkUnSign;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrUnFinish;

        protected System.Web.UI.WebControls.LinkButton LinkUnFinish;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral Ltrzf;

        protected System.Web.UI.WebControls.LinkButton Linkzf;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrStop;

        protected System.Web.UI.WebControls.LinkButton LinkStop;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrSend;

        protected System.Web.UI.WebControls.LinkButton LinkSend;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrSign;

        protected System.Web.UI.WebControls.LinkButton LinkSign;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrFinish;

        protected System.Web.UI.WebControls.LinkButton LinkFinish;

        protected DradeZo.Framework.Controls.ExtendedGridView GdvPromotionOrder;

        protected System.Web.UI.WebControls.HiddenField HdnOrderType;

        protected System.Web.UI.WebControls.ObjectDataSource OdsOrder;
    }
}
