namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class ShowGatheringDetail
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblState;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblUserName;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblTime;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblAmount;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELbBalance;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELbActuallyAmount;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELbApprovalHuman;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELbProcessingTime;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELbSender;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELbRemittancesTime;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblBankName;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblOpeningBank;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblHolderName;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblAccount;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblCardNum;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel ELblRemark;
    }
}
