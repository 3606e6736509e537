namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class ScoreManager
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.WebControls.DropDownList DropTest;

        protected global::System.Web.UI.WebControls.RadioButtonList RadlStatus;

        protected global::System.Web.UI.WebControls.Panel pnlstudentnum;

        protected global::System.Web.UI.WebControls.DropDownList Dropschoolname;

        protected global::System.Web.UI.WebControls.TextBox txtStuNum;

        protected global::System.Web.UI.WebControls.Panel pnlclass;

        protected global::System.Web.UI.WebControls.DropDownList dropSchool;

        protected global::System.Web.UI.WebControls.DropDownList dropGrade;

        protected global::System.Web.UI.WebControls.DropDownList dropClass;

        protected global::System.Web.UI.WebControls.Panel Panel1;

        protected global::System.Web.UI.WebControls.Label lbltName;

        protected global::System.Web.UI.WebControls.Label lblStudent;

        protected global::DradeZo.Framework.Controls.ExtendedGridView GridView1;
    }
}
