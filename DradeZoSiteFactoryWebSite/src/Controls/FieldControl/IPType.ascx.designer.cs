namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class IPType
    {
        protected global::System.Web.UI.WebControls.Label LabUserIp;
    }
}
