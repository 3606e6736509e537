/*
 * Lets the signed-in admin edit a personal block of quick-entry text in one text box. Stored text
 * uses the token {#$$$#} in place of line breaks. Page_Load turns the tokens into CRLF for
 * display, and BtnSubmit_Click turns CRLF back into tokens before adding or updating the record.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public partial class ModifyShortCutContent : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, including postbacks.
            if (PEContext.Current.Admin.AdministratorInfo.IsLock)
            {
                WriteErrMsg("您已经被锁定不能进行相关操作，请与超级管理员联系！");
            }

            if (!Page.IsPostBack && Administrators.ExistShortCutContent(PEContext.Current.Admin.AdministratorInfo.AdminName))
            {
                var info = Administrators.GetAdminShortCutContentInfoByAdminName(PEContext.Current.Admin.AdministratorInfo.AdminName);
                // For example, stored "a{#$$$#}b" displays as two lines, a and b.
                TxtShortCutContent.Text = info.Content.Replace("{#$$$#}", "\r\n");
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            var flag = false;
            var info = new AdminShortCutContentInfo();
            info.AdminName = PEContext.Current.Admin.AdministratorInfo.AdminName;
            info.Content = TxtShortCutContent.Text.Replace("\r\n", "{#$$$#}");
            // A new record is added when none exists for this admin; otherwise the existing one is
            // updated. Only a true result from either call sets flag.
            if (!Administrators.ExistShortCutContent(PEContext.Current.Admin.AdministratorInfo.AdminName))
            {
                if (Administrators.AddShortCutContent(info))
                {
                    flag = true;
                }
            }
            else
            {
                if (Administrators.UpdateShortCutContent(info))
                {
                    flag = true;
                }
            }

            if (flag)
            {
                WriteSuccessMsg("修改快捷录入内容成功！", "MyWorktable.aspx");
            }
            else
            {
                WriteErrMsg("修改快捷录入内容失败！");
            }
        }

        protected void BtnCancle_Click(object sender, EventArgs e)
        {
            // Returns to the worktable without saving.
            ResponseRedirect("MyWorktable.aspx");
        }
    }
}
