/*
 * Keeps a list of photo paths as one "$$$"-joined string in a hidden field and renders it as table
 * rows through an ASP.NET client callback. Page_Load sets the script prefix from ClientID and, on
 * the first load only, registers a client function that sends an argument to the server. On a
 * callback, RaiseCallbackEvent stores the argument, then GetCallbackResult builds the rows from
 * it. Setting PhotoPathList renders the same rows through a startup script.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    public class MultiplePhoto : BaseUserControl, System.Web.UI.ICallbackEventHandler
    {
        protected string m_ShowUploadFilePath;
        protected string m_JSPrefix;
        protected System.Web.UI.WebControls.Localize Localize1;
        protected System.Web.UI.WebControls.Localize Localize2;
        protected System.Web.UI.WebControls.HiddenField HdnPathList;

        /// <summary>
        /// Returns 5 until a value has been stored in ViewState.
        /// </summary>
        public int MaxUploadPhotoCount
        {
            get
            {
                if (ViewState["MaxUploadPhotoCount"] == null)
                {
                    return 5;

                }
                else
                {
                    return (int)ViewState["MaxUploadPhotoCount"];

                }
            }
            set
            {
                ViewState["MaxUploadPhotoCount"] = value;
            }
        }
        public string PhotoPathList
        {
            get
            {
                return HdnPathList.Value;
            }
            set
            {
                HdnPathList.Value = value;

                // Sets m_JSPrefix here so the startup script gets the right function name even if
                // this setter runs before Page_Load.
                GetJsPrefix();

                // The rendered rows are JavaScript-encoded so quotes or line breaks in a path
                // cannot end the string literal early.
                Page.ClientScript.RegisterStartupScript(GetType(), ClientID + "SetPathList",
                    m_JSPrefix + "Callback(\"" + HttpUtility.JavaScriptStringEncode(GetCallbackResult()) + "\");", true);
            }
        }
        public bool IsAdminManage
        {
            get
            {
                object state = ViewState["IsAdminManage"];
                // A missing value counts as true, so the control defaults to admin mode.
                return state == null || (bool)state;
            }
            set
            {
                ViewState["IsAdminManage"] = value;
            }
        }
        private void GetJsPrefix()
        {
            m_ShowUploadFilePath = BasePath;  //站点目录
            // Prepends scheme and authority to make the path absolute, then adds either the manage
            // directory or "User".
            m_ShowUploadFilePath = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + m_ShowUploadFilePath;

            if (IsAdminManage)
            {
                m_ShowUploadFilePath += SiteConfig.SiteOption.ManageDir;

            }
            else
            {
                m_ShowUploadFilePath += "User";

            }
            // Removing "$" and "_" gives each control instance its own function names; ClientID
            // "ctl00_Photos" yields "ctl00PhotosCallback" and "ctl00PhotosRemove".
            m_JSPrefix = ClientID.Replace("$", "").Replace("_", "");
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            GetJsPrefix();

            if (!IsPostBack)
            {
                string cbReference = Page.ClientScript.GetCallbackEventReference(this, "arg", m_JSPrefix + "Callback", "context");
                string callbackScript;
                callbackScript = "function " + m_JSPrefix + "CallbackToServer(arg,context){" + cbReference + "}";//创建调用客户端回调函数的脚本块
                //现在，将脚本块放入客户端的回发代码，这样可以调用客户端CallbackToServer函数
                Page.ClientScript.RegisterClientScriptBlock(GetType(), m_JSPrefix, callbackScript, true);
            }
        }
        /// <summary>
        /// 获得Html
        /// </summary>
        /// <returns></returns>
        public string GetCallbackResult()
        {
            // Empty entries are dropped, so "a$$$$$$b" gives two rows and an empty value gives
            // none; the index passed to Remove counts only kept entries.
            string[] renderResult = HdnPathList.Value.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < renderResult.Length; i++)
            {
                sb.Append("<tr class='tdbg'>");
                sb.Append("<td>");
                // Paths are HTML-encoded so markup in a path shows as text.
                sb.Append(HttpUtility.HtmlEncode(renderResult[i]));
                sb.Append("</td><td style='text-align: center;'>");
                sb.Append("<a style='cursor:pointer;' onclick='").Append(m_JSPrefix).Append("Remove(").Append(i).Append(")").Append("'>删除</a>");
                sb.Append("</td></tr>");
            }

            return sb.ToString();
        }
        /// <summary>
        /// 触发回调函数
        /// </summary>
        /// <param name="eventArgument"></param>
        public void RaiseCallbackEvent(string eventArgument)
        {
            // The argument replaces the whole list, and GetCallbackResult then renders this new
            // value.
            HdnPathList.Value = eventArgument;
        }
    }
}
