namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class DeliverTypeUI
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtTypeName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrTypeName;
        protected global::System.Web.UI.WebControls.TextBox TxtIntro;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlChargeType;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TbodyTaxRateSetting;
        protected global::DradeZo.SiteFactory.WebSite.Controls.TaxRateSetting TaxRateSet;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TbodyTaxRate;
        protected global::System.Web.UI.WebControls.TextBox TxtTaxRate;
        protected global::System.Web.UI.WebControls.RangeValidator ValrTaxRate;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl TbodyFixMoney;
        protected global::System.Web.UI.WebControls.TextBox TxtFixMoney;
        protected global::System.Web.UI.WebControls.CompareValidator ValcFixMoney;
        protected global::System.Web.UI.WebControls.CheckBox ChkIsDefault;
        protected global::System.Web.UI.WebControls.Panel PnlChargeType1;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Min1;
        protected global::System.Web.UI.WebControls.TextBox TxtWeight_Min1;
        protected global::System.Web.UI.WebControls.TextBox TxtWeightPerUnit1;
        protected global::System.Web.UI.WebControls.TextBox TxtChargePerUnit1;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Max1;
        protected global::System.Web.UI.WebControls.TextBox TxtarrArea;
        protected global::System.Web.UI.WebControls.HiddenField HdnArrArea;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Min2;
        protected global::System.Web.UI.WebControls.TextBox TxtWeight_Min2;
        protected global::System.Web.UI.WebControls.TextBox TxtWeightPerUnit2;
        protected global::System.Web.UI.WebControls.TextBox TxtChargePerUnit2;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Max2;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Min3;
        protected global::System.Web.UI.WebControls.TextBox TxtWeight_Min3;
        protected global::System.Web.UI.WebControls.TextBox TxtWeightPerUnit3;
        protected global::System.Web.UI.WebControls.TextBox TxtChargePerUnit3;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Max3;
        protected global::System.Web.UI.WebControls.Panel PnlAddCharge;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::DradeZo.Framework.Controls.ExtendedGridView GdvAreaType4;
        protected global::System.Web.UI.WebControls.Label LblChargeMsg1;
        protected global::System.Web.UI.WebControls.Label LblChargeMsg2;
        protected global::System.Web.UI.UpdatePanel Upnl;
        protected global::System.Web.UI.WebControls.Button BtnAddAreaType4;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrShowStep;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Min5;
        protected global::System.Web.UI.WebControls.TextBox TxtWeight_Min5;
        protected global::System.Web.UI.WebControls.TextBox TxtWeightPerUnit5;
        protected global::System.Web.UI.WebControls.TextBox TxtChargePerUnit5;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Max5;
        protected global::System.Web.UI.WebControls.Panel PnlChargeType2;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Min;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Percent;
        protected global::System.Web.UI.WebControls.CompareValidator ValcChargePercent;
        protected global::System.Web.UI.WebControls.TextBox TxtCharge_Max;
        protected global::System.Web.UI.WebControls.Panel PnlReleaseCharge;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlReleaseType;
        protected global::System.Web.UI.WebControls.TextBox TxtMinMoney1;
        protected global::System.Web.UI.WebControls.TextBox TxtReleaseCharge;
        protected global::System.Web.UI.WebControls.TextBox TxtMinMoney2;
        protected global::System.Web.UI.WebControls.TextBox TxtMaxCharge;
        protected global::System.Web.UI.WebControls.TextBox TxtMinMoney3;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSave;
    }
}
