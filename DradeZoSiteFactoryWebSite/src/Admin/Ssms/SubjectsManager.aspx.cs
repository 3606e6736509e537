/*
 * Lists subjects in the EgvSubjectManager grid and lets an administrator switch a subject between
 * enabled and disabled, delete one row, or delete a checked batch. Row commands carry the subject
 * id as their argument and call the Subject business class. The grid is then rebound, or the page
 * is reloaded, so the change shows. A "result" query value, when present, reveals a button back to
 * adding an examination and is passed on to the add-subject page.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Controls;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Bll.Ssms;
    using DradeZo.SiteFactory.Model.Ssms;

    public partial class SubjectsManager : AdminPage
    {
        /// <summary>
        /// 页面装载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on first load only: it points the left frame at the subject guide and sets the
            // return button's visibility, which later postbacks keep from view state.
            if (!Page.IsPostBack)
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "sbj", "<script>parent.frames['left'].location = 'SubjectsGuide.aspx'; </script>");
                returnexamination.Visible = false;
                // Any non-empty "result" value shows the return button; its content is not
                // otherwise checked here.
                string strResult = RequestString("result");//返回发布考试来源
                if (!string.IsNullOrEmpty(strResult))
                {
                    returnexamination.Visible = true;
                }
            }
        }

        /// <summary>
        /// 数据行命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void EgvSubject_RowCommand(object sender, CommandEventArgs e)
        {
            // The subject id comes from the row button's CommandArgument, converted with
            // DataConverter.CLng.
            int subjectId = DataConverter.CLng(e.CommandArgument);
            switch (e.CommandName)
            {
                #region switch
                // Each status command sets the opposite status: "Disabled" stores Enabled and
                // "Enabled" stores Disabled, so one row button switches the subject either way.
                case "Disabled":
                    Subject.LockedSubject(subjectId, (int)Status.Enabled);
                    break;
                case "Enabled":
                    Subject.LockedSubject(subjectId, (int)Status.Disabled);
                    break;
                case "Del":
                    Subject.Delete(subjectId);
                    break;
                #endregion
            }
            // The grid is rebound after every command, including names the switch does not match,
            // so it shows current data.
            EgvSubjectManager.DataBind();
        }

        protected void EgvSubject_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                SubjectInfo subject = e.Row.DataItem as SubjectInfo;
                if (subject != null)
                {
                    // The delete link in the row's third cell gets a browser confirm warning that
                    // related teaching assignments are deleted too; choosing cancel returns false
                    // and stops the postback.
                    LinkButton lbt_Delete = e.Row.Cells[2].FindControl("LbtnDel") as LinkButton;
                    lbt_Delete.Enabled = true;
                    if (lbt_Delete.Enabled)
                        lbt_Delete.OnClientClick = "return confirm('删除科目的同时将会删除与其相关的所有任课，确定要删除此记录吗？');";
                }
            }
        }

        protected void EBtnBatchDelete_Click(object sender, EventArgs e)
        {
            // The grid's SelectList is passed as one string to the Delete overload that takes a
            // string rather than a single id.
            string strItemId = EgvSubjectManager.SelectList.ToString();
            CheckSelectListIsEmpty(strItemId, "<li>对不起，您还没选择要删除的科目！</li>");
            bool BoolResult = Subject.Delete(strItemId);
            // On success the redirect reloads the page so the grid shows the remaining subjects.
            if (BoolResult)
            {
                ResponseRedirect("SubjectsManager.aspx");
            }
            else
            {
                WriteErrMsg("<li>删除失败！</li>");
            }
        }

        private void CheckSelectListIsEmpty(string strItemId, string errorMsg)
        {
            // Shows the given message when nothing is selected.
            if (string.IsNullOrEmpty(strItemId))
            {
                WriteErrMsg(errorMsg);
            }
        }

        /// <summary>
        /// 显示状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        protected string ShowStutus(int status)
        {
            // Only Enabled and Disabled get coloured markup; any other status value gives an empty
            // string.
            string strStatus = string.Empty;
            switch (status)
            {
                case (int)Status.Enabled:
                    strStatus = "<font color=green>正开</font>";
                    break;
                case (int)Status.Disabled:
                    strStatus = "<font color=red>已停</font>";
                    break;
            }
            return strStatus;
        }

        protected void returnexamination_Click(object sender, EventArgs e)
        {
            ResponseRedirect("Examination.aspx?Action=Add");
        }

        protected void addsubject_Click(object sender, EventArgs e)
        {
            // Passes the current "result" value on, so the add page receives the same
            // examination-return context.
            ResponseRedirect("Subjects.aspx?Action=Add&result=" + RequestString("result"));
        }
    }
}
