namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public partial class MyWorktable
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptMyWorktable;

        protected global::System.Web.UI.WebControls.RadioButtonList Worktable_themes;

        protected global::System.Web.UI.WebControls.Button SaveWorktable;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ELtr;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::DradeZo.SiteFactory.WebSite.Controls.Widgets.WidgetZone WidgetZone1;
    }
}
