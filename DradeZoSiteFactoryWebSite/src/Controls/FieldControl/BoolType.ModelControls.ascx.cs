/*
 * A check box stands in for a boolean field, reading and writing its value as a string. An empty
 * incoming value falls back to the default in Settings[0].
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ModelControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class BoolType : BaseFieldControl
    {
        protected CheckBox ChkBoolean;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 获取或设置 字段的值
        /// </summary>
        public override string FieldValue
        {
            get
            {
                // Yields "True" or "False" from bool.ToString.
                return ChkBoolean.Checked.ToString();
            }
            set
            {
                // For example, a new record passes "", so the box takes Settings[0]. A stored
                // "False" unchecks it whatever the default is.
                if (string.IsNullOrEmpty(value))//若数据为空
                {
                    ChkBoolean.Checked = DataConverter.CBoolean(Settings[0]);
                }
                else
                {
                    ChkBoolean.Checked = DataConverter.CBoolean(value);   
                }
            }
        }
    }
}
