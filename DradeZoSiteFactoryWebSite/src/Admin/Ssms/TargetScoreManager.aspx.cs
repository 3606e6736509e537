/*
 * Lets an administrator pick subjects and then a group of students, and view, edit or delete their
 * target scores in a grid inside a two-step wizard. The first load binds the school, grade and
 * class drop-downs as a cascade and draws the subject checkboxes. The wizard's Next handler stores
 * the checked subject ids in ViewState. Every grid handler (binding, paging, editing, updating,
 * deleting) splits that comma list again, so Next must run before any of them. RadlStatus chooses
 * between a whole class (value 1) and a student-number search within one school (value 2), and
 * GridViewBind picks its data source to match. The subject checkboxes are a Literal added at run
 * time, so handlers that redraw the first step call SowSubjects again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class TargetScoreManager : AdminPage
    {
        protected int Index;
        ArrayList arrstudent = new ArrayList();
        #region Method
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                SowSubjects();//科目
                DropschoolBind();      //学校列表
                DropSchoolIdBind();
                pnlstudentnum.Visible = false;
                pnlclass.Visible = true;
                // Each check compares the selected index with the index of the placeholder item.
                // When a list holds only that placeholder, the two match and the cascade stops,
                // leaving the later lists unbound.
                if (dropSchool.SelectedIndex == dropSchool.Items.IndexOf(dropSchool.Items.FindByText("没有学校可以选择")))
                    return;
                // Binds every grade first so the class list has a grade to start from; ChangeGrade
                // below then narrows the grades to the selected school.
                DropGradeIdBind();
                if (dropGrade.SelectedIndex == dropGrade.Items.IndexOf(dropGrade.Items.FindByText("没有年级可以选择")))
                    return;
                DropClassBind();
                if (dropClass.SelectedIndex == dropClass.Items.IndexOf(dropClass.Items.FindByText("没有班级可以选择")))
                    return;
                // Rebinds the grades to those of the selected school, with "在读" passed as a
                // filter, then binds the classes of whichever grade is now selected, so the three
                // lists agree.
                ChangeGrade(Convert.ToInt32(dropSchool.SelectedValue));
                DropClassBind(DataConverter.CLng(dropGrade.SelectedValue));  
            }

        }
        // 学校列表
        /// <summary>
        /// 学校列表
        /// </summary>
        private void DropschoolBind()
        {
            // Fills Dropschoolname, the school list used in student-number mode, with the id as
            // value and the name as text. An empty result leaves a single placeholder item whose
            // value equals its text.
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
        #region Drop
        #region DropBind
        /// <summary>
        /// 学校列表
        /// </summary>

        private void DropSchoolIdBind()
        {
            // Does the same binding for dropSchool, the school list that drives the grade and
            // class cascade in class mode.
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
        /// 年级列表
        /// </summary>
        private void DropGradeIdBind()
        {
            // Binds the full grade list, which is not limited to one school; Page_Load replaces it
            // through ChangeGrade once a school is known.
            Dictionary<int, string> gradeld = Bll.Ssms.Grade.GetGradeListByGradeId();
            if (gradeld.Count > 0)
            {
                dropGrade.DataSource = gradeld;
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
        /// 班级列表
        /// </summary>
        private void DropClassBind()
        {
            // Converts dropGrade.SelectedValue directly, so dropGrade must hold a real grade
            // first; Page_Load checks for the grade placeholder before calling this.
            IList<StudentClassInfo> studentclass = Bll.Ssms.StudentClass.GetClassNameByGradeId(Convert.ToInt32(dropGrade.SelectedValue));
            if (studentclass.Count > 0)
            {
                dropClass.DataSource = studentclass;
                dropClass.DataBind();
            }
            else
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
        }
        #endregion
        /// <summary>
        /// 科目
        /// </summary>
        protected void SowSubjects()
        {
            // Renders one pre-checked checkbox per subject id, all named chkbox. The browser posts
            // only the checked values, and Request["chkbox"] returns them joined by commas, for
            // example "3,5".
            int count = 1;
            ArrayList subjects = Subject.GetSubjectId();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<table border=\'0\' cellspacing=\'0\' cellpadding=\'3\'><tr>");
            for (int i = 0; subjects.Count > i; i++)
            {
                if (count != 0)
                {
                    string subjectName = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(subjects[i]));
                    string subjectid = subjects[i].ToString();
                    sb.Append("<td><input name=\'chkbox\' type=\'checkbox\' value=\'" + subjectid + "\' checked>");
                    sb.Append(subjectName ?? "");
                    // count starts at 1 and rises once per subject, so a row closes after every
                    // eighth checkbox. With 10 subjects, 1 to 8 fill the first row and 9 and 10
                    // the second.
                    if (count % 8 == 0) { sb.Append("</tr><tr>"); }
                    count++;
                }
            }
            sb.Append("</tr></table>");
            // The Literal is created at run time and is not rebuilt on postback by itself, which
            // is why the handlers that redisplay the subject step call this method again.
            Literal li = new Literal();
            li.Text = sb.ToString();
            Panel1.Controls.Add(li);
        }
        /// <summary>
        /// 班级列表
        /// </summary>
        /// <param name="gradeId">年级编号</param>
        private void DropClassBind(int gradeId)
        {
            // Works like the parameterless overload but takes the grade id from the caller; it is
            // used after ChangeGrade has rebound the grade list.
            IList<StudentClassInfo> studentclass = Bll.Ssms.StudentClass.GetClassNameByGradeId(gradeId);
            if (studentclass.Count > 0)
            {
                dropClass.DataSource = studentclass;
                dropClass.DataBind();
            }
            else
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
        }

        protected void ChangeGrade(int schoolId)
        {
            // Binds the grades of the given school, passing "在读" as the status argument. With no
            // grades, only the placeholder is left, and callers test for it.
            Dictionary<int, string> gradeList = Bll.Ssms.Grade.GetGradeListBySchoolId(schoolId,"在读");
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

        protected void DropSchool_SelectedIndexChanged(object sender, EventArgs e)
        {
            SowSubjects();
            ChangeGrade(Convert.ToInt32(dropSchool.SelectedValue));
            // If the new school has no grades, the class list is reset to its placeholder instead
            // of calling DropClassBind, whose Convert.ToInt32 would have to parse the placeholder
            // grade text.
            if (dropGrade.SelectedIndex == dropGrade.Items.IndexOf(dropGrade.Items.FindByText("没有年级可以选择")))
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
                return;
            }
            DropClassBind(Convert.ToInt32(dropGrade.SelectedValue));
        }

        protected void DropGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            SowSubjects();
            // Reloads the classes for the newly chosen grade; the school and subject choices stay
            // as they are.
            DropClassBind(Convert.ToInt32(dropGrade.SelectedValue));
        }

        protected void WzdScore_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Captures the checked subject ids before leaving the subject step. Every later grid
            // handler splits this same ViewState value, so it is stored even when empty.
            string subjectstrs = Request["chkbox"];
            ViewState["subjectstrs"] = subjectstrs;
            if (!string.IsNullOrEmpty(Request["chkbox"]))
            {
                GridViewBind();
            }
            else
            {
                // With no subject checked, the grid is not bound and an error message is written
                // instead.
                WriteErrMsg("请选择科目");
            }
        }

        protected void EBtnBatchDelete_Click(object sender, EventArgs e)
        {
            bool success = false;
            // SelectList holds the chosen rows' student numbers separated by commas; they are
            // split into studentArray below.
            string strItemID = GridView1.SelectList.ToString();
            CheckSelectListIsEmpty(strItemID, "<li>对不起，您还没选择要删除的目标分！</li>");
            string str = ViewState["subjectstrs"].ToString();    //选择的科目
            string[] arrsubject = str.Split(',');
            int subjectId = 0;
            int studentid = 0;
            string[] studentArray = strItemID.Split(',');      //由学号传的字符数组
            // Deletes the target score of every selected student for every selected subject: 2
            // students and 3 subjects make 6 Delete calls. success keeps only the result of the
            // last call, and that alone decides between rebinding and the failure message.
            for (int i = 0; i < studentArray.Length; i++)
            {
                for (int j = 0; j < arrsubject.Length; j++)
                {
                    studentid = Bll.Ssms.Student.GetStudentIdByStudentNumber(studentArray[i]);
                    subjectId = DataConverter.CLng(arrsubject[j]);
                    success = TargeScore.Delete(TargeScore.GetTargetScoreIddBy(studentid, subjectId).ToString());
                }
            }
            if (success)
            {
                GridViewBind();
                Response.Write("<script>history.go(1);</script>");
            }
            else
            {
                WriteErrMsg(@"删除失败！");

            }
        }

        /// <summary>
        /// Writes the message only when the id list is null or empty. It returns nothing, so
        /// whether the caller goes on depends on WriteErrMsg.
        /// </summary>
        private void CheckSelectListIsEmpty(string strItemId, string errorMsg)
        {
            if (string.IsNullOrEmpty(strItemId))
            {
                WriteErrMsg(errorMsg);
            }
        }

        protected void WzdScore_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Finishing reloads the page, which starts the wizard over from a fresh first load.
            Response.Redirect("TargetScoreManager.aspx");
        }

        protected void WzdScore_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Going back from the second step redraws the subject checkboxes, which are not kept
            // across the postback.
            if (e.CurrentStepIndex == 1)
            {
                SowSubjects();
            }
        }

        protected void RadlStatus_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Value 1 shows the class pickers and value 2 the student-number box; any other value
            // changes nothing. GridViewBind reads the same value to choose its data source.
            int choose = DataConverter.CLng(RadlStatus.SelectedValue);
            switch (choose)
            {
                case 1:
                    pnlstudentnum.Visible = false;
                    pnlclass.Visible = true;
                    SowSubjects();
                    break;
                case 2:
                    pnlclass.Visible = false;
                    pnlstudentnum.Visible = true;
                    SowSubjects();
                    break;
            }
        }

        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridView1.PageIndex = e.NewPageIndex;
            GridViewBind();
        }

        private void GridViewBind()
        {
            GridView1.AllowPaging = true;
            string subjectname = "";
            string subjectId = ViewState["subjectstrs"].ToString();
            string[] arrsubject = subjectId.Split(',');
            // Builds a comma-separated list of subject names in the order of the stored ids, so
            // "3,5" becomes the name of 3, a comma, then the name of 5. An empty stored value
            // splits into one empty entry, so the single-entry branch runs for it too.
            if (arrsubject.Length > 1)    //如果选择的科目不只一个
            {
                subjectname = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(arrsubject[0]));
                for (int i = 1; i < arrsubject.Length; i++)
                {
                    subjectname = subjectname + "," + Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(arrsubject[i]));
                }
            }
            else if (arrsubject.Length == 1)
            {
                subjectname = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(arrsubject[0]));
            }
            ViewState["subjectname"] = subjectname;
            // In class mode, the literal "none" goes in as the student number and the class id as
            // the second argument of CreateDataSource.
            if (DataConverter.CLng(RadlStatus.SelectedValue) == 1)
            {
                string schoolname = Bll.Ssms.School.GetSchoolNameById(DataConverter.CLng(dropSchool.SelectedValue));
                string studentgrade = Bll.Ssms.Grade.GetGradeNameByGradeId(DataConverter.CLng(dropGrade.SelectedValue));
                string studentclass = Bll.Ssms.StudentClass.GetClassNameByClassId(DataConverter.CLng(dropClass.SelectedValue));
                lblStudent.Text = schoolname + studentgrade + studentclass + "全体同学";
                int classId = DataConverter.CLng(dropClass.SelectedValue);
                string studentnum = "none";
                GridView1.BorderColor = System.Drawing.Color.DarkOrange;
                GridView1.DataSource = TargeScore.CreateDataSource(studentnum, classId, subjectId, subjectname);
                GridView1.DataBind();
                SetControlWidth(GridView1);
            }
            else
            {
                // In student-number mode, the typed text and the school id from Dropschoolname are
                // passed; the school id fills the same second parameter that class mode fills with
                // a class id.
                int schoolId = DataConverter.CLng(Dropschoolname.SelectedValue);
                string studentnum = txtStuNum.Text;

                lblStudent.Text = "学号包含有 " + txtStuNum.Text + " ";
                GridView1.BorderColor = System.Drawing.Color.DarkOrange;
                GridView1.DataSource = TargeScore.CreateDataSource(studentnum, schoolId, subjectId, subjectname);
                GridView1.DataBind();
                SetControlWidth(GridView1);
            }
        }

        protected void GridView1_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Only rows in edit state, alternating or not, get their score boxes narrowed.
            if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) |
                e.Row.RowState == DataControlRowState.Edit)
            {
                // Cells from index 3 on hold one score per selected subject, each edited through a
                // TextBox that is the cell's first control; the first three cells are skipped.
                for (int j = 3; j < e.Row.Cells.Count; j++)
                {
                    TextBox txt = (TextBox)e.Row.Cells[j].Controls[0];
                    txt.Width = Unit.Pixel(25);
                }
            }
        }

        protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
        {
            GridView1.EditIndex = e.NewEditIndex;
            GridViewBind();
        }

        protected void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            GridView1.EditIndex = -1;
            GridViewBind();
        }

        protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // The row's data key is the student number, which is turned into a student id below.
            string studentnum = GridView1.DataKeys[e.RowIndex].Value.ToString();
            TextBox txe;
            string str = ViewState["subjectstrs"].ToString();    //选择的科目
            string[] arrsubject = str.Split(',');
            bool success = false;
            TargeScoreInfo targetScoreinfo;
            targetScoreinfo = new TargeScoreInfo();
            // Cell i + 3 holds the score for the i-th stored subject id, so the grid's score
            // columns must follow the order of ViewState["subjectstrs"]. A target score id of 0
            // means no record exists yet, so the score is added; otherwise the existing record is
            // updated. One TargeScoreInfo is reused for every subject, with all four fields set
            // again on each pass.
            for (int i = 0; i < arrsubject.Length; i++)
            {
                txe = (TextBox)GridView1.Rows[e.RowIndex].Cells[i + 3].Controls[0];
                txe.Width = Unit.Pixel(25);
                targetScoreinfo.StudentId = Bll.Ssms.Student.GetStudentIdByStudentNumber(studentnum);
                targetScoreinfo.SubjectId = DataConverter.CLng(arrsubject[i]);
                targetScoreinfo.TargeScoreId = TargeScore.GetTargetScoreIddBy(targetScoreinfo.StudentId, targetScoreinfo.SubjectId);
                if (targetScoreinfo.TargeScoreId == 0) //当修改的数据不存在时进行添加操作
                {
                    targetScoreinfo.TargeScore = DataConverter.CSingle(txe.Text);
                    success = TargeScore.Add(targetScoreinfo);
                }
                else
                {
                    targetScoreinfo.TargeScore = DataConverter.CSingle(txe.Text);
                    success = TargeScore.Update(targetScoreinfo);
                }
            }
            // success reflects only the Add or Update of the last subject.
            if (success)
            {
                GridViewBind();
            }
            else
            {
                WriteErrMsg(@"数据保存失败！");
            }
        }

        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Removes the student's target score for each stored subject. The results of Delete
            // are not checked, and the grid is rebound either way.
            string studentnum = GridView1.DataKeys[e.RowIndex].Value.ToString();
            string str = ViewState["subjectstrs"].ToString();    //选择的科目
            string[] arrsubject = str.Split(',');
            int subjectId = 0;
            int studentId = Bll.Ssms.Student.GetStudentIdByStudentNumber(studentnum);
            for (int i = 0; i < arrsubject.Length; i++)
            {
                subjectId = DataConverter.CLng(arrsubject[i]);
                TargeScore.Delete(TargeScore.GetTargetScoreIddBy(studentId, subjectId));
            }
            GridViewBind();
            Response.Write("<script>history.go(1);</script>");
        }

        /// <summary>
        /// 行数据绑定之后调用
        /// </summary>
        /// <param name="gv"></param>
        public static void SetControlWidth(GridView gv)
        {
            // Sets a 40-pixel control width on every column; GridViewBind calls this after each
            // bind.
            foreach (DataControlField dc in gv.Columns)
            {
                dc.ControlStyle.Width = Unit.Pixel(40);
            }
        }

        //添加按钮
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Opens the separate add page in Add mode.
            ResponseRedirect("TargetScore.aspx?Action=Add");
        }
        #endregion
        #endregion


    }
}
