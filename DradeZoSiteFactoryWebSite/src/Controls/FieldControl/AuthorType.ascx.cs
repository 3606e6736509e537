/*
 * Editor field control. It offers a text box for the author name, sized from the first setting,
 * and signed-in users also get a clickable list of suggested authors and a floating dialog that
 * loads an author list page. On postback the typed text becomes FieldValue and, when the second
 * setting is true, is saved URL-encoded in a one-year cookie named after the optional third
 * setting. On first load the box is filled from FieldValue or, failing that, from that cookie.
 */
using System;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;
using System.Text;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 编辑者 字段控件
    /// </summary>
    public partial class AuthorType : BaseFieldControl
    {
        protected string m_UserName;
        protected bool IsPCookie;
        protected String m_ModelId;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.TxtAuthor.Columns = DataConverter.CLng(Settings[0]);
            if (base.EnableNull)
                ReqAuthor.Visible = true;
            // Neither a member nor an administrator is signed in, so the method returns here. It
            // returns before the postback branch, so FieldValue is not copied from the text box on
            // this path.
            if (!(PEContext.Current.User.Identity.IsAuthenticated || PEContext.Current.Admin.Identity.IsAuthenticated)) //非注册会员
            {
                
                this.ELtrAuthor.Visible = false;
                this.FloatingDialog.Visible = false;
                return;
            }

            IsPCookie = GetIsPCookie();//是否保存到Cookie

            // Without a third setting m_ModelId stays null, and the cookie name is just
            // PredefinedField.
            if (Settings.Count > 2)
            {
                m_ModelId = Settings[2];
            }

            string loadUrl = Page.Request.ApplicationPath.Equals("/") ? string.Empty : Page.Request.ApplicationPath;
            loadUrl = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + loadUrl;
            if (base.IsAdminManage)
            {
                loadUrl = loadUrl + "/" + DradeZo.Framework.Components.SiteConfig.SiteOption.ManageDir;
            }
            else
            {
                loadUrl = loadUrl + "/User";
            }
            this.FloatingDialog.LoadUrl = loadUrl + "/Accessories/AuthorList.aspx";
            this.FloatingDialog.BackControlId = TxtAuthor.ClientID;

            #region 判断是否PostBack
            // Returns before the user name, suggestion markup and cookie read below, so those run
            // only on first load.
            if (IsPostBack)
            {
                this.FieldValue = this.TxtAuthor.Text;

                if (IsPCookie)//保存到Cookie
                {
                    Response.Cookies["PredefinedField" + m_ModelId]["Author"] = System.Web.HttpUtility.UrlEncode(this.TxtAuthor.Text);
                    Response.Cookies["PredefinedField" + m_ModelId].Expires = System.DateTime.Now.AddYears(1);
                }

                return;
            }
            #endregion
            
            
            if (base.IsAdminManage)
            {
                this.m_UserName = PEContext.Current.Admin.UserName;
            }
            else
            {
                this.m_UserName = PEContext.Current.User.UserName;
            }

            if (string.IsNullOrEmpty(this.FieldValue) == false)
            {
                this.TxtAuthor.Text = this.FieldValue;
            }

            //编辑推荐作者列表
            string strArrayAuthor=string.Empty;

            // The result is a '|'-separated list of names.
            if (IsPCookie)
            {
                strArrayAuthor = Bll.Accessories.Author.GetStrArrayAuthor(2);//用户优先
            }
            else
            {
                strArrayAuthor = Bll.Accessories.Author.GetStrArrayAuthor(3);//后台优先
            }

            StringBuilder json = new StringBuilder();
            json.Append("<span style=\"color: blue\"><=");
            if (!string.IsNullOrEmpty(strArrayAuthor))
            {

                // Empty entries are dropped, so "A||B|" gives two links. The onclick value is
                // converted for JavaScript and then HTML-encoded so it stays intact inside the
                // single-quoted attribute.
                string[] arrAuthor = strArrayAuthor.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                string encodeAuthor = string.Empty;
                foreach (string author in arrAuthor)
                {
                    encodeAuthor = DataSecurity.HtmlEncode(author);
                    json.Append("【<span onclick=\"document.getElementById('");
                    json.Append(this.TxtAuthor.ClientID);
                    json.Append("').value='");
                    json.Append(DataSecurity.HtmlEncode(DataSecurity.ConvertToJavaScript(author)));
                    json.Append("'\" style=\"cursor: pointer; color: red;\">");
                    json.Append(encodeAuthor);
                    json.Append("</span>】");
                }
            }
            else
            {
                // With no stored authors, two fixed choices are offered instead.
                json.Append("【<span onclick=\"document.getElementById('" + this.TxtAuthor.ClientID + "').value='未知'\" style=\"cursor: pointer; color: red;\">未知</span>】 【<span onclick=\"document.getElementById('" + this.TxtAuthor.ClientID + "').value='佚名'\" style=\"cursor: pointer; color: red;\">佚名</span>】");
            }
            
           
            this.ELtrAuthor.Text = json.ToString();

            //从Cookie读取
            if (string.IsNullOrEmpty(this.TxtAuthor.Text) && IsPCookie)
            {
                if(Request.Cookies["PredefinedField" + m_ModelId] != null)
                {
                    this.TxtAuthor.Text = System.Web.HttpUtility.UrlDecode(Request.Cookies["PredefinedField" + m_ModelId]["Author"]);
                }
            }
        }

        /// <summary>
        /// Returns false when there is no second setting.
        /// </summary>
        private bool GetIsPCookie()
        {
            if (Settings.Count > 1)
            {
                return DataConverter.CBoolean(Settings[1]);
            }

            return false;
        }
    }
}
