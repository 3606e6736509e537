namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class TrademarkAdd
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.TextBox TxtTrademarkName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrTrademarkName;
        protected global::System.Web.UI.WebControls.DropDownList DropProducerId;
        protected global::System.Web.UI.WebControls.CheckBox ChkIsElite;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlTrademarkType;
        protected global::System.Web.UI.WebControls.Image ImgTrademarkPhoto;
        protected global::DradeZo.SiteFactory.ExtendedControls.FileUploadControl ExtenFileUpload;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor EditorTrademarkIntro;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSubmit;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton BtnCancel;
    }
}
