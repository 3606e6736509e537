/*
 * A colour picker stands in for a text field, with a required-value validator that is shown only
 * when EnableNull is true. FieldValue passes the picker's text through unchanged in both
 * directions, with no default applied.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.ModelControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class ColorType : BaseFieldControl
    {
        protected DradeZo.Framework.Controls.ColorPicker PickColor;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqPickColor;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Seven characters leave room for a value like "#1A2B3C".
            PickColor.MaxLength = 7;//规定字符个数
            if (this.EnableNull == true)
            {
                ReqPickColor.Visible = true;
            }
          
        }
        



        /// <summary>
        /// 获取或设置 字段的值
        /// </summary>
        public override string FieldValue
        {
            get
            {
                return PickColor.Text;
            }
            set
            {

                // Unlike BoolType, an empty value is stored as is rather than replaced by a
                // setting.
                PickColor.Text = value;
            }
        }
    }
}
