namespace DradeZo.SiteFactory.WebSite
{
    public partial class ConfirmSubscribeEmail
    {
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
