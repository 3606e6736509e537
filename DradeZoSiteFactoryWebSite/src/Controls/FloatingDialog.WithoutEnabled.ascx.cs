/*
 * Renders a trigger for a floating dialog, either a span or a button, and passes the URL the
 * dialog should load. Callers set write-only properties first, such as the name, skin, wrapping
 * strings, show type, load URL and return control id. Page_Load then builds the trigger markup and
 * places it in LitText. It also appends BackControlId and floatingDialog query parameters to the
 * load URL, stores that URL in a hidden field, and registers the jQuery script includes once per
 * page.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 全局浮动框
    /// </summary>
    public class FloatingDialog : BaseUserControl
    {
        /// <summary>
        /// 占位符
        /// </summary>
        protected string m_JSPrefix;

        /// <summary>
        /// 操作名
        /// </summary>
        protected string m_Name;

        /// <summary>
        /// 标题
        /// </summary>
        protected string m_Title;

        /// <summary>
        /// 路径
        /// </summary>
        protected string m_ShowPath;

        /// <summary>
        /// 皮肤颜色
        /// </summary>
        protected string m_Skin;

        /// <summary>
        /// 宽度
        /// </summary>
        protected int m_Width;

        /// <summary>
        /// 高度
        /// </summary>
        protected int m_Height;

        /// <summary>
        /// 单位
        /// </summary>
        protected string m_Units;

        #region 附加属性
        /// <summary>
        /// 加载的Url
        /// </summary>
        private string m_LoadUrl;

        /// <summary>
        /// 浮动框类型
        /// </summary>
        private int m_ShowType;

        /// <summary>
        /// 开始字符串
        /// </summary>
        private string m_BeginString;

        /// <summary>
        /// 结束字符串
        /// </summary>
        private string m_EndString;

        /// <summary>
        /// 返回文本框的值
        /// </summary>
        private string m_BackControlId;

        /// <summary>
        /// 是否取得容器的ID名称
        /// </summary>
        private bool m_IsGetContainerID;

        /// <summary>
        /// 执行脚本事件
        /// </summary>
        private string m_PreExecuteJs;
        #endregion

        /// <summary>
        /// 显示文本
        /// </summary>
        protected ExtendedLabel LitText;

        /// <summary>
        /// 本地化文本
        /// </summary>
        protected Localize Localize1;

        /// <summary>
        /// 加载的Url隐藏域
        /// </summary>
        protected HiddenField HdnLoadUrl;

        /// <summary>
        /// 页面HTML文件实例化
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">触发事件的参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The prefix is ClientID with '$' and '_' removed; for example "ctl00_Main_Dlg"
            // becomes "ctl00MainDlg". It is appended to "floatingDialog" to name this instance in
            // the query string.
            m_JSPrefix = ClientID.Replace("$", "").Replace("_", "");
            m_ShowPath = BasePath;
            // Scheme, authority and BasePath form the absolute root used for the script URLs
            // below.
            m_ShowPath = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + m_ShowPath;
            string AppendHtmlStr = "";
            // Show type 0 renders a span and any other value renders a button; both reuse
            // LitText's client id as the element id and Skin as the class.
            if (m_ShowType == 0) //span类型
            {
                AppendHtmlStr = "<span id='" + LitText.ClientID + "' class='" + m_Skin + "'>" + m_Name + "</span>";
            }
            else
            {
                AppendHtmlStr = "<input type='button' id='" + LitText.ClientID + "'  class='" + m_Skin + "' value='" + m_Name + "'/>";
            }
            // BeginString and EndString wrap the trigger exactly as given, so callers can surround
            // it with their own markup.
            LitText.Text = m_BeginString + AppendHtmlStr + m_EndString;
            // Defaults to "px" here as well as in the Units setter, which covers the case where
            // the setter is never called.
            if (string.IsNullOrEmpty(m_Units))
            {
                m_Units = "px";
            }

            if (!string.IsNullOrEmpty(m_LoadUrl))
            {
                string tempStr = "?";
                // The code chooses '&' only when a '?' occurs after the first character. Example:
                // "TrademarkList.aspx" with BackControlId "ctl00_Txt" becomes
                // "TrademarkList.aspx?BackControlId=ctl00_Txt&floatingDialog=floatingDialog" plus
                // the prefix.
                if (m_LoadUrl.IndexOf("?") > 0)
                {
                    tempStr = "&";
                }
                // A return control id takes precedence; the container name alone is added only
                // when no return id is set and IsGetContainerID is true.
                if (!string.IsNullOrEmpty(m_BackControlId))
                {
                    m_LoadUrl = m_LoadUrl + tempStr + "BackControlId=" + Server.UrlEncode(m_BackControlId) + "&floatingDialog=floatingDialog" + m_JSPrefix;
                }
                else
                {
                    if (m_IsGetContainerID)
                    {
                        m_LoadUrl = m_LoadUrl + tempStr + "floatingDialog=floatingDialog" + m_JSPrefix;
                    }
                }
            }
            // The hidden field carries the final URL, including the added parameters, to the
            // client side.
            HdnLoadUrl.Value = m_LoadUrl;
            //自动添加必要的JS文件
            StringBuilder m_JsBuilder = new StringBuilder();
            m_JsBuilder.Append("<script src=\"" + m_ShowPath + "JS/jquery.pack.js\" type=\"text/javascript\"></script>\n");
            m_JsBuilder.Append("<script src=\"" + m_ShowPath + "JS/jqDnR.js\" type=\"text/javascript\"></script>\n");
            //注册JQUERY控件
            m_JsBuilder.Append("<script src=\"" + m_ShowPath + "JS/jquery.form.js\" type=\"text/javascript\"></script>\n");
            // The fixed key "(function($)" together with this control's type means the scripts are
            // emitted once however many dialogs of this type share the page.
            if (!Page.ClientScript.IsClientScriptBlockRegistered("(function($)"))
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "(function($)", m_JsBuilder.ToString());
            }
        }

        #region 附加属性

        /// <summary>
        /// 操作名称
        /// </summary>
        public string Name
        {
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// 是否取得容器的ID名
        /// </summary>
        public bool IsGetContainerID
        {
            set
            {
                m_IsGetContainerID = value;
            }
        }

        /// <summary>
        /// 开始字符串
        /// </summary>
        public string BeginString
        {
            set
            {
                m_BeginString = value;
            }
        }

        /// <summary>
        /// 结束字符串
        /// </summary>
        public string EndString
        {
            set
            {
                m_EndString = value;
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            set
            {
                m_Title = value;
            }
        }

        /// <summary>
        /// 浮动框的类型
        /// </summary>
        public int ShowType
        {
            set
            {
                m_ShowType = DataConverter.CLng(value);
            }
        }

        /// <summary>
        ///  皮肤颜色
        /// </summary>
        public string Skin
        {
            set
            {
                m_Skin = value;
            }
        }

        /// <summary>
        /// 宽度
        /// </summary>
        public int Width
        {
            set
            {
                m_Width = DataConverter.CLng(value);
            }
        }

        /// <summary>
        /// 高度 
        /// </summary>
        public int Height
        {
            set
            {
                m_Height = DataConverter.CLng(value);
            }
        }

        /// <summary>
        /// 单位 
        /// </summary>
        public string Units
        {
            set
            {
                // An empty or null unit falls back to "px".
                if (string.IsNullOrEmpty(value))
                {
                    m_Units = "px";
                }
                else
                {
                    m_Units = value;
                }
            }
        }

        /// <summary>
        /// 返回文本框的值
        /// </summary>
        public string BackControlId
        {
            set
            {
                m_BackControlId = value;
            }
        }

        /// <summary>
        /// 加载的Url
        /// </summary>
        public string LoadUrl
        {
            // After Page_Load this returns the URL with the appended query parameters, not the
            // value originally assigned.
            get
            {
                return m_LoadUrl;
            }

            set
            {
                m_LoadUrl = value;
            }
        }

        /// <summary>
        /// 执行脚本事件
        /// </summary>
        public string PreExecuteJs
        {
            get
            {
                return m_PreExecuteJs;
            }

            set
            {
                m_PreExecuteJs = value;
            }
        }
        #endregion
    }
}
