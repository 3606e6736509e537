/*
 * Renders a clickable trigger, either a text span or a button, for a floating dialog and prepares
 * the address the dialog loads. Page_Load registers jQuery and two plugin scripts under fixed
 * keys, so several instances on one page can share them. Render then derives a per-instance prefix
 * from ClientID, writes the trigger markup into LitText and puts the finished load address into a
 * hidden field for client script. Settings arrive through mostly write-only properties that must
 * be set before Render. Enabled is the only setting kept across postbacks, in view state.
 */
using System;
using System.Linq;
using System.Text;

using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    public class FloatingDialog : BaseUserControl
    {
        /// <summary>
        /// Set in Render from ClientID with "$" and "_" removed, so "ctl00_Dlg1" becomes
        /// "ctl00Dlg1". It is appended to the floatingDialog marker in the load address.
        /// </summary>
        protected string m_JSPrefix;
        protected string m_Name;
        protected string m_Title;
        protected string m_ShowPath;
        protected string m_Skin;
        protected int m_Width;
        protected int m_Height;
        protected string m_Units;
        private string m_LoadUrl;
        /// <summary>
        /// 显示类型，0代表文字，其他值代表按钮
        /// </summary>
        private int m_ShowType;
        private string m_BeginString;
        private string m_EndString;

        /// <summary>
        /// When set, its URL-encoded value is passed to the loaded page as BackControlId.
        /// </summary>
        private string m_BackControlId;

        /// <summary>
        /// Consulted only when no BackControlId is set; then true still appends the floatingDialog
        /// marker.
        /// </summary>
        private bool m_IsGetContainerID = false;

        private string m_PreExecuteJs;

        protected ExtendedLiteral LitText;
        protected HiddenField HdnLoadUrl;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_ShowPath = BasePath;
            m_ShowPath = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + m_ShowPath;

           
            //注册脚本
            StringBuilder sb = new StringBuilder(); 

            if (!Page.ClientScript.IsClientScriptIncludeRegistered("jQuery"))
            {
                Page.ClientScript.RegisterClientScriptInclude("jQuery", ResolveUrl("~/Js/jQuery.pack.js"));
            }

           
            sb.Append("<script src=\"" + m_ShowPath + "JS/jqDnR.js\" type=\"text/javascript\"></script>\n");
            sb.Append("<script src=\"" + m_ShowPath + "JS/jquery.form.js\" type=\"text/javascript\"></script>\n");

            // The key guards the block holding both plugin script tags.
            if (!Page.ClientScript.IsClientScriptBlockRegistered("(function($)"))
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "(function($)", sb.ToString());
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            
            m_JSPrefix = ClientID.Replace("$", "").Replace("_", ""); //前缀，可以保证一个页面上存在多个窗口时候的唯一。

            string clickjs = "";
            // ShowType 0 gives a span; any other value gives a button. Both use LitText.ClientID
            // as the element id.
            if (m_ShowType == 0)
            {
                clickjs = "<span id='" + LitText.ClientID + "' class='" + m_Skin + "'>" + m_Name + "</span>";
            }
            else
            {
                clickjs = "<input type='button' id='" + LitText.ClientID + "'  class='" + m_Skin + "' value='" + m_Name + "'/>";
            }
            // When disabled, LitText.Text is not assigned here, so this step adds no trigger
            // markup.
            if (Enabled)
            {
                LitText.Text = m_BeginString + clickjs + m_EndString;
            }

            //默认单位
            if (string.IsNullOrEmpty(m_Units)) { m_Units = "px"; }

            //绑定传值连接
            if (!string.IsNullOrEmpty(m_LoadUrl))
            {
                string addUrl = "?";
                // A "?" after the first character means a query string already exists, so
                // parameters join with "&".
                if (m_LoadUrl.IndexOf("?") > 0)
                {
                    addUrl = "&";
                }


                if (!string.IsNullOrEmpty(m_BackControlId))
                {
                    // For example, "Edit.aspx" with back id "Txt1" and prefix "ctl00Dlg1" gives
                    // "Edit.aspx?BackControlId=Txt1&floatingDialog=floatingDialogctl00Dlg1".
                    m_LoadUrl = m_LoadUrl + addUrl + "BackControlId=" + Server.UrlEncode(m_BackControlId) + "&floatingDialog=floatingDialog" + m_JSPrefix; //窗口后面加标记，用以获取更新控件ID，实现自动回传控件
                }
                else
                {
                    if (m_IsGetContainerID)
                    {
                        m_LoadUrl = m_LoadUrl + addUrl + "floatingDialog=floatingDialog" + m_JSPrefix; //窗口后面加标记，用以获取更新控件ID，实现自动回传控件
                    }
 
                }
            }

           // Assigned before base.Render so the hidden field is written with the final address. It
           // stays null when LoadUrl was never set.
           HdnLoadUrl.Value = m_LoadUrl;

            base.Render(writer);
        }

        public string Name
        {
            set { m_Name = value; }
        }

        public bool IsGetContainerID
        {
            set { m_IsGetContainerID = value; }
        }

        public string BeginString
        {
            set { m_BeginString = value; }
        }

        public string EndString
        {
            set { m_EndString = value; }
        }

        public string Title
        {
            set { m_Title = value; }
        }

        public int ShowType
        {
            set { m_ShowType = DataConverter.CLng(value); }
        }

        public string Skin
        {
            set { m_Skin = value; }
        }

        public int Width
        {
            set { m_Width = DataConverter.CLng(value); }
        }

        public int Height
        {
            set { m_Height = DataConverter.CLng(value); }
        }

        public string Units
        {
            set
            {
                // Null or empty falls back to "px", the same default Render applies when Units is
                // never set.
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

        public string BackControlId
        {
            set
            {
                m_BackControlId = value;
            }
        }

        public string LoadUrl
        {
            get
            {
                return m_LoadUrl;
            }
            set
            {
                m_LoadUrl = value;
            }
        }

        public string PreExecuteJs
        {
            get { return m_PreExecuteJs; }
            set { m_PreExecuteJs = value; }
        }

        public bool Enabled
        {
            // An absent view-state entry means enabled, so a new control defaults to true.
            get { return ViewState[ID + "_Enabled"] == null ? true : (bool)ViewState[ID + "_Enabled"]; }
            set { ViewState[ID + "_Enabled"] = value; }
        }

    }
}
