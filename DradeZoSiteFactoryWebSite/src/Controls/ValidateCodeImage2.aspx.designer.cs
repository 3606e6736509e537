namespace DradeZo.SiteFactory.WebSite.Controls
{
    public partial class ValidateCodeImage2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::DradeZo.Framework.Controls.ValidateCodeImage ValidateCodeImage1;
    }
}
