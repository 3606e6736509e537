namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class BoolType
    {
        protected global::System.Web.UI.WebControls.CheckBox ChkBoolean;
    }
}
