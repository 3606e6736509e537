namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class NavProduct
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::DradeZo.Framework.Controls.AlternateLiteral AlternateLiteral1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.DropDownList DropShopNodeList;
        protected global::System.Web.UI.WebControls.Localize Localize2;
        protected global::System.Web.UI.WebControls.DropDownList DropModelList;
        protected global::System.Web.UI.WebControls.Button BtnSelectNode;
        protected global::System.Web.UI.WebControls.HiddenField HdnNodeId;
        protected global::System.Web.UI.WebControls.HiddenField HdnModelId;
    }
}
