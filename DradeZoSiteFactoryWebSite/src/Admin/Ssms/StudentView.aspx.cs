/*
 * Shows one student's record read-only, looked up by the ID query parameter on every request,
 * postbacks included. The student's school, grade and class ids and a school>>grade>>class label
 * go into ViewState, so btnreturn_Click can send the user back to StudentManager filtered to that
 * class.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Ssms;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class StudentView : AdminPage
    {
        //页面载入
        protected void Page_Load(object sender, EventArgs e)
        {
            var studentmodel = Bll.Ssms.Student.GetStudentById(RequestInt32("ID"));
            ViewState["schoolId"] = studentmodel.SchoolId;
            ViewState["gradeId"] = studentmodel.GradeId;
            ViewState["classId"] = studentmodel.ClassId;

            LblSchoolName.Text = Bll.Ssms.School.GetSchoolNameById(studentmodel.SchoolId);
            LblGradeName.Text = ShowGradeName(studentmodel.GradeId);
            LblClassName.Text = ShowClassName(studentmodel.ClassId);
            LblStudentName.Text = studentmodel.StudentName;
            LblSchoolNum.Text = studentmodel.StudentNumber;
            LblSex.Text = studentmodel.Sex;
            LblFolk.Text = studentmodel.Folk;
            LblPlace.Text = studentmodel.Place;
            LblPolitics.Text = studentmodel.Politics;
            // Dates use the current culture's long date format.
            LblBirthday.Text = studentmodel.Birthday.ToLongDateString();
            LblEnrollment.Text = studentmodel.Enrollment.ToLongDateString();
            LblHousemaster.Text = studentmodel.Housemaster;
            LblHouseAddress.Text = studentmodel.HouseAddress;
            LblTelNum.Text = studentmodel.TelNum;
            LblRemark.Text = studentmodel.Remark;
            // This label has the same school>>grade>>class form as the Name that StudentManager
            // passes.
            string classname = LblSchoolName.Text + ">>" + LblGradeName.Text + ">>" + LblClassName.Text;
            ViewState["ClassSitemapName"] = classname;
        }

        protected string ShowGradeName(int gradeId)
        {
            return Bll.Ssms.Grade.GetGradeNameByGradeId(gradeId);
        }

        protected string ShowClassName(int classId)
        {
            return Bll.Ssms.StudentClass.GetClassNameByClassId(classId);
        }

        //返回 
        protected void btnreturn_Click(object sender, EventArgs e)
        {
            // Only the school id goes through DataConverter.CLng; the grade and class ids are
            // written as stored, and the label is URL-encoded.
            string state = "StudentManager.aspx?SchoolId=" + DataConverter.CLng(ViewState["schoolId"]);
            state = state + "&GradeId=" + ViewState["gradeId"] + "&ClassId=" + ViewState["classId"];
            state = state + "&Name=" + Server.UrlEncode(ViewState["ClassSitemapName"].ToString());
            BasePage.ResponseRedirect(state);
        }
    }
}
