namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class MailSubscribes
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.CheckBoxList cblSubscriptionItems;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvMailSubscribes;
        protected DradeZo.Framework.Controls.AspNetPager anpMailList;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton btnDelete;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton btnSendMail;
    }
}
