namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class UserPurview
    {
        protected global::System.Web.UI.HtmlControls.HtmlTableRow PnlPublicInfo;
        protected global::System.Web.UI.WebControls.CheckBox ChkSetEditor;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblSetEditor;
        protected global::System.Web.UI.WebControls.Label LblMaxPublicInfoOneDay;
        protected global::System.Web.UI.WebControls.TextBox TxtMaxPublicInfoOneDay;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblMaxPublicInfoOneDay2;
        protected global::System.Web.UI.WebControls.RangeValidator VallgMaxPublicInfoOneDay;
        protected global::System.Web.UI.WebControls.Label LblGetExp;
        protected global::System.Web.UI.WebControls.TextBox TxtGetExp;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblGetExp2;
        protected global::System.Web.UI.WebControls.RangeValidator ValgGetExp;
        protected global::System.Web.UI.WebControls.Label LblGetPoint;
        protected global::System.Web.UI.WebControls.TextBox TxtGetPoint;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblGetPoint2;
        protected global::System.Web.UI.WebControls.RangeValidator ValgGetPoint;
        protected global::System.Web.UI.WebControls.CheckBox ChkIsXssFilter;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblIsXssFilter;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow PnlComment;
        protected global::System.Web.UI.WebControls.CheckBox ChkEnableComment;
        protected global::System.Web.UI.WebControls.CheckBox ChkCommentNeedCheck;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow PnlMessage;
        protected global::System.Web.UI.WebControls.TextBox TxtMaxSendToUsers;
        protected global::System.Web.UI.WebControls.RangeValidator ValgTxtMaxSendToUsers;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow PnlFavorite;
        protected global::System.Web.UI.WebControls.TextBox TxtMaxSaveInfos;
        protected global::System.Web.UI.WebControls.RangeValidator ValgTxtMaxSaveInfos;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow PnlShop;
        protected global::System.Web.UI.WebControls.CheckBox ChkSetEnableSale;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow PnlCharge;
        protected global::System.Web.UI.WebControls.RadioButton RadChargeByPoint;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName1;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName4;
        protected global::System.Web.UI.WebControls.RadioButton RadChargeByValidDate;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName2;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName5;
        protected global::System.Web.UI.WebControls.RadioButton RadChargeByPointOrValidDate;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName3;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName6;
        protected global::System.Web.UI.WebControls.RadioButton RadChargeByPointAndValidDate;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName7;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName8;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow PnlMinusPoint;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName9;
        protected global::System.Web.UI.WebControls.RadioButton RadNotMinusPointNotWriteToLog;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName10;
        protected global::System.Web.UI.WebControls.RadioButton RadWriteToLog;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName11;
        protected global::System.Web.UI.WebControls.RadioButton RadMinusPoint;
        protected global::DradeZo.SiteFactory.ModelControls.ShowPointName ShowPointName12;
        protected global::System.Web.UI.WebControls.TextBox TxtTotalViewInfoNumber;
        protected global::System.Web.UI.WebControls.TextBox TxtViewInfoNumberOneDay;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow PnlUpload;
        protected global::System.Web.UI.WebControls.CheckBox ChkEnableUpload;
        protected global::System.Web.UI.WebControls.TextBox TxtFileUploadSize;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow PnlHeadUpload;
        protected global::System.Web.UI.WebControls.CheckBox ChkHeadEnableUpload;
        protected global::System.Web.UI.WebControls.TextBox TxtUploadCondition;
        protected global::System.Web.UI.WebControls.Label LblPointName;
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
    }
}
