namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ContacterShow
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.WebControls.Label LblClientId;

        protected global::System.Web.UI.WebControls.Label LblParenterId;

        protected global::System.Web.UI.WebControls.Label LblTrueName;

        protected global::System.Web.UI.WebControls.Label LblTitle;

        protected global::System.Web.UI.WebControls.Label LblDepartment;

        protected global::System.Web.UI.WebControls.Label LblPosition;

        protected global::System.Web.UI.WebControls.Label LblOperation;

        protected global::System.Web.UI.WebControls.Label LblUserType;

        protected global::System.Web.UI.WebControls.Label LblCountry;

        protected global::System.Web.UI.WebControls.Label LblProvince;

        protected global::System.Web.UI.WebControls.Label LblCity;

        protected global::System.Web.UI.WebControls.Label LblAddress;

        protected global::System.Web.UI.WebControls.Label LblZipCode;

        protected global::System.Web.UI.WebControls.Label LblOfficePhone;

        protected global::System.Web.UI.WebControls.Label LblHomePhone;

        protected global::System.Web.UI.WebControls.Label LblMobile;

        protected global::System.Web.UI.WebControls.Label LblFax;

        protected global::System.Web.UI.WebControls.Label LblPHS;

        protected global::System.Web.UI.WebControls.Label LblHomepage;

        protected global::System.Web.UI.WebControls.Label LblEmail;

        protected global::System.Web.UI.WebControls.Label LblQQ;

        protected global::System.Web.UI.WebControls.Label LblMSN;

        protected global::System.Web.UI.WebControls.Label LblICQ;

        protected global::System.Web.UI.WebControls.Label LblYahoo;

        protected global::System.Web.UI.WebControls.Label LblUC;

        protected global::System.Web.UI.WebControls.Label LblAim;

        protected global::System.Web.UI.WebControls.Label LblBirthday;

        protected global::System.Web.UI.WebControls.Label LblIDCard;

        protected global::System.Web.UI.WebControls.Label LblNativePlace;

        protected global::System.Web.UI.WebControls.Label LblNation;

        protected global::System.Web.UI.WebControls.Label LblSex;

        protected global::System.Web.UI.WebControls.Label LblMarriage;

        protected global::System.Web.UI.WebControls.Label LblEducation;

        protected global::System.Web.UI.WebControls.Label LblGraduateFrom;

        protected global::System.Web.UI.WebControls.Label LblInterestsOfLife;

        protected global::System.Web.UI.WebControls.Label LblInterestsOfCulture;

        protected global::System.Web.UI.WebControls.Label LblInterestsOfAmusement;

        protected global::System.Web.UI.WebControls.Label LblInterestsOfSport;

        protected global::System.Web.UI.WebControls.Label LblInterestsOfOther;

        protected global::System.Web.UI.WebControls.Label LblIncome;

        protected global::System.Web.UI.WebControls.Label LblFamily;

        protected global::System.Web.UI.WebControls.Repeater RptUser;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnModify;
    }
}
