namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class DenyReasons
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.Panel PnlPerson;
        protected System.Web.UI.WebControls.Label LblUserName;
        protected System.Web.UI.WebControls.Label LblAmount;
        protected System.Web.UI.WebControls.Label LblBalance;
        protected System.Web.UI.WebControls.Label LblTime;
        protected System.Web.UI.WebControls.TextBox TxtReasons;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Button BtnAction;
    }
}
