/*
 * Edits a template field through a template selector, and shows a required-field validator when
 * EnableNull is true. FieldValue reads the selector's Text directly. Writing FieldValue updates
 * that Text only when the new value is non-empty.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    using DradeZo.Framework.Controls;
    using DradeZo.SiteFactory.ModelControls;
    using System;
    using System.Web.UI;

    /// <summary>
    /// 模板选择器控件
    /// </summary>
    public class TemplateType : BaseFieldControl
    {
        #region 控件声明

        /// <summary>
        /// 模版选择文本框
        /// </summary>
        protected TemplateSelectControl FscTemplate;

        /// <summary>
        /// 模版选择文本框的验证
        /// </summary>
        protected RequiredFieldValidator ReqFscTemplate;

        #endregion

        /// <summary>
        /// 页面HTML文件实例化
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">触发事件的参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The validator is made visible only when EnableNull is true; otherwise its visibility
            // is left as set elsewhere.
            if (EnableNull)
            {
                ReqFscTemplate.Visible = true;
            }
        }

        /// <summary>
        /// 字段值
        /// </summary>
        public override string FieldValue
        {
            get
            {
                return FscTemplate.Text;
            }

            set
            {
                // A null or empty value is ignored, so assigning an empty FieldValue keeps the
                // selector's current text instead of clearing it.
                if (!string.IsNullOrEmpty(value))
                {
                    FscTemplate.Text = value;
                }
            }
        }
    }
}
