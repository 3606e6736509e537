/*
 * Renders a read-only manufacturer text box for a field. The box is filled either from a pop-up
 * list page or from a row of clickable names built on first load, and on postback the chosen name
 * is stored back into FieldValue. Settings carries the box width, an optional flag that remembers
 * the last value in a per-model cookie, and the model id used in that cookie's name. Visitors who
 * are neither a signed-in user nor a signed-in admin get only the box, with the name list and
 * dialog hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model;
using System.Text;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class Producer : BaseFieldControl
    {
        /// <summary>
        /// Name of a client-side function. When set, it is passed to the list page as a query value
        /// and called with the chosen manufacturer's key from each inline name.
        /// </summary>
        public string ReturnJs { get; set; }

        /// <summary>
        /// True when Settings[1] converts to true. It is set only for signed-in visitors, switches
        /// the list source, and turns on reading and writing the cookie.
        /// </summary>
        protected bool IsPCookie;
        /// <summary>
        /// Third setting, appended to the cookie name "PredefinedField". It stays null when fewer
        /// than three settings exist, so the cookie name is then just "PredefinedField".
        /// </summary>
        protected string m_ModelId;
        protected System.Web.UI.WebControls.TextBox TxtProducer;
        protected ExtendedLiteral ELtrProducer;
        protected FloatingDialog FloatingDialog;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqPrcTxtProducer;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Settings[0] is read before any Count check, so a width setting must always be
            // present.
            TxtProducer.Columns = DataConverter.CLng(Settings[0]);
            // Read-only in the browser, so the value comes from the dialog or the clickable names
            // rather than typing.
            TxtProducer.Attributes.Add("readonly", "readonly");
            if (EnableNull)
            {
                ReqPrcTxtProducer.Visible = true;
            }
            if (PEContext.Current.User.Identity.IsAuthenticated || PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                IsPCookie = GetIsPCookie();
                if (Settings.Count > 2)
                {
                    m_ModelId = Settings[2];
                }

                string prevLoadUrl = Page.Request.ApplicationPath.Equals("/") ? string.Empty : Page.Request.ApplicationPath;
                prevLoadUrl = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + prevLoadUrl;
                if (IsAdminManage)
                {
                    prevLoadUrl += "/" + SiteConfig.SiteOption.ManageDir + "/Shop/";
                }
                else
                {
                    prevLoadUrl += "/User/Shop/";
                }

                FloatingDialog.LoadUrl = prevLoadUrl + "ProducerList.aspx" + (string.IsNullOrEmpty(ReturnJs) ? "" : "?ReturnJs=" + ReturnJs);
                FloatingDialog.BackControlId = TxtProducer.ClientID;
                if (IsPostBack)
                {
                    // On postback the box text becomes the field value. With the cookie flag it is
                    // also URL-encoded into the cookie for a year, so the next new entry starts
                    // from it.
                    FieldValue = TxtProducer.Text;
                    if (IsPCookie)
                    {
                        Response.Cookies["PredefinedField" + m_ModelId]["Producer"] = HttpUtility.UrlEncode(TxtProducer.Text);
                        Response.Cookies["PredefinedField" + m_ModelId].Expires = DateTime.Now.AddYears(1);
                    }
                }
                else
                {
                    // The argument passed to GetStrArrayProducer depends only on the cookie flag.
                    IDictionary<int, string> list = null;
                    if (IsPCookie)
                    {
                        list = DradeZo.SiteFactory.Bll.Shop.Producer.GetStrArrayProducer(2);
                    }
                    else
                    {
                        list = DradeZo.SiteFactory.Bll.Shop.Producer.GetStrArrayProducer(3);
                    }
                    var builder = new StringBuilder();
                    // Each manufacturer becomes a clickable span that writes its name into the text
                    // box, JavaScript- then HTML-encoded in the onclick value and HTML-encoded in
                    // the label. If ReturnJs is set, it also calls that function with the
                    // manufacturer's key.
                    builder.Append("<span style=\"color: blue\"><=");
                    // With an empty list only the opening prefix is written to the literal.
                    if (list.Count != 0)
                    {
                        foreach (var key in list)
                        {
                            var keyname = DataSecurity.HtmlEncode(key.Value);
                            builder.Append("【<span onclick=\"document.getElementById('");
                            builder.Append(TxtProducer.ClientID);
                            builder.Append("').value='");
                            builder.Append(HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(key.Value)));
                            builder.Append("'");
                            if (!string.IsNullOrEmpty(ReturnJs))
                            {
                                builder.Append(";").Append(ReturnJs).Append("(").Append(key.Key).Append(");");
                            }
                            builder.Append("\" style=\"cursor: pointer; color: red;\">");
                            builder.Append(keyname);
                            builder.Append("</span>】");
                        }
                    }
                    ELtrProducer.Text = builder.ToString();
                    // A value already stored for the field wins. The cookie only fills a box that
                    // is still empty, and it is URL-decoded to match how it was written.
                    if (!string.IsNullOrEmpty(FieldValue))
                    {
                        TxtProducer.Text = FieldValue;
                    }
                    else if (string.IsNullOrEmpty(TxtProducer.Text) && IsPCookie && Request.Cookies["PredefinedField" + m_ModelId] != null)
                    {
                        TxtProducer.Text = HttpUtility.UrlDecode(Request.Cookies["PredefinedField" + m_ModelId]["Producer"]);
                    }
                }
            }
            else
            {
                ELtrProducer.Visible = false;
                FloatingDialog.Visible = false;
            }
        }

        /// <summary>
        /// False when the setting is missing, so the cookie behaviour is opt-in.
        /// </summary>
        private bool GetIsPCookie()
        {
            return Settings.Count > 1 && DataConverter.CBoolean(Settings[1]);
        }
    }
}
