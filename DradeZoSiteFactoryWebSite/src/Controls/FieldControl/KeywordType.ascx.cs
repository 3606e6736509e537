/*
 * Edits a keyword field for signed-in users or admins, adding a popup keyword list, a row of
 * clickable common keywords and an auto-extract link driven by client script. The box shows
 * keywords separated by spaces, while FieldValue holds them with '|', each direction converted
 * through StringHelper.ReplaceDoubleChar. Settings[0] sets the box width, Settings[1] turns on a
 * per-model cookie holding the last entry, and Settings[2] supplies the model id. For anonymous
 * visitors the extras are hidden and FieldValue is not touched.
 */
using System;
using System.Text;
using System.Web;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class KeywordType : DradeZo.SiteFactory.ExtendedControls.BaseFieldControl
    {
        protected bool IsPCookie;
        protected string m_ModelId;
        protected System.Web.UI.WebControls.TextBox TxtKeyWord;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitArrKeyWords;
        protected FloatingDialog FloatingDialog;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAuotGetKeyword;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqTxtKeyWord;
        /// <summary>
        /// Defaults to true; turning it off skips the script registration, though the link literal
        /// is still rendered.
        /// </summary>
        private bool m_EnableAutoGetKeyword = true;
        public bool EnableAutoGetKeyword
        {
            get
            {
                return m_EnableAutoGetKeyword;
            }
            set
            {
                m_EnableAutoGetKeyword = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            TxtKeyWord.Columns = DataConverter.CLng(Settings[0]);
            if (EnableNull)
            {
                ReqTxtKeyWord.Visible = true;
            }
            else
            {
                ReqTxtKeyWord.Visible = false;
            }


            if (PEContext.Current.User.Identity.IsAuthenticated || PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                // The span id is the textbox client id plus "_auotGetKeyword", which the startup
                // call below selects with a jQuery id selector.
                LitAuotGetKeyword.Text = "【<span id=\"" + TxtKeyWord.ClientID + "_auotGetKeyword\" style=\"cursor: pointer; color: red;\">自动提取</span>】";

                //注册相应脚本
                if (m_EnableAutoGetKeyword && !Page.ClientScript.IsClientScriptIncludeRegistered(GetType(), "keyword"))
                {
                    Page.ClientScript.RegisterClientScriptInclude(GetType(), "jQuery", Page.ResolveUrl("~/JS/jquery.pack.js"));
                    Page.ClientScript.RegisterClientScriptInclude(GetType(), "keyword", Page.ResolveUrl("~/JS/keyword.js"));
                    // Braces are doubled for string.Format; {0} is the textbox client id and {1}
                    // the resolved ajax.aspx URL passed to auotGetKeyword.
                    string jsString = string.Format("<script language=\"JavaScript\" type=\"text/javascript\">jQuery(function(){{auotGetKeyword(\"#{0}_auotGetKeyword\", \"#{0}\", '{1}');}});</script>", TxtKeyWord.ClientID, Page.ResolveUrl("~/ajax.aspx"));
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "auotGetKeyword", jsString);
                }

                IsPCookie = GetIsPCookie();
                if (Settings.Count > 2)
                {
                    m_ModelId = Settings[2];
                }

                // For a non-admin this gives BasePath + "User/Accessories/KeyWordList.aspx";
                // admins get SiteConfig.SiteOption.ManageDir in place of "User".
                string strUrl = BasePath;
                if (IsAdminManage)
                {
                    strUrl += SiteConfig.SiteOption.ManageDir;
                }
                else
                {
                    strUrl += "User";
                }
                FloatingDialog.LoadUrl = strUrl + "/Accessories/KeyWordList.aspx";
                FloatingDialog.BackControlId = TxtKeyWord.ClientID;

                // On postback the trimmed text goes through ReplaceDoubleChar with ' ' and '|'
                // before becoming FieldValue, and an empty box is stored as it is.
                if (IsPostBack)
                {
                    //替换关键词分割符
                    if (!string.IsNullOrEmpty(TxtKeyWord.Text))
                        FieldValue = StringHelper.ReplaceDoubleChar(TxtKeyWord.Text.Trim(), ' ', '|');
                    else
                        FieldValue = TxtKeyWord.Text;
                    if (IsPCookie)
                    {
                        // The cookie keeps the textbox text, not the '|'-converted value.
                        Response.Cookies["PredefinedField" + m_ModelId]["Keyword"] = HttpUtility.UrlEncode(TxtKeyWord.Text);
                        Response.Cookies["PredefinedField" + m_ModelId].Expires = DateTime.Now.AddYears(1);
                    }
                }
                else
                {
                    // The common keywords arrive as one '|'-delimited string; the split drops
                    // empty entries.
                    string strArrKeyWords = Keywords.GetStrArrayKeywords(4);
                    //构造常用关键字脚本
                    var keywordSB = new StringBuilder();
                    keywordSB.Append("<span style=\"color: blue\"><=");
                    if (!string.IsNullOrEmpty(strArrKeyWords))
                    {
                        string[] arrKeywords = strArrKeyWords.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        string strTemp = string.Empty;
                        foreach (string keyword in arrKeywords)
                        {
                            // The shown text is only HTML-encoded, while the onclick argument is
                            // first made JavaScript-safe and then HTML-encoded, since it sits
                            // inside a double-quoted attribute.
                            strTemp = DataSecurity.HtmlEncode(keyword);
                            keywordSB.Append("【<span onclick=\"add('");
                            keywordSB.Append(DataSecurity.HtmlEncode(DataSecurity.ConvertToJavaScript(keyword)));
                            keywordSB.Append("','");
                            keywordSB.Append(TxtKeyWord.ClientID);
                            keywordSB.Append("')\" style=\"cursor:pointer;color: red;\">");
                            keywordSB.Append(strTemp);
                            keywordSB.Append("</span>】");
                        }
                    }
                    LitArrKeyWords.Text = keywordSB.ToString();
                    // The cookie is read only if this leaves the box empty and Settings[1] enables
                    // it.
                    if (!string.IsNullOrEmpty(FieldValue))
                        TxtKeyWord.Text = StringHelper.ReplaceDoubleChar(FieldValue, '|', ' ');

                    if (string.IsNullOrEmpty(TxtKeyWord.Text) && IsPCookie && Request.Cookies["PredefinedField" + m_ModelId] != null)
                    {
                        TxtKeyWord.Text = HttpUtility.UrlDecode(Request.Cookies["PredefinedField" + m_ModelId]["Keyword"]);
                    }
                }
            }
            else
            {
                // Anonymous visitors get a plain textbox with no dialog, keyword list or
                // auto-extract link.
                FloatingDialog.Visible = false;
                LitArrKeyWords.Visible = false;
                LitAuotGetKeyword.Visible = false;
            }
        }

        private bool GetIsPCookie()
        {
            return Settings.Count > 1 && DataConverter.CBoolean(Settings[1]);
        }
    }
}
