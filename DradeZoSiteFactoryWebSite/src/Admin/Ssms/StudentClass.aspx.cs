/*
 * Runs the admin form that adds or edits one class within a grade. The form holds the class name
 * and code, a master teacher picked through a selector control, and the class's student-number
 * prefix. Page_Load stores the grade id, the action and, in Modify mode, the class's original
 * name, order id and master teacher id in ViewState, so that BtnSubmit_Click and
 * TxtClassCode_OnTextChanged can work on postbacks. In Add mode the prefix is built as school code
 * + grade code + class code, and it is rebuilt each time the class code text changes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public class StudentClass : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager1;
        protected DradeZo.Framework.Controls.AlternateLiteral AltrTitle;
        protected Label lblSchoolName;
        protected Label lblGradeName;
        protected TextBox TxtClassName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrClassName;
        protected UpdatePanel UpdatePanel3;
        protected TextBox TxtClassCode;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrClassCode;
        protected DradeZo.SiteFactory.ExtendedControls.CrmSelectControl TeacherSelect;
        protected UpdatePanel UpdatePanel4;
        protected TextBox TxtClassnumberprefix;
        protected DradeZo.Framework.Controls.AlternateButton BtnSubmit;
        protected Button btnreturn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // -1 is the fallback when GradeId is missing. The school shown on the page is
                // derived from the grade, not taken from the SchoolId parameter.
                int gradeId = RequestInt32("GradeId", -1);
                ViewState["SchoolId"] = RequestInt32("SchoolId", -1);
                ViewState["gradeId"] = gradeId;
                int schoolId = Bll.Ssms.Grade.GetSchoolIdByGradeId(gradeId);
                // Points the teacher selector at a teacher list limited to the grade's school.
                TeacherSelect.FileUrl = "~/Admin/Ssms/TeacherList.aspx?SchoolId=" + schoolId; 
                lblGradeName.Text = Bll.Ssms.Grade.GetGradeNameByGradeId(DataConverter.CLng(ViewState["gradeId"]));
                lblSchoolName.Text = Bll.Ssms.School.GetSchoolNameById(Bll.Ssms.Grade.GetSchoolIdByGradeId(DataConverter.CLng(ViewState["gradeId"])));
                if (RequestString("Action") == "Modify")
                {
                    ViewState["Action"] = "Modify";
                    StudentClassInfo stuClass = Bll.Ssms.StudentClass.GetStudentClassById(RequestInt32("ClassId"));
                    TxtClassName.Text = stuClass.ClassName;
                    TxtClassCode.Text = stuClass.ClassCode;
                    TeacherSelect.Text = Bll.Ssms.Teacher.GetTeacherNameByTeacherId(stuClass.MasterTeacherId);
                    // The teacher id, order id and original name are kept so a save can preserve
                    // them and the duplicate-name check can skip the class's own name.
                    ViewState["MasterTeacherId"] = stuClass.MasterTeacherId;
                    ViewState["orderId"] = stuClass.OrderId;
                    ViewState["ClassName"] = stuClass.ClassName;
                    TxtClassnumberprefix.Text = stuClass.Classnumberprefix;
                    lblSchoolName.Text = Bll.Ssms.School.GetSchoolNameById(Bll.Ssms.Grade.GetSchoolIdByGradeId(stuClass.GradeId));
                    lblGradeName.Text = Bll.Ssms.Grade.GetGradeNameByGradeId(stuClass.GradeId);
                    ViewState["gradeId"] = stuClass.GradeId;
                    ViewState["classId"] = stuClass.ClassId;
                }
                if (RequestString("Action") == "Add")
                {
                    ViewState["Action"] = "Add";
                    // The class code box is still empty at this point, so the first proposed
                    // prefix is just the school code followed by the grade code.
                    TxtClassnumberprefix.Text = ShowStudentNum(Bll.Ssms.Grade.GetSchoolIdByGradeId(DataConverter.CLng(ViewState["gradeId"])), DataConverter.CLng(ViewState["gradeId"]), TxtClassCode.Text);
                } 
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            string schoolname = Bll.Ssms.School.GetSchoolNameById(Bll.Ssms.Grade.GetSchoolIdByGradeId(DataConverter.CLng(ViewState["gradeId"])));
            int schoolId = Bll.Ssms.Grade.GetSchoolIdByGradeId(DataConverter.CLng(ViewState["gradeId"]));
            string name = schoolname + ">>" + Bll.Ssms.Grade.GetGradeNameByGradeId(DataConverter.CLng(ViewState["gradeId"]));

            bool ischecked = false;
            // Checks the trimmed name against the classes of the same grade. A true result means
            // the name is taken.
            ischecked = Bll.Ssms.StudentClass.CheckClassName(TxtClassName.Text.Trim(), DataConverter.CLng(ViewState["gradeId"]));

            StudentClassInfo stuClass = new StudentClassInfo();
            if (RequestString("Action") == "Modify")
            {
                stuClass.ClassId = RequestInt32("ClassId");
                // The stored order id is carried into the update so it is kept.
                stuClass.OrderId = DataConverter.CLng(ViewState["orderId"]);
                if (string.Compare(TxtClassName.Text.Trim(), ViewState["ClassName"].ToString(), true) == 0)
                {
                    ischecked = false;
                }
            }
            if (ischecked)
            {
                WriteErrMsg("相同名称已经存在！", "StudentClass.aspx?Action=Add&SchoolId=" + schoolId + "&GradeId=" + DataConverter.CLng(ViewState["gradeId"]) + "&Name=" + Server.UrlEncode(name));
            }
            stuClass.ClassName = TxtClassName.Text;
            stuClass.ClassCode = TxtClassCode.Text;
            stuClass.Classnumberprefix = TxtClassnumberprefix.Text;
            // An empty DataKey means no teacher was picked in this request, so the master teacher
            // id saved in ViewState is used instead.
            if (string.IsNullOrEmpty(TeacherSelect.DataKey))
            {
                stuClass.MasterTeacherId = DataConverter.CLng(ViewState["MasterTeacherId"]);
            }
            else
            {
                stuClass.MasterTeacherId = DataConverter.CLng(TeacherSelect.DataKey);
            }
            stuClass.GradeId = DataConverter.CLng(ViewState["gradeId"]);
            
            bool result = false;
            if (RequestString("Action") == "Modify")
            {
                result = Bll.Ssms.StudentClass.Update(stuClass);
            }
            else
            {
                result = Bll.Ssms.StudentClass.Add(stuClass);
            }
            if (result)
            {
                // After a successful save the user goes to the grade's class list. The Name
                // parameter holds the "school>>grade" breadcrumb.
                WriteSuccessMsg("保存数据成功！", "StudentClassManager.aspx?SchoolId=" + schoolId + "&GradeId=" + DataConverter.CLng(ViewState["gradeId"]) + "&result=" + result + "&Name=" + Server.UrlEncode(name));
            }
            else
            {
                WriteErrMsg("保存数据失败！", "StudentClass.aspx?Action=Modify&SchoolId=" + schoolId + "&GradeId=" + DataConverter.CLng(ViewState["gradeId"]) + "&Name=" + Server.UrlEncode(name));
            }
        }

        /// <summary>
        /// Rebuilds the prefix only in Add mode. In Modify mode, editing the code leaves the saved
        /// prefix as it is.
        /// </summary>
        protected void TxtClassCode_OnTextChanged(object sender, EventArgs e)
        {
            string action = ViewState["Action"].ToString();
            if (action == "Add")
            {
                TxtClassnumberprefix.Text = ShowStudentNum(Bll.Ssms.Grade.GetSchoolIdByGradeId(DataConverter.CLng(ViewState["gradeId"])), DataConverter.CLng(ViewState["gradeId"]), TxtClassCode.Text);
            }
        }

        /// <summary>
        /// 根据学校id、年级id、班级编号自动生成学号
        /// </summary>
        /// <param name="schoolId"></param>
        /// <param name="gradeId"></param>
        /// <param name="classNum"></param>
        /// <returns></returns>
        public static string ShowStudentNum(int schoolId, int gradeId,string classNum)
        {
            string studentNumber;
            string schoolCode = Bll.Ssms.School.GetSchoolCodeBySchoolId(schoolId);
            string gradeCode = Bll.Ssms.Grade.GetGradeCodeByGradeId(gradeId);
            studentNumber = schoolCode + gradeCode + classNum;
            return studentNumber;
        }
        protected void btnreturn_Click(object sender, EventArgs e)
        {
            // Uses the SchoolId query value stored on first load, not the school looked up from
            // the grade.
            int schoolId = DataConverter.CLng(ViewState["SchoolId"]);
            int gradeId = DataConverter.CLng(ViewState["gradeId"]);
            string schoolname = Bll.Ssms.School.GetSchoolNameById(schoolId);
            string name = schoolname + ">>" + Bll.Ssms.Grade.GetGradeNameByGradeId(gradeId);
            ResponseRedirect("StudentClassManager.aspx?SchoolId=" + schoolId + "&GradeId=" + gradeId + "&Name=" + Server.UrlEncode(name));
        }
    }
}
