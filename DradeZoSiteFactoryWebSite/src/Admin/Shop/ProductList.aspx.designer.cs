namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox TxtKeyWord;

        protected global::System.Web.UI.WebControls.Button BtnSearch;

        protected global::System.Web.UI.WebControls.Repeater RptModelList;

        protected global::System.Web.UI.WebControls.DataList DlstProduct;

        protected global::System.Web.UI.WebControls.HiddenField HdnModelId;

        protected global::System.Web.UI.WebControls.Table TbEmpty;

        protected global::DradeZo.Framework.Controls.AspNetPager Pager;
    }
}
