/*
 * Adds a verification-code input to a model form: a text box, a code image, a required-field
 * validator and a code validator. On load it builds an absolute base path, shows the required
 * validator when EnableNull is true, and hides the code validator when the model given by the
 * "modelId" request value has verification codes turned off. FieldValue reads and writes the text
 * box directly.
 */
using System;
using System.Web.UI.WebControls;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 验证码类型
    /// </summary>
    public class ValidateCodeType : BaseFieldControl
    {
        /// <summary>
        /// 验证码输入框
        /// </summary>
        protected TextBox TxtValidateCode;

        /// <summary>
        /// 验证码图片
        /// </summary>
        protected ValidateCode VdcValidateCode;

        /// <summary>
        /// 验证码必填验证
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator ReqValidateCode;

        /// <summary>
        /// 验证码校验
        /// </summary>
        protected ValidCodeValidator ValidCodeValidator1;

        /// <summary>
        /// 返回文件显示路径
        /// </summary>
        public string Path = "";

        /// <summary>
        /// 页面HTML文件实例化
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">触发事件的参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Path becomes scheme plus authority plus BasePath, so markup can link to files with
            // an absolute address.
            Path = BasePath;
            Path = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + Path;

            if (EnableNull)
            {
                ReqValidateCode.Visible = true;
            }

            // Without this check the code validator would still test input against the image on
            // models that do not use codes.
            if (!ModelManager.GetISEnableVerificationCode(RequestInt32("modelId")))
            {
                ValidCodeValidator1.Visible = false;
            }
        }

        /// <summary>
        /// 字段值
        /// </summary>
        public override string FieldValue
        {
            get
            {
                return TxtValidateCode.Text;
            }

            set
            {
                // Unlike some sibling fields, an empty or null value is written through and clears
                // the box.
                TxtValidateCode.Text = value;
            }
        }
    }
}
