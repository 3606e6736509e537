using System;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 单行文本字段：Settings[0] 为最多的字数，Settings[1] 为文本框的宽度（字数）
    /// </summary>
    public class TextType : BaseFieldControl
    {
        protected TextBox TxtSingleLine;
        protected RequiredFieldValidator ReqTxtSingleLine;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Settings.Count > 0 && DataConverter.CLng(Settings[0]) > 0)
            {
                TxtSingleLine.MaxLength = DataConverter.CLng(Settings[0]);
            }
            if (Settings.Count > 1 && DataConverter.CLng(Settings[1]) > 0)
            {
                TxtSingleLine.Columns = DataConverter.CLng(Settings[1]);
            }
            ReqTxtSingleLine.Visible = EnableNull;
        }

        public override string FieldValue
        {
            get { return TxtSingleLine.Text; }
            set { TxtSingleLine.Text = value; }
        }
    }
}
