/*
 * Lets a super administrator take on another administrator's login and later return to the
 * super-admin account. On first load, the session holds the super admin's name and an
 * "IsSuperAdmin" flag that decide which controls show. Button2_Click issues a forms ticket for the
 * chosen administrator and sets the flag to "YES". Button1_Click later checks the stored super
 * admin's password and issues a ticket for that account again.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public partial class ChangeManage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Turns a missing session value into an empty string, so the later
                // Convert.ToString and ToString calls get a string.
                Session["SuperAdminName"] = Session["SuperAdminName"] == null ? "" : Session["SuperAdminName"].ToString();
                if(PEContext.Current.Admin.IsSuperAdmin)
                {
                    // A real super admin records their own name for the return trip and resets the
                    // flag, because no switch has happened yet in this state.
                    Session["SuperAdminName"] = PEContext.Current.Admin.AdminName;
                    Session["IsSuperAdmin"] = "NO";
                    RequiredFieldValidator1.Enabled = false;
                    Button1.Enabled = false;
                    Button1.Visible = false;
                    ELtr.Text = "display:none;";
                    Button2.Visible = true;
                }
                else
                {
                    // A non-super admin, normally one reached by switching, gets the picker
                    // section hidden and the list disabled, so only the password return path is
                    // left.
                    ExtendedLiteral1.Text = "display:none;";
                    DropDownList1.Enabled = false;
                }
                Session["IsSuperAdmin"] = Session["IsSuperAdmin"] == null ? "" : Session["IsSuperAdmin"].ToString();
                // Only a super admin, or a session already marked "YES" by Button2_Click, may use
                // the page.
                if (!PEContext.Current.Admin.IsSuperAdmin && Session["IsSuperAdmin"].ToString() != "YES")
                {
                    WriteErrMsg("你没有这个操作的权限!", "");
                }
                List<AdministratorInfo> list = Administrators.GetAdminLists();
                foreach (AdministratorInfo adminInfo in list)
                {
                    // Fills the list with every administrator whose RoleList is not exactly the
                    // super-admin role string, so other super admins never show up as targets.
                    if (adminInfo.RoleList != "超级管理员")
                    {
                        var item = new ListItem();
                        item.Text = adminInfo.AdminName;
                        item.Value = adminInfo.AdminName;
                        DropDownList1.Items.Add(item);
                    }
                }
            }

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Reads the name saved in the session on the super admin's first visit, so this works
            // even after the current identity has changed.
            AdministratorInfo superAdminInfo = Administrators.GetAdministratorByAdminName(Convert.ToString(Session["SuperAdminName"]));
            if (superAdminInfo.IsNull)
            {
                WriteErrMsg("登陆超时,请重新登陆!");
            }
            // The typed password is hashed with MD5 and compared with the stored hash of the saved
            // super admin.
            string pwdMd5 = StringHelper.MD5(TxTPassWord.Text);
            if (!StringHelper.ValidateMD5(superAdminInfo.AdminPassword,pwdMd5))
            {
                WriteErrMsg("超级管理员密码有错!","ChangeManage.aspx");
            }
            AdministratorInfo adminInfo = Administrators.GetAdministratorByAdminName(superAdminInfo.AdminName);
            //修改管理员登录信息
            var adminPrincipal = new AdminPrincipal();
            adminPrincipal.UserName = adminInfo.UserName;
            adminPrincipal.AdminName = adminInfo.AdminName;
            adminPrincipal.RndPassword = adminInfo.RndPassword;
            string cookieString = adminPrincipal.SerializeToString();

            // The ticket lifetime comes from SiteConfig.SiteOption.TicketTime in minutes, so a
            // value of 30 makes it expire 30 minutes after now.
            var ticket = new FormsAuthenticationTicket(1, adminInfo.AdminName, DateTime.Now,
                                                       DateTime.Now.AddMinutes(SiteConfig.SiteOption.TicketTime), false, cookieString);

            ManageCookies.CreateAdminCookie(ticket, false, DateTime.Now);
            // Reloads the parent frame so the whole admin shell picks up the new identity cookie.
            Response.Write("<script type='text/javascript'>parent.location.reload()</script>");
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            if (!PEContext.Current.Admin.IsSuperAdmin)
            {
                WriteErrMsg("你没有这个操作的权限!", "");
            }
            AdministratorInfo adminInfo = Administrators.GetAdministratorByAdminName(DropDownList1.SelectedValue);
            // Targets are checked again on the server, since the posted value may not be one of
            // the filtered list items.
            if(adminInfo.RoleList=="超级管理员")
            {
                WriteErrMsg("不能切换到其他超级管理员身份!","ChangeManage.aspx");
            }
            if(adminInfo.IsLock)
            {
                WriteErrMsg("此用户已被锁定!","ChangeManage.aspx");
            }
            //修改管理员登录信息
            var adminPrincipal = new AdminPrincipal();
            adminPrincipal.UserName = adminInfo.UserName;
            adminPrincipal.AdminName = adminInfo.AdminName;
            adminPrincipal.RndPassword = adminInfo.RndPassword;
            string cookieString = adminPrincipal.SerializeToString();

            var ticket = new FormsAuthenticationTicket(1, adminInfo.AdminName, DateTime.Now,
                                                       DateTime.Now.AddMinutes(SiteConfig.SiteOption.TicketTime), false, cookieString);

            ManageCookies.CreateAdminCookie(ticket, false, DateTime.Now);
            // Marks the session as switched, so that on a later load the page lets this non-super
            // identity return.
            Session["IsSuperAdmin"] = "YES";
            Response.Write("<script type='text/javascript'>parent.location.reload()</script>");
        }
    }
}
