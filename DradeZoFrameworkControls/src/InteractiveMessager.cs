using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

[assembly: WebResource("DradeZo.Framework.Controls.InteractiveMessager.js", "text/javascript")]

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 输入框旁的提示：输入框获得焦点时 onControlFocus(输入框, 提示) 显示提示文字(Text)，
    /// 离开时 onControlBlur(输入框, 提示) 检查 ControlToMessage 的验证控件，通过时显示 ValidatorOkMessage，
    /// 不通过时隐藏提示而显示验证控件的错误信息；IsValidEmpty 为 false 时空的输入不检查，仍显示提示文字。
    /// </summary>
    [ToolboxData("<{0}:InteractiveMessager runat=\"server\"></{0}:InteractiveMessager>")]
    public class InteractiveMessager : Label
    {
        /// <summary>
        /// 输入通过验证时显示的信息
        /// </summary>
        [DefaultValue("")]
        public string ValidatorOkMessage
        {
            get { return (string)ViewState["ValidatorOkMessage"] ?? string.Empty; }
            set { ViewState["ValidatorOkMessage"] = value; }
        }

        /// <summary>
        /// 是否检查空的输入（必填时为 true）
        /// </summary>
        [DefaultValue(false)]
        public bool IsValidEmpty
        {
            get { return ViewState["IsValidEmpty"] is bool && (bool)ViewState["IsValidEmpty"]; }
            set { ViewState["IsValidEmpty"] = value; }
        }

        /// <summary>
        /// 提示所说明的输入控件的 ID（或客户端 ID），检查的是它的验证控件
        /// </summary>
        [DefaultValue(""), IDReferenceProperty]
        public string ControlToMessage
        {
            get { return (string)ViewState["ControlToMessage"] ?? string.Empty; }
            set { ViewState["ControlToMessage"] = value; }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptInclude(typeof(InteractiveMessager), "InteractiveMessager",
                Page.ClientScript.GetWebResourceUrl(typeof(InteractiveMessager), "DradeZo.Framework.Controls.InteractiveMessager.js"));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            Control control = string.IsNullOrEmpty(ControlToMessage) ? null : NamingContainer.FindControl(ControlToMessage);
            writer.AddAttribute("controltomessage", control != null ? control.ClientID : ControlToMessage);
            writer.AddAttribute("message", Text);
            writer.AddAttribute("okmessage", ValidatorOkMessage);
            writer.AddAttribute("validempty", IsValidEmpty ? "true" : "false");
        }
    }
}
