/*
 * Renders an author field: a text box whose width comes from Settings[0], a pop-up dialog that
 * loads an author list page, and a row of clickable names that fill the box. Settings[1] switches
 * on a cookie, named with the model id from Settings[2], that remembers the last author entered.
 * Page_Load does all the work. Anonymous visitors get only the box. Postbacks copy the text into
 * FieldValue and refresh the cookie. First loads fill the box from FieldValue or the cookie and
 * build the name list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class AuthorType : BaseFieldControl
    {
        /// <summary>
        /// 当前登录用户名
        /// </summary>
        protected string m_UserName;
        /// <summary>
        /// 是否激活本地cookie
        /// </summary>
        protected bool IsPCookie;
        /// <summary>
        /// 获取或设置 关联模型编号
        /// </summary>
        protected string m_ModelId;

        protected System.Web.UI.WebControls.TextBox TxtAuthor;
        protected ExtendedLiteral ELtrAuthor;
        /// <summary>
        /// The dialog writes its picked value back into TxtAuthor through BackControlId, which is
        /// set in Page_Load.
        /// </summary>
        protected FloatingDialog FloatingDialog;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqAuthor;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //宽度 界面控件
            TxtAuthor.Columns = DataConverter.CLng(Settings[0]);//  长整数
            if (this.EnableNull == true)
            {
                ReqAuthor.Visible = true;
            }
            // Anyone not signed in as a user or an admin gets only the text box. Returning here
            // also skips the postback copy into FieldValue below.
            if (!(PEContext.Current.User.Identity.IsAuthenticated ||
                PEContext.Current.Admin.Identity.IsAuthenticated))//若未登陆
            {
                ELtrAuthor.Visible = false;
                FloatingDialog.Visible = false;
                return;
            }
            IsPCookie = GetIsPCookie();
            // With two or fewer settings, m_ModelId stays null, so the cookie name is just
            // "PredefinedField".
            if (Settings.Count > 2)
            {
                m_ModelId = Settings[2];
            }
            //添加会员弹出框
            string appPath = Page.Request.ApplicationPath;
            if (appPath.Equals("/"))
            {
                appPath = string.Empty;
            }
            else
            {
                appPath = Page.Request.ApplicationPath;
            }
            appPath = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + appPath;
            // Admin pages load the list from the configured management directory, and member pages
            // load it from "/User".
            if (IsAdminManage)
            {
                appPath += "/" + SiteConfig.SiteOption.ManageDir;
            }
            else
            {
                appPath += "/User";
            }
            FloatingDialog.LoadUrl = appPath + "/Accessories/AuthorList.aspx";
            FloatingDialog.BackControlId = TxtAuthor.ClientID;



            // On postback the typed text becomes the field value, and the method returns early, so
            // the name list and cookie prefill run only on the first load.
            if (IsPostBack)
            {
                FieldValue = TxtAuthor.Text;//每一次回传数据到FieldValue
                if (IsPCookie == true)
                {
                    // The value is URL-encoded before storing and decoded on read further down.
                    // Each postback pushes the expiry one year ahead.
                    Response.Cookies["PredefinedField" + m_ModelId]["Author"] = HttpUtility.UrlEncode(TxtAuthor.Text);
                    Response.Cookies["PredefinedField" + m_ModelId].Expires = DateTime.Now.AddYears(1);
                }
                return;
            }

            if (IsAdminManage)
            {
                m_UserName = PEContext.Current.Admin.UserName;
            }
            else
            {
                m_UserName = PEContext.Current.User.UserName;
            }

            if (!string.IsNullOrEmpty(FieldValue))  //从FieldValue取得数据
            {
                TxtAuthor.Text = FieldValue;               
            }
            //以下语句是让用户快速输入预先的置顶的常用作者 回车快速输入
           string authorStr = string.Empty;//作者字符串列表
            // The argument passed to the author lookup depends on whether the cookie option is on.
            if (IsPCookie == true)
            {
                authorStr = Author.GetStrArrayAuthor(2);
            }
            else
            {
                authorStr = Author.GetStrArrayAuthor(3);
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(@"<span style=""color: blue""><=");     

            if (!string.IsNullOrEmpty(authorStr))
            {
                // The list is '|'-separated, and empty pieces are dropped, so "A|B||" yields two
                // names.
                string[] authorList=authorStr.Split(new char[]{'|'},StringSplitOptions.RemoveEmptyEntries);
                string anauthor = string.Empty;
                foreach (string author in authorList)
                {
                    anauthor = DataSecurity.HtmlEncode(author);
                    sb.Append(@"【<span onclick=""document.getElementById('");
                    sb.Append(TxtAuthor.ClientID);
                    sb.Append(@"').value='");
                    // The name is JavaScript-escaped first, because it sits inside a quoted JS
                    // string. It is then HTML-encoded, because that string sits inside an onclick
                    // attribute.
                    sb.Append(DataSecurity.HtmlEncode(DataSecurity.ConvertToJavaScript(author)));
                    sb.Append(@"'"" style=""cursor: pointer; color: red;"">");
                    sb.Append(anauthor);
                    sb.Append(@"</span>】");
                }
            }
            else
            {
                // With no stored authors, two fixed names are offered instead.
                sb.Append(@"【<span onclick=""document.getElementById('" + TxtAuthor.ClientID + @"').value='未知'"" style=""cursor: pointer; color: red;"">未知</span>】 【<span onclick=""document.getElementById('" + TxtAuthor.ClientID + @"').value='佚名'"" style=""cursor: pointer; color: red;"">佚名</span>】");
            }
            ELtrAuthor.Text = sb.ToString();

            

            // The cookie fills the box only when FieldValue left it empty, so a stored field value
            // takes precedence.
            if (string.IsNullOrEmpty(TxtAuthor.Text)&&IsPCookie == true)
            {
                if ((Request.Cookies["PredefinedField" + m_ModelId] != null))
                {
                    TxtAuthor.Text= HttpUtility.UrlDecode(Request.Cookies["PredefinedField" + m_ModelId]["Author"]);
                }
            }
        }

        /// <summary>
        /// 获得IsPCookie
        /// </summary>
        /// <returns></returns>
        private bool GetIsPCookie()
        {
            if (Settings.Count > 1)
            {
                return DataConverter.CBoolean(Settings[1]);
            }
            else
            {
                return false;
            }
        }
    }
}
