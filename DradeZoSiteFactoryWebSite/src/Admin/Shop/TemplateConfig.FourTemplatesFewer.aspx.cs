/*
 * Lets an administrator view and edit the shop's email, print and notice templates, all held in
 * the ShopConfig object from SiteConfig. On the first request ModifyConfig copies the stored
 * values into six text boxes and four rich editors. On submit BtnSubmit_Click writes them back to
 * that same object and passes it to SiteConfig.Update. Editor content is filtered with RemoveXss
 * and XML-encoded on save, then HTML-decoded on load. Plain-text email templates are stored and
 * shown as typed.
 */
using System;
using DradeZo.SiteFactory.Api;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Templates;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 商城模版配置
    /// </summary>
    public partial class TemplateConfig : AdminPage
    {
        /// <summary>
        ///Smp 导航
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;
        /// <summary>
        /// 脚本管理器
        /// </summary>
        protected System.Web.UI.ScriptManager SmgeRegion;

        /// <summary>
        /// 邮件模版-订单确认邮件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TxtEmailOfOrderConfirm;
        /// <summary>
        /// 邮件模版-收款确认邮件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TxtEmailOfReceiptMoney;
        /// <summary>
        /// 邮件模版-订单退回邮件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TxtEmailOfRefund;
        /// <summary>
        /// 邮件模版-发票确认邮件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TxtEmailOfInvoice;
        /// <summary>
        /// 邮件模版-发货确认邮件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TxtEmailOfDeliver;
        /// <summary>
        /// 邮件模版-会员卡确认邮件
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TxtEmailOfSendCard;
        /// <summary>
        /// 邮件模版-标签管理
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TxtLabels;
        /// <summary>
        /// 打印模版-订单打印格式
        /// </summary>
        protected Framework.Controls.Editor.PEeditor fcEditorOrderPrintFormat;
        /// <summary>
        /// 打印模版-发货单打印格式
        /// </summary>
        protected Framework.Controls.Editor.PEeditor fcEditorConsignmentFormat;
        /// <summary>
        /// 隐藏域 【最早是订单打印格式，现在并没用】
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPrintFormat;
        /// <summary>
        /// 发送缺货登记
        /// </summary>
        protected DradeZo.Framework.Controls.Editor.PEeditor fcEditorOutOfStockLog;
        /// <summary>
        /// 取消订阅提示
        /// </summary>
        protected Framework.Controls.Editor.PEeditor fcUnsubscribeEmail;

      
      
        /// <summary>
        /// 确定按钮
        /// </summary>
        protected ExtendedButton BtnSubmit;
        

        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps what the user typed during a postback, and
            // BtnSubmit_Click reads those values.
            if (!IsPostBack)
            {
                ModifyConfig();
            }
        }
        /// <summary>
        ///btnSubmit 确定按钮
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // Nothing is saved when any validator on the page reports invalid input.
            if (Page.IsValid)
            {
                SiteConfig siteConfig = new SiteConfig();
                // Fields are set on the ShopConfig object returned by SiteConfig.ShopConfig, and
                // that same object is passed to SiteConfig.Update below.
                ShopConfig config = SiteConfig.ShopConfig;
                // The six email templates are copied from their text boxes unchanged, with neither
                // the XSS filtering nor the encoding used for the four editor fields.
                config.EmailOfDeliver = TxtEmailOfDeliver.Text;
                config.EmailOfInvoice = TxtEmailOfInvoice.Text;
                config.EmailOfOrderConfirm = TxtEmailOfOrderConfirm.Text;
                config.EmailOfReceiptMoney = TxtEmailOfReceiptMoney.Text;
                config.EmailOfRefund = TxtEmailOfRefund.Text;
                config.EmailOfSendCard = TxtEmailOfSendCard.Text;
                // Each editor value goes through RemoveXss first, and the filtered result is
                // XML-encoded for storage. ModifyConfig reverses only the encoding step when it
                // shows the value again.
                config.OrderFormat = DataSecurity.XmlEncode(StringHelper.RemoveXss(fcEditorOrderPrintFormat.Value));
                config.ConsignmentFormat = DataSecurity.XmlEncode(StringHelper.RemoveXss(fcEditorConsignmentFormat.Value));
                config.EmailOfSendOutOfStockLog = DataSecurity.XmlEncode(StringHelper.RemoveXss(fcEditorOutOfStockLog.Value));
                config.UnsubscribeEmail = DataSecurity.XmlEncode(StringHelper.RemoveXss(fcUnsubscribeEmail.Value));
                // Only SecurityException and UnauthorizedAccessException become an on-page error
                // message. Any other exception from Update propagates out of this handler.
                try
                {
                    SiteConfig.Update(config); 
                    // The success message leads back to TemplateConfig.aspx, so the page loads
                    // fresh and ModifyConfig shows what was just stored.
                    this.WriteSuccessMsg("商店模板配置成功!", "TemplateConfig.aspx");
                }
                catch (System.Security.SecurityException ex)
                {
                    this.WriteErrMsg(ex.Message);
                }
                catch (UnauthorizedAccessException ex)
                {
                    this.WriteErrMsg(ex.Message);
                }
            }
        }
        /// <summary>
        /// 显示配置信息
        /// </summary>
        private void ModifyConfig()
        {
            // Reads the same ShopConfig object that BtnSubmit_Click writes, so each control shows
            // exactly the field it saves to.
            ShopConfig siteConfig = SiteConfig.ShopConfig;
            TxtEmailOfDeliver.Text = siteConfig.EmailOfDeliver;
            TxtEmailOfInvoice.Text = siteConfig.EmailOfInvoice;
            TxtEmailOfOrderConfirm.Text =siteConfig.EmailOfOrderConfirm;
            TxtEmailOfReceiptMoney.Text = siteConfig.EmailOfReceiptMoney;
            TxtEmailOfRefund.Text = siteConfig.EmailOfRefund;
            TxtEmailOfSendCard.Text = siteConfig.EmailOfSendCard;
            // HtmlDecode turns the entities written by XmlEncode on save back into markup, so the
            // editor gets markup rather than escaped text.
            fcEditorOrderPrintFormat.Value = DataSecurity.HtmlDecode(siteConfig.OrderFormat);
            fcEditorConsignmentFormat.Value = DataSecurity.HtmlDecode( siteConfig.ConsignmentFormat);
            fcEditorOutOfStockLog.Value = DataSecurity.HtmlDecode(siteConfig.EmailOfSendOutOfStockLog);
            fcUnsubscribeEmail.Value = DataSecurity.HtmlDecode(siteConfig.UnsubscribeEmail);
        }
      
    }
}
