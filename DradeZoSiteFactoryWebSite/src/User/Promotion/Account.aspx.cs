/*
 * Lets the signed-in user view and save the bank account details used for promotion payments. On
 * the first request, Page_Load fills the text boxes from the stored record found by user name. On
 * a valid postback, BtnUpdate_Click builds a fresh record from the boxes and either updates or
 * adds it, depending on whether the user already has one. ValxAccounts_ServerValidate feeds into
 * the page validity that BtnUpdate_Click checks first, and the user name held in m_UserName keys
 * every lookup, update and add.
 */
namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    public class Account : DradeZo.SiteFactory.Web.UI.UserPage
    {
        protected System.Web.UI.WebControls.Literal LitTitle;
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Localize Localize7;
        protected System.Web.UI.WebControls.Localize Localize1;
        protected System.Web.UI.WebControls.TextBox TxtBankName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrBankShortName;
        protected System.Web.UI.WebControls.Localize Localize2;
        protected System.Web.UI.WebControls.TextBox TxtOpeningBank;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrBankName;
        protected System.Web.UI.WebControls.Localize Localize3;
        protected System.Web.UI.WebControls.TextBox TxtHolderName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrHolderName;
        protected System.Web.UI.WebControls.Localize Localize4;
        protected System.Web.UI.WebControls.TextBox TxtAccount;
        protected System.Web.UI.WebControls.CustomValidator ValxAccounts;
        protected System.Web.UI.WebControls.Localize Localize5;
        protected System.Web.UI.WebControls.TextBox TxtCardNum;
        protected System.Web.UI.WebControls.Button BtnUpdate;
        protected System.Web.UI.WebControls.HiddenField HdnId;

        /// <summary>
        /// Read once when the page object is constructed, which happens on every request, so it
        /// always reflects the user of the current request.
        /// </summary>
        private string m_UserName = DradeZo.Framework.Components.PEContext.Current.User.UserName;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Page_Load runs before the button's click handler, so refilling the boxes on postback
            // would overwrite what the user just typed before BtnUpdate_Click reads it.
            if (base.IsPostBack)
            {
                return;
            }
            base.Page.Title = Resources.DynamicPageResources.User_Promotion_Account_Title;
            DradeZo.SiteFactory.Model.Promotion.UserAccountInfo info = DradeZo.SiteFactory.Bll.Promotion.UserAccount.GetUserAccountInfoByUserName(m_UserName);
            this.TxtOpeningBank.Text = info.OpeningBank;
            this.TxtHolderName.Text = info.HolderName;
            this.TxtAccount.Text = info.Account;
            this.TxtCardNum.Text = info.CardNum;
            this.TxtBankName.Text = info.Bank;
            this.HdnId.Value = info.ID.ToString();
        }

        protected void BtnUpdate_Click(object sender, System.EventArgs e)
        {
            // IsValid combines every validator on the page: the required-field validators and the
            // custom account-or-card check. A failure of any one of them saves nothing.
            if (!base.IsValid)
            {
                return;
            }
            // Queried before the record is built; this flag alone decides whether Update or Add
            // runs below.
            bool result = DradeZo.SiteFactory.Bll.Promotion.UserAccount.Exists(m_UserName);
            DradeZo.SiteFactory.Model.Promotion.UserAccountInfo accountInfo = new DradeZo.SiteFactory.Model.Promotion.UserAccountInfo();
            // Every text value goes through DataSecurity.FilterBadChar before it is stored; the
            // user name does not, because it comes from the context rather than the form.
            accountInfo.Account = DradeZo.Framework.Common.DataSecurity.FilterBadChar(this.TxtAccount.Text);
            accountInfo.HolderName = DradeZo.Framework.Common.DataSecurity.FilterBadChar(this.TxtHolderName.Text);
            accountInfo.UserName = m_UserName;
            accountInfo.OpeningBank = DradeZo.Framework.Common.DataSecurity.FilterBadChar(this.TxtOpeningBank.Text);
            accountInfo.Bank = DradeZo.Framework.Common.DataSecurity.FilterBadChar(this.TxtBankName.Text);
            accountInfo.CardNum = DradeZo.Framework.Common.DataSecurity.FilterBadChar(this.TxtCardNum.Text);
            // The ID is copied from the stored record so that Update in the branch below targets
            // the user's existing row rather than a new one.
            accountInfo.ID = DradeZo.SiteFactory.Bll.Promotion.UserAccount.GetUserAccountInfoByUserName(m_UserName).ID;
            // There are four outcomes (update succeeded or failed, add succeeded or failed), and
            // each shows its own resource message.
            if (result)
            {
                if (DradeZo.SiteFactory.Bll.Promotion.UserAccount.Update(accountInfo))
                {
                    this.WriteSuccessMsg(Resources.DynamicPageResources.User_Promotion_Accoun_ListItem8);
                }
                else
                {
                    this.WriteErrMsg(Resources.DynamicPageResources.User_Promotion_Accoun_ListItem9);
                }
            }
            else if (DradeZo.SiteFactory.Bll.Promotion.UserAccount.Add(accountInfo))
            {
                this.WriteSuccessMsg(Resources.DynamicPageResources.User_Promotion_Accoun_ListItem10);
            }
            else
            {
                this.WriteErrMsg(Resources.DynamicPageResources.User_Promotion_Accoun_ListItem11);
            }
        }

        protected void ValxAccounts_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            // At least one of the two numbers must be entered. For example, an empty account with
            // card "6222" is valid, while both empty is invalid. A box holding only spaces is not
            // empty and passes.
            if (string.IsNullOrEmpty(this.TxtAccount.Text) && string.IsNullOrEmpty(this.TxtCardNum.Text))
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
