namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class Score
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.Wizard WzdScore;

        protected global::System.Web.UI.WebControls.WizardStep WizardStep1;

        protected global::System.Web.UI.WebControls.DropDownList DropTest;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrtestName;

        protected global::System.Web.UI.WebControls.RadioButtonList RadlStatus;

        protected global::System.Web.UI.WebControls.Panel pnlstudentnum;

        protected global::System.Web.UI.WebControls.DropDownList Dropschoolname;

        protected global::System.Web.UI.WebControls.TextBox txtStuNum;

        protected global::System.Web.UI.WebControls.Panel pnlclass;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.DropDownList dropSchool;

        protected global::System.Web.UI.UpdatePanel UpdatePanel3;

        protected global::System.Web.UI.WebControls.DropDownList dropGrade;

        protected global::System.Web.UI.UpdatePanel UpdatePanel4;

        protected global::System.Web.UI.WebControls.DropDownList dropClass;

        protected global::System.Web.UI.WebControls.Panel Panel1;

        protected global::System.Web.UI.WebControls.RadioButtonList RadlInsertType;

        protected global::System.Web.UI.WebControls.WizardStep WizardStep2;

        protected global::System.Web.UI.WebControls.Label lbltName;

        protected global::System.Web.UI.WebControls.Label lblStudent;

        protected global::System.Web.UI.WebControls.Panel pnlone;

        protected global::System.Web.UI.UpdatePanel Udp1;

        protected global::System.Web.UI.WebControls.DropDownList DrpStudent;

        protected global::System.Web.UI.WebControls.Panel pnltable;

        protected global::System.Web.UI.WebControls.Repeater rptstudent;

        protected global::System.Web.UI.WebControls.Panel pnlmsg2;

        protected global::System.Web.UI.WebControls.Label lblerrmsg;

        protected global::System.Web.UI.WebControls.Panel pnl;

        protected global::System.Web.UI.WebControls.Label lblerrg;

        protected global::System.Web.UI.WebControls.Panel pnlmsg;

        protected global::System.Web.UI.UpdatePanel UpdatePanel5;

        protected global::System.Web.UI.WebControls.Repeater RptScore;

        protected global::System.Web.UI.WebControls.Label lblmsg;

        protected global::System.Web.UI.WebControls.Panel pnlbtaddonly;

        protected global::System.Web.UI.WebControls.Button btnonesavescore;

        protected global::System.Web.UI.WebControls.Panel pnlbtaddtable;

        protected global::System.Web.UI.WebControls.Button btnonesavetablescore;

        protected global::AjaxControlToolkit.TabContainer Tabs;

        protected global::AjaxControlToolkit.TabPanel TabPanel;
    }
}
