namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class StudentView
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Label LblSchoolName;
        protected global::System.Web.UI.WebControls.Label LblGradeName;
        protected global::System.Web.UI.WebControls.Label LblClassName;
        protected global::System.Web.UI.WebControls.Label LblServiceTermUnit;
        protected global::System.Web.UI.WebControls.Label LblSchoolNum;
        protected global::System.Web.UI.WebControls.Label LblStudentName;
        protected global::System.Web.UI.WebControls.Label LblSex;
        protected global::System.Web.UI.WebControls.Label LblFolk;
        protected global::System.Web.UI.WebControls.Label LblPlace;
        protected global::System.Web.UI.WebControls.Label LblPolitics;
        protected global::System.Web.UI.WebControls.Label LblBirthday;
        protected global::System.Web.UI.WebControls.Label LblHousemaster;
        protected global::System.Web.UI.WebControls.Label LblEnrollment;
        protected global::System.Web.UI.WebControls.Label LblHouseAddress;
        protected global::System.Web.UI.WebControls.Label LblTelNum;
        protected global::System.Web.UI.WebControls.Label LblRemark;
        protected global::System.Web.UI.WebControls.Button btnreturn;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnPrint;
    }
}
