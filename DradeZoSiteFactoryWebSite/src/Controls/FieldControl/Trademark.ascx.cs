/*
 * Field control for entering a trademark name, with a clickable list of known trademarks and a
 * floating dialog that opens a trademark list page. Settings[0] gives the text box width,
 * Settings[1] turns on remembering the last entry in a cookie, and Settings[2] is the model id
 * that names that cookie. Only signed-in users or admins get the list and the dialog. On postback
 * the typed text becomes FieldValue and may be stored; on first load the box is filled from
 * FieldValue or, failing that, from the cookie.
 */
using System;
using System.Web;
using DradeZo.Framework.Common;using DradeZo.SiteFactory.Bll.Shop;
namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class Trademark : DradeZo.SiteFactory.ExtendedControls.BaseFieldControl
    {
        protected bool IsPCookie = false;
        protected string m_ModelId;
        protected System.Web.UI.WebControls.TextBox TxtTrademark;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ELtrTrademark;
        protected FloatingDialog FloatingDialog;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqTmcTrademark;

        protected void Page_Load(object sender, EventArgs e)
        {
            TxtTrademark.Columns = DataConverter.CLng(Settings[0]);
            if (EnableNull)
            {
                ReqTmcTrademark.Visible = true;
            }
            // Anonymous visitors fall to the else branch, where the list and dialog are hidden but
            // the plain text box stays.
            if (DradeZo.Framework.Components.PEContext.Current.User.Identity.IsAuthenticated || DradeZo.Framework.Components.PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                IsPCookie = GetIsPCookie();
                if (Settings.Count > 2)
                {
                    m_ModelId = Settings[2];
                }

                TxtTrademark.Columns = DataConverter.CLng(Settings[0]);
                // An application path of "/" becomes an empty string, so the joined base has no
                // doubled slash before the shop folder.
                string Domain = Page.Request.ApplicationPath.Equals("/") ? string.Empty : Page.Request.ApplicationPath;
                Domain = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + Domain;
                if (IsAdminManage)
                {
                    Domain = Domain + "/" + DradeZo.Framework.Components.SiteConfig.SiteOption.ManageDir + "/Shop/";
                }
                else
                {
                    Domain += "/User/Shop/";
                }
                // The dialog writes its pick back into the text box, which it finds by client id.
                FloatingDialog.LoadUrl = Domain + "TrademarkList.aspx";
                FloatingDialog.BackControlId = TxtTrademark.ClientID;
                if (IsPostBack)
                {
                    FieldValue = TxtTrademark.Text;
                    if (IsPCookie)
                    {
                        Response.Cookies["PredefinedField" + m_ModelId]["Trademark"] = HttpUtility.UrlEncode(TxtTrademark.Text);
                        // The cookie is named per model, so each model keeps its own remembered
                        // trademark for one year.
                        Response.Cookies["PredefinedField" + m_ModelId].Expires = DateTime.Now.AddYears(1);
                    }
                }
                else
                {
                    string str = string.Empty;
                        if (this.IsPCookie)
                        str = DradeZo.SiteFactory.Bll.Shop.Trademark.GetStrArrayTrademark(2);
                    else
                        str = DradeZo.SiteFactory.Bll.Shop.Trademark.GetStrArrayTrademark(3);
                    System.Text.StringBuilder cHtml = new System.Text.StringBuilder();
                    cHtml.Append("<span style=\"color: blue\"><=");
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Empty pieces are dropped, so a list such as "A||B|" yields two entries.
                        string[] Tradmarks = str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        string TradmarkItem = string.Empty;
                        foreach (string Tradmark in Tradmarks)
                        {
                            TradmarkItem = DataSecurity.HtmlEncode(Tradmark);
                            // The click handler puts the name inside a JavaScript string that sits
                            // inside an HTML attribute, so the name is JavaScript-encoded first
                            // and HTML-encoded second; the visible label is only HTML-encoded.
                            cHtml.Append("【<span onclick=\"document.getElementById('"); cHtml.Append(TxtTrademark.ClientID); cHtml.Append("').value='"); cHtml.Append(HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(Tradmark))); cHtml.Append("'\" style=\"cursor: pointer; color: red;\">"); cHtml.Append(TradmarkItem); cHtml.Append("</span>】");
                        }

                    }
                    ELtrTrademark.Text = cHtml.ToString();
                    // A stored field value takes priority over the cookie; the cookie is read only
                    // when the box is still empty and remembering is enabled.
                    if (!string.IsNullOrEmpty(FieldValue))
                    {
                        TxtTrademark.Text = FieldValue;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(TxtTrademark.Text) && IsPCookie)
                        {
                            if (Request.Cookies["PredefinedField" + m_ModelId] != null)
                                TxtTrademark.Text = HttpUtility.UrlDecode(Request.Cookies["PredefinedField" + m_ModelId]["Trademark"]);
                        }
                    }
                }

            }
            else
            {
                ELtrTrademark.Visible = false;
                FloatingDialog.Visible = false;
            }
        }

        private bool GetIsPCookie()
        {
            // Returns false when Settings has fewer than two entries, instead of indexing past the
            // end.
            return Settings.Count > 1 && DataConverter.CBoolean(Settings[1]);
        }
    }
}
