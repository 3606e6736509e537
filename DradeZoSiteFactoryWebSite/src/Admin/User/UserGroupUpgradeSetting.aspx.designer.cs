namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class UserGroupUpgradeSetting
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.WebControls.Label LblGroupName;
        protected global::System.Web.UI.WebControls.Label LblGropType;
        protected global::System.Web.UI.WebControls.Label LblDescription;
        protected global::System.Web.UI.WebControls.DropDownList DropUpgradeToUserGroup;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlAutoUpgrade;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUpgradeToUserGroup1;
        protected global::System.Web.UI.WebControls.TextBox TxtMoney;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUpgradeToUserGroup2;
        protected global::System.Web.UI.WebControls.TextBox TxtConsumeMoney;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidator2;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUpgradeToUserGroup3;
        protected global::DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName2;
        protected global::System.Web.UI.WebControls.TextBox TxtPoint;
        protected global::System.Web.UI.WebControls.RangeValidator RangePoint;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUpgradeToUserGroup4;
        protected global::DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName1;
        protected global::System.Web.UI.WebControls.TextBox TxtConsumePoint;
        protected global::System.Web.UI.WebControls.RangeValidator RangCusumePoint;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUpgradeToUserGroup8;
        protected global::System.Web.UI.WebControls.TextBox TxtUserExp;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidator5;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUpgradeToUserGroup5;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlUpgradeMoney;
        protected global::System.Web.UI.WebControls.TextBox TxtUpgradeNeedMoney;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUpgradeToUserGroup6;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlUpgradePoint;
        protected global::System.Web.UI.WebControls.TextBox TxtUpgradeNeedPoint;
        protected global::DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName8;
        protected global::DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName5;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUpgradeToUserGroup7;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlUpgradeValidDate;
        protected global::System.Web.UI.WebControls.TextBox TxtUpgradeNeedValidDate;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUpgradeToUserGroup9;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlUpgradeUserExp;
        protected global::System.Web.UI.WebControls.TextBox TxtUpgradeNeedUserExp;
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
