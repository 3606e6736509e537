namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class ImageCropper
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::DradeZo.Framework.Controls.OneClickButton BtnCreate;

        protected global::System.Web.UI.WebControls.HiddenField HdnVariables;
    }
}
