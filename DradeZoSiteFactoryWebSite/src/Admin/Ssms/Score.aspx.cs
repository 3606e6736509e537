/*
 * Runs a two-step wizard for entering one exam's scores. Step one picks the exam, how students are
 * found (a school, grade and class cascade, or a student-number keyword within a school) and the
 * subjects, which SowSubjects renders as raw checkboxes that post their names under "chkbox". The
 * Next handler narrows the students to those still missing a score in some checked subject. It
 * then shows either a one-student form (DrpStudent with RptScore) or a grid (rptstudent with a
 * nested repeater per row). Both save paths call FindScore, then update or add. Checked names
 * reach later postbacks through ViewState["subjec"], written while rptstudent binds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;
using ScoreManager = DradeZo.SiteFactory.Bll.Ssms.Score;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class Score : AdminPage
    {


        protected int m_Index;

        /// <summary>
        /// Lists are filled only on the first request. The cascade below stops at the first list
        /// that holds only its placeholder. FindByText returns null when the placeholder is absent,
        /// and IndexOf then gives -1, which a populated list's SelectedIndex never equals, so each
        /// check passes whenever the list has real items.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                DropschoolBind();
                DropTestBind();
                DropSchoolIdBind();
                pnlstudentnum.Visible = false;
                pnlclass.Visible = true;
                // The checkboxes are plain HTML inside a Literal added in code. Such a control is
                // not re-created on postback, so every handler that redraws step one calls
                // SowSubjects again.
                SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
                if (dropSchool.SelectedIndex != dropSchool.Items.IndexOf(dropSchool.Items.FindByText("没有学校可以选择")))
                {
                    // Grades are first loaded without a school filter so that DropClassBind has a
                    // grade to read. Once both exist, ChangeGrade reloads grades for the selected
                    // school, and classes are rebound to the grade now selected.
                    DropGradeIdBind();
                    if (dropGrade.SelectedIndex != dropGrade.Items.IndexOf(dropGrade.Items.FindByText("没有年级可以选择")))
                    {
                        DropClassBind();
                        if (dropClass.SelectedIndex != dropClass.Items.IndexOf(dropClass.Items.FindByText("没有班级可以选择")))
                        {
                            ChangeGrade(DataConverter.CLng(dropSchool.SelectedValue));
                            DropClassBind(DataConverter.CLng(dropGrade.SelectedValue));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 试卷绑定下拉菜单
        /// </summary>
        private void DropTestBind()
        {
            // Each KeyValuePair supplies the id as the item value and the name as its text. With
            // no exams the list gets a single placeholder item, which NextButtonClick detects by
            // its text.
            Dictionary<int, string> testList = Bll.Ssms.Examination.GetTestList();
            if (testList.Count > 0)
            {
                DropTest.DataSource = testList;
                DropTest.DataValueField = "key";
                DropTest.DataTextField = "value";
                DropTest.DataBind();
            }
            else
            {
                DropTest.Items.Clear();
                DropTest.Items.Insert(DropTest.Items.Count, new ListItem("没有考试可以选择"));
            }

        }

        /// <summary>
        /// 学校绑定下拉菜单
        /// </summary>
        private void DropschoolBind()
        {
            // Fills Dropschoolname, the school used by the student-number search. DropSchoolIdBind
            // fills the class-mode school list from the same source.
            Dictionary<int, string> schoolList = Bll.Ssms.School.GetSchoolList();
            if (schoolList.Count > 0)
            {
                Dropschoolname.DataSource = schoolList;
                Dropschoolname.DataValueField = "key";
                Dropschoolname.DataTextField = "value";
                Dropschoolname.DataBind();
            }
            else
            {
                Dropschoolname.Items.Clear();
                Dropschoolname.Items.Insert(Dropschoolname.Items.Count, new ListItem("没有学校可以选择"));
            }
        }

        /// <summary>
        /// Fills dropSchool, the head of the school, grade and class cascade used in class mode.
        /// </summary>
        private void DropSchoolIdBind()
        {
            Dictionary<int, string> schoolList = Bll.Ssms.School.GetSchoolList();
            if (schoolList.Count > 0)
            {
                dropSchool.DataSource = schoolList;
                dropSchool.DataValueField = "key";
                dropSchool.DataTextField = "value";
                dropSchool.DataBind();
            }
            else 
            {
                dropSchool.Items.Clear();
                dropSchool.Items.Insert(dropSchool.Items.Count, new ListItem("没有学校可以选择"));
            }
        }

        /// <summary>
        /// Loads grades without a school filter. ChangeGrade later replaces them with the selected
        /// school's grades, both in Page_Load (once classes exist) and when the school changes.
        /// </summary>
        private void DropGradeIdBind()
        {
            Dictionary<int, string> gradeList = Bll.Ssms.Grade.GetGradeListByGradeId();
            if (gradeList.Count > 0)
            {
                dropGrade.DataSource = gradeList;
                dropGrade.DataValueField = "key";
                dropGrade.DataTextField = "value";
                dropGrade.DataBind();
            }
            else
            {
                dropGrade.Items.Clear();
                dropGrade.Items.Insert(dropGrade.Items.Count, new ListItem("没有年级可以选择"));
            }
        }

        /// <summary>
        /// Reads the grade from dropGrade's current selection, so it must run after the grade list
        /// is bound.
        /// </summary>
        private void DropClassBind()
        {
            IList<StudentClassInfo> classList = Bll.Ssms.StudentClass.GetClassNameByGradeId(DataConverter.CLng(dropGrade.SelectedValue));
            if (classList.Count > 0)
            {
                dropClass.DataSource = classList;
                dropClass.DataBind();
            }
            else
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
        }

        protected void RadlStatus_OnSelectedIndexChanged(object sender, EventArgs e)
        {

            // Value 1 shows the class cascade and 2 shows the student-number search; any other
            // value leaves the panels as they are. The subject checkboxes are redrawn in both
            // cases because this postback would otherwise lose them.
            int inputMode = DataConverter.CLng(RadlStatus.SelectedValue);
            switch (inputMode)
            {
                case 1://按班级录入
                    pnlstudentnum.Visible = false;
                    pnlclass.Visible = true;
                    SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
                    break;
                case 2://按学生录入
                    pnlclass.Visible = false;
                    pnlstudentnum.Visible = true;
                    SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
                    break;

            }
        }

        /// <summary>
        /// 动态显示科目列表
        /// </summary>
        protected void SowSubjects(int test)
        {
            // i counts the cells written, starting at 1, so a row is closed after every eighth
            // cell. With 10 subjects, for example, the table gets one row of 8 and one row of 2.
            int i = 1;
            // Returns the subject ids for the exam. Each id is turned into a name, and the name
            // rather than the id becomes the checkbox value.
            ArrayList subjects = ExaminationSubject.GetSubjectIdByTestId(test);
            StringBuilder str = new StringBuilder();
            str.Append("<table border='0' cellspacing='0' cellpadding='3'><tr>");

            for (int j = 0; subjects.Count > j; j++) 
            {
                if(i != 0)
                {
                    string subjectName = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(subjects[j]));
                    string encodedSubjectName = Server.HtmlEncode(subjectName);
                    // All boxes share the name chkbox and start checked. A postback with several
                    // checked boxes yields them in Request["chkbox"] as one comma-joined string,
                    // which later code splits. The browser decodes the HTML entities before
                    // posting, so the posted value is the plain name that
                    // GetSubjectIdBySubjectsName looks up.
                    str.Append("<td><input name='chkbox' type='checkbox' value='" + encodedSubjectName + "' checked>");
                    str.Append(encodedSubjectName);
                    if ((i) % 8 == 0)
                    {
                        str.Append("</tr><tr>");
                    }
                    i++;
                }
            }
            str.Append("</tr></table>");

            // A new Literal is appended to Panel1 on each call, showing the subjects of the exam
            // selected at the time of the call.
            Literal liSubject = new Literal();
            liSubject.Text = str.ToString();
            Panel1.Controls.Add(liSubject);
        }

        /// <summary>
        /// Same as the parameterless overload, but takes the grade id from the caller instead of
        /// reading dropGrade.
        /// </summary>
        private void DropClassBind(int gradeId)
        {
            IList<StudentClassInfo> classList = Bll.Ssms.StudentClass.GetClassNameByGradeId(gradeId);
            if (classList.Count > 0)
            {
                dropClass.DataSource = classList;
                dropClass.DataBind();
            }
            else
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
        }

        /// <summary>
        /// Loads the school's grades, filtered by a fixed status string, and keeps the placeholder
        /// convention the other bind methods use.
        /// </summary>
        protected void ChangeGrade(int schoolId)
        {
            Dictionary<int, string> gradeList = Bll.Ssms.Grade.GetGradeListBySchoolId(schoolId, "在读");
            if (gradeList.Count > 0)
            {
                dropGrade.DataSource = gradeList;
                dropGrade.DataValueField = "key";
                dropGrade.DataTextField = "value";
                dropGrade.DataBind();
            }
            else
            {
                dropGrade.Items.Clear();
                dropGrade.Items.Insert(dropGrade.Items.Count, new ListItem("没有年级可以选择"));
            }
        }

        protected void DropTest_SelectedIndexChanged(object sender, EventArgs e)
        {
            SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
        }

        /// <summary>
        /// 第一次下一步获取学生列表
        /// </summary>
        protected void dropStudent()
        {
            string str = Request["chkbox"];
            int subjectId = 0;
            bool exists = false;
            ArrayList studentIds = new ArrayList();
            Dictionary<int, string> studentList = new Dictionary<int, string>();
            // In mode 1 students come from the selected class; otherwise they come from a keyword
            // match on student number within Dropschoolname's school. The id list drives the
            // filtering below, and the id-to-name map is what gets bound.
            if(DataConverter.CLng(RadlStatus.SelectedValue) == 1)
            {
                studentIds = Bll.Ssms.Student.GetStudentIdByClassId(DataConverter.CLng(dropClass.SelectedValue));
                studentList = Bll.Ssms.Student.GetStudentListByClassId(DataConverter.CLng(dropClass.SelectedValue));
            }
            else
            {
                studentIds = Bll.Ssms.Student.GetStudentIdByKeyword(txtStuNum.Text, DataConverter.CLng(Dropschoolname.SelectedValue));
                studentList = Bll.Ssms.Student.GetStudentListByKeyword(txtStuNum.Text, DataConverter.CLng(Dropschoolname.SelectedValue));
            }
            // With no subject checked nothing is posted, and the list of subjects is empty.
            string[] subjectIds = string.IsNullOrEmpty(str) ? new string[0] : str.Split(',');
            // A student is dropped only when every checked subject already has a score. The inner
            // loop stops at the first missing score by pushing j past the end, which leaves exists
            // false. With subjects A and B, a student scored in A only ends with exists false and
            // stays, while one scored in both is removed. With no subjects checked the inner loop
            // never runs, exists keeps its initial false, and nobody is removed.
            for (int i = 0; i < studentIds.Count; i++)
            {
                for (int j = 0; j < subjectIds.Length; j++)
                {
                    subjectId = Subject.GetSubjectIdBySubjectsName(subjectIds[j]);
                    exists = Bll.Ssms.Score.FindScore(DataConverter.CLng(DropTest.SelectedValue), subjectId, DataConverter.CLng(studentIds[i]));
                    if (!exists) 
                    {
                        j = subjectIds.Length;
                    } 
                } 
                if (exists)
                {
                    studentList.Remove(DataConverter.CLng(studentIds[i]));
                }
            }
            // Mode 2 echoes the keyword HTML-encoded, because a Label renders its text as markup.
            // Class mode names the school, grade and class from the class-mode lists.
            if (DataConverter.CLng(RadlStatus.SelectedValue) == 2)
            {
                lblStudent.Text = "学号包含有 " + Server.HtmlEncode(txtStuNum.Text);
            }
            else 
            {
                string schoolName = Bll.Ssms.School.GetSchoolNameById(DataConverter.CLng(dropSchool.SelectedValue));
                string gradeName = Bll.Ssms.Grade.GetGradeNameByGradeId(DataConverter.CLng(dropGrade.SelectedValue));
                string className = Bll.Ssms.StudentClass.GetClassNameByClassId(DataConverter.CLng(dropClass.SelectedValue));
                lblStudent.Text = schoolName + gradeName + className + "全体同学";
            }
            // A fixed end-marker item is appended after the students. BtnSubmit moves the
            // selection onto it after the last student and then refuses further saves. An empty
            // result gives only the no-student placeholder, which NextButtonClick checks for.
            if (studentList.Count > 0)
            {
                DrpStudent.DataSource = studentList;
                DrpStudent.DataValueField = "key";
                DrpStudent.DataTextField = "value";
                DrpStudent.DataBind();
                DrpStudent.Items.Insert(DrpStudent.Items.Count, new ListItem("全部成绩已经录入"));
            }
            else 
            {
                DrpStudent.Items.Clear();
                DrpStudent.Items.Insert(DrpStudent.Items.Count, new ListItem("没有学生可以选择"));
            }
        }

        protected void DropSchool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Redraws the checkboxes lost on postback and reloads grades for the new school. It
            // then either resets the class list to its placeholder or loads the classes of the
            // newly selected grade.
            SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
            ChangeGrade(DataConverter.CLng(dropSchool.SelectedValue));
            if (dropGrade.SelectedIndex == dropGrade.Items.IndexOf(dropGrade.Items.FindByText("没有年级可以选择")))
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
            else
            {
                DropClassBind(Convert.ToInt32(dropGrade.SelectedValue));
            }
        }

        protected void DropGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads classes for the newly selected grade. The checkbox redraw is needed on every
            // postback of step one.
            SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
            DropClassBind(DataConverter.CLng(dropGrade.SelectedValue));
        }

        /// <summary>
        /// 动态生成表格---学生姓名
        /// </summary>
        protected void rptstudent_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Fires once per repeater item, including the header, while NextButtonClick binds
            // rptstudent. Each call stores the posted subject names in ViewState["subjec"], where
            // InitializationValue and BtntableSubmit read them on later postbacks after the
            // checkboxes are gone. An empty post stores an empty string.
            string chkbox = Request["chkbox"] ?? string.Empty;
            ViewState["subjec"] = chkbox;


            /* 绑定表头(科目姓名)*/
            string[] subjectNames = string.IsNullOrEmpty(chkbox) ? new string[0] : chkbox.Split(',');
            ArrayList array = new ArrayList();
            for (int i = 0; i < subjectNames.Length; i++)
            {
                array.Add(subjectNames[i]);
            }

            // Only the header event binds anything. The header is created and added before any
            // data row, so at that moment the loop reaches the header and fills its rptsubject
            // with the subject names as column titles.
            foreach (RepeaterItem item in rptstudent.Controls)
            {
                if (e.Item.ItemType == ListItemType.Header)
                {
                    var rptsubject = (Repeater)item.FindControl("rptsubject");
                    rptsubject.DataSource = array;
                    rptsubject.DataBind();
                }
            }
        }

        protected void WzdScore_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Works only when a real exam is selected; with the no-exam placeholder the page shows
            // an error and prepares nothing. The header labels are filled from the class-mode
            // lists before the branch, and the branches below may overwrite lblStudent.
            if (DropTest.SelectedIndex != DropTest.Items.IndexOf(DropTest.Items.FindByText("没有考试可以选择")))
            {

                pnlmsg.Visible = true;

                lbltName.Text = Bll.Ssms.Examination.GetTestNameByTestId(DataConverter.CLng(DropTest.SelectedValue));
                string schoolName = Bll.Ssms.School.GetSchoolNameById(DataConverter.CLng(dropSchool.SelectedValue));
                string gradeName = Bll.Ssms.Grade.GetGradeNameByGradeId(DataConverter.CLng(dropGrade.SelectedValue));
                string className = Bll.Ssms.StudentClass.GetClassNameByClassId(DataConverter.CLng(dropClass.SelectedValue));
                lblStudent.Text = schoolName + gradeName + className + "全班同学";


                // Only leaving the first step does any work here. RadlInsertType "1" picks
                // one-student entry and any other value picks the grid; each branch shows its own
                // panels and save button.
                switch (e.CurrentStepIndex)
                {
                    case 0:
                        if (RadlInsertType.SelectedValue == "1")//是否按学生录入
                        {
                            pnlone.Visible = true;
                            pnltable.Visible = false;
                            pnlbtaddonly.Visible = true;
                            pnlbtaddtable.Visible = false;
                            // dropStudent fills DrpStudent. When the list holds only the
                            // no-student placeholder, the entry panel stays hidden and the error
                            // label is set, which also blocks BtnSubmit.
                            dropStudent();
                            if (DrpStudent.SelectedIndex != DrpStudent.Items.IndexOf(DrpStudent.Items.FindByText("没有学生可以选择")))
                            {
                                pnl.Visible = true;
                                ShowChoosedSubjects();
                                lblerrg.Text = "";
                            }
                            else 
                            {
                                lblerrg.Text = "没有符合录入条件的学生";
                                pnl.Visible = false;
                            }
                        }
                        else
                        {
                            pnlbtaddtable.Visible = true;
                            pnlbtaddonly.Visible = false;
                            pnl.Visible = false;
                            pnltable.Visible = true;
                            pnlone.Visible = false;

                            // Repeats dropStudent's filtering with the same rule (a student is
                            // dropped only when every checked subject already has a score), but
                            // binds the result to the grid instead of DrpStudent.
                            string str = Request["chkbox"];
                            int subjectId = 0;
                            bool exists = false;
                            ArrayList studentIds = new ArrayList();
                            Dictionary<int, string> studentList = new Dictionary<int, string>();
                            if(DataConverter.CLng(RadlStatus.SelectedValue) == 1)
                            {
                                studentIds = Bll.Ssms.Student.GetStudentIdByClassId(DataConverter.CLng(dropClass.SelectedValue));
                                studentList = Bll.Ssms.Student.GetStudentListByClassId(DataConverter.CLng(dropClass.SelectedValue));
                            }
                            else
                            {
                                studentIds = Bll.Ssms.Student.GetStudentIdByKeyword(txtStuNum.Text, DataConverter.CLng(Dropschoolname.SelectedValue));
                                studentList = Bll.Ssms.Student.GetStudentListByKeyword(txtStuNum.Text, DataConverter.CLng(Dropschoolname.SelectedValue));
                            }
                            string[] subjectIds = string.IsNullOrEmpty(str) ? new string[0] : str.Split(',');
                            for (int i = 0; i < studentIds.Count; i++)
                            {
                                for (int j = 0; j < subjectIds.Length; j++)
                                {
                                    subjectId = Subject.GetSubjectIdBySubjectsName(subjectIds[j]);
                                    exists = Bll.Ssms.Score.FindScore(DataConverter.CLng(DropTest.SelectedValue), subjectId, DataConverter.CLng(studentIds[i]));
                                    if (!exists) 
                                    {
                                        j = subjectIds.Length;
                                    } 
                                } 
                                if (exists)
                                {
                                    studentList.Remove(DataConverter.CLng(studentIds[i]));
                                }
                            }
                            if (DataConverter.CLng(RadlStatus.SelectedValue) == 2)
                            {
                                lblStudent.Text = "学号包含有 " + Server.HtmlEncode(txtStuNum.Text) + " ";
                            }
                            else 
                            {
                                lblStudent.Text = schoolName + gradeName + className ;
                                lblStudent.Text +=  "全体同学";
                            }
                            if (studentList.Count > 0)
                            {
                                pnlmsg2.Visible = false;
                                lblerrmsg.Text = "";
                                // Binding fires rptstudent_OnItemDataBound, which stores
                                // ViewState["subjec"]. InitializationValue reads that entry, so it
                                // must run after this call.
                                rptstudent.DataSource = studentList;
                                rptstudent.DataBind();

                                #region 绑定表头(科目姓名)
                                // Maps each checked subject's id to its name for the nested
                                // per-row repeater. Dictionary.Add throws if two names resolve to
                                // the same id.
                                Dictionary<int, string> subjectNameList = new Dictionary<int, string>();
                                int partSubject = 0;
                                for (int j = 0; j < subjectIds.Length; j++)
                                {
                                    partSubject = Subject.GetSubjectIdBySubjectsName(subjectIds[j]);							  //科目Id
                                    subjectNameList.Add(partSubject, subjectIds[j]);
                                }
                                /* 绑定表头(科目姓名)*/
                                foreach (RepeaterItem item in rptstudent.Items)
                                {
                                    // Every student row gets the same subject map, so each row has
                                    // one score box per checked subject. The save and prefill
                                    // loops read that subject's id from the box's sujbectId field.
                                    var rptTxtName = (Repeater)item.FindControl("rptTxtName");
                                    rptTxtName.DataSource = subjectNameList;
                                    rptTxtName.DataBind();
                                }
                                #endregion

								// Fills the grid's boxes with the scores already stored for this
								// exam.
								InitializationValue();
                            }
                            else 
                            {
                                pnlmsg2.Visible = true;
                                lblerrmsg.Text = "目前没有符合条件的学生";
                            }
                        }

                        break;
                }
            }
            else 
            {
                WriteErrMsg("请添加考试");
            }
        }

        /// <summary>
        /// 单个学生录入(复选框)
        /// </summary>
        private void ShowChoosedSubjects()
        {
            // Keys are positions, not subject ids. The save and prefill code recovers each id from
            // the label text through GetSubjectIdBySubjectsName.
            Dictionary<int, string> subjectNameList = new Dictionary<int, string>();

            string chkbox = Request["chkbox"];
            string[] subjectIds = string.IsNullOrEmpty(chkbox) ? new string[0] : chkbox.Split(',');
            string partName = "";
            for (int i = 0; i < subjectIds.Length; i++)
            {
                partName = subjectIds[i];
                subjectNameList.Add(i, partName);
            }


            RptScore.DataSource = subjectNameList;
            RptScore.DataBind();
            // Prefills the boxes for the student DrpStudent currently selects.
            ShowTextValue();
        }


        protected void WzdScore_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Going back from the second step re-renders the checkboxes, which exist only when
            // added in code on the current request.
            if (e.CurrentStepIndex == 1) 
            {
                SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
            }
        }

        /// <summary>
        /// 一个一个学生录入
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // Saves only while lblerrg holds no error or end message and the selection is a
            // student rather than the end marker appended by dropStudent.
            if (string.IsNullOrEmpty(lblerrg.Text) && DrpStudent.SelectedIndex != DrpStudent.Items.IndexOf(DrpStudent.Items.FindByText("全部成绩已经录入"))) 
            {
                bool result = false;
                bool exists = false;
                ScoreInfo info = new ScoreInfo();
                info.TestId = DataConverter.CLng(DropTest.SelectedValue);
                // School, grade and class come from the student, as the class lists are not the
                // student's in the student-number search.
                StudentInfo student = Bll.Ssms.Student.GetStudentById(DataConverter.CLng(DrpStudent.SelectedValue));
                info.SchoolId = student.SchoolId;
                info.GradeId = student.GradeId;
                info.ClassId = student.ClassId;
                NameValueCollection scoreSubject = new NameValueCollection();
                info.StudentId = DataConverter.CLng(DrpStudent.SelectedValue);
                ViewState["studentId"] = DataConverter.CLng(DrpStudent.SelectedValue);
                // One ScoreInfo is reused for every subject row, and the subject id comes from the
                // row's label text. FindScore decides between updating the stored score, whose id
                // is looked up first, and adding a new one.
                foreach (RepeaterItem item in RptScore.Items)
                {
                    var labName = (Label)item.FindControl("SubjectName");
                    var txtValue = (TextBox)item.FindControl("SubjectValue");
                    scoreSubject.Add(labName.Text, txtValue.Text);
                    info.SubjectId = Subject.GetSubjectIdBySubjectsName(labName.Text);
                    info.Score = DataConverter.CSingle(txtValue.Text);
                    exists = Bll.Ssms.Score.FindScore(info.TestId, info.SubjectId, info.StudentId);
                    if (exists)
                    {
                        info.ScoreId = Bll.Ssms.Score.GetScoreIddBy(info.TestId, info.StudentId, info.SubjectId);
                        result = Bll.Ssms.Score.Update(info);
                    }
                    else 
                    {
                        result = Bll.Ssms.Score.Add(info);
                    }
                }

                if (result) 
                {
                    lblmsg.Text = "成功录入了" + Bll.Ssms.Student.GetStudentNameByStudentId(DataConverter.CLng(DrpStudent.SelectedValue)) + "的成绩!";
                }

                // Advances to the next student or finishes at the end marker. With students at
                // indexes 0 to 2 and the marker at 3, saving index 1 selects 2. Saving index 2
                // selects the marker, hides pnlmsg and sets lblerrg, which blocks further submits.
                if (DrpStudent.SelectedIndex != (DrpStudent.Items.IndexOf(DrpStudent.Items.FindByText("全部成绩已经录入")) - 1))
                {
                    DrpStudent.SelectedIndex = DrpStudent.SelectedIndex + 1;
                }
                else 
                {
                    pnlmsg.Visible = false;
                    lblerrg.Text = "全部成绩已经录入";
                    DrpStudent.SelectedIndex = DrpStudent.Items.IndexOf(DrpStudent.Items.FindByText("全部成绩已经录入"));
                }
                // Refills the score boxes for the student now selected.
                ShowTextValue();
            }
            else 
            {
                WriteErrMsg("保存数据失败！");
            }
        }

        /// <summary>
        /// 按表格录入
        /// </summary>
        protected void BtntableSubmit_Click(object sender, EventArgs e)
        {
            int result = 0;
            string msg = "保存失败的记录为：";
            bool exists = false;
            bool iResult = false;
            // Runs only when Next found students for the grid, which leaves lblerrmsg empty.
            if (string.IsNullOrEmpty(lblerrmsg.Text)) 
            {
                ScoreInfo info = new ScoreInfo();
                info.TestId = DataConverter.CLng(DropTest.SelectedValue);

                string str = ViewState["subjec"].ToString();
                string[] subjectIds = str.Split(',');
                // For each student row, the school, grade and class come from the stored student
                // record. Blank boxes are skipped. Each filled box is updated if FindScore finds a
                // score for this exam, subject and student, and added otherwise. result counts
                // successful saves and msg collects the ids of failed ones; for example, 3
                // students by 2 subjects with one box blank makes 5 saves.
                foreach (RepeaterItem item in rptstudent.Items)
                {
                    var studentId = (HiddenField)item.FindControl("studentId");
                    info.StudentId = DataConverter.CLng(studentId.Value);
                    StudentInfo student = Bll.Ssms.Student.GetStudentById(info.StudentId);
                    info.SchoolId = student.SchoolId;
                    info.GradeId = student.GradeId;
                    info.ClassId = student.ClassId;

                    if (item.ItemType == ListItemType.Item || item.ItemType == ListItemType.AlternatingItem)
                    {
                        var txtName = (Repeater)item.FindControl("rptTxtName");
                        foreach (RepeaterItem textitem in txtName.Items)
                        {
                            var sujbectId = (HiddenField)textitem.FindControl("sujbectId");
                            info.SubjectId = DataConverter.CLng(sujbectId.Value);

                            var gettxtScore = (TextBox)textitem.FindControl("txtname");
                            if (!string.IsNullOrEmpty(gettxtScore.Text))
                            {
                                info.Score = DataConverter.CSingle(gettxtScore.Text);

                                exists = Bll.Ssms.Score.FindScore(DataConverter.CLng(DropTest.SelectedValue), info.SubjectId, info.StudentId);
                                if (exists)
                                {
                                    info.ScoreId = Bll.Ssms.Score.GetScoreIddBy(DataConverter.CLng(DropTest.SelectedValue), info.StudentId, info.SubjectId);
                                    iResult = Bll.Ssms.Score.Update(info);
                                    if (iResult)
                                    {
                                        result = result + 1;
                                    }
                                    else 
                                    {
                                        msg = msg + "学生ID为：" + info.StudentId + "科目ID为：" + info.SubjectId;
                                    }
                                }
                                else 
                                {
                                    iResult = Bll.Ssms.Score.Add(info);
                                    if (iResult)
                                    {
                                        result = result + 1;
                                    }
                                    else 
                                    {
                                        msg = msg + "学生ID为：" + info.StudentId + "科目ID为：" + info.SubjectId;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A zero count reports failure with the collected ids. This also happens when every
            // box is blank or when lblerrmsg was set.
            if (result != 0)
            {
                WriteSuccessMsg("保存数据成功！保存记录数为:" + result + "条");
            }
            else 
            {
                WriteErrMsg("数据保存失败！失败记录为" + msg);
            }
        }


        protected void ShowTextValue()
        {
            // For each subject row of the one-student form, looks up the stored score for the
            // selected exam, subject and student and writes it into the row's box. The subject id
            // comes from the label text.
            foreach (RepeaterItem item in RptScore.Items)
            {
                var labName = (Label)item.FindControl("SubjectName");
                var txtValue = (TextBox)item.FindControl("SubjectValue");

                int testId = DataConverter.CLng(DropTest.SelectedValue);
                int subjectId = Subject.GetSubjectIdBySubjectsName(labName.Text);
                int studentId = DataConverter.CLng(DrpStudent.SelectedValue);
                txtValue.Text = Bll.Ssms.Score.GetScoreBStudentId(testId, subjectId, studentId).ToString();
            }
        }

        protected void DropStudent_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting another student reloads that student's stored scores into the form.
            ShowTextValue();
        }

        /// <summary>
        /// 初始化表格控件的值
        /// </summary>
        protected void InitializationValue() 
        {
            // Precondition: ViewState["subjec"] must already be set by binding rptstudent, or
            // ToString on the missing entry throws. Each box gets the stored score for the exam,
            // with the subject id taken from its own hidden field and the student id from its
            // row's hidden field.
            string str = ViewState["subjec"].ToString();
            string[] subjectIds = str.Split(',');

            foreach (RepeaterItem item in rptstudent.Items)
            {
                var studentId = (HiddenField)item.FindControl("studentId");

                if (item.ItemType == ListItemType.Item || item.ItemType == ListItemType.AlternatingItem)
                {
                    var txtName = (Repeater)item.FindControl("rptTxtName");
                    foreach (RepeaterItem textitem in txtName.Items)
                    {
                        var gettxtScore = (TextBox)textitem.FindControl("txtname");
                        var sujbectId = (HiddenField)textitem.FindControl("sujbectId");
                        gettxtScore.Text = Bll.Ssms.Score.GetScoreBStudentId(DataConverter.CLng(DropTest.SelectedValue), DataConverter.CLng(sujbectId.Value), DataConverter.CLng(studentId.Value)).ToString();
                    }
                }
             }
        }
    }
}
