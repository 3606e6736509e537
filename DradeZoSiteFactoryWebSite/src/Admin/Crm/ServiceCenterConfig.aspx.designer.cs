namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceCenterConfig
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox TxtProductVersion;
        protected global::System.Web.UI.WebControls.TextBox TxtDBType;
        protected global::System.Web.UI.WebControls.TextBox TxtSystemType;
        protected global::System.Web.UI.WebControls.TextBox TxtDifficulty;
        protected global::System.Web.UI.WebControls.TextBox TxtQueryReplyText;
        protected global::System.Web.UI.WebControls.TextBox TxtPhoneNum;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.CheckBox ChkAll;
        protected global::System.Web.UI.WebControls.CheckBoxList ChkListGroup;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
