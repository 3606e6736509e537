namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    public partial class WidgetZone
    {
        protected global::System.Web.UI.WebControls.PlaceHolder leftco;

        protected global::System.Web.UI.WebControls.PlaceHolder rightco;
    }
}
