/*
 * Edits the shop's mail and print templates held in SiteConfig.ShopConfig. The first GET copies
 * the settings into the page's text boxes and editors. A valid submit copies them back into the
 * config object and persists it with SiteConfig.UpdateConfig. Both methods handle the same
 * fourteen properties, so a property added to one must be added to the other to round-trip.
 */
using System;
using System.Security;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{

    public partial class TemplateConfig : AdminPage
    {
        /// <summary>
        /// 页面加载。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading only on the first request keeps postbacks from overwriting what the user
            // typed before BtnSubmit_Click reads it.
            if (!IsPostBack)
            {
                ModifyConfig();
            }
        }
        /// <summary>
        /// 保存配置信息。
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // When the page validators fail, the handler returns without touching the config.
            if (!Page.IsValid) return;
            var config = SiteConfig.ShopConfig;

            config.EmailOfDeliver = TxtEmailOfDeliver.Text;
            config.EmailOfInvoice = TxtEmailOfInvoice.Text;
            config.EmailOfOrderConfirm = TxtEmailOfOrderConfirm.Text;
            config.EmailOfReceiptMoney = TxtEmailOfReceiptMoney.Text;
            config.EmailOfRefund = TxtEmailOfRefund.Text;
            config.EmailOfSendCard = TxtEmailOfSendCard.Text;

            // The rich text editors give strings, which are cast to CDATA for these properties;
            // ModifyConfig casts them back to string.
            config.OrderFormat = (CDATA)fcEditorOrderPrintFormat.Value;
            config.ConsignmentFormat = (CDATA)fcEditorConsignmentFormat.Value;
            config.EmailOfSendOutOfStockLog = (CDATA) fcEditorOutOfStockLog.Value;
            config.ConfirmSubscribeEmail = (CDATA)fcConfirmSubscribeEmail.Value;
            config.UnsubscribeEmail = (CDATA)fcUnsubscribeEmail.Value;
            config.FillProductFormat = (CDATA)fcEditorFillProduct.Value;
            config.CreditConsignmentFormat = (CDATA)fcEditorCreditConsignmentFormat.Value;
            config.CreditOrderFormat = (CDATA)fcEditorCreditOrderPrintFormat.Value;

            // Permission failures while saving, raised as SecurityException or
            // UnauthorizedAccessException, are shown as error messages; other exceptions are not
            // caught here.
            try
            {
                SiteConfig.UpdateConfig(config);
                WriteSuccessMsg("商店模板配置成功!", "TemplateConfig.aspx");
            }
            catch (SecurityException securityException)
            {
                WriteErrMsg(securityException.Message);
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                WriteErrMsg(unauthorizedAccessException.Message);
            }
        }
        /// <summary>
        /// 绑定配置信息。
        /// </summary>
        private void ModifyConfig()
        {
            // Reads the same config object that BtnSubmit_Click changes and saves.
            var config = SiteConfig.ShopConfig;

            TxtEmailOfDeliver.Text = config.EmailOfDeliver;
            TxtEmailOfInvoice.Text = config.EmailOfInvoice;
            TxtEmailOfOrderConfirm.Text = config.EmailOfOrderConfirm;
            TxtEmailOfReceiptMoney.Text = config.EmailOfReceiptMoney;
            TxtEmailOfRefund.Text = config.EmailOfRefund;
            TxtEmailOfSendCard.Text = config.EmailOfSendCard;

            fcEditorOrderPrintFormat.Value = (string)config.OrderFormat;
            fcEditorConsignmentFormat.Value = (string)config.ConsignmentFormat;
            fcConfirmSubscribeEmail.Value = (string)config.ConfirmSubscribeEmail;
            fcEditorOutOfStockLog.Value = (string)config.EmailOfSendOutOfStockLog;
            fcUnsubscribeEmail.Value = (string)config.UnsubscribeEmail;
            fcEditorFillProduct.Value = (string)config.FillProductFormat;
            fcEditorCreditConsignmentFormat.Value = (string)config.CreditConsignmentFormat;
            fcEditorCreditOrderPrintFormat.Value = (string)config.CreditOrderFormat;
        }
    }
}
