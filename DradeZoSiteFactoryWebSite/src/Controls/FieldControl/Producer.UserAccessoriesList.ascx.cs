/*
 * Renders a text box for a producer name and, for signed-in users or administrators, adds a picker
 * dialog and a row of clickable producer names that fill the box. The dialog address is built from
 * the request and points either to the management Shop folder or to the user Accessories folder.
 * On postback the typed text becomes FieldValue and, if the memory setting is on, is also saved in
 * a cookie. On first load the box is filled from FieldValue or, failing that, from that cookie.
 * Anonymous visitors get only the text box.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class Producer : BaseFieldControl
    {
        #region 变量定义

        //是否启用生产厂商记忆
        protected bool IsPCookie = false;
        /// <summary>
        /// Filled from Settings[2] when it exists and appended to the cookie name, so a value of 5
        /// uses cookie "PredefinedField5".
        /// </summary>
        protected string m_ModelId;
        #endregion


        #region 内部方法
        //判断是否启用生产厂商内存记忆
        private bool GetIsPCookie()
        {
            // Settings[1] is the memory switch. Checking Count first means a control with only one
            // setting reads as "off" instead of going out of range.
            if (Settings.Count > 1 && DataConverter.CBoolean(Settings[1]))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 事件
        protected void Page_Load(object sender, EventArgs e)
        {
            // Settings[0] is read without a count check, so the control needs at least one
            // setting.
            this.TxtProducer.Columns = DataConverter.CLng(Settings[0]);
            if(EnableNull)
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
                string host = Page.Request.ApplicationPath.Equals("/") ? string.Empty : Page.Request.ApplicationPath;
                host = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + host;
                if (IsAdminManage)
                {
                    host = host + "/" + SiteConfig.SiteOption.ManageDir + "/Shop/";
                }
                else
                {
                    host = host + "/User/Accessories/";
                }
                // The dialog loads ProducerList.aspx and sends the chosen value back to the text
                // box through its client ID.
                FloatingDialog.LoadUrl = host + "ProducerList.aspx";
                FloatingDialog.BackControlId = TxtProducer.ClientID;

                if (IsPostBack)
                {
                    FieldValue = TxtProducer.Text;
                    if (IsPCookie)
                    {
                        // The text is URL-encoded into the "Producer" subkey and kept for one
                        // year. It is decoded again when the box is prefilled.
                        Response.Cookies["PredefinedField" + m_ModelId]["Producer"] = HttpUtility.UrlEncode(TxtProducer.Text);
                        Response.Cookies["PredefinedField" + m_ModelId].Expires = DateTime.Now.AddYears(1);
                    }
                }
                else
                {
                    string strProducer = string.Empty;
                    if (IsPCookie)
                    {
                        // The two arguments differ only by the memory setting. The result is read
                        // as a '|'-separated list of names.
                        strProducer = DradeZo.SiteFactory.Bll.Shop.Producer.GetStrArrayProducer(2);
                    }
                    else
                    {
                        strProducer = DradeZo.SiteFactory.Bll.Shop.Producer.GetStrArrayProducer(3);
                    }
                    System.Text.StringBuilder str = new System.Text.StringBuilder();
                    str.Append("<span style=\"color: blue\"><=");
                    if (!string.IsNullOrEmpty(strProducer))
                    {
                        // RemoveEmptyEntries drops blank segments, so "A||B|" yields two clickable
                        // names, A and B.
                        string[] strAryProducer = strProducer.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        string strItem = string.Empty;
                        foreach (string strTemp in strAryProducer)
                        {
                            // Each name is HTML-encoded for the visible label, and JavaScript-encoded
                            // then HTML-encoded for the onclick value.
                            strItem = DataSecurity.HtmlEncode(strTemp);
                            str.Append("【<span onclick=\"document.getElementById('");
                            str.Append(TxtProducer.ClientID);
                            str.Append("').value='");
                            str.Append(HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(strTemp)));
                            str.Append("'\" style=\"cursor: pointer; color: red;\">");
                            str.Append(strItem);
                            str.Append("</span>】");
                        }
                    }
                    ELtrProducer.Text = str.ToString();
                    // A stored FieldValue takes precedence. The cookie is used only when the box
                    // is still empty after that.
                    if (!string.IsNullOrEmpty(FieldValue))
                    {
                        this.TxtProducer.Text = FieldValue;
                    }
                    if (string.IsNullOrEmpty(TxtProducer.Text))
                    {
                        if (IsPCookie && Request.Cookies["PredefinedField" + m_ModelId] != null)
                        {
                            TxtProducer.Text = HttpUtility.UrlDecode(Request.Cookies["PredefinedField" + m_ModelId]["Producer"]);

                        }
                    }
                }


            }
            else
            {
                // Without a signed-in user or admin there is no name list and no dialog, only the
                // plain text box.
                ELtrProducer.Visible = false;
                FloatingDialog.Visible = false;
            }
        }
        #endregion

    }
}
