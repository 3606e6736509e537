namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class TotalSale
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.DatePicker DpkBeginDate;
        protected global::DradeZo.Framework.Controls.DatePicker DpkEndDate;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.WebControls.Label LblTotalMoney;
        protected global::System.Web.UI.WebControls.Label LblTotalOrder;
        protected global::System.Web.UI.WebControls.Label LblAverageMoneyByTotalOrder;
        protected global::System.Web.UI.WebControls.Label LblTotalMoney1;
        protected global::System.Web.UI.WebControls.Label LblTotalHits;
        protected global::System.Web.UI.WebControls.Label LblAverageMoneyByTotalHits;
        protected global::System.Web.UI.WebControls.Label LblTotalOrder1;
        protected global::System.Web.UI.WebControls.Label LblTotalHits2;
        protected global::System.Web.UI.WebControls.Label LblAverageOrderByHits;
        protected global::System.Web.UI.WebControls.Label LblHaveOrderOfMember;
        protected global::System.Web.UI.WebControls.Label LblTotalMember;
        protected global::System.Web.UI.WebControls.Label LblAverageHaveOrderByMember;
        protected global::System.Web.UI.WebControls.Label LblTotalOrder2;
        protected global::System.Web.UI.WebControls.Label LblTotalMember1;
        protected global::System.Web.UI.WebControls.Label LblAverageOrderOfMember;
    }
}
