namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SendGoods
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label LblClientName;
        protected global::System.Web.UI.WebControls.Label LblUserName;
        protected global::System.Web.UI.WebControls.Label LblContacterName;
        protected global::System.Web.UI.WebControls.Label LblOrderNum;
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderId;
        protected global::System.Web.UI.WebControls.Label LblMoneyTotal;
        protected global::System.Web.UI.WebControls.Label LblMoneyReceipt;
        protected global::System.Web.UI.WebControls.Label LblDeliverType;
        protected global::DradeZo.Framework.Controls.DatePicker DpkDeliverItemDate;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrDeliverItemDate;
        protected global::DradeZo.Framework.Controls.DateValidator VdateDeliverItemDate;
        protected global::System.Web.UI.WebControls.DropDownList dropExpressCompany;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrExpressCompany;
        protected global::System.Web.UI.WebControls.TextBox TxtExpressNumber;
        protected global::System.Web.UI.WebControls.TextBox TxtHandlerName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrHandlerName;
        protected global::System.Web.UI.WebControls.TextBox TxtRemark;
        protected global::System.Web.UI.WebControls.TextBox TxtMemo;
        protected global::DradeZo.SiteFactory.WebSite.Controls.Shop.SendMessageOfOrder SendMessageOfOrder1;
        protected global::System.Web.UI.WebControls.HiddenField HdnAdminName;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSaveDeliverItem;
        protected global::System.Web.UI.WebControls.Button BtnReturn;
    }
}
