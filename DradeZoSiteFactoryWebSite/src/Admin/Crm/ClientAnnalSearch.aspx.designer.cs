namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientAnnalSearch
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Label labTitle;
        protected global::System.Web.UI.WebControls.TextBox txtClientName;
        protected global::System.Web.UI.WebControls.TextBox txtContacter;
        protected global::System.Web.UI.WebControls.TextBox txtInputer;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlRelationType;
        protected global::DradeZo.Framework.Controls.DatePicker DpkRelationTime;
        protected global::System.Web.UI.WebControls.CompareValidator ValRelationTime;
        protected global::DradeZo.Framework.Controls.DatePicker DpkAnnalTime;
        protected global::System.Web.UI.WebControls.CompareValidator ValAnnalTime;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
    }
}
