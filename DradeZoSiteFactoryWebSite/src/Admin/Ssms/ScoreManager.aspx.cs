/*
 * Admin page for entering, editing, deleting and exporting exam scores through a wizard. Step one
 * picks an exam, the subjects (raw HTML checkboxes), and either a school, grade and class or a
 * school plus a student-number search. The Next handler saves the checked subject IDs in
 * ViewState["subjectstrs"]. GridViewBind turns those IDs into names in ViewState["subjectname"]
 * and loads the grid from Score.CreateDataSource. Row edit, row delete, batch delete and Excel
 * export all read those ViewState entries, so they rely on Next having run first. Subject cells
 * start at column index 3, in the same order as the saved IDs, and each row's data key is the
 * student number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class ScoreManager : AdminPage
    {
        #region 成员变量和构造函数
        //记录GridViewRow的下标
        protected int m_Index = 0;
        //保存用户选择需要录入的科目
        ArrayList arrstudent = new ArrayList();
        #endregion
        #region "页面初始化"
        /// <summary>
        /// On first load only, fill the exam, subject and school lists, then walk school → grade →
        /// class, going one level deeper only when the level above holds real entries and not its
        /// placeholder text.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                GridView1.AllowPaging = true;

                DropTestBind();
                // The subject checkboxes are a dynamic Literal, so SowSubjects has to run on every
                // request that shows step one; it is called here and again from the exam, status
                // and Previous handlers.
                SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
                DropSchoolIdBind();
                DropschoolBind();
                pnlstudentnum.Visible = false;
                pnlclass.Visible = true;
                // FindByText returns null when the placeholder is absent and IndexOf(null) gives
                // -1, while a filled list has SelectedIndex 0 or more, so the test passes; when
                // the placeholder is the only item, both sides are 0 and the branch is skipped.
                if (dropSchool.SelectedIndex != dropSchool.Items.IndexOf(dropSchool.Items.FindByText("没有学校可以选择")))
                {
                    DropGradeIdBind();
                    if (dropGrade.SelectedIndex != dropGrade.Items.IndexOf(dropGrade.Items.FindByText("没有年级可以选择")))
                    {
                        DropClassBind();
                        if (dropClass.SelectedIndex != dropClass.Items.IndexOf(dropClass.Items.FindByText("没有班级可以选择")))
                        {
                            // Replaces the grade list with the selected school's grades in 在读
                            // status, then rebinds classes to the grade now selected, this time
                            // without the 全年级 entry.
                            ChangeGrade(Convert.ToInt32(dropSchool.SelectedValue));
                            DropClassBind(DataConverter.CLng(dropGrade.SelectedValue));
                        }
                    }
                }
            }
        }

        #endregion
        #region "选择考试名称并绑定班级科目列表"
        private void DropTestBind()
        {
            // Key becomes the item value and value the text; with no exams the list holds one
            // placeholder item whose value equals its text.
            Dictionary<int, string> DicType = Bll.Ssms.Examination.GetTestList();
            if (DicType.Count > 0)
            {
                DropTest.DataSource = DicType;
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
        #endregion
        #region "选择学生的学校名称"
        private void DropschoolBind()
        {
            // This school list feeds the student-number search and is separate from dropSchool,
            // which drives the class search.
            Dictionary<int, string> DicType = DradeZo.SiteFactory.Bll.Ssms.School.GetSchoolList();
            if (DicType.Count > 0)
            {
                Dropschoolname.DataSource = DicType;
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


        #endregion
        #region "选择学校名称"
        private void DropSchoolIdBind()
        {
            Dictionary<int, string> DicType = Bll.Ssms.School.GetSchoolList();
            if (DicType.Count > 0)
            {
                dropSchool.DataSource = DicType;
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
        #endregion
        #region "选择年级"
        private void DropGradeIdBind()
        {
            // Initial grade list, which Page_Load replaces with the school-specific list when a
            // class is found.
            Dictionary<int, string> DicType = Bll.Ssms.Grade.GetGradeListByGradeId();
            if (DicType.Count > 0)
            {
                dropGrade.DataSource = DicType;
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
        #endregion
        #region "绑定班级列表"
        private void DropClassBind()
        {
            // Reads the current grade selection; 全年级 is inserted at the top, so it is the selected
            // entry right after binding.
            IList<StudentClassInfo> arr = Bll.Ssms.StudentClass.GetClassNameByGradeId(Convert.ToInt32(dropGrade.SelectedValue));
            if (arr.Count > 0)
            {
                dropClass.DataSource = arr;
                dropClass.DataBind();
                dropClass.Items.Insert(0, new ListItem("全年级"));
            }
            else
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
        }
        #endregion
        /// <summary>
        /// 根据考试ID显示科目列表
        /// </summary>
        /// <param name="test"></param>
        protected void SowSubjects(int test)
        {
            // n counts rendered cells from 1, so a row break follows every 8th checkbox; with 10
            // subjects the first row has 8 cells and the second has 2.
            int n = 1;
            ArrayList arrSubjectsId = ExaminationSubject.GetSubjectIdByTestId(test);
            StringBuilder text = new StringBuilder();
            text.Append("<table border='0' cellspacing='0' cellpadding='3'><tr>");
            for (int stmp = 0; stmp < arrSubjectsId.Count; stmp++)
            {
                if (n != 0)
                {
                    string strSubjectName = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(arrSubjectsId[stmp]));
                    string tmpSubjectId = arrSubjectsId[stmp].ToString();
                    // Every checkbox shares the name chkbox and starts checked, so the form posts
                    // all ticked subject IDs under one key, which the Next handler reads.
                    text.Append("<td><input name='chkbox' type='checkbox' value='" + tmpSubjectId + "' checked>");
                    text.Append(strSubjectName + "");
                    if (n % 8 == 0)
                    {
                        text.Append("</tr><tr>");
                    }
                    n++;
                }
            }

            text.Append("</tr></table>");
            Literal literal = new Literal();
            literal.Text = text.ToString();
            // Added to Panel1 on each call rather than restored from ViewState, so the boxes are
            // absent on any postback that does not call this method again.
            Panel1.Controls.Add(literal);
        }
        #region "绑定班级列表"
        private void DropClassBind(int gradeId)
        {
            // Unlike the overload without arguments, this adds no 全年级 entry.
            IList<StudentClassInfo> arr = Bll.Ssms.StudentClass.GetClassNameByGradeId(gradeId);
            if (arr.Count > 0)
            {
                dropClass.DataSource = arr;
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
        /// 根据学校绑定在读年级列表
        /// </summary>
        /// <param name="schoolId"></param>
        protected void ChangeGrade(int schoolId)
        {
            Dictionary<int, string> DicType = Bll.Ssms.Grade.GetGradeListBySchoolId(schoolId, "在读");
            if (DicType.Count > 0)
            {
                dropGrade.DataSource = DicType;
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
            ChangeGrade(Convert.ToInt32(dropSchool.SelectedValue));
            // Same placeholder test as Page_Load: when the school has no grade in 在读 status, the
            // class list gets its own placeholder instead of being bound to a grade ID.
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
        protected void DropTest_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the checkboxes for the subjects of the newly chosen exam.
            SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
        }
        protected void DropGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropClassBind(Convert.ToInt32(dropGrade.SelectedValue));
        }
        #region "向导模式绑定班级或学号"

        protected void WzdScore_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            lbltName.Text = Bll.Ssms.Examination.GetTestNameByTestId(DataConverter.CLng(DropTest.SelectedValue));
            // ASP.NET joins repeated form fields of one name with commas, so ticking subjects 3
            // and 7 gives "3,7".
            string strSubjectitems = Request["chkbox"];  //使用chkbox传递选中的值
            // Stored before the empty check so that later postbacks (paging, editing, deleting,
            // export) can rebuild the same columns.
            this.ViewState["subjectstrs"] = strSubjectitems;
            if (!string.IsNullOrEmpty(Request["chkbox"]))
            {

                GridViewBind();

            }
            else
            {
                // With no subject ticked, an error message is shown and the grid is not bound.
                WriteErrMsg("请选择科目");
            }
        }
        //删除多行
        protected void EBtnBatchDelete_Click(object sender, EventArgs e)
        {
            // SelectList is split on commas and each part is treated as a student number, the same
            // value as the grid's data keys.
            string bf = GridView1.SelectList.ToString();
            CheckSelectListIsEmpty(bf, "<li>对不起，您还没选择要删除的目标分！</li>");
            string sm = this.ViewState["subjectstrs"].ToString();
            string[] strsubitem = sm.Split(',');
            //成绩
            int scoreitem = 0;
            int studentItem = 0;
            string[] strstuitem = bf.Split(',');
            // Deletes one score per student and subject for the chosen exam; 2 selected students
            // and 3 subjects give 6 lookups and deletes.
            for (int n = 0; n < strstuitem.Length; n++)
            {
                for (int i = 0; i < strsubitem.Length; i++)
                {
                    studentItem = Bll.Ssms.Student.GetStudentIdByStudentNumber(strstuitem[n]);                   
                    scoreitem = DataConverter.CLng(strsubitem[i]);
                    Bll.Ssms.Score.Delete(Bll.Ssms.Score.GetScoreIddBy(DataConverter.CLng(DropTest.SelectedValue), studentItem, scoreitem).ToString());
                }
            }
            // Writes a script that moves the browser one history step forward, then rebinds the
            // grid with the remaining scores.
            Response.Write("<script>history.go(1);</script>");
            GridViewBind();
        }
        //公用的判断
        private void CheckSelectListIsEmpty(string strItemId, string errorMsg)
        {
            if (string.IsNullOrEmpty(strItemId))
            {
                WriteErrMsg(errorMsg);
                return;
            }
        }

        protected void WzdScore_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Going back from the grid step (index 1) to step one re-adds the dynamic subject
            // checkboxes.
            if (e.CurrentStepIndex == 1)
            {
                SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
            }
        }

        //单选按钮
        protected void RadlStatus_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Value 1 shows the school/grade/class panel and 2 the student-number panel; both
            // re-add the checkboxes, which this postback would otherwise drop, and any other value
            // changes nothing.
            int statusid = DataConverter.CLng(RadlStatus.SelectedValue);
            switch (statusid)
            {

                case 1:
                    pnlstudentnum.Visible = false;
                    pnlclass.Visible = true;
                    SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
                    break;
                case 2:
                    pnlclass.Visible = false;
                    pnlstudentnum.Visible = true;
                    SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
                    break;
            }

        }
        #endregion

        #region 修改GridView并绑定
        /// <summary>
        /// Sets the new page, then rebinds, because the data source is rebuilt from
        /// CreateDataSource on every bind.
        /// </summary>
        protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridView1.PageIndex = e.NewPageIndex;
            GridViewBind();
        }
        private void GridViewBind()
        {
            // Paging is switched back on here because the Excel export turns it off for its
            // unpaged bind.
            GridView1.AllowPaging = true;
            #region 获得科目

            string subjectstrs = "";
            // Requires ViewState["subjectstrs"], which the Next handler stores.
            string strSubjectitems = this.ViewState["subjectstrs"].ToString();
            string[] subjectName = strSubjectitems.Split(',');
            // Split always returns at least one element, so the two branches cover every case; IDs
            // "3,7" become the name of 3, a comma, then the name of 7, in the same order, which
            // keeps header names aligned with the score columns.
            if (subjectName.Length > 1)
            {
                subjectstrs = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(subjectName[0]));
                for (int j = 1; j < subjectName.Length; j++)
                {
                    subjectstrs += "," + Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(subjectName[j]));
                }
            }
            else if(subjectName.Length==1)
            {
                subjectstrs = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(subjectName[0]));
            }
            #endregion"获得科目用于提交表头"
            //将科目保存起来用于表头绑定
            this.ViewState["subjectname"] = subjectstrs;
            int testid = DataConverter.CLng(DropTest.SelectedValue);//获得考试ID
            // Status 1 lists a whole class: the number filter is the literal "none" and the third
            // argument is the class ID. Otherwise the typed student-number text is searched within
            // the school chosen in Dropschoolname.
            if (DataConverter.CLng(RadlStatus.SelectedValue) == 1)
            {
                string schoolName = Bll.Ssms.School.GetSchoolNameById(DataConverter.CLng(dropSchool.SelectedValue));
                string gradeName = Bll.Ssms.Grade.GetGradeNameByGradeId(DataConverter.CLng(dropGrade.SelectedValue));
                string className = Bll.Ssms.StudentClass.GetClassNameByClassId(DataConverter.CLng(dropClass.SelectedValue));
                lblStudent.Text = schoolName + gradeName + className + "全体同学";
                int classid = DataConverter.CLng(dropClass.SelectedValue);
                string Number = "none";
                GridView1.BorderColor = System.Drawing.Color.DarkOrange;
                GridView1.DataSource = Bll.Ssms.Score.CreateDataSource(testid, Number, classid, strSubjectitems, subjectstrs);
                GridView1.DataBind();
                SetControlWidth(GridView1);
            }
            else
            {
                int schoolid = DataConverter.CLng(Dropschoolname.SelectedValue);
                string Number = txtStuNum.Text;
                lblStudent.Text = "学号包含有 " + txtStuNum.Text + " ";
                GridView1.BorderColor = System.Drawing.Color.DarkOrange;
                GridView1.DataSource = Bll.Ssms.Score.CreateDataSource(testid, Number, schoolid, strSubjectitems, subjectstrs);
                GridView1.DataBind();
                SetControlWidth(GridView1);
            }
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            #region 设置单元格列宽
            // RowState is a set of flags, so an edited alternating row carries Alternate|Edit and
            // needs its own comparison next to plain Edit.
            if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) || e.Row.RowState == DataControlRowState.Edit)
            {
                //GridView中多行数据
                for (int i = 3; i < e.Row.Cells.Count; i++)
                {
                    // Columns from index 3 on are score columns, and in edit mode their first
                    // control is cast to TextBox; any other control there would throw
                    // InvalidCastException.
                    TextBox txtBox = (TextBox)e.Row.Cells[i].Controls[0];
                    txtBox.Width = Unit.Pixel(25);
                }
            }
            #endregion
        }
        protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Editing and cancelling only set EditIndex and rebind; the rows come from a fresh
            // CreateDataSource call each time.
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

            // The row's data key is the student number, which is mapped back to a student ID for
            // each save.
            string StudentNumber = GridView1.DataKeys[e.RowIndex].Value.ToString();
            TextBox textBox;
            string subjectcellstr = this.ViewState["subjectstrs"].ToString();
            bool success = false;
            string[] strsubjectitem = subjectcellstr.Split(',');
            ScoreInfo sinfo = new ScoreInfo();
            for (int i = 0; i < strsubjectitem.Length; i++)
            {

                // Cell i+3 holds the score for the i-th saved subject ID, so the order in
                // ViewState has to match the grid's column order.
                textBox = (TextBox)GridView1.Rows[e.RowIndex].Cells[i+3].Controls[0];

                textBox.Width = 25;
                sinfo.TestId = DataConverter.CLng(DropTest.SelectedValue);
                sinfo.StudentId = Bll.Ssms.Student.GetStudentIdByStudentNumber(StudentNumber);
                // School, grade and class come from the student, as the class lists are not the
                // student's in the student-number search.
                StudentInfo student = Bll.Ssms.Student.GetStudentById(sinfo.StudentId);
                sinfo.SchoolId = student.SchoolId;
                sinfo.GradeId = student.GradeId;
                sinfo.ClassId = student.ClassId;
                sinfo.SubjectId = DataConverter.CLng(strsubjectitem[i]);
                sinfo.ScoreId = Bll.Ssms.Score.GetScoreIddBy(DataConverter.CLng(DropTest.SelectedValue), sinfo.StudentId, sinfo.SubjectId);
                sinfo.Score = DataConverter.CSingle(textBox.Text);
                // A ScoreId of 0 means no score exists yet for this exam, student and subject, so
                // one is added; otherwise the existing record is updated.
                if (sinfo.ScoreId == 0)
                {
                    success = Bll.Ssms.Score.Add(sinfo);
                }
                else
                {
                    success = Bll.Ssms.Score.Update(sinfo);
                }
            }

            // success is overwritten on each pass, so this check reflects only the save of the
            // last subject column.
            if (success)
            {
                // Leaving edit mode before rebinding shows the saved values as plain text.
                GridView1.EditIndex = -1;
                GridViewBind();

            }
            else
            {
                WriteErrMsg("数据保存失败！");
            }
        }
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Removes the student's scores in every saved subject for the selected exam, with one
            // lookup and one delete per subject.
            string StudentNumber = GridView1.DataKeys[e.RowIndex].Value.ToString();
            string subjectcellstr = this.ViewState["subjectstrs"].ToString();
            string[] strsubjectitem = subjectcellstr.Split(',');
            int scoreitem = 0;
            int studentItem=Bll.Ssms.Student.GetStudentIdByStudentNumber(StudentNumber);
            for (int i = 0; i < strsubjectitem.Length; i++)
            {
                scoreitem = DataConverter.CLng(strsubjectitem[i]);             
                Bll.Ssms.Score.Delete(Bll.Ssms.Score.GetScoreIddBy(DataConverter.CLng(DropTest.SelectedValue), studentItem, scoreitem));
            }
            Response.Write("<script>history.go(1);</script>");
            GridViewBind();
        }
        public static void SetControlWidth(GridView gv)
        {
            // Gives the controls of every column a width of 40 pixels.
            foreach (DataControlField field in gv.Columns)
            {
                field.ControlStyle.Width = Unit.Pixel(40);
            }
        }
        #endregion
        /// <summary>
        /// 跳转页面添加分数
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            ResponseRedirect("Score.aspx?Action=Add");
        }
        /// <summary>
        /// 导出学生成绩
        /// </summary>
        protected void BtnExportExcel_Click(object sender, EventArgs e)
        {
            string subjectname;
            string subjectid;
            // Names and IDs both come from ViewState, so the export uses the subjects chosen at
            // the last Next, not the current checkboxes.
            subjectname = this.ViewState["subjectname"].ToString();//获得科目
            subjectid = this.ViewState["subjectstrs"].ToString();
            if (DataConverter.CLng(RadlStatus.SelectedValue) == 1)
            {
                int classid = DataConverter.CLng(dropClass.SelectedValue);
                string Number = "none";

                // Paging is turned off so the bind returns every matching row, not only the
                // current page.
                GridView1.AllowPaging = false;
                GridView1.DataSource = Bll.Ssms.Score.CreateDataSource(DataConverter.CLng(DropTest.SelectedValue), Number, classid, subjectid, subjectname);
                GridView1.DataBind();
                
                
            }
            else
            {
                int schoolid = DataConverter.CLng(Dropschoolname.SelectedValue);
                string Number = txtStuNum.Text;
                GridView1.AllowPaging = false;
                GridView1.DataSource = Bll.Ssms.Score.CreateDataSource(DataConverter.CLng(DropTest.SelectedValue), Number, schoolid, subjectid, subjectname);
                GridView1.DataBind();
            }

            // With no rows nothing is written, and the page renders as usual.
            if (GridView1.Rows.Count > 0)
            {
                float grid;
                // The header is 学号 followed by the subject names, so grade has one more entry than
                // there are subjects.
                string title = "学号," + this.ViewState["subjectname"].ToString();
                string[] grade = title.Split(',');
                StringBuilder sb = new StringBuilder();
                Response.Clear();
                // The body is an HTML table sent as a GB2312 attachment named score.xls, so the
                // browser offers it as a download.
                Response.AppendHeader("content-disposition", "attachment;filename=score.xls");
                Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                Response.ContentType = "application/vnd.xls";
                sb.Append("<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>");
                sb.Append("<tr>");
                //添加学号和科目
                NewCell(sb, grade);
                sb.Append("</tr>");
                for (int n = 0; n < GridView1.Rows.Count; n++)
                {

                    sb.Append("<tr>");
                    NewCell(sb, GridView1.DataKeys[n].Value.ToString());
                     // j starts at 1 to skip the 学号 header entry, so cell 2+j is column 3 onward,
                     // the same score columns RowUpdating edits; each cell's text goes through
                     // CSingle and back to a string.
                     for (int j = 1; j < grade.Length; j++)
                    {
                        /*循环遍历每一列的数据,取截取后字符中的数值分转化为浮点,放到单元格中*/
                        grid =DataConverter.CSingle(GridView1.Rows[n].Cells[2 + j].Text);
                        NewCell(sb,grid.ToString());

                    }

                    sb.Append("</tr>");

                }

                // Paging is restored before Response.End stops the page, so nothing renders after
                // the written table.
                GridView1.AllowPaging = true;
                Response.Write(sb.ToString());
                Response.End();
            }
        }
        /// <summary>
        /// params lets callers pass the whole header array or a single value; each value becomes
        /// one centered, bold cell.
        /// </summary>
        private void NewCell(StringBuilder sb, params string[] values)
        {
            foreach (string value in values)
            {
                sb.Append("<td align='center'><b>").Append(value).Append("</b></td>");
            }
        }


    }
}
