/*
 * Field control for entering a verification code. FieldValue passes straight through the text box,
 * and the required validator is shown when EnableNull is true. The code-checking validator is
 * hidden when the model named by the modelId request value does not enable verification codes.
 */
using System;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class ValidateCodeType : DradeZo.SiteFactory.ExtendedControls.BaseFieldControl
    {
        protected System.Web.UI.WebControls.TextBox TxtValidateCode;
        protected DradeZo.Framework.Controls.ValidateCode VdcValidateCode;
        protected System.Web.UI.WebControls.RequiredFieldValidator ReqValidateCode;
        protected DradeZo.Framework.Controls.ValidCodeValidator ValidCodeValidator1;

        public string Path = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Path = BasePath;
            // Prefixing the scheme and authority turns BasePath into an absolute address, which is
            // exposed publicly as Path.
            Path = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + Path;
            if (EnableNull)
            {
                ReqValidateCode.Visible = true;
            }

            if (!DradeZo.SiteFactory.Bll.CommonModel.ModelManager.GetISEnableVerificationCode(RequestInt32("modelId")))
            {
                ValidCodeValidator1.Visible = false;
            }
        }


        public override string FieldValue
        {
            get
            {
                return TxtValidateCode.Text;
            }
            set
            {
                TxtValidateCode.Text = value;
            }
        }
    }
}
