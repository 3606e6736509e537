/*
 * Date-time field control with two radio buttons and a date picker formatted by the first setting.
 * On first load the picker shows the current time, the raw stored value goes into a hidden field,
 * and FieldValue is reformatted. On postback, FieldValue comes from the hidden field (or the
 * current time) when Rad1 is checked, and from the picker text otherwise.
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
    /// 日期 时间字段控件
    /// </summary>
    public partial class DateTimeType : BaseFieldControl
    {
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (base.EnableNull)
                ReqPickDate.Visible = true;
            if (IsPostBack)
            {
                if (IsUpdateTime)
                {
                    // With Rad1 checked and no saved value, as for a new record, the current time
                    // in the server's default format is used.
                    if (string.IsNullOrEmpty(HdnUpdateTime.Value))
                        this.FieldValue = System.DateTime.Now.ToString();
                    else
                        this.FieldValue = HdnUpdateTime.Value;
                }
                else
                    this.FieldValue = this.PickDate.Text;
                
            }
            else
            {
                PickDate.DateFormat = Settings[0];
                PickDate.Text = System.DateTime.Now.ToString(Settings[0]);
                // The raw value is saved before reformatting, so a postback with Rad1 checked
                // keeps the original text.
                this.HdnUpdateTime.Value = this.FieldValue;
                this.FieldValue = DataConverter.CDate(this.FieldValue).ToString(Settings[0]);
            }
           
        }

        /// <summary>
        /// True exactly when Rad1 is checked; Rad2 is never read.
        /// </summary>
        public bool IsUpdateTime
        {
            get
            {
                if(this.Rad1.Checked)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
