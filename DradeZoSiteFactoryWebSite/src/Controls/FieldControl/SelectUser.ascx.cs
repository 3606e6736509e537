/*
 * Field control for entering a user name in a text box, with shortcuts for picking one. For a
 * signed-in user or administrator it lists clickable names from Users.GetStrArrayUsers, plus the
 * current user's own name, and each one fills the text box in the browser. Under admin management
 * a floating dialog also opens the user list. On postback the typed name becomes FieldValue and,
 * when the Settings[1] flag is on, it is kept in a cookie for a year. That cookie prefills an
 * empty box on later first loads. Anonymous visitors see only the text box.
 */
using System;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Bll.UserManage;
using System.Text;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 调用会员字段
    /// </summary>
    public class SelectUser : DradeZo.SiteFactory.ExtendedControls.BaseFieldControl
    {
        #region 类变量
        /// <summary>
        /// 是否保存在Cookie中
        /// </summary>
        protected bool IsPCookie;
        protected string m_UserName;
        protected string m_ModelId;
        #endregion

        #region UI
        protected System.Web.UI.WebControls.TextBox TxtSelectUser;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ELtrSelectUser;

        protected FloatingDialog FdSelectUser;

        protected Framework.Controls.RequiredFieldValidator ReqTxtKeyWord;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Settings[0] is the text box width in characters. Settings is indexed here without a
            // count check, so it must hold at least one entry.
            TxtSelectUser.Columns = DataConverter.CLng(Settings[0]);
            if (EnableNull)
            {
                ReqTxtKeyWord.Visible = true;
            }
            // Everything below needs a signed-in user or administrator; otherwise the pick-list
            // and the dialog are hidden.
            if (PEContext.Current.User.Identity.IsAuthenticated || PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                IsPCookie = GetIsPCookie();
                // The model id is optional and makes the cookie name distinct per model, so model
                // 12 uses "PredefinedField12".
                if (Settings.Count > 2)
                {
                    m_ModelId = Settings[2];
                }
                string sApplicationPath = Page.Request.ApplicationPath.Equals("/") ? string.Empty : Page.Request.ApplicationPath;
                sApplicationPath = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + sApplicationPath;
                if (IsAdminManage)
                {
                    sApplicationPath += "/" + SiteConfig.SiteOption.ManageDir + "/User/UserNameList.aspx?Select=single";
                    // The dialog writes the chosen name back into the text box, which it finds by
                    // its client id.
                    FdSelectUser.BackControlId = TxtSelectUser.ClientID;
                    FdSelectUser.LoadUrl = sApplicationPath;
                }
                else
                {
                    FdSelectUser.Visible = false;
                }
                //加载字段值
                if (!IsPostBack && !string.IsNullOrEmpty(FieldValue))
                {
                    // This runs on first load only, so on postback the posted text is kept.
                    TxtSelectUser.Text = FieldValue;
                }
                // On postback the text box becomes the field value, and the cookie stores it
                // URL-encoded under the SelectUser subkey.
                if (IsPostBack)
                {
                    FieldValue = TxtSelectUser.Text;
                    if (IsPCookie)
                    {
                        Response.Cookies["PredefinedField" + m_ModelId]["SelectUser"] = HttpUtility.UrlEncode(TxtSelectUser.Text);
                        Response.Cookies["PredefinedField" + m_ModelId].Expires = DateTime.Now.AddYears(1);
                    }
                }
                else
                {
                    if (IsAdminManage)
                    {
                        m_UserName = PEContext.Current.Admin.UserName;
                    }
                    else
                    {
                        m_UserName = PEContext.Current.User.UserName;
                    }
                    string strUsers = string.Empty;
                    if (IsPCookie)
                    {
                        // The first argument depends on the cookie setting, and the result is read
                        // as a '|'-separated list of names.
                        strUsers = Users.GetStrArrayUsers(2, m_UserName);
                    }
                    else
                    {
                        strUsers = Users.GetStrArrayUsers(3, m_UserName);
                    }
                    StringBuilder sbResult = new StringBuilder();
                    sbResult.Append("<span style=\"color: blue\"><=");
                    if (!string.IsNullOrEmpty(strUsers))
                    {
                        // Empty entries are dropped, so "a|b||c" yields three links. Each name is
                        // HTML-encoded before it goes into both the onclick script and the label.
                        string[] sArray = strUsers.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        string UserName = string.Empty;
                        foreach (string i in sArray)
                        {
                            UserName = DataSecurity.HtmlEncode(i);
                            sbResult.Append("【<span onclick=\"document.getElementById('");
                            sbResult.Append(TxtSelectUser.ClientID);
                            sbResult.Append("').value='");
                            sbResult.Append(UserName);
                            sbResult.Append("'\" style=\"cursor: pointer; color: red;\">");
                            sbResult.Append(UserName);
                            sbResult.Append("</span>】");
                        }
                    }
                    // The current user's own name is always offered as the last link, even when
                    // the list is empty.
                    sbResult.Append("【<span onclick=\"document.getElementById('");
                    sbResult.Append(TxtSelectUser.ClientID);
                    sbResult.Append("').value='");
                    sbResult.Append(m_UserName);
                    sbResult.Append("'\" style=\"cursor: pointer; color: red;\">");
                    sbResult.Append(m_UserName);
                    sbResult.Append("</span>】");
                    ELtrSelectUser.Text = sbResult.ToString();
                    // The cookie fills the box only when FieldValue left it empty.
                    if (string.IsNullOrEmpty(TxtSelectUser.Text) && IsPCookie)
                    {
                        if (Request.Cookies["PredefinedField" + m_ModelId] != null)
                        {
                            TxtSelectUser.Text = HttpUtility.UrlDecode(Request.Cookies["PredefinedField" + m_ModelId]["SelectUser"]);
                        }
                    }
                }
            }
            else
            {
                ELtrSelectUser.Visible = false;
                FdSelectUser.Visible = false;
            }
        }

        private bool GetIsPCookie()
        {
            // Returns false when Settings has fewer than two entries.
            return Settings.Count > 1 && DataConverter.CBoolean(Settings[1]);
        }

    }
}
