/*
 * Lets a signed-in member or admin type a source into a textbox, offering clickable suggestions
 * and a lookup dialog. Page_Load reads the width, cookie flag and model id from Settings, then
 * sets up the dialog's URL and target textbox. On postback it copies the posted text into
 * FieldValue and can store it in a cookie. On first load it builds the suggestion list, then fills
 * the textbox from FieldValue, or from the cookie if the box is still empty. Visitors who are not
 * signed in get only the textbox and validator.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Bll.Accessories;
using System.Text;
using System.Web;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 调用来源字段
    /// </summary>
    public class SourceType : DradeZo.SiteFactory.ExtendedControls.BaseFieldControl
    {
        #region 类变量
        /// <summary>
        /// 是否保存在Cookie中
        /// </summary>
        protected bool IsPCookie;
        /// <summary>
        /// Appended to the cookie name "PredefinedField", so each model id keeps its own saved
        /// source. It stays null when Settings has two or fewer entries, and the name is then plain
        /// "PredefinedField".
        /// </summary>
        protected string m_ModelId;
        #endregion

        #region UI
        protected System.Web.UI.WebControls.TextBox TxtSource;

        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ELtrSource;

        /// <summary>
        /// Its LoadUrl and BackControlId are set in Page_Load, so the dialog writes its pick into
        /// TxtSource through that textbox's client id.
        /// </summary>
        protected FloatingDialog FloatingDialog;

        protected Framework.Controls.RequiredFieldValidator ReqSocTxtSource;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Settings layout: [0] textbox width, [1] cookie flag, [2] model id used in the cookie
            // name.
            TxtSource.Columns = DataConverter.CLng(Settings[0]);

            // The validator is switched on only when EnableNull is true. Otherwise its visibility
            // is left as the markup sets it.
            if (EnableNull)
            {
                ReqSocTxtSource.Visible = true;
            }
            // Suggestions and the dialog appear only for a signed-in member or admin; otherwise
            // both are hidden.
            if (PEContext.Current.User.Identity.IsAuthenticated || PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                // Read only for signed-in users. For anyone else it stays false, so no cookie is
                // read or written.
                IsPCookie = GetIsPCookie();
                if (Settings.Count > 2)
                {
                    m_ModelId = Settings[2];
                }
                // A root application reports "/", which is turned into an empty string so the
                // built URL has no doubled slash before the directory. The URL is then made
                // absolute by adding the scheme and authority.
                string sApplicationPath = Page.Request.ApplicationPath.Equals("/") ? string.Empty : Page.Request.ApplicationPath;
                sApplicationPath = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + sApplicationPath;
                // Admins load the list from the manage directory and members from "/User", for
                // example ".../User/Accessories/SourceList.aspx".
                if (IsAdminManage)
                {
                    sApplicationPath += "/" + SiteConfig.SiteOption.ManageDir;
                }
                else
                {
                    sApplicationPath += "/User";
                }
                this.FloatingDialog.LoadUrl = sApplicationPath + "/Accessories/SourceList.aspx";
                this.FloatingDialog.BackControlId = TxtSource.ClientID;

                // On postback the posted text becomes the field value. With the cookie flag it is
                // kept for a year under "Source", stored URL-encoded and decoded when read back.
                if (IsPostBack)
                {
                    // This runs on every postback, so an empty box clears the field value.
                    FieldValue = TxtSource.Text;
                    if (IsPCookie)
                    {
                        Response.Cookies["PredefinedField" + m_ModelId]["Source"] = HttpUtility.UrlEncode(TxtSource.Text);
                        Response.Cookies["PredefinedField" + m_ModelId].Expires = DateTime.Now.AddYears(1);
                    }
                }
                else
                {
                    string strSources = string.Empty;
                    if (IsPCookie)
                    {
                        // The argument passed depends only on the cookie flag. The result is one
                        // '|'-separated string, or empty when there are no sources.
                        strSources = Bll.Accessories.Source.GetStrArraySource(2);
                    }
                    else
                    {
                        strSources = Bll.Accessories.Source.GetStrArraySource(3);
                    }
                    StringBuilder sbResult = new StringBuilder();
                    sbResult.Append("<span style=\"color: blue\"><=");
                    if (!string.IsNullOrEmpty(strSources))
                    {
                        // RemoveEmptyEntries drops blanks, so "a||b|" yields two suggestions, "a"
                        // and "b".
                        string[] sArray = strSources.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        string source = string.Empty;
                        foreach (string i in sArray)
                        {
                            // Encoded once and used twice: as the value the onclick writes into
                            // the textbox, and as the visible label.
                            source = DataSecurity.HtmlEncode(i);
                            sbResult.Append("【<span onclick=\"document.getElementById('");
                            sbResult.Append(TxtSource.ClientID);
                            sbResult.Append("').value='");
                            sbResult.Append(source);
                            sbResult.Append("'\" style=\"cursor: pointer; color: red;\">");
                            sbResult.Append(source);
                            sbResult.Append("</span>】");
                        }
                    }
                    else
                    {
                        // With no saved sources, a single fixed suggestion is offered instead.
                        sbResult.Append("【<span onclick=\"document.getElementById('" + TxtSource.ClientID + "').value='本站原创'\" style=\"cursor: pointer; color: red;\">本站原创</span>】 ");
                    }
                    ELtrSource.Text = sbResult.ToString();

                    //加载字段值
                    if (!string.IsNullOrEmpty(FieldValue))
                    {
                        // This runs only on first load, so the posted text is never overwritten on
                        // postback.
                        TxtSource.Text = FieldValue;
                    }

                    // The cookie fills the box only when it is still empty after the field value.
                    if (string.IsNullOrEmpty(TxtSource.Text) && IsPCookie && Request.Cookies["PredefinedField" + m_ModelId] != null)
                    {
                        TxtSource.Text = HttpUtility.UrlDecode(Request.Cookies["PredefinedField" + m_ModelId]["Source"]);
                    }
                }
            }
            else
            {
                ELtrSource.Visible = false;
                FloatingDialog.Visible = false;
            }
        }

        private bool GetIsPCookie()
        {
            // Returns false when Settings has fewer than two entries, rather than reading past the
            // end of the list.
            return Settings.Count > 1 && DataConverter.CBoolean(Settings[1]);
        }

    }
}
