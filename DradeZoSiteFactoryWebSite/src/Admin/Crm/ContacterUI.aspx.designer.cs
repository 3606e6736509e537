namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ContacterUI
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager SmgeRegion;
        protected global::DradeZo.SiteFactory.ExtendedControls.CrmSelectControl ClientSelect;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrClientId;
        protected global::DradeZo.SiteFactory.ExtendedControls.CrmSelectControl SelectContacter;
        protected global::System.Web.UI.WebControls.TextBox TxtTrueName;
        protected global::System.Web.UI.WebControls.TextBox TxtTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtDepartment;
        protected global::System.Web.UI.WebControls.TextBox TxtPosition;
        protected global::System.Web.UI.WebControls.TextBox TxtOperation;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlUserType;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tips;
        protected global::DradeZo.SiteFactory.WebSite.Controls.Crm.LiaisonInformation LiaisonInformation1;
        protected global::DradeZo.SiteFactory.WebSite.Controls.Crm.PersonalInformation PersonalInformation1;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
