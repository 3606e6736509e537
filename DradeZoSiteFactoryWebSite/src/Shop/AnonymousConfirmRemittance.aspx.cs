/*
 * Records a customer's bank remittance against an order. The first load looks up the remittance
 * info by the OrderID query value, shows the order totals, prefills the outstanding amount and
 * keeps the info object in view state. The confirm button reads that object back, combines it with
 * the form to build a bankroll entry, and saves it. If the customer asks, it then mails the
 * webmaster before showing a success or error message.
 */
using System;
using System.Net.Mail;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.SmtpMail;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    /// <summary>
    /// 填写汇款信息无账户确认汇款
    /// </summary>
    public class AnonymousConfirmRemittance : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The title is set on every request, postbacks included.
            Page.Title = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_Localize1");
            if (!IsPostBack)
            {
                int orderId = RequestInt32("OrderID");
                RemittanceInfo remittanceInfo = Remittance.GetByOrderId(orderId);
                // The object is kept in view state so BtnConfirmRemittance_Click can use it
                // without a second lookup. Anything stored in view state must be serializable.
                ViewState["RemittanceInfo"] = remittanceInfo;
                // The labels, prefilled amount and bank list are filled only when a remittance
                // record was found.
                if (!remittanceInfo.IsNull)
                {
                    LblClientName.Text = remittanceInfo.ClientName;
                    LblUserName.Text = remittanceInfo.UserName;
                    LblOrderNum.Text = remittanceInfo.OrderNum;
                    LblMoneyTotal.Text = remittanceInfo.MoneyTotal.ToString("0.00");
                    LblMoneyReceipt.Text = remittanceInfo.MoneyReceipt.ToString("0.00");
                    // The localized template has {$OrderNum} replaced with the order's number. The
                    // same text is rebuilt later for the memo and the mail subject.
                    HdnMemo.Value = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_OrderRemit").Replace("{$OrderNum}", remittanceInfo.OrderNum);
                    // The outstanding amount is prefilled as total minus received, so a 300.00
                    // total with 120.00 received gives 180.00. The user may edit this figure
                    // before confirming.
                    TxtMoney.Text = (remittanceInfo.MoneyTotal - remittanceInfo.MoneyReceipt).ToString("0.00");
                    HdnOrderId.Value = remittanceInfo.OrderId.ToString();
                    HdnOrderNum.Value = remittanceInfo.OrderNum;

                    var bankInfos = Bank.GetListByEnabled();
                    foreach (BankInfo bankinfo in bankInfos)
                    {
                        // Only the short name is added, so it serves as both text and value, and
                        // SelectedValue later stores that short name as the bank.
                        DropBank.Items.Add(bankinfo.BankShortName);
                    }
                }
            }
        }

        //确认汇款
        protected void BtnConfirmRemittance_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // This is the object stored in view state on the first load.
                RemittanceInfo remittanceInfo = (RemittanceInfo)ViewState["RemittanceInfo"];
                // The entry is saved with status AuditNotPassed. The client, user and order come
                // from the stored remittance info, while the date, amount, bank and remark come
                // from the form.
                BankrollItemInfo bankrollItemInfo = new BankrollItemInfo()
                {
                    Bank = DropBank.SelectedValue,
                    ClientId = remittanceInfo.ClientId,
                    ClientName = remittanceInfo.ClientName,
                    CurrencyType = 1,
                    DateAndTime = DataConverter.CDate(DpkRemittanceDate.Text),
                    Inputer = remittanceInfo.UserName,
                    IP = Request.UserHostAddress,
                    LogTime = DateTime.Now,
                    Money = DataConverter.CDecimal(TxtMoney.Text),
                    MoneyType = 2, // 汇款
                    OrderId = remittanceInfo.OrderId,
                    UserName = remittanceInfo.UserName,
                    Remark = TxtRemark.Text.Trim(),
                    Status = BankrollItemStatus.AuditNotPassed,
                    Memo = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_OrderRemit").Replace("{$OrderNum}", remittanceInfo.OrderNum)
                };
                // The notification mail and the success message follow only when Add returns true.
                // Otherwise the error message is shown.
                if (BankrollItem.Add(bankrollItemInfo))
                {
                    // The mail is sent only when the customer ticked the box and a webmaster
                    // address is configured.
                    if (ChkSendMessageToMaster.Checked)
                    {
                        string mailAddress = SiteConfig.SiteInfo.WebmasterEmail;
                        if(!string.IsNullOrEmpty(mailAddress))
                        {
                            //向管理员发送汇款通知
                            SmtpMailSender mailSender = new SmtpMailSender
                            {
                                FromName = remittanceInfo.ClientName,
                                MailBody = TxtRemark.Text.Trim(),
                                Subject = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_OrderRemit").Replace("{$OrderNum}", remittanceInfo.OrderNum)
                            };
                            // The remark becomes the mail body. Reply-to is set to the client's
                            // email when one exists, so replying reaches the client.
                            mailSender.MailToAddressList.Add(new MailAddress(mailAddress));
                            if (!string.IsNullOrEmpty(remittanceInfo.Email))
                            {
                                mailSender.ReplyTo = new MailAddress(remittanceInfo.Email);
                            }
                            mailSender.Send();
                        }
                    }
                    // After the success message, the page points the customer back to the site's
                    // Default.aspx.
                    WriteSuccessMsg(GetGlobalDynamicPage("User_Shop_ConfirmRemittance_MsgAffirm"), "../Default.aspx");
                }
                else
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_ConfirmRemittance_ErrMsg"));
                }
            }
        }
        //返回
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            ResponseRedirect("../Default.aspx");
        }

        #region Web 窗体设计器生成的代码
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.Localize Localize2;
        protected global::System.Web.UI.WebControls.Label LblClientName;
        protected global::System.Web.UI.WebControls.Localize Localize3;
        protected global::System.Web.UI.WebControls.Label LblUserName;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TrPaymentContext;
        protected global::System.Web.UI.WebControls.Localize Localize4;
        protected global::System.Web.UI.WebControls.Localize Localize5;
        protected global::System.Web.UI.WebControls.Label LblOrderNum;
        protected global::System.Web.UI.WebControls.Localize Localize6;
        protected global::System.Web.UI.WebControls.Label LblMoneyTotal;
        protected global::System.Web.UI.WebControls.Localize Localize7;
        protected global::System.Web.UI.WebControls.Label LblMoneyReceipt;
        protected global::System.Web.UI.WebControls.Localize Localize8;
        protected DradeZo.Framework.Controls.DatePicker DpkRemittanceDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrRemittanceDate;
        protected DradeZo.Framework.Controls.DateValidator VdateRemittanceDate;
        protected global::System.Web.UI.WebControls.Localize Localize9;
        protected global::System.Web.UI.WebControls.TextBox TxtMoney;
        protected global::System.Web.UI.WebControls.Localize Localize10;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
        protected global::System.Web.UI.WebControls.CompareValidator ValcMoney;
        protected global::System.Web.UI.WebControls.Localize Localize11;
        protected global::System.Web.UI.WebControls.DropDownList DropBank;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValgBank;
        protected global::System.Web.UI.WebControls.Localize Localize12;
        protected global::System.Web.UI.WebControls.TextBox TxtRemark;
        protected global::System.Web.UI.WebControls.Localize Localize14;
        protected global::System.Web.UI.WebControls.CheckBox ChkSendMessageToMaster;
        protected global::System.Web.UI.WebControls.Localize Localize15;
        protected global::System.Web.UI.WebControls.Label LblMsg;
        protected global::System.Web.UI.WebControls.Button BtnConfirmRemittance;
        protected global::System.Web.UI.WebControls.Button BtnReturn;
        protected global::System.Web.UI.WebControls.HiddenField HdnReturnUrl;
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderId;
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderNum;
        protected global::System.Web.UI.WebControls.HiddenField HdnMemo;
        protected global::System.Web.UI.WebControls.HiddenField HdnSuccessMessage;
        #endregion
    }
}
