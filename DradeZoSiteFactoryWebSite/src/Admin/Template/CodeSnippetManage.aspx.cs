/*
 * Admin list page for code snippets. A row command deletes one snippet by its command argument,
 * and BtnDel gathers the key of every checked row and deletes them in one call. BtnAdd sends the
 * user to CodeSnippet.aspx to create a new snippet.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Templates;
using WebControl=System.Web.UI.WebControls.WebControl;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public partial class CodeSnippetManageUI : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void GdvCodeSnippetListRowCommand(object sender, CommandEventArgs e)
        {
            // Lowercasing the command name lets "Remove" and "remove" both reach the delete
            // branch.
            switch (e.CommandName.ToLower())
            {
                case "remove":
                    // The row's command argument is passed as the key of the snippet to delete.
                    var result = CodeSnippetManage.Delete(e.CommandArgument.ToString());
                    if (result)
                    {
                        WriteSuccessMsg("删除代码段成功！","CodeSnippetManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("删除代码段失败！","CodeSnippetManage.aspx");
                    }
                break;
                case "copy":

                break;
            }
        }
        protected void BtnAdd_Click(object sender, EventArgs e)
        {
            ResponseRedirect("CodeSnippet.aspx");
        }
        protected void BtnDel_Click(object sender, EventArgs e)
        {
            var strIds = new StringBuilder(string.Empty);
            for (var i = 0; i < GdvCodeSnippetList.Rows.Count; i++)
            {
                // The checkbox is looked up in the row's second cell and the key in the hidden
                // field "Hdn", so renaming either control breaks this lookup.
                var chkSelect = (CheckBox)GdvCodeSnippetList.Rows[i].Cells[1].FindControl("CheckBoxButton");
                if (chkSelect.Checked)
                {
                    var strFullName = ((HiddenField)GdvCodeSnippetList.Rows[i].FindControl("Hdn")).Value;
                    StringHelper.AppendString(strIds, strFullName);
                }
            }
            // With no checked rows the builder stays empty, so an error is shown and Delete is
            // never called.
            if (strIds.Length <= 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的代码段！</li>");
                return;
            }
            var del = CodeSnippetManage.Delete(strIds.ToString());
            if (del)
            {
                WriteSuccessMsg("批量删除成功！");
                // Rebinding reloads the grid so the deleted rows disappear.
                GdvCodeSnippetList.DataBind();
            }
            else
            {
                WriteErrMsg("批量删除失败！");
            }
        }

    }
}
