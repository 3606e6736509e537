namespace DradeZo.SiteFactory.WebSite.User.Contents
{
    public partial class Content
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager SmContent;

        protected global::DradeZo.Framework.Controls.AlternateLiteral LblTitle;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedRepeater ContentForm;

        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
