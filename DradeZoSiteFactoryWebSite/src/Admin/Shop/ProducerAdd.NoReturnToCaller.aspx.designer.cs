namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProducerAdd
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.TextBox TxtProducerName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrProducerName;
        protected global::System.Web.UI.WebControls.TextBox TxtProducerShortName;
        protected global::DradeZo.Framework.Controls.DatePicker DpkBirthDay;
        protected global::DradeZo.Framework.Controls.DateValidator VdateBirthDay;
        protected global::System.Web.UI.WebControls.TextBox TxtAddress;
        protected global::System.Web.UI.WebControls.TextBox TxtPhone;
        protected global::System.Web.UI.WebControls.TextBox TxtFax;
        protected global::System.Web.UI.WebControls.TextBox TxtPostcode;
        protected global::DradeZo.Framework.Controls.ZipCodeValidator VzipTxtPostcode;
        protected global::System.Web.UI.WebControls.TextBox TxtHomepage;
        protected global::System.Web.UI.WebControls.TextBox TxtEmail;
        protected global::DradeZo.Framework.Controls.EmailValidator VmailEmail;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlProducerType;
        protected global::System.Web.UI.WebControls.Image ImgProducerPhoto;
        protected global::DradeZo.SiteFactory.ModelControls.FileUploadControl ExtenFileUpload;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor EditorProducerIntro;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSubmit;
    }
}
