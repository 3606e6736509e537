namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientDelete
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.RadioButton RadAll;
        protected global::System.Web.UI.WebControls.RadioButton RadGroup;
        protected global::System.Web.UI.WebControls.CheckBoxList ChklGroup;
        protected global::System.Web.UI.WebControls.RadioButton RadClientID;
        protected global::System.Web.UI.WebControls.TextBox TxtClientIDList;
        protected global::System.Web.UI.WebControls.CustomValidator ValxClientIDList;
        protected global::System.Web.UI.WebControls.CheckBoxList ChklExclusion;
        protected global::System.Web.UI.WebControls.CheckBoxList ChklDelInfo;
        protected global::System.Web.UI.WebControls.Button BtnDelete;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
