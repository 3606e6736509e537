namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class TargetScore
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected System.Web.UI.ScriptManager ScriptManager1;

        protected System.Web.UI.WebControls.Wizard WzdScore;

        protected System.Web.UI.WebControls.WizardStep WizardStep1;

        protected System.Web.UI.WebControls.RadioButtonList RadlStatus;

        protected System.Web.UI.WebControls.Panel pnlstudentnum;

        protected System.Web.UI.WebControls.DropDownList Dropschoolname;

        protected System.Web.UI.WebControls.TextBox txtStuNum;

        protected System.Web.UI.WebControls.Panel pnlclass;

        protected System.Web.UI.UpdatePanel UpdatePanel1;

        protected System.Web.UI.WebControls.DropDownList dropSchool;

        protected System.Web.UI.UpdatePanel UpdatePanel3;

        protected System.Web.UI.WebControls.DropDownList dropGrade;

        protected System.Web.UI.UpdatePanel UpdatePanel4;

        protected System.Web.UI.WebControls.DropDownList dropClass;

        protected System.Web.UI.WebControls.Panel Panel1;

        protected System.Web.UI.WebControls.Label lblstepMsg;

        protected System.Web.UI.WebControls.WizardStep WizardStep2;

        protected System.Web.UI.WebControls.Label lblStudent;

        protected System.Web.UI.WebControls.Repeater rptstudent;

        protected System.Web.UI.WebControls.Panel pnlmsg;

        protected System.Web.UI.WebControls.Label lblerrmsg;

        protected System.Web.UI.WebControls.Label lblmsg;

        protected System.Web.UI.WebControls.Button btnonesavescore;

        protected AjaxControlToolkit.TabContainer Tabs;

        protected AjaxControlToolkit.TabPanel TabPanel;
    }
}
