namespace DradeZo.SiteFactory.WebSite.Editor.Editor.plugins.ShortCutContent
{
    public partial class ShortCutContent
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList DropShortCutContent;
        protected global::System.Web.UI.WebControls.Label LblShortCutTip;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ELblShortCutTip;
        protected global::System.Web.UI.WebControls.TextBox TxtShortCutContent;
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LblShortCutContent;
    }
}
