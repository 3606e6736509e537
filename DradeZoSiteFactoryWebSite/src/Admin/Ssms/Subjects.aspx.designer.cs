namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class Subjects
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::DradeZo.Framework.Controls.AlternateLiteral AltrTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtSubject;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrSubjectName;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlStatus;
        protected global::DradeZo.Framework.Controls.AlternateButton BtnSubmit;
        protected global::AjaxControlToolkit.TabContainer Tabs;
        protected global::AjaxControlToolkit.TabPanel TabPanel;
    }
}
