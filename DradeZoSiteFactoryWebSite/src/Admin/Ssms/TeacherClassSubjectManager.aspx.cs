/*
 * Lists records that assign a teacher to a class and subject, lets an admin delete one after a
 * browser confirmation, and turns stored ids into display names. A delete goes through the row
 * command handler, which calls the business layer and then rebinds the grid. Row binding attaches
 * the confirmation prompt to each data row's delete link. The other helpers each pass one id to a
 * business-layer lookup and return what it gives back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Enumerations.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class TeacherClassSubjectManager : AdminPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack)
            { }
        }

        /// <summary>
        /// CommandArgument holds the record id passed to Delete. Other commands only rebind.
        /// </summary>
        protected void EgvSubjects_RowCommand(object sender, CommandEventArgs e)
        {
            // Despite its name, this holds the record id taken from CommandArgument. It is
            // converted for every command, but only "Del" uses it.
            int classId = Framework.Common.DataConverter.CLng(e.CommandArgument);
            switch (e.CommandName)
            {
                case "Del":
                    DradeZo.SiteFactory.Bll.Ssms.TeacherClassSubject.Delete(classId);
                    break;
            }
            // Rebinding makes the deleted row disappear without a reload.
            EgvSubjects.DataBind();
        }
        //绑定删除确认事件
        protected void EgvSubjects_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no data item, so only data rows get the prompt.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The as-cast gives null instead of throwing when the row is bound to another
                // type, and such rows are skipped.
                TeacherClassSubjectInfo objTSInfo = e.Row.DataItem as TeacherClassSubjectInfo;

                if (objTSInfo != null)
                {
                    //只有当前记录能删除才绑定删除确认事件
                    LinkButton lbtnDel = e.Row.Cells[4].FindControl("LbtnDel") as LinkButton;
                    // Enabled is set to true just before the check, so every data row's link gets
                    // the confirmation prompt.
                    lbtnDel.Enabled = true;
                    if (lbtnDel.Enabled)
                    {
                        // If the confirm dialog returns false, the postback is cancelled and
                        // nothing is deleted.
                        lbtnDel.OnClientClick = "return confirm('确定要删除此记录吗？');";
                    }
                }
            }
        }

        /// <summary>
        /// Used with GetGradeIdByClassId to go from class to grade to school.
        /// </summary>
        protected int GetSchoolIdByGradeId(int gradeId)
        {
            return Bll.Ssms.Grade.GetSchoolIdByGradeId(gradeId);
        }
        /// <summary>
        /// Each of these helpers makes its own business-layer lookup on every call, and none caches
        /// the result.
        /// </summary>
        protected string ShowSchoolName(int schoolId)
        {
            return Bll.Ssms.School.GetSchoolNameById(schoolId);
        }

        protected int GetGradeIdByClassId(int classId)
        {
            StudentClassInfo scInfo = Bll.Ssms.StudentClass.GetStudentClassById(classId);
            return scInfo.GradeId;
        }
        protected string ShowGradeName(int gradeId)
        {
            return Bll.Ssms.Grade.GetGradeNameByGradeId(gradeId);
        }
        protected string ShowClassName(int classId)
        {
            return Bll.Ssms.StudentClass.GetClassNameByClassId(classId);
        }

        protected string ShowSubjectName(int subjectId)
        {
            return Subject.GetSubjectsNameBysubjectId(subjectId);
        }
        protected string ShowTeacherName(int teacherId)
        {
            return Bll.Ssms.Teacher.GetTeacherNameByTeacherId(teacherId);
        }

    }
}
