namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductExport
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.DropDownList dropFileType;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.DropDownList DropShopNodeList;
        protected global::System.Web.UI.WebControls.DropDownList DropModelList;
        protected global::DradeZo.Framework.Controls.OneClickButton BtnProductExport;
    }
}
