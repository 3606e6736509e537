/*
 * Editor plugin page where an administrator keeps a list of quick-insert text snippets, stored as
 * one string joined by the {#$$$#} separator. Page_Load splits that string and renders a table,
 * last-stored entry first, whose cells call the client InsertToEditor function. The dropdown
 * switches between hiding the editor, adding new lines and modifying the whole list. BtnSubmit
 * turns text box lines into separators and then inserts, appends to or replaces the stored record.
 * Page_Error answers request validation failures with a short message and a link back.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Editor.Editor.plugins.ShortCutContent
{
    public partial class ShortCutContent : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // A missing record and one flagged IsNull both produce the same not-configured row.
            if (Administrators.ExistShortCutContent(PEContext.Current.Admin.AdminName))
            {


                AdminShortCutContentInfo adminShortCutContentInfo = Administrators.GetAdminShortCutContentInfoByAdminName(PEContext.Current.Admin.AdminName);

                if (adminShortCutContentInfo.IsNull)
                {
                    LblShortCutContent.Text = "<tr><td>您还没配置快捷录入内容！</td></tr>";
                    return;
                }

                string content = adminShortCutContentInfo.Content;
                StringBuilder builder = new StringBuilder();
                builder.Append("<table width='100%' border='1' cellpadding='2' cellspacing='1' class='border'>");


                // Empty entries are dropped, so blank lines or doubled separators add no rows. For
                // example, "a{#$$$#}{#$$$#}b" gives two rows.
                string[] array = content.Split(new string[] { "{#$$$#}" }, StringSplitOptions.RemoveEmptyEntries);
                // Iterates backwards so entries appended last are shown first.
                for (int i = array.Length - 1; i >= 0; i--)
                {
                    // The visible text is cut by StringHelper.SubString with 60 and an empty
                    // suffix, while the full entry goes into the onclick argument.
                    string shortCutContent = StringHelper.SubString(array[i], 60, "");
                    builder.Append("<tr class='list'>");
                   
                    builder.Append("<td onmouseover=\"MouseOver(this,'tdbgmouseover')\" onmouseout=\"MouseOut(this)\" onclick=\"InsertToEditor('");
                    builder.Append(DataSecurity.HtmlEncode(array[i]));
                    builder.Append("');\" >");
                    builder.Append("<span>");
                    builder.Append(DataSecurity.HtmlEncode(shortCutContent));
                    builder.Append("</span>");
                    builder.Append("</td>");
                    builder.Append("</tr>");
                }

                builder.Append("</table>");

                LblShortCutContent.Text = builder.ToString();
            }
            else
            {
                LblShortCutContent.Text = "<tr><td>您还没配置快捷录入内容！</td></tr>";
            }
        }

        protected void Page_Error(object sender, EventArgs e)
        {
            Exception lastError = Server.GetLastError();
            // Only request validation errors are answered here; other errors continue through
            // normal handling.
            if (HttpContext.Current.Server.GetLastError() is HttpRequestValidationException)
            {
                HttpContext.Current.Response.Write("请输入合法的字符串【<a href=\"javascript:window.location = 'ShortCutContent.aspx';\">返回</a>】");

                // 清除最后一个错误（这步很关键）  
                HttpContext.Current.Server.ClearError();
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {

            bool result = false;

            // Nothing is saved without an admin name, because the record is keyed by AdminName.
            if (String.IsNullOrEmpty(PEContext.Current.Admin.AdminName))
            {
                HttpContext.Current.Response.Write("您还没有登录【<a href=\"javascript:window.location = 'ShortCutContent.aspx';\">返回</a>】");
                return;
            }

            AdminShortCutContentInfo adminShortCutContentInfo = new AdminShortCutContentInfo();
            adminShortCutContentInfo.AdminName = PEContext.Current.Admin.AdminName;

            // Each CRLF line becomes one entry, so "a\r\nb" is stored as "a{#$$$#}b". A bare "\n"
            // is not split. The text is HTML-encoded before storing.
            adminShortCutContentInfo.Content = DataSecurity.HtmlEncode(TxtShortCutContent.Text.Replace("\r\n", "{#$$$#}"));

            // The first save always inserts, whatever the dropdown shows; later saves update the
            // existing record.
            if (!Administrators.ExistShortCutContent(PEContext.Current.Admin.AdminName))
            {
                if (Administrators.AddShortCutContent(adminShortCutContentInfo))
                {
                    result = true;
                }
            }
            else
            {

                // In add mode the new text is appended after the stored entries with a separator,
                // so it is listed first in the table. In modify mode the text box replaces
                // everything.
                if (DropShortCutContent.SelectedValue == "add")
                {
                    AdminShortCutContentInfo adminShortCutContentTempInfo = Administrators.GetAdminShortCutContentInfoByAdminName(PEContext.Current.Admin.AdminName);

                    adminShortCutContentInfo.Content = adminShortCutContentTempInfo.Content + "{#$$$#}" + adminShortCutContentInfo.Content;
                }

                if (Administrators.UpdateShortCutContent(adminShortCutContentInfo))
                {
                    result = true;
                }
            }

            if (result)
            {
                // Redirects on success so the list is rebuilt from the stored record.
                ResponseRedirect("ShortCutContent.aspx");
            }
            else
            {
                HttpContext.Current.Response.Write("修改快捷录入内容失败【<a href=\"javascript:window.location = 'ShortCutContent.aspx';\">返回</a>】");
            }


        }

        protected void DropShortCutContent_SelectedIndexChanged(object sender, EventArgs e)
        {
            // hide, and any unlisted value, hide the edit controls; add shows them with an empty
            // box.
            switch (DropShortCutContent.SelectedValue)
            {
                case "hide":
                    TxtShortCutContent.Visible = false;
                    BtnSubmit.Visible = false;
                    LblShortCutTip.Visible = false;
                    ELblShortCutTip.Visible = false;
                    break;
                case "add":
                    TxtShortCutContent.Text = "";
                    TxtShortCutContent.Visible = true;
                    BtnSubmit.Visible = true;
                    LblShortCutTip.Visible = true;
                    ELblShortCutTip.Visible = true;
                    LblShortCutTip.Text = "快捷录入内容：";
                    ELblShortCutTip.Text = "<span style=\"color:Green;\">不支持HTML，以回车符分割各项</span>";
                    break;
                case "modify":

                    if (Administrators.ExistShortCutContent(PEContext.Current.Admin.AdminName))
                    {
                        AdminShortCutContentInfo adminShortCutContentInfo = Administrators.GetAdminShortCutContentInfoByAdminName(PEContext.Current.Admin.AdminName);

                        // Loads the stored content, encoded again, with separators turned back
                        // into line breaks so the user edits one entry per line.
                        TxtShortCutContent.Text = DataSecurity.HtmlEncode(adminShortCutContentInfo.Content).Replace("{#$$$#}", "\r\n");
                    }

                    TxtShortCutContent.Visible = true;
                    BtnSubmit.Visible = true;
                    LblShortCutTip.Visible = true;
                    ELblShortCutTip.Visible = true;
                    LblShortCutTip.Text = "快捷录入内容：";
                    ELblShortCutTip.Text = "<span style=\"color:Green;\">不支持HTML，以回车符分割各项</span>";
                    break;
                default:
                    TxtShortCutContent.Visible = false;
                    BtnSubmit.Visible = false;
                    LblShortCutTip.Visible = false;
                    ELblShortCutTip.Visible = false;
                    break;
            }
        }
    }
}
