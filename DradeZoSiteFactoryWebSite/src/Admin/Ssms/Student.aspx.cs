/*
 * Runs the admin form that adds or edits one student of a class, and lists the class's students in
 * a grid with delete links. On first load, Page_Load resolves the school, grade and class ids and
 * keeps them in ViewState, because BtnSubmit_Click and btnreturn_Click read them on later
 * postbacks. In Add mode the form proposes the next student number: the class's number prefix plus
 * a two-digit sequence. After a successful add, the page redirects to itself with the following
 * sequence value, so students can be entered one after another.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Bll.Ssms;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public class Student : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager1;
        protected DradeZo.Framework.Controls.AlternateLiteral AltrTitle;
        protected Label lblschool;
        protected Label lblgrade;
        protected Label lblclass;
        protected TextBox TxtStudentNumber;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrStudentNumber;
        protected Label lblschoolnum;
        protected TextBox TxtStudentName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator2;
        protected DropDownList DropSex;
        protected HtmlSelect Folk;
        protected HtmlSelect politic;
        protected TextBox TxtPlace;
        protected TextBox TxtHousemaster;
        protected DradeZo.Framework.Controls.DatePicker DpkBirthday;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
        protected DradeZo.Framework.Controls.DateValidator Vdate;
        protected TextBox TxtHouseAddress;
        protected DradeZo.Framework.Controls.DatePicker DpkEnrollment;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator3;
        protected DradeZo.Framework.Controls.DateValidator DateValidator1;
        protected Label lbldatemsg;
        protected TextBox TxtTelNum;
        protected TextBox TxtRemark;
        protected DradeZo.Framework.Controls.AlternateButton BtnSubmit;
        protected Button btnreturn;
        protected Label lblmsg;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvStudentManager;
        protected HiddenField HdnClassId;
        protected ObjectDataSource OdsStudent;

        /// <summary>
        /// Runs its setup only on the first request. On postbacks the ids come back from ViewState
        /// and the field values from the posted controls.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // -1 is the fallback when ClassId is absent from the query string. The grade and
                // school ids are then looked up in turn from the class id.
                int classId = RequestInt32("ClassId", -1);
                int gradeId = Bll.Ssms.StudentClass.GetGradeIdByClassId(classId);
                int schoolId = Bll.Ssms.Grade.GetSchoolIdByGradeId(gradeId);
                // These three ViewState keys are the page's shared state. The save and return
                // handlers rebuild their ids and redirect URLs from them.
                ViewState["school"] = schoolId;
                ViewState["grade"] = gradeId;
                ViewState["class"] = classId;
                if (RequestString("Action") == "Modify")
                {
                    // In Modify mode the stored student's own school, grade and class ids replace
                    // the ones derived from the query string.
                    StudentInfo student = Bll.Ssms.Student.GetStudentById(RequestInt32("ID"));
                    ViewState["school"] = student.SchoolId;
                    ViewState["grade"] = student.GradeId;
                    ViewState["class"] = student.ClassId;
                    // The original number is kept so that BtnSubmit_Click can let an edit through
                    // when the number is unchanged.
                    ViewState["StudentNumber"] = student.StudentNumber;
                    lblschool.Text = Bll.Ssms.School.GetSchoolNameById(student.SchoolId);
                    lblgrade.Text = ShowGradeName(student.GradeId);
                    lblclass.Text = ShowClassName(student.ClassId);
                    TxtStudentNumber.Text = student.StudentNumber;
                    TxtStudentName.Text = student.StudentName;
                    DropSex.SelectedValue = student.Sex;
                    Folk.Value = student.Folk;
                    TxtPlace.Text = student.Place;
                    politic.Value = student.Politics;
                    DpkBirthday.Text = student.Birthday.ToString();
                    DpkEnrollment.Text = student.Enrollment.ToString();
                    TxtHousemaster.Text = student.Housemaster;
                    TxtTelNum.Text = student.TelNum;
                    TxtHouseAddress.Text = student.HouseAddress;
                    TxtRemark.Text = student.Remark;
                }
                if (RequestString("Action") == "Add")
                {
                    // In Add mode the enrollment date is prefilled from the grade's enroll year.
                    DpkEnrollment.Text = Bll.Ssms.Grade.GetEnrollYearByGradeId(gradeId).ToString();
                    lblschool.Text = Bll.Ssms.School.GetSchoolNameById(schoolId);
                    lblgrade.Text = ShowGradeName(gradeId);
                    lblclass.Text = ShowClassName(classId);
                    HdnClassId.Value = classId.ToString();
                    // A non-zero num comes from the redirect after a successful add and is used as
                    // the next sequence as it is. When num is 0, the sequence is derived from the
                    // class's highest stored number.
                    int num = RequestInt32("num");
                    StudentClassInfo stuclass = Bll.Ssms.StudentClass.GetStudentClassById(DataConverter.CLng(ViewState["class"]));
                    if (num == 0)
                    {
                        int maxStudentNum = 0;
                        if (!string.IsNullOrEmpty(Bll.Ssms.Student.GetMaxStudentNum(classId)))
                        {
                            // The highest number's last two digits give the current sequence. For
                            // example, a maximum ending in "12" gives 12, so num becomes 13. With
                            // no stored number, maxStudentNum stays 0 and num becomes 1.
                            maxStudentNum = DataConverter.CLng(ConvertStudentNum(Bll.Ssms.Student.GetMaxStudentNum(classId)));
                        }
                        num = maxStudentNum + 1;
                        // Sequences below 10 get a leading zero, so 9 becomes prefix + "09" while
                        // 13 becomes prefix + "13".
                        if (num <= 9)
                        {
                            TxtStudentNumber.Text = stuclass.Classnumberprefix + "0" + num;
                        }
                        else
                        {
                            TxtStudentNumber.Text = stuclass.Classnumberprefix + num;
                        }
                    }
                    else if (num <= 9)
                    {
                        TxtStudentNumber.Text = stuclass.Classnumberprefix + "0" + num;
                    }
                    else
                    {
                        TxtStudentNumber.Text = stuclass.Classnumberprefix + num;
                    }
                    string result = RequestString("result");
                    // The redirect after a successful add passes result=True, which shows the
                    // continue-adding message.
                    if (result == "True")
                    {
                        lblmsg.Text = "你成功添加一个学生信息，请继续添加该班下一位同学的信息";
                    }
                    else
                    {
                        lblmsg.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Returns the last two characters of the number. If those two parse to 0, it returns only
        /// the last character: "P07" gives "07", "P00" gives "0". A shorter input is first padded
        /// with a leading zero, so "5" gives "05".
        /// </summary>
        protected string ConvertStudentNum(string stuentNum)
        {
            string convertStuentNum;
            stuentNum = stuentNum.PadLeft(2, '0');
            if (DataConverter.CLng(stuentNum.Substring(stuentNum.Length - 2)) == 0)
            {
                convertStuentNum = stuentNum.Substring(stuentNum.Length - 1);
            }
            else
            {
                convertStuentNum = stuentNum.Substring(stuentNum.Length - 2);
            }
            return convertStuentNum;
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            int schoolId = DataConverter.CLng(ViewState["school"]);
            int gradeId = DataConverter.CLng(ViewState["grade"]);
            int classId = DataConverter.CLng(ViewState["class"]);
            // Builds the "school>>grade>>class" breadcrumb by walking from the class id up to its
            // grade and school. It is URL-encoded into the Name parameter of the redirect targets.
            string schoolname = Bll.Ssms.School.GetSchoolNameById(Bll.Ssms.Grade.GetSchoolIdByGradeId(Bll.Ssms.StudentClass.GetGradeIdByClassId(DataConverter.CLng(ViewState["class"]))));
            string gradename = Bll.Ssms.Grade.GetGradeNameByGradeId(Bll.Ssms.StudentClass.GetGradeIdByClassId(DataConverter.CLng(ViewState["class"])));
            string classname = Bll.Ssms.StudentClass.GetClassNameByClassId(DataConverter.CLng(ViewState["class"]));
            string name = schoolname + ">>" + gradename + ">>" + classname;
            bool ischecked = false;
            // A true result means the trimmed number is already stored, and the save is refused
            // further down.
            ischecked = Bll.Ssms.Student.CheckStudentNumber(TxtStudentNumber.Text.Trim());

            StudentInfo student = new StudentInfo();
            // The current sequence, taken from the last two characters of the entered number.
            // After a successful add it is advanced for the next form.
            int num = DataConverter.CLng(ConvertStudentNum(TxtStudentNumber.Text));
            if (RequestString("Action") == "Modify")
            {
                student.StudentId = RequestInt32("ID");
                // When editing, a number that matches the original (case-insensitive) is the
                // student's own record, so the duplicate flag is cleared.
                if (string.Compare(TxtStudentNumber.Text.Trim(), ViewState["StudentNumber"].ToString(), true) == 0)
                {
                    ischecked = false;
                }
            }
            if (ischecked)
            {
                lblschoolnum.Text = "已经存在相同学号";
                return;
            }
            // A birthday later than the enrollment date is rejected. Equal dates pass.
            if (DateTime.Compare(DataConverter.CDate(DpkBirthday.Text), DataConverter.CDate(DpkEnrollment.Text)) > 0)
            {
                lbldatemsg.Text = "出生日期必须小于入学日期";
                return;
            }
            student.StudentName = TxtStudentName.Text;
            student.StudentNumber = TxtStudentNumber.Text;
            student.SchoolId = DataConverter.CLng(ViewState["school"]);
            student.GradeId = DataConverter.CLng(ViewState["grade"]);
            student.ClassId = DataConverter.CLng(ViewState["class"]);
            student.Sex = DropSex.SelectedValue;
            student.Folk = Folk.Value;
            student.Place = TxtPlace.Text;
            student.Politics = politic.Value;
            student.Birthday = Convert.ToDateTime(DpkBirthday.Text);
            student.Enrollment = Convert.ToDateTime(DpkEnrollment.Text);
            student.Housemaster = TxtHousemaster.Text;
            student.TelNum = TxtTelNum.Text;
            student.HouseAddress = TxtHouseAddress.Text;
            student.Remark = TxtRemark.Text;
            bool result = false;
            if (RequestString("Action") == "Modify")
            {
                // An update sends the user back to the class's student list.
                result = Bll.Ssms.Student.Update(student);
                if (result)
                {
                    WriteSuccessMsg("保存数据成功！", "StudentManager.aspx?SchoolId=" + schoolId + "&GradeId=" + gradeId + "&ClassId=" + classId + "&Name=" + Server.UrlEncode(name));
                }
                else
                {
                    WriteErrMsg("保存数据失败！");
                }
            }
            else
            {
                result = Bll.Ssms.Student.Add(student);
                if (result)
                {
                    // For example, a saved number ending in "05" gives num 6. The next Page_Load
                    // then proposes prefix + "06" and shows the success message.
                    num = num + 1;
                    ResponseRedirect("Student.aspx?Action=Add&result=" + result + "&SchoolId=" + schoolId + "&GradeId=" + gradeId + "&ClassId=" + classId + "&num=" + num + "&Name=" + Server.UrlEncode(name));
                }
                else
                {
                    WriteErrMsg("保存数据失败！");
                }
            }
        }

        /// <summary>
        /// 自动生成学号
        /// </summary>
        /// <param name="schoolId">学校Id</param>
        /// <param name="gradeId">年级Id</param>
        /// <param name="classId">班级Id</param>
        /// <returns></returns>
        protected string ShowStudentNum(int schoolId, int gradeId, int classId)
        {
            string studentNumber;
            string schoolCode = Bll.Ssms.School.GetSchoolCodeBySchoolId(schoolId);
            string gradeCode = Bll.Ssms.Grade.GetGradeCodeByGradeId(gradeId);
            string classCode = Bll.Ssms.StudentClass.GetClassCodeByClassId(classId);
            studentNumber = schoolCode + gradeCode + classCode;
            return studentNumber;
        }
        /// <summary>
        /// A "Del" command deletes the student whose id is in the command argument. The grid is
        /// rebound afterwards so the removed row disappears.
        /// </summary>
        protected void EgvStudent_RowCommand(object sender, CommandEventArgs e)
        {
            int id = DataConverter.CLng(e.CommandArgument);
            switch (e.CommandName)
            {
                case "Del":
                    Bll.Ssms.Student.Delete(id);
                    break;
            }
            EgvStudentManager.DataBind();
        }

        /// <summary>
        /// Adds a browser confirm dialog to the LbtnDel link of each data row bound to a
        /// StudentInfo. The user must accept it before the delete postback is sent.
        /// </summary>
        protected void EgvStudent_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                StudentInfo model;
                model = (e.Row.DataItem) as StudentInfo;
                if (model != null)
                {
                    LinkButton lbDelete = (e.Row.FindControl("LbtnDel")) as LinkButton;

                    lbDelete.Enabled = true;
                    if (lbDelete.Enabled)
                    {
                        lbDelete.OnClientClick = "return confirm('确定要删除此记录吗？');";
                    }
                }
            }
        }

        protected string ShowGradeName(int gradeId)
        {
            return Bll.Ssms.Grade.GetGradeNameByGradeId(gradeId);
        }

        protected string ShowClassName(int classId)
        {
            return Bll.Ssms.StudentClass.GetClassNameByClassId(classId);
        }

        /// <summary>
        /// Returns to the student list of the class held in ViewState, with the same breadcrumb
        /// that BtnSubmit_Click builds.
        /// </summary>
        protected void btnreturn_Click(object sender, EventArgs e)
        {

            int schoolId = DataConverter.CLng(ViewState["school"]);
            int gradeId = DataConverter.CLng(ViewState["grade"]);
            int classId = DataConverter.CLng(ViewState["class"]);

            string schoolname = Bll.Ssms.School.GetSchoolNameById(schoolId);
            string gradename = Bll.Ssms.Grade.GetGradeNameByGradeId(gradeId);
            string classname = Bll.Ssms.StudentClass.GetClassNameByClassId(classId);
            string name = schoolname + ">>" + gradename + ">>" + classname;

            ResponseRedirect("StudentManager.aspx?SchoolId=" + schoolId + "&GradeId=" + gradeId + "&ClassId=" + classId + "&Name=" + Server.UrlEncode(name));
        }
    }
}
