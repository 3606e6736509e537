namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceUI
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.ScriptManager SmgeProperties;

        protected global::System.Web.UI.WebControls.Literal LtrTitle;

        protected global::System.Web.UI.WebControls.TextBox TxtServiceTitle;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrTitle;

        protected global::DradeZo.SiteFactory.ModelControls.CrmSelectControl SelectClient;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrClientName;

        protected global::System.Web.UI.WebControls.DropDownList DropContacterID;

        protected global::DradeZo.SiteFactory.ModelControls.CrmSelectControl SelectProcessor;

        protected global::System.Web.UI.WebControls.DropDownList DropServiceType;

        protected global::System.Web.UI.WebControls.DropDownList DropServiceMode;

        protected global::System.Web.UI.WebControls.TextBox TxtServiceTime;

        protected global::DradeZo.Framework.Controls.DateValidator DateValidator1;

        protected global::System.Web.UI.WebControls.DropDownList DropTakeTime;

        protected global::System.Web.UI.WebControls.TextBox TxtServiceContent;

        protected global::System.Web.UI.WebControls.DropDownList DropServiceResult;

        protected global::System.Web.UI.WebControls.TextBox TxtFeedback;

        protected global::System.Web.UI.WebControls.TextBox TxtRemark;

        protected global::System.Web.UI.WebControls.Button BtnSave;

        protected global::System.Web.UI.WebControls.HiddenField HdnAction;

        protected global::System.Web.UI.WebControls.HiddenField HdnItemId;

        protected global::System.Web.UI.WebControls.Button BtnReturn;
    }
}
