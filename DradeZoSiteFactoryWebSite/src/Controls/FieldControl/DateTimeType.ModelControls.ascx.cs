/*
 * Edits a date field through a date picker or by taking an update time, chosen by a radio button.
 * On first load it keeps the incoming value in a hidden field and reformats FieldValue with the
 * format in Settings[0]. On postback it writes back the hidden value, the current time or the
 * picker text.
 */
using System;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class DateTimeType : DradeZo.SiteFactory.ModelControls.BaseFieldControl
    {
        protected System.Web.UI.WebControls.RadioButton Rad1;
        protected System.Web.UI.WebControls.RadioButton Rad2;
        protected DradeZo.Framework.Controls.DatePicker PickDate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqPickDate;
        protected System.Web.UI.WebControls.HiddenField HdnUpdateTime;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (EnableNull)
            {
                ReqPickDate.Visible = true;
            }

            if (IsPostBack)
            {
                // With Rad1 checked the picker text is ignored, and an empty hidden field falls
                // back to DateTime.Now in the server's default format.
                if (IsUpdateTime)
                {
                    if (string.IsNullOrEmpty(HdnUpdateTime.Value))
                    {
                        FieldValue = DateTime.Now.ToString();
                    }
                    else
                    {
                        FieldValue = HdnUpdateTime.Value;
                    }
                }
                else
                {
                    FieldValue = PickDate.Text;
                }
            }
            else
            {
                PickDate.DateFormat = Settings[0];
                PickDate.Text = DateTime.Now.ToString(Settings[0]);
                // Stored before the reformat below, so a postback returns the raw stored value
                // rather than the Settings[0]-formatted one.
                HdnUpdateTime.Value = FieldValue;
                FieldValue = DataConverter.CDate(FieldValue).ToString(Settings[0]);
            }
        }

        public bool IsUpdateTime
        {
            get
            {
                if (Rad1.Checked)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
