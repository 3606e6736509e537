/*
 * Lists a school's teachers with edit, single delete and batch delete. Page_Load stores the
 * school's name in view state on first load, and the later handlers reuse it as the Name parameter
 * of every Teacher.aspx link and redirect.
 */
using System;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Enumerations.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class TeacherManager : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int schoolId = RequestInt32("SchoolID", -1);
                string schoolName = Bll.Ssms.School.GetSchoolNameById(schoolId);
                // Postbacks skip this branch, so the row links and redirects below depend on the
                // name saved here.
                ViewState["schoolsitemapname"] = schoolName;
            }
        }

        protected void EgvTeacher_RowCommand(object sender, CommandEventArgs e)
        {
            int intTId = Framework.Common.DataConverter.CLng(e.CommandArgument);
            switch (e.CommandName)
            {
                case "Del":
                    Bll.Ssms.Teacher.Delete(intTId);
                    break;
            }
            // Rebinds after any command so a deleted teacher drops out of the grid.
            EgvTeacherManager.DataBind();
        }


        //绑定删除确认事件
        protected void EgvTeacher_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TeacherInfo info = e.Row.DataItem as TeacherInfo;
                if (info != null)
                {
                    LinkButton lbtnmodify = e.Row.FindControl("lbtnmodify") as LinkButton;
                    LinkButton LbtnDel = e.Row.FindControl("LbtnDel") as LinkButton;
                    // The edit link and the row double-click both open Teacher.aspx in Modify mode
                    // with the row's school id, teacher id and the saved school name.
                    lbtnmodify.PostBackUrl = "Teacher.aspx?Action=Modify&SchoolId=" + info.SchoolId + "&ID=" + info.TeacherId +"&Name="+ Server.UrlEncode(this.ViewState["schoolsitemapname"].ToString());
                    EgvTeacherManager.RowDblclickUrl = "Teacher.aspx?Action=Modify&SchoolId=" + info.SchoolId + "&ID=" + info.TeacherId + "&Name=" + Server.UrlEncode(this.ViewState["schoolsitemapname"].ToString());
                    LbtnDel.Enabled = true;
                    if (LbtnDel.Enabled)
                    {
                        // The prompt warns that deleting a teacher also deletes all of their
                        // teaching assignments.
                        LbtnDel.OnClientClick = "return confirm('删除教师的同时将会删除其所有任课,确定要删除此记录吗？');";
                    }
                }
            }
        }

        //批量删除
        protected void EBtnBatchDelete_Click(object sender, EventArgs e)
        {
            // SelectList holds the grid's checked teacher ids, which are passed as one string to
            // the batch Delete.
            String strTeacherId = EgvTeacherManager.SelectList.ToString();
            CheckSelectListIsEmpty(strTeacherId, "<li>对不起，您还没选择要删除的教师！</li>");
            bool result = Bll.Ssms.Teacher.Delete(strTeacherId);
            if (result)
            {
                // On success this page reloads with the same school id and name, so the list shows
                // the deletion.
                ResponseRedirect("TeacherManager.aspx?SchoolId=" + RequestInt32("SchoolId") + "&Name=" + Server.UrlEncode(ViewState["schoolsitemapname"].ToString()));
            }
            else
            {
                this.WriteErrMsg("<li>删除失败！</li>");
            }
        }

        /// <summary>
        /// Writes the given error message when the selection string is null or empty.
        /// </summary>
        private void CheckSelectListIsEmpty(string strItemId, string errorMsg)
        {
            if (string.IsNullOrEmpty(strItemId))
            {
                this.WriteErrMsg(errorMsg);
            }
        }

        protected string ShowSchoolName(int schoolId)
        {
            // Looks up a school's name by its id for display.
            return Bll.Ssms.School.GetSchoolNameById(schoolId);
        }

        protected void btnAddteacher_Click(object sender, EventArgs e)
        {
            // Opens Teacher.aspx in Add mode for this school, carrying the saved school name.
            ResponseRedirect("Teacher.aspx?Action=Add&SchoolId=" + RequestInt32("SchoolID") + "&Name=" + Server.UrlEncode(this.ViewState["schoolsitemapname"].ToString()));
        }
    }
}
