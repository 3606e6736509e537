namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class MailSubscriptionConfig
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.TextBox txtSubscriptionName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvSubscriptionItems;
        protected System.Web.UI.WebControls.Button BtnDelAll;
    }
}
