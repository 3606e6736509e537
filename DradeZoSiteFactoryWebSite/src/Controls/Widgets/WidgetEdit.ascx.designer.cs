namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    public partial class WidgetEdit
    {
        protected global::System.Web.UI.WebControls.TextBox TXTTitle;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList1;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
