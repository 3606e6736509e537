using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;

[assembly: WebResource("DradeZo.Framework.Controls.DatePicker.js", "text/javascript")]
[assembly: WebResource("DradeZo.Framework.Controls.DatePicker.gif", "image/gif")]

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 日期输入框：点击输入框或其后的图标弹出日历，选中的日期按 DateFormat 写入输入框。
    /// </summary>
    [ToolboxData("<{0}:DatePicker ID=\"Dpk\" runat=\"server\"></{0}:DatePicker>")]
    public class DatePicker : TextBox
    {
        private readonly CssStyleCollection m_ImageStyle = new System.Web.UI.AttributeCollection(new StateBag()).CssStyle;

        [DefaultValue("yyyy-MM-dd"), Description("日期的格式，如 yyyy-MM-dd HH:mm:ss")]
        public string DateFormat
        {
            get { return (string)ViewState["DateFormat"] ?? "yyyy-MM-dd"; }
            set { ViewState["DateFormat"] = value; }
        }

        /// <summary>
        /// 输入框里的日期；为空或不是日期时为当前时间。
        /// </summary>
        [Browsable(false)]
        public DateTime Date
        {
            get { return DataConverter.CDate(Text); }
            set { Text = value.ToString(DateFormat); }
        }

        /// <summary>
        /// 日历图标的样式
        /// </summary>
        [Browsable(false)]
        public CssStyleCollection ImageStyle
        {
            get { return m_ImageStyle; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptInclude(typeof(DatePicker), "DatePicker",
                Page.ClientScript.GetWebResourceUrl(typeof(DatePicker), "DradeZo.Framework.Controls.DatePicker.js"));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (Enabled && !ReadOnly)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, GetShowScript());
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Src, Page.ClientScript.GetWebResourceUrl(typeof(DatePicker), "DradeZo.Framework.Controls.DatePicker.gif"));
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, "选择日期");
            writer.AddAttribute(HtmlTextWriterAttribute.Title, "选择日期");
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "cursor:pointer;width:16px;height:16px;vertical-align:middle;" + m_ImageStyle.Value);
            if (Enabled && !ReadOnly)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, GetShowScript());
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
        }

        private string GetShowScript()
        {
            return "DatePickerShow('" + ClientID + "','" + DateFormat.Replace("\\", "\\\\").Replace("'", "\\'") + "')";
        }
    }
}
