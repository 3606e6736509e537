/*
 * Keeps a list of photo paths in a hidden field, joined by "$$$", and renders it as table rows
 * through an ASP.NET client callback. Page_Load registers a script function, named from the client
 * ID, that calls back to the server. RaiseCallbackEvent stores the sent list in the hidden field,
 * and GetCallbackResult turns it back into HTML rows with remove links. Setting PhotoPathList also
 * emits a startup script so the table is filled on first render.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    public class MultiplePhoto : DradeZo.SiteFactory.Web.UI.BaseUserControl, ICallbackEventHandler
    {
        protected Localize Localize1;

        protected Localize Localize2;

        protected HiddenField HdnPathList;

        #region 属性设置

        public int MaxUploadPhotoCount
        {
            get
            {
                // Defaults to 5 when never set.
                if (ViewState["MaxUploadPhotoCount"] == null) return 5;
                return (int)ViewState["MaxUploadPhotoCount"];
            }
            set
            {
                ViewState["MaxUploadPhotoCount"] = value;
            }
        }

        public string PhotoPathList
        {
            get { return HdnPathList.Value; }
            set
            {
                HdnPathList.Value = value;
                GetJsPrefix();
                // GetJsPrefix must run first so m_JSPrefix is filled; the rows are escaped as a
                // JavaScript string literal so quotes and line breaks cannot end the string early.
                Page.ClientScript.RegisterStartupScript(this.GetType(), ClientID + "SetPathList", m_JSPrefix + "Callback(\"" + HttpUtility.JavaScriptStringEncode(GetCallbackResult()) + "\");", true);
            }
        }

        public bool IsAdminManage
        {
            get
            {
                var result = ViewState["IsAdminManage"];
                // An unset value counts as true, so the manage directory is used by default.
                return result == null || (bool)result;
            }
            set { ViewState["IsAdminManage"] = value; }
        }

        protected string m_ShowUploadFilePath;

        protected string m_JSPrefix;

        #endregion

        private void GetJsPrefix()
        {
            m_ShowUploadFilePath = BasePath;
            m_ShowUploadFilePath = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + m_ShowUploadFilePath;
            if (IsAdminManage) m_ShowUploadFilePath += DradeZo.Framework.Components.SiteConfig.SiteOption.ManageDir;
            else m_ShowUploadFilePath += "User";
            // Strips "$" and "_" from the client ID so the prefix is a plain identifier, e.g.
            // "ctl00_Photo1" becomes "ctl00Photo1".
            m_JSPrefix = ClientID.Replace("$", "").Replace("_", "");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            GetJsPrefix();
            if (!IsPostBack)
            {
                // Registered only on the first load; the callback's reply goes to the client
                // function "<prefix>Callback".
                string reference = Page.ClientScript.GetCallbackEventReference(this, "arg", m_JSPrefix + "Callback", "context");
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), m_JSPrefix, "function " + m_JSPrefix + "CallbackToServer(arg,context){" + reference + "}", true);
            }
        }

        public string GetCallbackResult()
        {
            // Empty entries are dropped, so "a.jpg$$$$$$b.jpg" gives two rows, and each remove
            // index counts only non-empty entries.
            string[] paths = HdnPathList.Value.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < paths.Length; i++)
            {
                result.Append("<tr class='tdbg'>");
                result.Append("<td>");
                result.Append(HttpUtility.HtmlEncode(paths[i]));
                result.Append("</td><td style='text-align: center;'>");
                result.Append("<a style='cursor:pointer;' onclick='").Append(m_JSPrefix).Append("Remove(").Append(i).Append(")").Append("'>删除</a>");

                result.Append("</td></tr>");
            }
            return result.ToString();
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            // The client sends the whole joined list, which replaces the stored value; ASP.NET
            // then calls GetCallbackResult to build the reply.
            HdnPathList.Value = eventArgument;
        }
    }
}
