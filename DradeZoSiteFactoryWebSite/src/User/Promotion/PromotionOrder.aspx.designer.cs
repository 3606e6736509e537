namespace DradeZo.SiteFactory.WebSite.User.Promotion
{
    public partial class PromotionOrder
    {
        protected global::System.Web.UI.WebControls.Literal LitTitle;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::DradeZo.Framework.Controls.DatePicker DpkStartDate;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrDpkStartDate;
        protected global::DradeZo.Framework.Controls.RegexValidator VdateStartDate;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::DradeZo.Framework.Controls.DatePicker DpkEndDate;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrDpkEndDate;
        protected global::DradeZo.Framework.Controls.RegexValidator VdateEndDate;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.DropDownList DropOrderStatus;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::DradeZo.Framework.Controls.ExtendedGridView GdvPromotionOrder;
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderType;
        protected global::System.Web.UI.WebControls.HiddenField HdnListType;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsOrder;
        protected global::System.Web.UI.WebControls.Literal Literal5;
    }
}
