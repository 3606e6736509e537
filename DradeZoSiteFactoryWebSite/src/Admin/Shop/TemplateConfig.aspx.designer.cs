namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class TemplateConfig
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager SmgeRegion;
        protected global::System.Web.UI.WebControls.TextBox TxtEmailOfOrderConfirm;
        protected global::System.Web.UI.WebControls.TextBox TxtEmailOfReceiptMoney;
        protected global::System.Web.UI.WebControls.TextBox TxtEmailOfRefund;
        protected global::System.Web.UI.WebControls.TextBox TxtEmailOfInvoice;
        protected global::System.Web.UI.WebControls.TextBox TxtEmailOfDeliver;
        protected global::System.Web.UI.WebControls.TextBox TxtEmailOfSendCard;
        protected global::System.Web.UI.WebControls.TextBox TxtLabels;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor fcEditorOrderPrintFormat;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor fcEditorConsignmentFormat;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor fcEditorCreditOrderPrintFormat;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor fcEditorCreditConsignmentFormat;
        protected global::System.Web.UI.WebControls.TextBox txtPrintFormat;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor fcEditorOutOfStockLog;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor fcConfirmSubscribeEmail;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor fcUnsubscribeEmail;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor fcEditorFillProduct;
        protected global::System.Web.UI.WebControls.TextBox TxtFillProductFormat;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSubmit;
    }
}
