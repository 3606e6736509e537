namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class PaymentAction
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager SmCategory;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrBankShortName;
        protected global::DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FdSelectUser;
        protected global::System.Web.UI.WebControls.Panel PnlShow;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblTime;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblAmount;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELbBalance;
        protected global::System.Web.UI.WebControls.Button BtnAllSearch;
        protected global::DradeZo.Framework.Controls.DatePicker DpkBeginDate;
        protected global::DradeZo.Framework.Controls.DatePicker DpkEndDate;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.WebControls.Panel pnl;
        protected global::System.Web.UI.WebControls.Label LblShopList;
        protected global::System.Web.UI.WebControls.ListBox LstRegisterCommission;
        protected global::System.Web.UI.WebControls.Panel PnlShop;
        protected global::System.Web.UI.WebControls.ListBox LstCommissionDetail;
        protected global::System.Web.UI.WebControls.Label LblShop;
        protected global::System.Web.UI.WebControls.Button BtnUpdate;
        protected global::System.Web.UI.WebControls.Button BtnNoPass;
        protected global::System.Web.UI.WebControls.Button BtnComeBack;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrCommissionDetail;
        protected global::System.Web.UI.WebControls.LinkButton LinkCommissionDetail;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrGatheringDetail;
        protected global::System.Web.UI.WebControls.LinkButton LinkGatheringDetail;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvGatheringDetail;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsGatheringDetail;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvCommissionDetail;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsCommissionDetail;
        protected global::System.Web.UI.WebControls.HiddenField HdnUserName;
        protected global::System.Web.UI.WebControls.HiddenField HdnState;
        protected global::System.Web.UI.WebControls.HiddenField HdnStateType;
    }
}
