/*
 * Edits the bank account record of the user named in the UserName request value. The first GET
 * fills the form from UserAccount and keeps the record id in a hidden field. The update button
 * reloads the record by user name, copies the form values and that id onto it, and saves it. It
 * then shows a success or failure message that leads back to AccountManage.aspx. A server
 * validator requires at least one of the account and card number fields.
 */
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.Web.UI;
using System;
using System.Web.UI;
using DradeZo.Framework.Common;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public class Account : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected TextBox TxtBankName;

        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrBankShortName;

        protected TextBox TxtOpeningBank;

        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrBankName;

        protected TextBox TxtHolderName;

        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrHolderName;

        protected TextBox TxtAccount;

        protected CustomValidator ValxAccounts;

        protected TextBox TxtCardNum;

        protected Button BtnUpdate;

        protected HiddenField HdnId;

        /// <summary>
        /// Read once when the page object is built, so every handler of the request uses the same
        /// user name.
        /// </summary>
        private readonly string m_UserName = RequestString("UserName");

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                var bankInfo = UserAccount.GetUserAccountInfoByUserName(m_UserName);
                TxtOpeningBank.Text = bankInfo.OpeningBank;
                TxtHolderName.Text = bankInfo.HolderName;
                TxtAccount.Text = bankInfo.Account;
                TxtCardNum.Text = bankInfo.CardNum;
                TxtBankName.Text = bankInfo.Bank;
                // The id makes a round trip through the hidden field and is parsed back with
                // DataConverter.CLng when the update is saved.
                HdnId.Value = bankInfo.ID.ToString();
            }
        }

        protected void BtnUpdate_Click(object sender, EventArgs e)
        {
            var bank = UserAccount.GetUserAccountInfoByUserName(m_UserName);
            bank.Account = TxtAccount.Text;
            bank.HolderName = TxtHolderName.Text;
            bank.UserName = m_UserName;
            bank.OpeningBank = TxtOpeningBank.Text;
            bank.Bank = TxtBankName.Text;
            bank.CardNum = TxtCardNum.Text;
            // The saved id comes from the hidden field and not from the record just loaded by user
            // name.
            bank.ID = DataConverter.CLng(HdnId.Value);
            if (UserAccount.Update(bank))
            {
                WriteSuccessMsg("修改成功！", "AccountManage.aspx");
            }
            else
            {
                WriteErrMsg("修改失败！", "AccountManage.aspx");
            }
        }

        protected void ValxAccounts_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // The field is invalid only when both values are empty; for example, an empty account
            // with a card number filled in passes.
            if (string.IsNullOrEmpty(TxtAccount.Text) && string.IsNullOrEmpty(TxtCardNum.Text))
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }
    }
}
