/*
 * Lets a buyer report a bank remittance for an order. Page_Load looks up the remittance data for
 * the OrderID query value, shows the order totals, pre-fills the amount still owed and the enabled
 * banks, and keeps the looked-up record in ViewState. The confirm click reads that record back and
 * records an incoming bankroll entry, marked unchecked, from the form values. It then optionally
 * mails the webmaster and shows a success or error message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Components.SmtpMail;
using System.Net.Mail;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public class AnonymousConfirmRemittance : DynamicPage
    {
        protected Localize Localize13;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected Localize Localize1;
        protected Localize Localize2;
        protected Label LblClientName;
        protected Localize Localize3;
        protected Label LblUserName;
        protected HtmlTableRow TrPaymentContext;
        protected Localize Localize4;
        protected Localize Localize5;
        protected Label LblOrderNum;
        protected Localize Localize6;
        protected Label LblMoneyTotal;
        protected Localize Localize7;
        protected Label LblMoneyReceipt;
        protected Localize Localize8;
        protected TextBox TxtDateAndTime;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrRemittanceDate;
        protected RegularExpressionValidator ValeDateAndTime;
        protected Localize Localize9;
        protected TextBox TxtMoney;
        protected Localize Localize10;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
        protected CompareValidator ValcMoney;
        protected Localize Localize11;
        protected DropDownList DropBank;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValgBank;
        protected Localize Localize12;
        protected TextBox TxtRemark;
        protected Localize Localize14;
        protected CheckBox ChkSendMessageToMaster;
        protected Localize Localize15;
        protected Label LblMsg;
        protected Button BtnConfirmRemittance;
        protected Button BtnReturn;
        protected HiddenField HdnReturnUrl;
        protected HiddenField HdnOrderId;
        protected HiddenField HdnOrderNum;
        protected HiddenField HdnMemo;
        protected HiddenField HdnSuccessMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request, postbacks included.
            Page.Title = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_Localize1");
            if (!IsPostBack)
            {
                int orderId = RequestInt32("OrderID");
                RemittanceInfo info = Bll.Shop.Remittance.GetByOrderId(orderId);
                // Stored whether or not the lookup IsNull, so BtnConfirmRemittance_Click reads the
                // same record on postback without another lookup.
                ViewState["RemittanceInfo"] = info;
                if (!info.IsNull)
                {
                    LblClientName.Text = info.ClientName;
                    LblUserName.Text = info.UserName;
                    LblOrderNum.Text = info.OrderNum;
                    LblMoneyTotal.Text = info.MoneyTotal.ToString("0.00");
                    LblMoneyReceipt.Text = info.MoneyReceipt.ToString("0.00");
                    // The order number is placed into the localized memo text through its
                    // {$OrderNum} placeholder.
                    HdnMemo.Value = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_OrderRemit").Replace("{$OrderNum}", info.OrderNum);
                    // Defaults to the outstanding balance: a total of 100.00 with 30.00 already
                    // received pre-fills 70.00.
                    TxtMoney.Text = (info.MoneyTotal - info.MoneyReceipt).ToString("0.00");
                    HdnOrderId.Value = info.OrderId.ToString();
                    HdnOrderNum.Value = info.OrderNum;
                    // Pre-filled with the current local time to the minute, in the format the date
                    // validators check.
                    TxtDateAndTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                    IList<BankInfo> list = Bank.GetListByEnabled();
                    string defaultbank = string.Empty;
                    // Every enabled bank is listed by short name, which is both text and value; if
                    // several are marked default, the last one wins.
                    foreach (BankInfo bank in list)
                    {
                        DropBank.Items.Add(bank.BankShortName);
                        if (bank.IsDefault)
                        {
                            defaultbank = bank.BankShortName;
                        }
                    }
                    if (!string.IsNullOrEmpty(defaultbank))
                    {
                        DropBank.SelectedValue = defaultbank;
                    }
                }
            }
        }

        /// <summary>
        /// 确认汇款
        /// </summary>
        protected void BtnConfirmRemittance_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // Record saved by Page_Load on the first request.
                RemittanceInfo remit = (RemittanceInfo)ViewState["RemittanceInfo"];
                // The entry is an incoming RMB payment with UnCheck status; amount, date, bank and
                // remark come from the form, and client, user and order come from the stored
                // record.
                BankrollItemInfo info1 = new BankrollItemInfo
                {
                    Bank = DropBank.SelectedValue,
                    ClientId = remit.ClientId,
                    ClientName = remit.ClientName,
                    CurrencyType = (int)CurrencyType.RMB,
                    DateAndTime = DataConverter.CDate(TxtDateAndTime.Text.Trim()),
                    Inputer = remit.UserName,
                    IP = Request.UserHostAddress,
                    LogTime = DateTime.Now,
                    Money = DataConverter.CDecimal(TxtMoney.Text),
                    MoneyType = (int)MoneyType.Receive,
                    OrderId = remit.OrderId,
                    UserName = remit.UserName,
                    Remark = TxtRemark.Text.Trim(),
                    Status = BankrollItemStatus.UnCheck,
                    Memo = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_OrderRemit").Replace("{$OrderNum}", remit.OrderNum),
                };

                // Mail is only attempted after the bankroll entry has been stored.
                if (Bll.Accessories.BankrollItem.Add(info1))
                {
                    #region 发送邮件通知管理员
                    if (ChkSendMessageToMaster.Checked)
                    {
                        // No mail is sent when the site has no webmaster address configured.
                        string masterEmail = SiteConfig.SiteInfo.WebmasterEmail;
                        if (!string.IsNullOrEmpty(masterEmail))
                        {
                            SmtpMailSender mailSender = new SmtpMailSender();
                            // The mail shows the client's name as sender, the remark as body and
                            // the order memo text as subject.
                            mailSender.FromName = remit.ClientName;
                            mailSender.MailBody = TxtRemark.Text.Trim();
                            mailSender.MailToAddressList.Add(new MailAddress(masterEmail));
                            mailSender.Subject = GetGlobalDynamicPage("User_Shop_ConfirmRemittance_OrderRemit").Replace("{$OrderNum}", remit.OrderNum);

                            // Replies go to the client's own address when the record has one.
                            if (!string.IsNullOrEmpty(remit.Email))
                            {
                                mailSender.ReplyTo = new MailAddress(remit.Email);
                            }

                            mailSender.Send();
                        }
                    }
                    #endregion
                    // On success the user is pointed back to the site home page.
                    WriteSuccessMsg(GetGlobalDynamicPage("User_Shop_ConfirmRemittance_MsgAffirm"), "../Default.aspx");
                }
                else
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_ConfirmRemittance_ErrMsg"));
                }
            }
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            // Leaves the form without recording anything.
            ResponseRedirect("../Default.aspx");
        }
    }
}
