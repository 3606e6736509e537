/*
 * Color field control. The color picker's text is the field value in both directions, with no
 * conversion or checking in this code.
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
    /// 颜色 字符串类型图片字段控件
    /// </summary>
    public partial class ColorType : BaseFieldControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every load, so the seven-character limit also holds on postback. The
            // required validator is shown only when base.EnableNull is true.
            PickColor.MaxLength = 7;
            if (base.EnableNull)
                ReqPickColor.Visible = true;
        }
        
        /// <summary>
        /// 字段值
        /// </summary>
        public override string FieldValue
        {
            get
            {
                return this.PickColor.Text;
            }
            set
            {
              
                this.PickColor.Text = value;
            }
        }
    }
}
