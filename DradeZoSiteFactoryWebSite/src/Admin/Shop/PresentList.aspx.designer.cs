namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class PresentList
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox TxtKeyWord;
        protected System.Web.UI.WebControls.Button BtnSearch;
        protected System.Web.UI.WebControls.DataList DlstPresent;
        protected System.Web.UI.WebControls.Table TbEmpty;
        protected DradeZo.Framework.Controls.AspNetPager Pager;
    }
}
