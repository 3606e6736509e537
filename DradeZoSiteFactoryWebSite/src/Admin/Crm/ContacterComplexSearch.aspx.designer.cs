namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ContacterComplexSearch
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TBodyPerson;
        protected global::System.Web.UI.WebControls.TextBox TxtTrueName;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlUserType;
        protected global::DradeZo.SiteFactory.ExtendedControls.CrmSelectControl ClientSelect;
        protected global::DradeZo.SiteFactory.ExtendedControls.CrmSelectControl SelectContacter;
        protected global::System.Web.UI.WebControls.TextBox TxtDepartment;
        protected global::System.Web.UI.WebControls.TextBox TxtTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtOperation;
        protected global::System.Web.UI.WebControls.TextBox TxtPosition;
        protected global::DradeZo.SiteFactory.WebSite.Controls.RegionControl Region1;
        protected global::System.Web.UI.WebControls.TextBox TxtAddress;
        protected global::System.Web.UI.WebControls.TextBox TxtZipCode;
        protected global::DradeZo.Framework.Controls.RegexValidator VzipZipCode;
        protected global::System.Web.UI.WebControls.TextBox TxtOfficePhone;
        protected global::System.Web.UI.WebControls.TextBox TxtHomePhone;
        protected global::System.Web.UI.WebControls.TextBox TxtMobile;
        protected global::System.Web.UI.WebControls.TextBox TxtFax;
        protected global::System.Web.UI.WebControls.TextBox TxtPHS;
        protected global::System.Web.UI.WebControls.TextBox TxtHomepage;
        protected global::System.Web.UI.WebControls.TextBox TxtEmail;
        protected global::System.Web.UI.WebControls.TextBox TxtQQ;
        protected global::System.Web.UI.WebControls.TextBox TxtMSN;
        protected global::System.Web.UI.WebControls.TextBox TxtICQ;
        protected global::System.Web.UI.WebControls.TextBox TxtYahoo;
        protected global::System.Web.UI.WebControls.TextBox TxtUC;
        protected global::System.Web.UI.WebControls.TextBox TxtAim;
        protected global::DradeZo.Framework.Controls.DatePicker DpkBirthday;
        protected global::DradeZo.Framework.Controls.RegexValidator Vdate;
        protected global::System.Web.UI.WebControls.TextBox TxtIDCard;
        protected global::System.Web.UI.WebControls.TextBox TxtNativePlace;
        protected global::System.Web.UI.WebControls.TextBox TxtNation;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlSex;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlMarriage;
        protected global::System.Web.UI.WebControls.DropDownList DropEducation;
        protected global::System.Web.UI.WebControls.TextBox TxtGraduateFrom;
        protected global::System.Web.UI.WebControls.TextBox TxtInterestsOfLife;
        protected global::System.Web.UI.WebControls.TextBox TxtInterestsOfCulture;
        protected global::System.Web.UI.WebControls.TextBox TxtInterestsOfAmusement;
        protected global::System.Web.UI.WebControls.TextBox TxtInterestsOfSport;
        protected global::System.Web.UI.WebControls.TextBox TxtInterestsOfOther;
        protected global::System.Web.UI.WebControls.DropDownList DropIncome;
        protected global::System.Web.UI.WebControls.TextBox TxtFamily;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
    }
}
