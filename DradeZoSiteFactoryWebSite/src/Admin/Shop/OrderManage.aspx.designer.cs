namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class OrderManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DradeZo.SiteFactory.WebSite.Controls.ShowOrderDetail ShowOrderDetail1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divButton;
        protected global::System.Web.UI.WebControls.HiddenField HdnAdminName;
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderId;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnModify;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnConfirm;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnCancelConfirm;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnRubbish;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnPause;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnResumeOrder;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete;
        protected global::DradeZo.SiteFactory.ModelControls.FloatDivDialog FdvOrderRemitAndPay;
        protected global::DradeZo.SiteFactory.ModelControls.FloatDivDialog FdvAddPayment;
        protected global::DradeZo.SiteFactory.ModelControls.FloatDivDialog FdvMoneyPayment;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnAgentPayment;
        protected global::DradeZo.SiteFactory.ModelControls.FloatDivDialog FdvOrderRefund;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnInformSend;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnNotNeedSend;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSetDistributing;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnEnabledDownload;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnCancelDownload;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnShowSendCard;
        protected global::DradeZo.SiteFactory.ModelControls.FloatDivDialog FdvSendGoods;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnReceived;
        protected global::DradeZo.SiteFactory.ModelControls.FloatDivDialog FdvReturnGoods;
        protected global::DradeZo.SiteFactory.ModelControls.FloatDivDialog FdvOrderInvoice;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnEndOrder;
        protected global::DradeZo.SiteFactory.ModelControls.FloatDivDialog FdvOrderTransfer;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnPrintOrder;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnMergeOrder;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnService;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnComplain;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnMessage;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnMobileMessage;
        protected global::DradeZo.SiteFactory.ModelControls.FloatDivDialog FdvReturnMoney;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDeleTrue;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnResume;
        protected global::DradeZo.SiteFactory.WebSite.Controls.Shop.SendMessageOfOrder SendMessageOfOrder1;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnConfirm2;
        protected global::DradeZo.SiteFactory.WebSite.Controls.Shop.SendMessageOfOrder SendMessageOfOrder2;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSendCard;
        protected global::System.Web.UI.WebControls.TextBox TxtRemark;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnRubbish2;
        protected global::System.Web.UI.WebControls.TextBox TxtPause;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnPause2;
        protected global::System.Web.UI.WebControls.TextBox TxtResumeOrder;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton btnResumeOrder2;
        protected global::System.Web.UI.WebControls.TextBox TxtDelete;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete2;
        protected global::DradeZo.SiteFactory.WebSite.Controls.ShowOrder ShowOrder1;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLinkButton LbtnAnterior;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLinkButton LbtnNext;
    }
}
