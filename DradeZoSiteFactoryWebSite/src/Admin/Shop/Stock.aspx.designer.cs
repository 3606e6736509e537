namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class Stock
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.Label LblTitle;
        protected System.Web.UI.WebControls.Label LblStockNum;
        protected DradeZo.Framework.Controls.DatePicker DpkInputTime;
        protected System.Web.UI.WebControls.TextBox TxtInpter;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrUnit;
        protected System.Web.UI.WebControls.TextBox TxtRemark;
        protected DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FdAddProduct;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvStockItem;
        protected System.Web.UI.WebControls.Panel panMsg;
        protected System.Web.UI.WebControls.CheckBox chkMessage;
        protected System.Web.UI.WebControls.CheckBox chkEmail;
        protected System.Web.UI.WebControls.CheckBox chkMobile;
        protected System.Web.UI.WebControls.Button BtnSave;
        protected System.Web.UI.WebControls.HiddenField HdnStockType;
    }
}
