/*
 * Lets the signed-in admin open the member area under a user account. Page_Load copies a user
 * name, picked through a client-side postback, into TxtUserName. Button1_Click looks up the user
 * whose name matches the current admin's, packs that user into a forms-authentication ticket and
 * stores it as the user cookie. It then opens the member index in a new window.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    /// <summary>
    /// 用户账号切换
    /// </summary>
    public class ChangeUser : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.ScriptManager SmgeRegion;
        protected System.Web.UI.WebControls.TextBox TxtUserName;
        protected DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FdSelectUser;
        protected System.Web.UI.WebControls.Button Button1;
        protected AjaxControlToolkit.TabContainer Tabs;
        protected AjaxControlToolkit.TabPanel TabPanel;

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These are the hidden fields that ASP.NET's __doPostBack fills in, so client script
            // can post back with the target "AddUserButton" and pass the chosen user name as the
            // argument.
            string strEventTarget = Request.Params.Get("__EVENTTARGET");
            string strEventParam = Request.Params.Get("__EVENTARGUMENT");
            // Only that target with a non-empty argument overwrites the text box; other postbacks
            // leave it as typed.
            if (strEventTarget == "AddUserButton" && !string.IsNullOrEmpty(strEventParam))
            {
                TxtUserName.Text = strEventParam;
            }
        }



        //跳转至前台

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The lookup key is the current admin's user name, not the value in TxtUserName.
            string username = PEContext.Current.Admin.UserName;
            UserInfo user = DradeZo.SiteFactory.Bll.UserManage.Users.GetUsersByUserName(username);
            if (user.IsNull)
            {
                WriteErrMsg("不存在此会员!");
            }

            var passport = new UserPrincipal();
            passport.UserName = user.UserName;

            passport.LastPassword = user.LastPassword;
            // This is a version 1, non-persistent ticket that expires one day after issue; its
            // user data carries the serialized principal with the user name and last password.
            var ticket = new FormsAuthenticationTicket(1, user.UserName, System.DateTime.Now,
                                                       System.DateTime.Now.AddDays(1), false,
                                                       passport.SerializeToString());
            ManageCookies.CreateUserCookie(ticket, false, System.DateTime.Now);
            // The startup script opens the member index relative to this page and shows the
            // element with id gouserurl.
            ClientScript.RegisterStartupScript(GetType(), "gouserurl", "<script>window.open('../../user/index.aspx');document.getElementById('gouserurl').style.display='block';</script>");
            

        }

    }
}
