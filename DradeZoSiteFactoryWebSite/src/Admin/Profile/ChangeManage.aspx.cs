/*
 * Lets a super administrator sign in as a non-super administrator and later return by entering the
 * super administrator's password. On first load, Page_Load stores the super administrator's name
 * and a switch flag in session, then fills the list of admins that can be switched to.
 * Button2_Click issues a forms ticket for the chosen admin and sets the flag to "YES".
 * Button1_Click checks the typed password against the stored account and issues a ticket for that
 * account. Both handlers then reload the parent window.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using System.Web.Services;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public partial class ChangeManage : AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Session["SuperAdminName"] = Session["SuperAdminName"] == null ? "" : Session["SuperAdminName"].ToString();

                // The super administrator sees only the switch list. The password field, its
                // validator and the return button are turned off, and session records whose
                // identity to return to, with the flag set to "NO".
                if (PEContext.Current.Admin.IsSuperAdmin)
                {
                    Session["SuperAdminName"] = PEContext.Current.Admin.AdminName;
                    Session["IsSuperAdmin"] = "NO";

                    RequiredFieldValidator1.Enabled = false;
                    Button1.Enabled = false;
                    Button1.Visible = false;//第一次切换时隐藏切换账号按钮
                    ELtr.Text = "display:none;";//密码框 和 按钮 在父级div里 所以直接隐藏父级DIV就好
                    Button2.Visible = true;
                }
                else
                {
                    // A non-super admin gets the list hidden and disabled. Such an admin only
                    // passes the check below if the session flag is "YES", which Button2_Click
                    // sets.
                    ExtendedLiteral1.Text = "display:none;";
                    ListBox1.Enabled = false;
                }
                // Normalised to a string so the ToString call in the check below never meets a
                // null when the key was never set.
                Session["IsSuperAdmin"] = Session["IsSuperAdmin"] == null ? "" : Session["IsSuperAdmin"].ToString();

                if (!PEContext.Current.Admin.IsSuperAdmin && Session["IsSuperAdmin"].ToString() != "YES")
                {
                    WriteErrMsg("你没有这个操作的权限!", "");
                }
                List<AdministratorInfo> infos = DradeZo.SiteFactory.Bll.UserManage.Administrators.GetAdminLists();
                foreach (AdministratorInfo info in infos)
                {
                    // Only an exact match of the role text is skipped, so super administrators are
                    // not offered as targets.
                    if (info.RoleList != "超级管理员")
                    {
                        ListItem lt = new ListItem();
                        lt.Text = info.AdminName;
                        lt.Value = info.AdminName;
                        ListBox1.Items.Add(lt);
                    }
                }

                // With no targets, a placeholder item is shown, and both the list and the switch
                // button are disabled.
                if (ListBox1.Items.Count == 0)
                {
                    ListItem lt = new ListItem();
                    lt.Text = "当前没有管理员可切换";
                    lt.Value = "当前没有管理员可切换";
                    ListBox1.Items.Add(lt);
                    ListBox1.Enabled = false;
                    Button2.Enabled = false;
                }
                else
                {
                    ListBox1.SelectedIndex = 0;
                }
            }
            // Added on every request: pressing Enter (key code 13) in the password box focuses and
            // clicks the return button through its client ID.
            TxTPassWord.Attributes.Add("onkeydown", "if(event.keyCode==13)   {document.all." + Button1.ClientID + ".focus();document.all." + Button1.ClientID + ".click();}");
        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            // The name saved in session by Page_Load picks the account to return to. IsNull means
            // no such admin was found, which is reported as a timed-out login.
            AdministratorInfo info = Administrators.GetAdministratorByAdminName(Convert.ToString(Session["SuperAdminName"]));

            if (info.IsNull)
            {
                WriteErrMsg("登录超时,请重新登录!");
            }
            // The typed password is hashed with MD5 and compared with the stored hash through
            // ValidateMD5.
            string enPassword = StringHelper.MD5(TxTPassWord.Text);
            if (!StringHelper.ValidateMD5(info.AdminPassword, enPassword))
            {
                WriteErrMsg("超级管理员密码有错!", "ChangeManage.aspx");
            }

            AdministratorInfo adminInfo = Administrators.GetAdministratorByAdminName(info.AdminName);
            AdminPrincipal Admin = new AdminPrincipal();
            Admin.UserName = adminInfo.UserName;
            Admin.AdminName = adminInfo.AdminName;
            Admin.RndPassword = adminInfo.RndPassword;
            string userData = Admin.SerializeToString();

            // A version 1, non-persistent ticket that expires TicketTime minutes after now; for
            // example, 30 gives a 30-minute ticket. userData carries the serialised principal.
            FormsAuthenticationTicket Ticket = new FormsAuthenticationTicket(1,
                                                                             adminInfo.AdminName,
                                                                             DateTime.Now,
                                                                             DateTime.Now.AddMinutes(SiteConfig.SiteOption.TicketTime),
                                                                             false,
                                                                             userData
                );

            ManageCookies.CreateAdminCookie(Ticket, false, DateTime.Now);
            // Reloading the parent window makes the whole admin frame set render again under the
            // new cookie.
            Response.Write("<script type='text/javascript'>parent.location=parent.location;</script>");
        }

        protected void Button2_Click(object sender, EventArgs e)
        {

            if (!PEContext.Current.Admin.IsSuperAdmin)
            {
                WriteErrMsg("你没有这个操作的权限!", "");
            }
            AdministratorInfo info = Administrators.GetAdministratorByAdminName(ListBox1.SelectedValue);

            // The role and lock checks are repeated on the server for the admin picked from the
            // list.
            if (info.RoleList == "超级管理员")
            {
                WriteErrMsg("不能切换到其他超级管理员身份!", "ChangeManage.aspx");
            }
            if (info.IsLock)
            {
                WriteErrMsg("此用户已被锁定!", "ChangeManage.aspx");
            }

            AdminPrincipal Admin = new AdminPrincipal();
            Admin.UserName = info.UserName;
            Admin.AdminName = info.AdminName;
            Admin.RndPassword = info.RndPassword;
            string userData = Admin.SerializeToString();

            FormsAuthenticationTicket Ticket = new FormsAuthenticationTicket(1,
                                                                             info.AdminName,
                                                                             DateTime.Now,
                                                                             DateTime.Now.AddMinutes(SiteConfig.SiteOption.TicketTime),
                                                                             false,
                                                                             userData
                );
            
            //登陆管理员
            ManageCookies.CreateAdminCookie(Ticket, false, DateTime.Now);
            // This flag lets the switched-to admin, who is not a super administrator, pass the
            // permission check in Page_Load and use the return form.
            Session["IsSuperAdmin"] = "YES";
            Response.Write("<script type='text/javascript'>parent.location=parent.location;</script>");

        }

    }
}
