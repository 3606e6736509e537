namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class ProductStyle
    {
        protected global::System.Web.UI.ScriptManagerProxy ScriptManagerProxy;

        protected global::System.Web.UI.WebControls.TextBox TxtStyle;

        protected global::System.Web.UI.WebControls.Panel DropPanel;

        protected global::System.Web.UI.UpdatePanel UpnlSelectStyle;

        protected global::System.Web.UI.WebControls.Repeater RptSelectStyleItem;

        protected global::AjaxControlToolkit.DropDownExtender DDE;
    }
}
