namespace DradeZo.SiteFactory.WebSite
{
    public partial class WebForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager SmContent;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedRepeater RepModel;

        protected global::System.Web.UI.WebControls.TextBox TxtValCode;

        protected global::DradeZo.Framework.Controls.AlternateButton BtnSubmit;
    }
}
