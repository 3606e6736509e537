namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SaleListSearch
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.TextBox TxtBeginId;
        protected global::System.Web.UI.WebControls.CompareValidator ValcBeginId;
        protected global::System.Web.UI.WebControls.TextBox TxtEndId;
        protected global::System.Web.UI.WebControls.CompareValidator ValcEndId;
        protected global::DradeZo.Framework.Controls.DatePicker DpkBegin;
        protected global::System.Web.UI.WebControls.CompareValidator ValcBegin;
        protected global::DradeZo.Framework.Controls.DatePicker DpkEnd;
        protected global::System.Web.UI.WebControls.CompareValidator ValcEnd;
        protected global::System.Web.UI.WebControls.TextBox TxtOrderNum;
        protected global::System.Web.UI.WebControls.TextBox TxtClientName;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::System.Web.UI.WebControls.TextBox TxtProductName;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.WebControls.Button BtnExportExcel;
    }
}
