/*
 * An ASP.NET control that renders a clickable text span or button together with a hidden,
 * absolutely positioned dialog, and on click fills the dialog with an iframe showing a configured
 * URL. OnLoad reads the settings, builds the trigger markup, adds query parameters to the load URL
 * and registers the jQuery script includes. Render then writes the inline script, the trigger and
 * the dialog markup in one string. Most settings are write-only and are read in OnLoad, so they
 * must be assigned before the load phase. Element IDs and script function names come from
 * ClientID, so several instances on one page stay apart.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Text;
using DradeZo.Framework.Common;


namespace DradeZo.SiteFactory.ModelControls
{
    /// <summary>
    /// 弹出框控件 
    /// </summary>
    [Themeable(true)]
    [ToolboxData("<{0}:FloatDivDialog ID=\"Fdd\" runat=\"server\"></{0}:FloatDivDialog>")]
    public class FloatDivDialog : System.Web.UI.Control
    {
        /// <summary>
        /// Default text, used as the tooltip of the close link in the dialog header.
        /// </summary>
        private string m_CloseText = "[ 关闭 ]";
        /// <summary>
        /// 直接命名
        /// </summary>
        public string Name { set { this.m_Name = value; } }
        /// <summary>
        /// 是否获取容器id 弹出页面解析动态生成的ID 要使用
        /// </summary>
        public bool IsGetContainerID { set { this.m_IsGetContainerID = value; } }
        /// <summary>
        /// 显示控件的开始字符如a href
        /// </summary>
        public string BeginString { set { this.m_BeginString = value; } }
        /// <summary>
        /// 显示控件的结束字符如a /href
        /// </summary>
        public string EndString { set { this.m_EndString = value; } }
        /// <summary>
        /// 弹出框标题
        /// </summary>
        public string Title { set { this.m_Title = value; } }
        /// <summary>弹出框关闭文字</summary>
        public string CloseText { set { m_CloseText = value; } }
        /// <summary>
        /// 弹出框显示控件的类型0文字1按钮
        /// </summary>
        public int ShowType { set { m_ShowType = DataConverter.CLng(value); } }
        /// <summary>
        /// CSS样式
        /// </summary>
        public string Skin { set { this.m_Skin = value; } }
        /// <summary>
        /// 宽度
        /// </summary>
        public int Width { set { this.m_Width = DataConverter.CLng(value); } }
        /// <summary>
        /// 高度
        /// </summary>
        public int Height { set { this.m_Height = DataConverter.CLng(value); } }
        /// <summary>
        /// 宽度和高度的单位
        /// </summary>
        public string Units { set { this.m_Units = string.IsNullOrEmpty(value) ? "px" : value; } }
        /// <summary>
        /// 设置弹出宽的外部控件ID
        /// </summary>
        public string BackControlId { set { this.m_BackControlId = value; } }
        /// <summary>
        /// 链接地址
        /// </summary>
        public string LoadUrl { get { return this.m_LoadUrl; } set { this.m_LoadUrl = value; } }
        /// <summary>
        /// 预加载的JS
        /// </summary>
        public string PreExecuteJs { get; set; }
        /// <summary>
        /// 是否可用，不可用时显示控件不能打开弹出框
        /// </summary>
        public bool Enabled { get { return this.m_Enabled; } set { this.m_Enabled = value; } }
        /// <summary>
        /// 设置站点根目录的虚拟路径，如需要处理其外联资源(如css，js，images等)
        /// </summary>
        public string BasePath { get { return (this.Page.Request == null) ? @"/" : VirtualPathUtility.AppendTrailingSlash(this.Page.Request.ApplicationPath); } }

        #region 页面输出的变量

        private string m_BackControlId;
        private string m_BeginString;
        private string m_EndString;
        private bool m_Enabled = true;
        private int m_Height = 0;
        private bool m_IsGetContainerID = false;
        /// <summary>
        /// ClientID with every '$' and '_' removed, e.g. "ctl00_Fdd" becomes "ctl00Fdd". It
        /// prefixes the dialog element IDs and the generated script functions, such as
        /// "ctl00FddBtnClick".
        /// </summary>
        private string m_JSPrefix;
        private string m_LoadUrl;
        private string m_Name;
        /// <summary>
        /// Absolute URL of the application root, set in OnLoad and used to locate the JS folder.
        /// </summary>
        private string m_ShowPath;
        /// <summary>
        /// 0 renders the trigger as a span, and any other value renders an input button.
        /// </summary>
        private int m_ShowType = 0;

        private string m_Skin;
        private string m_Title;

        private string m_Units;
        /// <summary>
        /// Width and height default to 0. Render derives the dialog size and the iframe size from
        /// them with different offsets.
        /// </summary>
        private int m_Width = 0;

        /// <summary>
        /// 记录值
        /// </summary>
        private string LitStr = "";

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The prefix must be computed before the load URL and scripts are built, because both
            // embed it.
            this.m_JSPrefix = this.ClientID.Replace("$", "").Replace("_", "");
            this.m_ShowPath = BasePath;

            //自定义超链接的形式
            this.m_ShowPath = this.Page.Request.Url.Scheme + @"://" + this.Page.Request.Url.Authority + this.m_ShowPath;
            // Only the button form carries a disabled attribute. The span form relies on Render
            // skipping the click binding when the control is disabled.
            if (this.m_ShowType == 0)
            {
                //显示的是文字类型
                LitStr = @"<span id='" + this.ClientID + "__LitID' class='" + m_Skin + @"'>" + m_Name + @"</span>";
            }
            else
            {
                //显示的是按钮类型
                LitStr = @"<input type='button' id='" + this.ClientID + "__LitID'  class='" + m_Skin + @"' value='" + m_Name + @"'" + (this.m_Enabled ? "" : " disabled='disabled'") + "/>";
            }

            // BeginString and EndString wrap the trigger, so a caller can place it inside a link
            // or other element.
            LitStr = this.m_BeginString + LitStr + this.m_EndString;

            // The Units setter defaults to "px" only when it is called. This covers a control on
            // which Units was never assigned.
            if (string.IsNullOrEmpty(this.m_Units))
            {
                this.m_Units = "px";
            }
            if (!string.IsNullOrEmpty(this.m_LoadUrl))
            {
                // Picks the separator for the appended parameters. For example, "page.aspx?id=1"
                // gets "&" and "page.aspx" gets "?".
                string oper = "?";
                if (this.m_LoadUrl.IndexOf("?") > 0)
                {
                    oper = "&";
                }
                // The floatingDialog parameter carries "floatingDialog" plus the prefix, which is
                // exactly the ID of the dialog div, so the loaded page can find its host.
                // BackControlId is URL-encoded before it is appended.
                if (!string.IsNullOrEmpty(m_BackControlId))
                {
                    //存在反向控制的控件ID时且加载Html地址时
                    m_LoadUrl = m_LoadUrl + oper + "BackControlId=" + this.Page.Server.UrlEncode(m_BackControlId) + @"&floatingDialog=floatingDialog" + this.m_JSPrefix;
                }
                else
                {
                    // Without a BackControlId, the dialog ID is appended only when
                    // IsGetContainerID is set. Otherwise the URL stays unchanged.
                    if (this.m_IsGetContainerID)
                    {
                        m_LoadUrl = m_LoadUrl + oper + @"floatingDialog=floatingDialog" + this.m_JSPrefix;
                    }
                }
            }

            StringBuilder oScript = new StringBuilder();
            oScript.Append("<script src=\"" + this.m_ShowPath + "JS/jquery.pack.js\" type=\"text/javascript\"></script>\n");
            oScript.Append("<script src=\"" + this.m_ShowPath + "JS/jqDnR.js\" type=\"text/javascript\"></script>\n");
            oScript.Append("<script src=\"" + this.m_ShowPath + "JS/jquery.form.js\" type=\"text/javascript\"></script>\n");

            if (!this.Page.ClientScript.IsClientScriptBlockRegistered("(function($)"))
            {
                // The block is keyed by this control's type and a fixed key. The client script
                // manager keeps only the first block for a given type and key, so several dialogs
                // emit the three script tags once.
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "(function($)", oScript.ToString());
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script type=\"text/javascript\">");
            // A disabled control gets neither the dialog nor the click handler.
            if (this.m_Enabled)
            {
                // Only an enabled control initialises the dialog and binds the trigger's click.
                // The functions below are still emitted either way.
                sb.Append("jQuery(document).ready(function()");
                sb.Append("{");
                sb.Append("jQuery(\"#floatingDialog" + this.m_JSPrefix + "\").floatForm({controlTag:\"#" + this.ClientID + "__LitID\"});");
                sb.Append("jQuery('#" + this.ClientID + "__LitID').bind(\"click\",function()");
                sb.Append("{");
                // PreExecuteJs is placed as the call argument. BtnClick declares no parameters, so
                // the expression is only evaluated for its effect just before the iframe is built.
                sb.Append(this.m_JSPrefix + "BtnClick(" + this.PreExecuteJs + ")");
                sb.Append("});});");
            }

            sb.Append("function " + this.m_JSPrefix + "BtnClick()");
            sb.Append("{");
            // The iframe is smaller than the configured size, e.g. Width 600 and Height 400 give
            // an iframe of 590 by 370.
            sb.Append("var width = " + this.m_Width + "-10;");
            sb.Append("var height = " + this.m_Height + "-30;");
            // The URL is read from the hidden input at click time, so script can change that input
            // before the dialog opens.
            sb.Append("var path=jQuery('#" + this.ClientID + "__HdnLoadUrl').val();");
            sb.Append("jQuery('#floatingDialog_content" + this.m_JSPrefix + "')[0].innerHTML = \"<iframe marginwidth=0 marginheight=0 frameborder=0  width='\" + width + \"" + this.m_Units + "' height='\" + height + \"" + this.m_Units + "' src='\"+path +\"'></iframe>\";");
            sb.Append("}");

            // Same as BtnClick, but it accepts an explicit path. A null or empty path falls back
            // to the hidden input's URL.
            sb.Append("function " + this.m_JSPrefix + "nClick(path)");
            sb.Append("{");
            sb.Append("var width = " + this.m_Width + "-10;");
            sb.Append(" var height = " + this.m_Height + "-30;");
            sb.Append("if(path==null||path=='')");
            sb.Append("{");
            sb.Append("path=jQuery('#" + this.ClientID + "__HdnLoadUrl').val();");
            sb.Append("}");
            sb.Append("jQuery('#floatingDialog_content" + this.m_JSPrefix + "')[0].innerHTML = \"<iframe marginwidth=0 marginheight=0 frameborder=0  width='\" + width + \"" + this.m_Units + "' height='\" + height + \"" + this.m_Units + "' src='\"+path +\"'></iframe>\";");
            sb.Append("}");
            sb.Append("</script>");
            sb.Append(this.LitStr);
            // The dialog starts hidden. Its width is Width plus 13, e.g. 600 gives 613 in the
            // chosen units.
            sb.Append("<div id=\"floatingDialog" + this.m_JSPrefix + "\" style=\"position:absolute;width: " + (this.m_Width + 13) + this.m_Units + "; height: " + this.m_Height + this.m_Units + "; display:none;\" class=\"floatingDialog\">");

            sb.Append("<div id=\"floatingDialog_handle" + this.m_JSPrefix + "\" class=\"fdtop floatingDialog_handle\">");
            sb.Append("<dl><dd><ul><li class=\"close\"><a id=\"close" + this.m_JSPrefix + "\" href=\"javascript:\" title=\"" + m_CloseText + "\" class=\"floatingDialogClose\"></a></li><li class=\"title\">" + this.m_Title + "</li></ul></dd></dl>");
            sb.Append("</div>");

            // Empty container whose innerHTML is replaced by the iframe on each open.
            sb.Append("<div id=\"floatingDialog_content" + this.m_JSPrefix + "\" class=\"floatingDialog_content\">");
            sb.Append("</div>");
            sb.Append("<div class=\"fdbottom\"><dl><dt></dt></dl></div>");

            // Holds the load URL after OnLoad has appended its parameters.
            sb.Append("<input type=\"hidden\" name=\"" + this.ClientID + "__HdnLoadUrl\" id=\"" + this.ClientID + "__HdnLoadUrl\" value=\"" + this.m_LoadUrl + "\" />");
            // A frame placed behind the dialog content at z-index -1. Its height is always given
            // in px, whatever Units says.
            sb.Append("<iframe id=\"iframe_IE6_Z-Index" + this.m_JSPrefix + "\" width=\"100%\" frameborder=0 height=\"" + this.m_Height + "px\" style=\"position:absolute; top:0px; z-index:-1; border-style:none;\"></iframe>\n");
            sb.Append("</div>");

            // All markup is written as one string. The base Render is not called, so child
            // controls are not rendered.
            writer.Write(sb.ToString());
        }
    }
}
