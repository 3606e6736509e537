namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{

    public partial class ConsignmentManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Label LblOrderNum;
        protected global::System.Web.UI.WebControls.Label LblClientName;
        protected global::System.Web.UI.WebControls.Label LblUserName;
        protected global::System.Web.UI.WebControls.Label LblAgentName;
        protected global::System.Web.UI.WebControls.Label LblBeginDate;
        protected global::System.Web.UI.WebControls.Label LblInputTime;
        protected global::System.Web.UI.WebControls.Label LblNeedInvoice;
        protected global::System.Web.UI.WebControls.Label LblInvoiced;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblStatus;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblMoneyTotal;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblDeliverStatus;
        protected global::System.Web.UI.WebControls.Label LblContacterName;
        protected global::System.Web.UI.WebControls.Label LblPhone;
        protected global::System.Web.UI.WebControls.Label LblAddress;
        protected global::System.Web.UI.WebControls.Label LblZipCode;
        protected global::System.Web.UI.WebControls.Label LblEmail;
        protected global::System.Web.UI.WebControls.Label LblMobile;
        protected global::System.Web.UI.WebControls.Label LblPaymentType;
        protected global::System.Web.UI.WebControls.Label LblDeliverType;
        protected global::System.Web.UI.WebControls.Label LblInvoiceContent;
        protected global::System.Web.UI.WebControls.Repeater RptProduct;
        protected global::System.Web.UI.WebControls.Repeater RptOrderItem;
        protected global::System.Web.UI.WebControls.Table TableDeliverItem;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnShowDeliverItemDetails;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnPrintConsignment;
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderId;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSetDistributing;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSendGoods;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnReceived;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnReturnGoods;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSetPrintstate;
    }
}
