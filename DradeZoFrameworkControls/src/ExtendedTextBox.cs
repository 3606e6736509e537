/*
 * Renders a text box that can swap its whole CSS class as the pointer enters or leaves it and as
 * it gains or loses focus. When EnableMultiStyle is on, pre-render registers one shared
 * client-side script block for the page. Rendering then writes the three class names into data
 * attributes and wires four event handlers that call that script. The script reads the class names
 * back from each element, so one function serves every box on the page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using DradeZo.Framework.Common;
using System.Text;

namespace DradeZo.Framework.Controls
{
    [ToolboxData("<{0}:ExtendedTextBox ID=\"ETxt\" runat=\"server\"></{0}:ExtendedTextBox>")]
    public class ExtendedTextBox : TextBox
    {
        /// <summary>
        /// A null value means "use the default class name"; the getters below supply it.
        /// </summary>
        private string _hoverCssClass;
        private string _focusCssClass;
        private bool _enableMultiStyle;

        [Description("是否启用美化的多样式.默认为不启用.")]
        public bool EnableMultiStyle
        {
            get { return _enableMultiStyle; }
            set { _enableMultiStyle = value; }
        }

        [Description("Hover时候的CSS类名")]
        public string HoverCssClass
        {
            // Only null falls back to the default, so assigning an empty string keeps it empty and
            // the hover state then clears the class.
            get { return _hoverCssClass ?? "inputtext_hover"; }
            set { _hoverCssClass = value; }
        }

        [Description("获得焦点时候的CSS类名")]
        public string FocusCssClass
        {
            get { return _focusCssClass ?? "inputtext_focus"; }
            set { _focusCssClass = value; }
        }

        /// <summary>
        /// The script is registered here, at pre-render, so that it is in place before the
        /// attributes that call it are written during rendering.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            InitJavaScript();
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (EnableMultiStyle)
            {
                // The base class current at render time is kept so that blur and mouseout can put
                // it back, because the script replaces className entirely rather than adding to
                // it.
                writer.AddAttribute("data-css", CssClass);
                writer.AddAttribute("data-hovercss", HoverCssClass);
                writer.AddAttribute("data-focuscss", FocusCssClass);
                writer.AddAttribute("onblur", "ExtendedPrettifyButton('blur',this)");
                writer.AddAttribute("onfocus", "ExtendedPrettifyButton('focus',this)");
                writer.AddAttribute("onmouseover", "ExtendedPrettifyButton('mouseover',this)");
                writer.AddAttribute("onmouseout", "ExtendedPrettifyButton('mouseout',this)");
            }

        }

        /// <summary>
        /// Without EnableMultiStyle nothing is registered, and AddAttributesToRender adds no
        /// handlers either, so both sides stay off together.
        /// </summary>
        protected void InitJavaScript()
        {
            // The block is registered once per control type per page. Each box carries its own
            // CssClass, HoverCssClass and FocusCssClass values in attributes that the script reads.
            if (EnableMultiStyle && !Page.ClientScript.IsClientScriptBlockRegistered(GetType(), "ExtendedPrettifyButton"))
            {
                var sb = new StringBuilder();
                sb.AppendLine("<script type=\"text/javascript\">");
                sb.AppendLine("function ExtendedPrettifyButton(sType, oInput)");
                sb.AppendLine("{");
                sb.AppendLine("    switch (sType) {");
                sb.AppendLine("        case \"focus\":");
                // The isfocus flag stored on the element stops mouseover and mouseout from
                // overriding the focus class while the box is focused.
                sb.AppendLine("            oInput.isfocus = true;");
                sb.AppendLine("            oInput.className = oInput.getAttribute('data-focuscss');");
                sb.AppendLine("            break;");
                sb.AppendLine("        case \"mouseover\":");
                sb.AppendLine("            if (!oInput.isfocus) {");
                sb.AppendLine("               oInput.className = oInput.getAttribute('data-hovercss');");
                sb.AppendLine("            }");
                sb.AppendLine("            break;");
                sb.AppendLine("        case \"blur\":");
                // This case has no break, so execution continues into mouseout; because isfocus
                // was just cleared, data-css is applied a second time.
                sb.AppendLine("            oInput.isfocus = false;");
                sb.AppendLine("            oInput.className = oInput.getAttribute('data-css');");
                sb.AppendLine("        case \"mouseout\":");
                sb.AppendLine("            if (!oInput.isfocus) {");
                sb.AppendLine("               oInput.className = oInput.getAttribute('data-css');");
                sb.AppendLine("            }");
                sb.AppendLine("            break;");
                sb.AppendLine("    }");
                sb.AppendLine("}");
                sb.AppendLine("</script>");
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "ExtendedPrettifyButton", sb.ToString());
            }
        }
    }
}
