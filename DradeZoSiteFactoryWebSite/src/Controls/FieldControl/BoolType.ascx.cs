/*
 * Checkbox field control for a true/false field. FieldValue reads the box as the text "True" or
 * "False". Setting it converts a non-empty string with DataConverter.CBoolean, while null or empty
 * falls back to the first setting as the default state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls; 
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 是否有效 布尔值字段控件
    /// 是:true 否:false
    /// </summary>
    public partial class BoolType : BaseFieldControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            

        }

        /// <summary>
        /// 字段值
        /// </summary>
        public override string FieldValue
        {
            get
            {
                return this.ChkBoolean.Checked.ToString();
            }
            set
            {
                // For example, an empty value with Settings[0] set to "true" leaves the box
                // checked.
                if (string.IsNullOrEmpty(value) == false)
                    this.ChkBoolean.Checked = DataConverter.CBoolean(value);
                else
                    this.ChkBoolean.Checked = DataConverter.CBoolean(Settings[0]);
            }
        }
    }
}
