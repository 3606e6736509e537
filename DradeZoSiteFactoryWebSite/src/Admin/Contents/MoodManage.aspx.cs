/*
 * Lists mood-index schemes in GdvMoodSchemeList and handles adding and deleting them. Adding
 * redirects to Mood.aspx with Action=Add. Deleting works either on all checked rows at once or on
 * one row through a "Deleted" command whose argument is passed to MoodSchemeManage.Delete. Row
 * binding fills each row's text box with a label tag that carries the scheme's mood id.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Contents;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public class MoodManage :AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedGridView GdvMoodSchemeList;
        protected Button BtnDel;
        protected Button BtnAdd;
        protected ObjectDataSource OdsMoodSchemeList;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void BtnAdd_Click(object sender, EventArgs e)
        {
            ResponseRedirect("Mood.aspx?Action=Add");
        }

        protected void BtnDel_Click(object sender, EventArgs e)
        {
            // Collects the mood id of each checked row, read from the row's TxtMoodId label, into
            // one string built by StringHelper.AppendString, so a single Delete call covers the
            // whole selection.
            var idSb = new StringBuilder(string.Empty);

            for (var i = 0; i < GdvMoodSchemeList.Rows.Count; i++)
            {
                var cBSelect = (CheckBox)GdvMoodSchemeList.Rows[i].Cells[1].FindControl("CheckBoxButton");
                if (cBSelect.Checked)
                {
                    var moodId = ((Label)GdvMoodSchemeList.Rows[i].FindControl("TxtMoodId")).Text;
                    StringHelper.AppendString(idSb, moodId);
                }
            }
            // When no row is checked the builder stays empty, and the method reports this and
            // returns without calling Delete.
            if (idSb.Length <= 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的心情指数方案！</li>");
                return;
            }

            var success = MoodSchemeManage.Delete(idSb.ToString());
            if (success)
            {
                WriteSuccessMsg("批量删除心情指数方案成功！");
                // Rebinding reloads the grid from its data source so the deleted schemes disappear
                // from the list.
                GdvMoodSchemeList.DataBind();
            }
            else
            {
                WriteErrMsg("批量删除心情指数方案失败！");
            }
        }

        protected void GdvMoodSchemeList_RowCommand(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Deleted":
                    // Only the "Deleted" command is handled; any other command name passes through
                    // with no action.
                    bool isDeleted = MoodSchemeManage.Delete(e.CommandArgument.ToString());
                    if (isDeleted)
                    {
                        WriteSuccessMsg("删除心情指数方案成功！", "MoodManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("删除心情指数方案失败！", "MoodManage.aspx");
                    }
                    break;
            }
        }

        protected void GdvMoodSchemeList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Header and footer rows are skipped by the check above; each data row must
                // contain TxtLable and TxtMoodId. For mood id 3 the text becomes {PE.Label
                // id="心情指数标签" moodId="3" /}.
                var txtLable = e.Row.FindControl("TxtLable") as TextBox;
                var txtMoodId = e.Row.FindControl("TxtMoodId") as Label;
                txtLable.Text = "{PE.Label id=\"心情指数标签\" moodId=\"" + txtMoodId.Text + "\" /}";


            }
        }
    }
}
