/*
 * Edits a trademark field as a text box, for signed-in users or administrators. Those users also
 * get a floating dialog that picks a trademark and writes it back into the box, plus a row of
 * clickable saved names. Settings positions drive it: index 0 gives the box width, index 1 turns
 * on per-user cookie storage, and index 2 gives the model id that forms the cookie name. On first
 * load the box is filled from FieldValue or, failing that, from the cookie. On postback the typed
 * text becomes FieldValue and, for cookie users, is saved in the cookie for a year.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory.Bll.Shop;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.ModelControls;
    using System;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 商标 
    /// </summary>
    public class Trademark : BaseFieldControl
    {
        #region 控件声明

        /// <summary>
        /// 是否是个性化用户
        /// </summary>
        protected bool IsPCookie;

        /// <summary>
        /// 当前模型编号
        /// </summary>
        protected string m_ModelId;

        /// <summary>
        /// 商标的文本框
        /// </summary>
        protected TextBox TxtTrademark;

        /// <summary>
        /// 商标直接输入
        /// </summary>
        protected ExtendedLiteral ELtrTrademark;

        /// <summary>
        /// 浮动框
        /// </summary>
        protected FloatingDialog FloatingDialog;

        /// <summary>
        /// 商标名称验证
        /// </summary>
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqTmcTrademark;

        #endregion

        /// <summary>
        /// 页面HTML文件实例化
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">触发事件的参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //文本的长度
            TxtTrademark.Columns = DataConverter.CLng(Settings[0]);
            if (EnableNull)
            {
                ReqTmcTrademark.Visible = true;
            }

            // Visitors with neither identity signed in keep only the plain text box; the quick
            // list and dialog are hidden in the else branch.
            if (PEContext.Current.User.Identity.IsAuthenticated || PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                IsPCookie = this.GetIsPCookie(); //查看是不是会员
                // The model id is optional; without a third setting m_ModelId stays null and the
                // cookie name is just "PredefinedField".
                if (Settings.Count > 2)
                {
                    m_ModelId = Settings[2];
                }

                //文本的长度
                TxtTrademark.Columns = DataConverter.CLng(Settings[0]);
                string m_SitePath = Page.Request.ApplicationPath;
                // An application at the site root reports "/", which becomes empty so the later
                // "/User/Accessories/" or manage path does not get a double slash.
                m_SitePath = m_SitePath.Equals("/") ? string.Empty : m_SitePath;
                m_SitePath = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + m_SitePath;
                // Administrator pages open the list from the management directory's Shop folder,
                // and member pages from User/Accessories.
                if (IsAdminManage)
                {
                    m_SitePath = m_SitePath + "/" + SiteConfig.SiteOption.ManageDir + "/Shop/";
                }
                else
                {
                    m_SitePath = m_SitePath + "/User/Accessories/";
                }

                //加载URL
                this.FloatingDialog.LoadUrl = m_SitePath + "TrademarkList.aspx";
                // Passing the text box's client id lets the dialog page set the chosen trademark
                // straight into this box.
                this.FloatingDialog.BackControlId = TxtTrademark.ClientID; //返回文本框的值
                if (IsPostBack)
                {
                    FieldValue = TxtTrademark.Text;
                    // The cookie is keyed "PredefinedField" plus the model id, so each model keeps
                    // its own remembered trademark; the value is URL-encoded and decoded again
                    // when read back.
                    if (IsPCookie)
                    {
                        //将商标存入客户端cookies
                        Response.Cookies["PredefinedField" + m_ModelId]["Trademark"] = HttpUtility.UrlEncode(TxtTrademark.Text);
                        Response.Cookies["PredefinedField" + m_ModelId].Expires = DateTime.Now.AddYears(1);
                    }
                }
                else
                {
                    // The result is one '|'-separated string of names; empty entries are dropped
                    // by the split below.
                    var m_Trademark = string.Empty;
                    if (IsPCookie)
                    {
                        //取得客户端cookies中的值
                        m_Trademark = Bll.Shop.Trademark.GetStrArrayTrademark(2);
                    }
                    else
                    {
                        //取得服务器端中的值
                        m_Trademark = Bll.Shop.Trademark.GetStrArrayTrademark(3);
                    }

                    StringBuilder m_STrb = new StringBuilder();
                    m_STrb.Append("<span style=\"color: blue\"><=");
                    if (!string.IsNullOrEmpty(m_Trademark))
                    {
                        string[] arr = m_Trademark.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        string tit = string.Empty;
                        // Each name becomes a red clickable span that copies the name into the
                        // text box.
                        foreach (var m_T in arr)
                        {
                            // Each name is HTML-encoded for the visible text, and JavaScript-encoded
                            // then HTML-encoded for the value set on click.
                            tit = DataSecurity.HtmlEncode(m_T);
                            m_STrb.Append("【<span onclick=\"document.getElementById('");
                            m_STrb.Append(TxtTrademark.ClientID);
                            m_STrb.Append("').value='");
                            m_STrb.Append(HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(m_T)));
                            m_STrb.Append("'\" style=\"cursor: pointer; color: red;\">");
                            m_STrb.Append(tit);
                            m_STrb.Append("</span>】");
                        }
                    }
                    ELtrTrademark.Text = m_STrb.ToString();
                    // A value already loaded into FieldValue takes priority; the cookie is
                    // consulted only when the box is still empty.
                    if (!string.IsNullOrEmpty(FieldValue))
                    {
                        TxtTrademark.Text = FieldValue;
                    }

                    // Requires all three conditions: an empty box, cookie storage enabled, and the
                    // cookie present in the request.
                    if (string.IsNullOrEmpty(TxtTrademark.Text) && IsPCookie && Request.Cookies["PredefinedField" + m_ModelId] != null)
                    {
                        //如果未赋值，而且是个性化用户，取cookies中的值
                        TxtTrademark.Text = HttpUtility.UrlDecode(Request.Cookies["PredefinedField" + m_ModelId]["Trademark"]);
                    }
                }
            }
            else
            {
                ELtrTrademark.Visible = false;
                FloatingDialog.Visible = false;
            }
        }

        /// <summary>
        /// 得到是否是个人cookie
        /// </summary>
        /// <returns>返回是不是个性cookie </returns>
        private bool GetIsPCookie()
        {
            // False when there are fewer than two settings; otherwise the second setting is
            // converted to a boolean.
            return Settings.Count > 1 && DataConverter.CBoolean(Settings[1]);
        }
    }
}
