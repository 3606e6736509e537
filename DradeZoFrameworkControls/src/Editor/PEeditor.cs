using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.Framework.Controls.Editor
{
    /// <summary>
    /// 内容编辑框：一个多行文本框，Value 是提交的 HTML 内容。IsUpload 和 IsWatermark
    /// （"true"/"false"）记下是否允许上传文件、上传的图片是否加水印，随视图状态保存。
    /// </summary>
    [ValidationProperty("Value"), DefaultProperty("Value")]
    [ToolboxData("<{0}:PEeditor ID=\"Editor\" runat=\"server\"></{0}:PEeditor>")]
    public class PEeditor : WebControl, IPostBackDataHandler
    {
        public PEeditor() : base(HtmlTextWriterTag.Textarea)
        {
            Width = Unit.Percentage(100);
            Height = Unit.Pixel(300);
        }

        [Description("编辑的内容")]
        public string Value
        {
            get { return (string)ViewState["Value"] ?? string.Empty; }
            set { ViewState["Value"] = value; }
        }

        [DefaultValue("false"), Description("是否允许上传文件")]
        public string IsUpload
        {
            get { return (string)ViewState["IsUpload"] ?? "false"; }
            set { ViewState["IsUpload"] = value; }
        }

        [DefaultValue("false"), Description("上传的图片是否加水印")]
        public string IsWatermark
        {
            get { return (string)ViewState["IsWatermark"] ?? "false"; }
            set { ViewState["IsWatermark"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Rows, "15");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.WriteLine();
            writer.WriteEncodedText(Value);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string value = postCollection[postDataKey];
            if (value == null || value == Value)
            {
                return false;
            }
            Value = value;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
