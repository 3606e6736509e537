namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    public partial class RegisterCommissionDetail
    {
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Localize Localize2;
        protected global::DradeZo.Framework.Controls.DatePicker DpkStartDate;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrDpkStartDate;
        protected global::DradeZo.Framework.Controls.RegexValidator VdateStartDate;
        protected global::System.Web.UI.WebControls.Localize Localize3;
        protected global::DradeZo.Framework.Controls.DatePicker DpkEndDate;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrDpkEndDate;
        protected global::DradeZo.Framework.Controls.RegexValidator VdateEndDate;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.HiddenField HdnCommissionStatus;
        protected global::System.Web.UI.WebControls.HiddenField HdnUserName;
        protected global::System.Web.UI.WebControls.HiddenField HdnListType;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvRegister;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsSearch;
    }
}
