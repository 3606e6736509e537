namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class OrderManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.WebSite.Controls.ShowOrderDetail ShowOrderDetail1;
        protected global::System.Web.UI.WebControls.HiddenField HdnAdminName;
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderId;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnModify;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnConfirm;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnCancelConfirm;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnRubbish;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnPause;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnResumeOrder;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnRemitAndPay;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnAddPayment;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnMoneyPayment;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnAgentPayment;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnRefund;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnEnabledDownload;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnCancelDownload;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnShowSendCard;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSendGoods;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnReceived;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnReturnGoods;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnInvoice;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnEndOrder;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnTransfer;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnPrintOrder;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnMergeOrder;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnService;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnComplain;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnMessage;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnMobileMessage;
        protected global::DradeZo.SiteFactory.WebSite.Controls.Shop.SendMessageOfOrder SendMessageOfOrder1;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnConfirm2;
        protected global::DradeZo.SiteFactory.WebSite.Controls.Shop.SendMessageOfOrder SendMessageOfOrder2;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSendCard;
        protected global::DradeZo.SiteFactory.WebSite.Controls.ShowOrder ShowOrder1;
    }
}
