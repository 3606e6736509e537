/*
 * Lets a signed-in administrator keep a personal list of quick-insert text snippets for the
 * editor. The entries are stored as one HTML-encoded string, with the lines from the text box
 * joined by the {#$$$#} marker. Page_Load splits that string and renders each entry as a table row
 * whose click calls InsertToEditor with that entry. The dropdown handler shows or hides the edit
 * box, and in modify mode fills it with the decoded entries. The submit handler creates the
 * record, appends new lines to it, or replaces it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;
namespace DradeZo.SiteFactory.WebSite.Editor.Editor.plugins.ShortCutContent
{
    public class ShortCutContent : BasePage
    {
        protected HtmlForm form1;
        protected DropDownList DropShortCutContent;
        protected Label LblShortCutTip;
        protected ExtendedLiteral ELblShortCutTip;
        protected TextBox TxtShortCutContent;
        protected Button BtnSubmit;
        protected ExtendedLiteral LblShortCutContent;

        #region Page Event
        /// <summary>
        /// This runs on every request, so the redirect after a save shows the updated list.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Administrators.ExistShortCutContent(PEContext.Current.Admin.AdminName))
            {
                AdminShortCutContentInfo adminShortCutContentInfo = Administrators.GetAdminShortCutContentInfoByAdminName(PEContext.Current.Admin.AdminName);

                // A record that exists but comes back as IsNull gets the same placeholder row as
                // having no record at all.
                if (adminShortCutContentInfo.IsNull)
                {
                    LblShortCutContent.Text = "<tr><td>您还没配置快捷录入内容！</td></tr>";
                }
                else
                {

                    string adminShortCutContent = adminShortCutContentInfo.Content;

                    StringBuilder tableHtml = new StringBuilder();
                    tableHtml.Append("<table width='100%' border='1' cellpadding='2' cellspacing='1' class='border'>");


                    // RemoveEmptyEntries drops blank entries, such as those left by two
                    // consecutive newlines typed in the box.
                    string[] adminShortCutContentArr = adminShortCutContent.Split(new string[] { "{#$$$#}" }, StringSplitOptions.RemoveEmptyEntries);


                    // The loop walks from last to first, so the entries that "add" appends at the
                    // end appear at the top: "x{#$$$#}a{#$$$#}b" renders as b, a, x.
                    for (int i = adminShortCutContentArr.Length - 1; i >= 0; i--)
                    {
                        StringHelper.SubString(adminShortCutContentArr[i], 60, "");
                        tableHtml.Append("<tr class='list'>");
                        tableHtml.Append("<td onmouseover=\"MouseOver(this,'tdbgmouseover')\" onmouseout=\"MouseOut(this)\" onclick=\"InsertToEditor('");
                        // The stored text is encoded again here, once in full as the onclick
                        // argument and once, shortened by StringHelper.SubString to 60, for the
                        // visible cell.
                        tableHtml.Append(DataSecurity.HtmlEncode(adminShortCutContentArr[i]));
                        tableHtml.Append("');\" >");
                        tableHtml.Append("<span>");
                        tableHtml.Append(DataSecurity.HtmlEncode(StringHelper.SubString(adminShortCutContentArr[i], 60, "")));
                        tableHtml.Append("</span>");
                        tableHtml.Append("</td>");
                        tableHtml.Append("</tr>");
                    }
                    tableHtml.Append("</table>");

                    LblShortCutContent.Text = tableHtml.ToString();
                }

            }
            else
            {
                LblShortCutContent.Text = "<tr><td>您还没配置快捷录入内容！</td></tr>";
            }

        }
        /// <summary>
        /// Only HttpRequestValidationException is turned into a message with a back link and then
        /// cleared; any other error is left in place.
        /// </summary>
        protected void Page_Error(object sender, EventArgs e)
        {
            Server.GetLastError();
            if (HttpContext.Current.Server.GetLastError() is HttpRequestValidationException)
            {
                HttpContext.Current.Response.Write("请输入合法的字符串【<a href=\"javascript:window.location = 'ShortCutContent.aspx';\">返回</a>】");
                HttpContext.Current.Server.ClearError();
            }
        }
        #endregion Page Event

        #region Control Event

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            bool result = false;
            // Records are keyed by admin name, so without one the click stops with a not-logged-in
            // message.
            if (string.IsNullOrEmpty(PEContext.Current.Admin.AdminName))
            {
                HttpContext.Current.Response.Write("您还没有登录【<a href=\"javascript:window.location = 'ShortCutContent.aspx';\">返回</a>】");
                return;
            }

            AdminShortCutContentInfo adminShortCutContentInfo = new AdminShortCutContentInfo();
            adminShortCutContentInfo.AdminName = PEContext.Current.Admin.AdminName;
            // Line breaks become the separator before encoding, so "a\r\nb" is stored as
            // "a{#$$$#}b". A bare \n is not replaced.
            adminShortCutContentInfo.Content = DataSecurity.HtmlEncode(TxtShortCutContent.Text.Replace("\r\n", "{#$$$#}"));


            // The first save always creates the record, whatever mode the dropdown is in.
            if (!Administrators.ExistShortCutContent(PEContext.Current.Admin.AdminName))
            {
                if (Administrators.AddShortCutContent(adminShortCutContentInfo))
                {
                    result = true;
                }
            }
            else
            {
                // In add mode the new entries are appended after the stored ones. In any other
                // mode the update replaces the whole list with the contents of the text box.
                if (DropShortCutContent.SelectedValue == "add")
                {
                    AdminShortCutContentInfo adminShortCutContentInfo2 = Administrators.GetAdminShortCutContentInfoByAdminName(PEContext.Current.Admin.AdminName);


                    adminShortCutContentInfo.Content = adminShortCutContentInfo2.Content + "{#$$$#}" + adminShortCutContentInfo.Content;
                }
                if (Administrators.UpdateShortCutContent(adminShortCutContentInfo))
                {
                    result = true;
                }
            }

            if (result)
            {
                // Redirecting reloads the page so that Page_Load renders the saved list.
                ResponseRedirect("ShortCutContent.aspx");
            }
            else
            {
                HttpContext.Current.Response.Write("修改快捷录入内容失败【<a href=\"javascript:window.location = 'ShortCutContent.aspx';\">返回</a>】");
            }

        }
        protected void DropShortCutContent_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only add and modify show the editing controls; hide and any other value hide them.
            switch (DropShortCutContent.SelectedValue)
            {
                case "hide":
                    TxtShortCutContent.Visible = false;
                    BtnSubmit.Visible = false;
                    LblShortCutTip.Visible = false;
                    ELblShortCutTip.Visible = false;
                    break;

                case "add":
                    // Add mode starts from an empty box because submitting appends to what is
                    // already stored.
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
                        // This reverses the save by decoding and then turning each separator back
                        // into a line break, so the whole list can be edited and saved back in
                        // full.
                        TxtShortCutContent.Text = DataSecurity.HtmlDecode(adminShortCutContentInfo.Content).Replace("{#$$$#}", "\r\n");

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

        #endregion Control Event
    }
}
