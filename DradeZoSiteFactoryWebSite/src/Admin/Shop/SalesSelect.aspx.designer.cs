namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SalesSelect
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedCheckBoxList EChklSales;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsSelectSales;
        protected global::DradeZo.Framework.Controls.DatePicker DpkStarTime;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::DradeZo.Framework.Controls.RegexValidator VregStarTime;
        protected global::DradeZo.Framework.Controls.DatePicker DpkEndTime;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::DradeZo.Framework.Controls.RegexValidator VregEndTime;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnSearch;
    }
}
