/*
 * Lets an administrator view and save their own quick-entry text, stored as one string per admin
 * name. Line breaks are stored as the token "{#$$$#}", which is turned back into "\r\n" for the
 * text box on load and into the token again on submit. Saving updates the existing record or adds
 * one if none exists, and then shows a success or failure message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.CommonModel;

namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public partial class ModifyShortCutContent : AdminPage
    {
            
        protected void Page_Load(object sender, EventArgs e)
        {

            // A locked administrator gets an error message before anything else on the page runs.
            if (PEContext.Current.Admin.AdministratorInfo.IsLock)
            {
                WriteErrMsg("您已经被锁定不能进行相关操作，请与超级管理员联系！");                
            }
            // The saved text is loaded only on the first request, so a postback keeps what the
            // user has typed.
            if (!Page.IsPostBack)
            {
                if (Administrators.ExistShortCutContent(PEContext.Current.Admin.AdministratorInfo.AdminName))
                {
                    AdminShortCutContentInfo shortCutContent = Administrators.GetAdminShortCutContentInfoByAdminName(PEContext.Current.Admin.AdministratorInfo.AdminName);
                    // Reverses the conversion in BtnSubmit_Click, so a stored "a{#$$$#}b" shows as
                    // two lines "a" and "b".
                    this.TxtShortCutContent.Text = shortCutContent.Content.Replace("{#$$$#}", "\r\n");
                }

            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            bool success = false;
            AdminShortCutContentInfo shortcut = new AdminShortCutContentInfo();
            shortcut.AdminName = PEContext.Current.Admin.AdministratorInfo.AdminName;
            // Only "\r\n" pairs become the token; a lone "\n" or "\r" is stored as it is.
            shortcut.Content = TxtShortCutContent.Text.Replace("\r\n", "{#$$$#}");
            // The existence check decides between update and add, so each admin keeps one record.
            if ( Administrators.ExistShortCutContent(PEContext.Current.Admin.AdministratorInfo.AdminName))
            {
                if (Administrators.UpdateShortCutContent(shortcut))
                {
                    success = true;
                }
            }
            else
            {
                if (Administrators.AddShortCutContent(shortcut))
                {
                    success = true;
                }
            }

            // success stays false if the chosen update or add call returns false, and that
            // produces the failure message.
            if (success)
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
            // Cancel saves nothing and goes back to MyWorktable.aspx, the same page that a
            // successful save points to.
            ResponseRedirect("MyWorktable.aspx");
        }
    }
}
