namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class AddPayment
    {
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.Localize Localize2;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::System.Web.UI.WebControls.Localize Localize3;
        protected global::System.Web.UI.WebControls.TextBox TxtClientName;
        protected global::System.Web.UI.WebControls.Localize Localize4;
        protected global::System.Web.UI.WebControls.TextBox TxtBalance;
        protected global::System.Web.UI.WebControls.Localize Localize5;
        protected global::System.Web.UI.WebControls.TextBox TxtOverdraft;
        protected global::System.Web.UI.WebControls.Localize Localize6;
        protected global::System.Web.UI.WebControls.Localize Localize7;
        protected global::System.Web.UI.WebControls.TextBox TxtOrderNum;
        protected global::System.Web.UI.WebControls.Localize Localize8;
        protected global::System.Web.UI.WebControls.TextBox TxtMoneyTotal;
        protected global::System.Web.UI.WebControls.Localize Localize9;
        protected global::System.Web.UI.WebControls.TextBox TxtMoneyReceipt;
        protected global::System.Web.UI.WebControls.Localize Localize10;
        protected global::System.Web.UI.WebControls.TextBox TxtMoney;
        protected global::System.Web.UI.WebControls.Localize Localize11;
        protected global::DradeZo.Framework.Controls.MoneyValidator Vmoney;
        protected global::System.Web.UI.WebControls.Localize Localize12;
        protected global::System.Web.UI.WebControls.Label lblPartPayAge;
        protected global::System.Web.UI.WebControls.Localize Localize14;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trPayPassword;
        protected global::System.Web.UI.WebControls.Panel panPayPassword;
        protected global::System.Web.UI.WebControls.Localize Localize15;
        protected global::System.Web.UI.WebControls.TextBox TxtPayPassword;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblHrefSetPayPassword;
        protected global::System.Web.UI.WebControls.Button BtnSave;
        protected global::System.Web.UI.WebControls.Label LabMessage;
    }
}
