/*
 * Builds a printable exam score report for a chosen test, school, grade and class through a
 * two-step wizard. On first load the test, school, grade and class drop-downs are bound one after
 * another, each using the previous selection, and the test's subjects are shown as checkboxes. The
 * Next button stores the checked subject ids in ViewState and calls GridViewBind. GridViewBind
 * resolves the subject names and binds the grid to CreateDataSource, which pivots one row per
 * student and subject into one row per student, with totals, averages and ranks. The RowCreated
 * and DataBound handlers then add a two-level header and a footer of pass and excellence
 * statistics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.StaticHtml;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using System.Drawing;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class PrintScore : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        ArrayList arrstudent=new ArrayList ();
        /// <summary>
        /// 查看成绩创建DataSource
        /// </summary>
        /// <param name="testId">考试ID</param>
        /// <param name="gradeId">年级ID</param>
        /// <param name="classId">班级ID全年级显示为0</param>
        /// <param name="subjectstrs">科目Id</param>
        /// <param name="type">成绩类型</param>
        /// <param name="subjectArrayList">科目ArrayList</param>
        /// <returns>DataSource</returns>
        protected ICollection CreateDataSource(Int32 testId, Int32 gradeId, Int32 classId, string subjectstrs,string subjectstrname, string type, ArrayList subjectArrayList)
        {            
            // Split always returns at least one element, so the divisions by subjectarray.Length
            // below never divide by zero. The i-th name must belong to the i-th id; GridViewBind
            // builds both lists in the same order.
            string[] subjectarray = subjectstrs.Split(',');
            string[] subjectarrayname = subjectstrname.Split(',');
            DataTable dt = new DataTable();
            // Each source row is one student and one subject, read by position: 0 student number,
            // 1 name, 2 subject id, 3 score, 4 class, 5 target.
            dt = DradeZo.SiteFactory.Bll.Ssms.Score.CreateDataSource2(testId, gradeId, classId,type);
            DataTable studentTable=new DataTable();
            // Column layout for n subjects: 0 number, 1 name, 2..2n+1 score/target pairs, 2n+2
            // average, 2n+3 average target, 2n+4 total, 2n+5 total target, 2n+6 class. With n = 3
            // the pairs fill 2 to 7, the total sits at 10 and the class at 12.
            studentTable.Columns.Add("学号", typeof(string));
            studentTable.Columns.Add("姓名", typeof(string));
            for (int i = 0; i < subjectarray.Length; i++)
            {
                studentTable.Columns.Add(subjectarray[i].ToString(), typeof(string));
                studentTable.Columns.Add(subjectarray[i].ToString() + "目标", typeof(string));
            }
            studentTable.Columns.Add("平均分", typeof(float));
            studentTable.Columns.Add("平均目标", typeof(float));
            studentTable.Columns.Add("总分", typeof(float));
            studentTable.Columns.Add("总分目标", typeof(float));
            studentTable.Columns.Add("班级", typeof(int));
            // firstRow is the 1-based position of the current student's first source row. count grows by
            // one each time a new student number is met, so the outer loop runs once per student.
            int firstRow = 1;
            int count = 1;
            // Running counters for the grade rank (column 2n+7) and the class rank (column 2n+8),
            // both numbered from 1.
            int rank = 0;
            int rankclass = 0; 
            // With no source rows studentTable stays empty, and every later step works on an empty table.
            if (dt.Rows.Count > 0)
            {
                for (int j = 0; j < count; j++)
                {
                    float sumcj = 0;
                    float mbcj = 0;
                    DataRow dr = studentTable.NewRow();
                    dr[0] = dt.Rows[firstRow - 1][0];
                    dr[1] = dt.Rows[firstRow - 1][1];
                    // The class id is read from source column 4 into slot 2n+6 so the class filter
                    // further down can select on it.
                    dr[subjectarray.Length * 2 + 6] = dt.Rows[firstRow - 1][4];
                    int itle = 0;
                    for (int s = 0; s < subjectarray.Length; s++)
                    {
                        // Both cells of every pair start at 0, so a subject with no source row for
                        // this student still counts as 0 in the sums.
                        dr[s + 2 + itle] = 0;
                        itle++;
                        dr[s + 2 + itle] = 0;
                    }
                    // Walks the rows from the student's first while they share its student number.
                    // Column 3 fills the subject's score cell and column 5 its target cell.
                    for (int i1 = firstRow - 1; i1 < dt.Rows.Count; i1++)
                    {
                        // Rows for one student must be adjacent. For rows A, A, B the first pass
                        // stops at B with count 2 and firstRow 3; the second pass reaches the end
                        // without a change, so count stays 2 and the outer loop ends after two
                        // students.
                        if (dt.Rows[firstRow - 1][0].ToString() == dt.Rows[i1][0].ToString())
                        {
                            for (int j1 = 0; j1 < subjectarray.Length; j1++)
                            {
                                // Rows whose subject id was not checked match nothing and are
                                // skipped. If one subject appears twice for a student, the later
                                // row overwrites the earlier one.
                                if (dt.Rows[i1][2].ToString() == subjectarray[j1])
                                {
                                    dr[j1 * 2 + 2] = dt.Rows[i1][3].ToString();
                                    dr[j1 * 2 + 3] = dt.Rows[i1][5].ToString();
                                }
                            }
                        }
                        else
                        {
                            // A different student number ends this student. firstRow moves to the next
                            // student's first row (1-based) and the inner loop stops.
                            count++;
                            firstRow = i1 + 1;
                            i1 = dt.Rows.Count;
                        }
                    }
                    // d shifts the index by one per subject, so the loop reads each score cell (2,
                    // 4, …) into sumcj and each target cell (3, 5, …) into mbcj.
                    int d = 0;                    
                    for (int d1 = 0; d1 < subjectarray.Length; d1++)
                    {
                        sumcj += DataConverter.CSingle(dr[d1 + 2+d]);
                        d++;
                        mbcj+=DataConverter.CSingle(dr[d1 + 2+d]);
                    }
                    // Example: scores 80, 90 and 70 give sumcj 240 and an average of 80; the
                    // totals are the plain sums.
                    dr[subjectarray.Length * 2 + 2] = DataConverter.CSingle(sumcj / subjectarray.Length);
                    dr[subjectarray.Length * 2 + 3] = DataConverter.CSingle(mbcj / subjectarray.Length);
                    dr[subjectarray.Length * 2 + 4] = sumcj;
                    dr[subjectarray.Length * 2 + 5] = mbcj;
                    studentTable.Rows.Add(dr);
                }
            }
            DataView dv = new DataView(studentTable);
            // The table is sorted by total, highest first, and copied, so the grade rank follows
            // the row order.
            dv.Sort = "总分 desc";
            DataTable gradeRanked = dv.ToTable();
            gradeRanked.Columns.Add("年级排名", typeof(int));
            foreach (DataRow gradeRow in gradeRanked.Rows)
            {
                // Ranks go up by one per row, so equal totals still receive different, consecutive
                // ranks.
                gradeRow[subjectarray.Length * 2 + 7] = ++rank;                
            }
            // Only rows whose class column equals classId go on to the result. Their ranks among
            // the whole grade are kept, and they are numbered again within the class.
            DataRow[] datarow = gradeRanked.Select("班级 = "+classId,"总分 desc");
            DataTable classRanked = new DataTable();
            // Clone copies the columns without any rows, so the class-rank column is added at
            // index 2n+8 before the rows are imported.
            classRanked = gradeRanked.Clone();
            classRanked.Columns.Add("班级排名", typeof(int));
            foreach (DataRow dr in datarow)
            {
                classRanked.ImportRow(dr);
            }
            foreach (DataRow classRow in classRanked.Rows)
            {
                classRow[subjectarray.Length * 2 + 8] = ++rankclass;
            }
            int e = 0;
            for (int i3 = 0; i3 < subjectarray.Length; i3++)
            {
                // Subject columns keep their positions but are renamed from ids to display names,
                // with the target column getting the name plus "目标分".
                classRanked.Columns[i3 + 2 + e].ColumnName = subjectarrayname[i3].ToString();
                e++;
                classRanked.Columns[i3 + 2 + e].ColumnName = subjectarrayname[i3].ToString() + "目标分";
            }            
           
            // The class column was only needed for the filter. Removing a column shifts the ones
            // after it, so every later removal looks its column up by name through GetCellIndex.
            classRanked.Columns.Remove(classRanked.Columns[GetCellIndex(classRanked, "班级")]);
            // Each optional column is kept only when the posted form field carries exactly the
            // matching label text.
            if (Request["GradeRank"] != "年级排名")
            {
                classRanked.Columns.Remove(classRanked.Columns[GetCellIndex(classRanked, "年级排名")]);
            }
            if (Request["ClassRank"] != "班级排名")
            {
                classRanked.Columns.Remove(classRanked.Columns[GetCellIndex(classRanked, "班级排名")]);
            }
            if (Request["Score"] != "总分")
            {
                classRanked.Columns.Remove(classRanked.Columns[GetCellIndex(classRanked, "总分")]);
                classRanked.Columns.Remove(classRanked.Columns[GetCellIndex(classRanked, "总分目标")]);
            }
            if (Request["Average"] != "平均分")
            {
                classRanked.Columns.Remove(classRanked.Columns[GetCellIndex(classRanked, "平均分")]);
                classRanked.Columns.Remove(classRanked.Columns[GetCellIndex(classRanked, "平均目标")]);
            }
            DataView sortedView = new DataView(classRanked);
            // DropSort value 1 sorts by total, highest first. Values 2 and 3 sort by grade rank
            // ascending, and any other value sorts by grade rank descending.
            int drlx = DataConverter.CLng(DropSort.SelectedValue);
            switch (drlx)
            {
                case 1:
                    sortedView.Sort = "总分 desc";
                    break;
                case 2:
                    sortedView.Sort = "年级排名 asc";
                    break;
                case 3:
                    sortedView.Sort = "年级排名 asc";
                    break;
                default :
                    sortedView.Sort = "年级排名 desc";
                    break;
            }
            // The DataView is returned as the ICollection and bound directly as the grid's data
            // source.
            return sortedView;
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // On first load only, the drop-downs are filled in dependency order. Postbacks keep
            // their items through view state.
            if (!Page.IsPostBack)
            {
                DropTestBind();
                SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
                DropSchoolIdBind();
                DropschoolBind();
                pnlstudentnum.Visible = false;
                pnlclass.Visible = true;
                // FindByText returns null when the placeholder is absent, and IndexOf then gives
                // -1. So the next binding runs only when a real school is selected.
                if (dropSchool.SelectedIndex != dropSchool.Items.IndexOf(dropSchool.Items.FindByText("没有学校可以选择")))
                {
                    DropGradeIdBind();
                    if (dropGrade.SelectedIndex != dropGrade.Items.IndexOf(dropGrade.Items.FindByText("没有年级可以选择")))
                    {
                        DropClassBind();
                        if (dropClass.SelectedIndex != dropClass.Items.IndexOf(dropClass.Items.FindByText("没有班级可以选择")))
                        {
                            // The grade list is bound again for the selected school, and the class
                            // list for the grade selected after that rebinding.
                            ChangeGrade(Convert.ToInt32(dropSchool.SelectedValue));
                            DropClassBind(DataConverter.CLng(dropGrade.SelectedValue));
                        }
                    }
                }
            }
        }
        private void DropTestBind()
        {
            // Dictionary keys become item values and dictionary values become item text. With no
            // tests, a single placeholder item replaces the list.
            Dictionary<int, string> dic = Bll.Ssms.Examination.GetTestList();
            if (dic.Count > 0)
            {
                DropTest.DataSource = dic;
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
        private void DropschoolBind()
        {
            // This binds the school list of the student-number panel, which Page_Load hides at
            // first.
            Dictionary<int, string> dic = DradeZo.SiteFactory.Bll.Ssms.School.GetSchoolList();
            if (dic.Count > 0)
            {
                Dropschoolname.DataSource = dic;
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
        /// 学校选择框选项绑定
        /// </summary>
        private void DropSchoolIdBind()
        {
            Dictionary<int, string> dic = DradeZo.SiteFactory.Bll.Ssms.School.GetSchoolList();
            if (dic.Count > 0)
            {
                dropSchool.DataSource = dic;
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
        /// 年级选择框选项绑定
        /// </summary>
        private void DropGradeIdBind()
        {
            Dictionary<int, string> dic = Bll.Ssms.Grade.GetGradeListByGradeId();
            if (dic.Count > 0)
            {
                dropGrade.DataSource = dic;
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
        /// 班级选择框选项绑定
        /// </summary>
        private void DropClassBind()
        {
            // Classes come from the grade currently selected in dropGrade. After binding, a "全年级"
            // item is put first, so the list starts with the whole grade.
            IList<StudentClassInfo> classInfoList = Bll.Ssms.StudentClass.GetClassNameByGradeId(Convert.ToInt32(dropGrade.SelectedValue));
            if (classInfoList.Count > 0)
            {
                dropClass.DataSource = classInfoList;
                dropClass.DataBind();
                dropClass.Items.Insert(0, new ListItem("全年级"));
            }
            else
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
        }


        /// <summary>
        /// 试题选择框选项绑定
        /// </summary>
        /// <param name="test"></param>
        protected void SowSubjects(int test)
        {
            int i = 1;

            ArrayList subjectidlist = ExaminationSubject.GetSubjectIdByTestId(test);
            StringBuilder msg = new StringBuilder();
            msg.Append("<table border='0' cellspacing='0' cellpadding='3'><tr>");
            for (int k = 0; subjectidlist.Count > k; k++)
            {
                if (i != 0)
                {
                    string name = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(subjectidlist[k]));
                    string value = subjectidlist[k].ToString();
                    // Every checkbox shares the name chkbox and starts checked. On submit, ASP.NET
                    // returns the checked values as one comma-joined string in Request["chkbox"].
                    msg.Append("<td><input name='chkbox'"+ " type='checkbox' value='" + value + "' checked>");
                    msg.Append(name);
                    // A new table row starts after every eighth subject.
                    if ((i % 8) == 0)
                    {
                        msg.Append("</tr><tr>");
                    }
                    i++;
                }
            }
            msg.Append("</tr></table>");
            Literal litqc = new Literal();
            litqc.Text = msg.ToString();
            // The literal is added at run time and is not recreated on postback. That is why the
            // test-change and Previous handlers call SowSubjects again.
            Panel1.Controls.Add(litqc);
        }

        /// <summary>
        /// 班级选择框选项绑定(根据gradeId查找)
        /// </summary>
        private void DropClassBind(int gradeId)
        {
            // Unlike the parameterless overload, this one adds no "全年级" item.
            IList<StudentClassInfo> classInfoList = Bll.Ssms.StudentClass.GetClassNameByGradeId(gradeId);
            if (classInfoList.Count > 0)
            {
                dropClass.DataSource = classInfoList;
                dropClass.DataBind();
            }
            else
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
        }

        /// <summary>
        /// 年级选择改变
        /// </summary>
        /// <param name="schoolId">学校ID</param>
        protected void ChangeGrade(int schoolId)
        {
            // Only grades with the status "在读" are listed for the school.
            Dictionary<int, string> dic = Bll.Ssms.Grade.GetGradeListBySchoolId(schoolId, "在读");
            if (dic.Count > 0)
            {
                dropGrade.DataSource = dic;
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
        /// 学校选择框时间
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        protected void DropSchool_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeGrade(Convert.ToInt32(dropSchool.SelectedValue));
            // When no grade is available, the class list is reduced to its placeholder instead of
            // being bound from a grade id.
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
            SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
        }
        protected void DropGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropClassBind(Convert.ToInt32(dropGrade.SelectedValue));
        }

        /// <summary>
        /// 下一步按钮
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">WizardNavigationEventArgs</param>
        protected void WzdScore_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            lbltName.Text = Bll.Ssms.Examination.GetTestNameByTestId(DataConverter.CLng(DropTest.SelectedValue));
            // The comma-joined subject ids are stored before the empty check. GridViewBind and
            // GridView1_OnDataBound read them back from ViewState.
            string subjectstrs = Request["chkbox"];
            ViewState["subjectstrs"] = subjectstrs;            
            if (!string.IsNullOrEmpty(Request["chkbox"]))
            {
                GridViewBind();
            }
            else
            {
                this.WriteErrMsg("请选择科目");
            }
        }

        /// <summary>
        /// 上一步按钮
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">WizardNavigationEventArgs</param>
        protected void WzdScore_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Returning from the second step renders the subject checkboxes again, because they
            // are added at run time.
            if (e.CurrentStepIndex == 1)
            {
                SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
            }
        }

        protected void Gridview1_OnRowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if(e.Row.RowType == DataControlRowType.Header)
            {
                // This extra header row is inserted above the grid's own header to hold the
                // subject names, each spanning its score and target cells.
                GridViewRow gvr = new GridViewRow(0, 0, DataControlRowType.Header,
                  DataControlRowState.Normal);
                gvr.Font.Bold = true;
                TableCellCollection tcel = e.Row.Cells;
                // The original number and name header cells are hidden. Replacement cells spanning
                // both header rows take their place in the new top row.
                tcel[0].Visible = false;
                TableCell cell = new TableCell();
                cell.Text = "学号";
                cell.RowSpan = 2;                
                gvr.Cells.Add(cell);
                gvr.Cells[0].VerticalAlign = VerticalAlign.Middle;
                gvr.Cells[0].HorizontalAlign = HorizontalAlign.Center;
                tcel[1].Visible = false;
                cell = new TableCell();
                cell.Text = "姓名";
                cell.RowSpan = 2;
                gvr.Cells.Add(cell);
                gvr.Cells[0].VerticalAlign = VerticalAlign.Middle;
                gvr.Cells[0].HorizontalAlign = HorizontalAlign.Center;
                string ss = ViewState["subjectname"].ToString();
                string[] s = ss.Split(',');
                int k = 0;
                for (int i = 0; i < s.Length; i++)
                {                    
                    // The grid's own header cells become the lower level, labelled score then
                    // target for each subject pair.
                    tcel[i + 2+k].Text = "成绩";
                    k++;
                    tcel[i + 2 + k].Text = "目标";
                    cell = new TableCell();
                    cell.Text = s[i];
                    cell.ColumnSpan = 2;
                    cell.HorizontalAlign = HorizontalAlign.Center;
                    gvr.Cells.Add(cell);
                }
                // The last six header cells, counted from the end, are labelled as two
                // score/target pairs.
                tcel[tcel.Count - 6].Text = "成绩";
                tcel[tcel.Count - 5].Text = "目标";
                tcel[tcel.Count - 4].Text = "成绩";
                tcel[tcel.Count - 3].Text = "目标";
                if (Request["Average"] == "平均分")
                {
                    cell = new TableCell();
                    cell.Text = "平均分";
                    cell.ColumnSpan = 2;
                    cell.HorizontalAlign = HorizontalAlign.Center;
                    gvr.Cells.Add(cell);
                }
                if (Request["Score"] == "总分")
                {
                    cell = new TableCell();
                    cell.Text = "总分";
                    cell.ColumnSpan = 2;
                    cell.HorizontalAlign = HorizontalAlign.Center;
                    gvr.Cells.Add(cell);
                }
                if (Request["GradeRank"] == "年级排名")
                {
                    // A shown rank column is hidden in the lower row, because its top cell spans
                    // both rows.
                    tcel[tcel.Count - 2].Visible = false; 
                    cell = new TableCell();
                    cell.Text = "年级排名";
                    cell.RowSpan = 2;
                    gvr.Cells.Add(cell);    
                }
                if (Request["ClassRank"] == "班级排名")
                {
                    tcel[tcel.Count - 1].Visible = false;
                    cell = new TableCell();
                    cell.Text = "班级排名";
                    cell.RowSpan = 2;
                    gvr.Cells.Add(cell); 
                }
                gvr.Visible = true;                
                // Controls[0] is the grid's child table, and AddAt(0) places the new row above the
                // header.
                GridView1.Controls[0].Controls.AddAt(0, gvr);
            }
        }
        /// <summary>
        /// 获取内容中对应内容的位置
        /// </summary>
        /// <param name="dt">表名</param>
        /// <param name="ColumnName">表的内容名</param>
        /// <returns>返回列位置</returns>
        private int GetCellIndex(DataTable dt, string ColumnName)
        {
            int Index = 0;
            try
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    // The match ignores case and returns the 0-based position. An unknown name
                    // raises an exception carrying that name.
                    if (dc.ColumnName.ToUpper() == ColumnName.ToUpper()) return Index;
                    Index++;
                }
                if (Index >= dt.Columns.Count)
                {
                    throw new Exception("字段名称：'" + ColumnName + "'不存在！");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Index;
        }

        protected void GridView1_OnDataBound(object sender, EventArgs e)
        {
            if (GridView1.Rows.Count > 0)
            {
                string ss = ViewState["subjectstrs"].ToString();
                string[] s = ss.Split(',');
                GridViewRow gr = GridView1.FooterRow;
                // Leading footer cells are removed until 2n+2 remain. With the first cell spanning
                // two, footer cell i then sits under data column i+1.
                while (gr.Cells.Count != (s.Length*2 + 2))
                {
                    gr.Cells.RemoveAt(0);
                }
                gr.Cells[0].ColumnSpan = 2;
                gr.HorizontalAlign = HorizontalAlign.Right;
                gr.Cells[0].Text = "合格人数/达标人数：" + "<br/>" + "合格率/达标率：" + "<br/>" + "优秀人数/跳格人数：" + "<br/>" + "优秀率/跳格率：" + "<br/>" + "两率和：";
                gr.Cells[gr.Cells.Count - 1].ColumnSpan = 6;
                // Each pass covers one score or target column, counting rows at 60 or above as
                // passing and at 90 or above as excellent.
                for (int i = 1; i <= s.Length * 2; i++)
                {
                    int passCount = 0;
                    int failCount = 0;
                    int excellentCount = 0;
                    int belowExcellentCount = 0;
                    float passRate = 0;
                    float excellentRate = 0;
                    float rateSum = 0;
                    foreach (GridViewRow gvr in GridView1.Rows)
                    {
                        if (DataConverter.CSingle(gvr.Cells[i + 1].Text) >= 60)
                        {
                            passCount++;
                        }
                        else
                        {
                            failCount++;
                        }                        
                    }
                    foreach (GridViewRow gvr in GridView1.Rows)
                    {
                        if (DataConverter.CSingle(gvr.Cells[i + 1].Text) >= 90)
                        {
                            excellentCount++;
                        }
                        else
                        {
                            belowExcellentCount++;
                        }                        
                    }
                    string passCountText = passCount.ToString() ;
                    // Both denominators equal the row count, which is above 0 here. Example:
                    // values 95, 80, 55 and 60 give 3 passes (75%), 1 excellent (25%) and a sum of
                    // 100%.
                    passRate = passCount / (float)(passCount + failCount);
                    string passRateText = passRate.ToString("P");
                    string excellentCountText = excellentCount.ToString();
                    excellentRate = excellentCount / (float)(excellentCount + belowExcellentCount);
                    string excellentRateText = excellentRate.ToString("P");
                    rateSum = (float)(passRate + excellentRate);
                    string rateSumText  = rateSum.ToString("P");
                    gr.Cells[i].Text = passCountText + "<br/>" + passRateText + "<br/>" + excellentCountText + "<br/>" + excellentRateText + "<br/>" + rateSumText;
                }
            }
        }


        /// <summary>
        /// 查询成绩报表数据
        /// </summary>
        private void GridViewBind()
        {
            string subjectname=string.Empty ;
            string subjectstrs = ViewState["subjectstrs"].ToString();
            string[] subjectarray = subjectstrs.Split(',');
            // The names are joined with commas in the same order as the ids. RowCreated later
            // reads them from ViewState to label the header.
            if (subjectarray.Length > 1)
            {
                subjectname = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(subjectarray[0]));
                for (int i = 1; i < subjectarray.Length; i++)
                {
                    subjectname = subjectname +","+Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(subjectarray[i]));
                }
            }
            else if (subjectarray.Length == 1)
            {
                subjectname = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(subjectarray[0]));                
            }
            ViewState["subjectname"] = subjectname;
            int testId = DataConverter.CLng(DropTest.SelectedValue);
            ArrayList subjectstr = ExaminationSubject.GetSubjectIdByTestId(testId);
            string schoolname = DradeZo.SiteFactory.Bll.Ssms.School.GetSchoolNameById(DataConverter.CLng(dropSchool.SelectedValue));
            string gradename = Bll.Ssms.Grade.GetGradeNameByGradeId(DataConverter.CLng(dropGrade.SelectedValue));
            string classname = Bll.Ssms.StudentClass.GetClassNameByClassId(DataConverter.CLng(dropClass.SelectedValue));
            lblStudent.Text = schoolname + gradename + classname + "全体同学";
            int Class=DataConverter.CLng(dropClass.SelectedValue);
            GridView1.BorderColor = Color.DarkOrange;                
            // The selected class id is passed through, so CreateDataSource keeps only rows with
            // that class value.
            GridView1.DataSource = CreateDataSource(testId,DataConverter.CLng(dropGrade.SelectedValue),Class,subjectstrs,subjectname,"年级",subjectstr);
            GridView1.DataBind();
        }
    }
}
