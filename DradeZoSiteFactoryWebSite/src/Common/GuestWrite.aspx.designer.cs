namespace DradeZo.SiteFactory.WebSite.Common
{
    public partial class GuestWrite
    {
        protected global::System.Web.UI.WebControls.Localize Localize2;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager SmContent;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedRepeater ContentForm;

        protected global::System.Web.UI.WebControls.Button EBtnSubmit;

        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
