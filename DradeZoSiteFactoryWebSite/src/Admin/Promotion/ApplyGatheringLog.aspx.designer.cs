namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class ApplyGatheringLog
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrAll;
        protected System.Web.UI.WebControls.LinkButton LinkAll;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrApply;
        protected System.Web.UI.WebControls.LinkButton LinkApply;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrApproval;
        protected System.Web.UI.WebControls.LinkButton LinkApproval;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrRemittances;
        protected System.Web.UI.WebControls.LinkButton LinkRemittances;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrNoPass;
        protected System.Web.UI.WebControls.LinkButton LinkNoPass;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvApplyGathering;
        protected System.Web.UI.WebControls.ObjectDataSource OdsApplyGathering;
        protected System.Web.UI.WebControls.HiddenField HdnKey;
        protected System.Web.UI.WebControls.HiddenField HdnState;
        protected System.Web.UI.WebControls.Button EBtnConfirmed;
        protected System.Web.UI.WebControls.Button EBtnBatchApply;
        protected System.Web.UI.WebControls.Button BtnExportExcel;
    }
}
