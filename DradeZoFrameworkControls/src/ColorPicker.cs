using System;
using System.Web.UI;
using System.Web.UI.WebControls;

[assembly: WebResource("DradeZo.Framework.Controls.ColorPicker.EditColor.html", "text/html")]

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 颜色输入框：输入框后的色块打开选色页（EditColor.html），选中的颜色（如 #FF0000）写回输入框；
    /// 离开输入框时检查颜色代码。
    /// </summary>
    [ToolboxData("<{0}:ColorPicker ID=\"ClrPicker\" runat=\"server\"></{0}:ColorPicker>")]
    public class ColorPicker : TextBox
    {
        internal const string EditColorResource = "DradeZo.Framework.Controls.ColorPicker.EditColor.html";

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Registered under the same type and key as the pages that write this script
            // themselves, so a page gets it once.
            if (!Page.ClientScript.IsClientScriptBlockRegistered(typeof(ColorPicker), EditColorResource))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(ColorPicker), EditColorResource,
                    "<script type=\"text/javascript\">\n" +
                    "function SelectColor(t,clientId){\n" +
                    "  window.open(\"" + Page.ClientScript.GetWebResourceUrl(typeof(ColorPicker), EditColorResource) + "\" + '&' + clientId, \"ColorPicker\", \"top=200,left=200,width=300,height=260,resizable=yes\");\n" +
                    "}\n" +
                    "function CheckColorCode(obj){\n" +
                    "  if(obj.value!='' && !/^#[0-9a-fA-F]{6}$/.test(obj.value)){\n" +
                    "    alert('请输入正确的颜色代码！');\n" +
                    "    obj.value='';\n" +
                    "    obj.focus();\n" +
                    "  }\n" +
                    "}\n" +
                    "</script>\n");
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute("onblur", "CheckColorCode(this)");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            writer.AddAttribute(HtmlTextWriterAttribute.Title, "选择颜色");
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "width:22px;height:18px;vertical-align:middle;border:1px solid #888;background-color:" + (Text.StartsWith("#", StringComparison.Ordinal) ? Text : "#FFFFFF"));
            if (Enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "SelectColor(this,'" + ClientID + "')");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Button);
            writer.RenderEndTag();
        }
    }
}
