/*
 * Runs a three-step admin wizard that imports exam scores from an uploaded Excel file. The first
 * step picks a test, school, grade and class through cascading drop-downs, renders one checkbox
 * per subject of the chosen test, and stores the choices in ViewState. The second step saves the
 * upload under ~/Temp/, reads its column headers, and binds a repeater that pairs each chosen
 * subject with a drop-down of those headers. Finishing turns the repeater rows into a column
 * mapping. It then passes that mapping, the saved IDs and the subject list to the batch import and
 * reports the returned count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Web.UI;
using AjaxControlToolkit;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public class ScoreImport : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager2;
        protected Wizard WzdStudentImport;
        protected WizardStep WizardStep1;
        protected DropDownList DropTest;
        protected UpdatePanel UpdatePanel1;
        protected DropDownList dropSchool;
        protected UpdatePanel UpdatePanel3;
        protected DropDownList dropGrade;
        protected UpdatePanel UpdatePanel4;
        protected DropDownList dropClass;
        protected Panel Panel1;
        protected WizardStep WizardStep2;
        protected FileUpload UpExcellFile;
        protected WizardStep WizardStep3;
        /// <summary>
        /// Each row holds a LiteralTableField label and a DropExcelFields drop-down, looked up by
        /// ID in ItemDataBound and again at finish.
        /// </summary>
        protected Repeater RepeaterExcelFields;
        protected TabContainer Tabs;
        protected TabPanel TabPanel;

        /// <summary>
        ///     保存文件的路径
        /// </summary>
        private string FileSource
        {
            // Holds the absolute path of the saved upload across the wizard's postbacks; it is set
            // during step index 1 before BatchImport reads it at finish.
            get { return ViewState["FileSource"].ToString(); }
            set { ViewState["FileSource"] = value; }
        }

        private DataTable TableFields
        {
            // Holds the Name/Description rows built by GetTableFields from the subject list; at
            // finish each repeater label is looked up here by Description.
            get { return (DataTable) ViewState["TableFields"]; }
            set { ViewState["TableFields"] = value; }
        }

        private ArrayList ExcelFields
        {
            // Holds the Excel column headers read from the saved file; every repeater row's
            // drop-down binds to this same list.
            get { return (ArrayList) ViewState["ExcelFields"]; }
            set { ViewState["ExcelFields"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Drop-downs and subject checkboxes are built only on first load; later postbacks keep
            // list items through ViewState, while the subject literal is rebuilt only by handlers
            // that call SowSubjects.
            if (!Page.IsPostBack)
            {
                DropTestBind();
                DropSchoolIdBind();
                SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
                // Each level is bound only when the level above holds a real item rather than the
                // inserted placeholder. When the placeholder is absent, FindByText gives null and
                // IndexOf returns -1, so any selected index passes.
                if (dropSchool.SelectedIndex !=
                    dropSchool.Items.IndexOf(dropSchool.Items.FindByText("没有学校可以选择")))
                {
                    DropGradeIdBind();
                    if (dropGrade.SelectedIndex !=
                        dropGrade.Items.IndexOf(dropGrade.Items.FindByText("没有年级可以选择")))
                    {
                        DropClassBind();
                        if (dropClass.SelectedIndex !=
                            dropClass.Items.IndexOf(dropClass.Items.FindByText("没有班级可以选择")))
                        {
                            // Rebinds grades filtered by the selected school and then classes for
                            // the first of those grades, replacing the unfiltered grade list bound
                            // just above.
                            DropSchool_SelectedIndexChanged(dropSchool, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        #region 页面初始化绑定下拉列表框

        /// <summary>
        ///     绑定考试
        /// </summary>
        private void DropTestBind()
        {
            // A non-empty dictionary binds its key/value pairs as item value and text; an empty
            // one leaves a single placeholder item that later checks look for by text.
            var dic = Bll.Ssms.Examination.GetTestList();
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

        /// <summary>
        ///     绑定学校
        /// </summary>
        private void DropSchoolIdBind()
        {
            // Its placeholder text is what Page_Load compares against before it binds grades.
            var dic = Bll.Ssms.School.GetSchoolList();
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
        ///     绑定年级
        /// </summary>
        private void DropGradeIdBind()
        {
            // Binds grades without a school filter; Page_Load swaps this for the school-filtered
            // list when a class is available.
            var dic = Bll.Ssms.Grade.GetGradeListByGradeId();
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
        ///     绑定班级
        /// </summary>
        private void DropClassBind()
        {
            // Convert.ToInt32 needs a numeric grade value, and Page_Load calls this only when the
            // grade list holds a real item.
            IList<Model.Ssms.StudentClassInfo> list = Bll.Ssms.StudentClass.GetClassNameByGradeId(
                Convert.ToInt32(dropGrade.SelectedValue));

            if (list.Count > 0)
            {
                dropClass.DataSource = list;
                dropClass.DataBind();
            }
            else
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
        }

        /// <summary>
        ///     显示科目
        /// </summary>
        protected void SowSubjects(int test)
        {
            // num counts rendered checkboxes from 1; after every eighth one the row is closed and
            // a new one opened, so nine subjects give a row of eight and a row of one.
            int num = 1;

            ArrayList alList = ExaminationSubject.GetSubjectIdByTestId(test);
            var Str = new StringBuilder();
            Str.Append("<table border='0' cellspacing='0' cellpadding='3'><tr>");
            for (int i = 0; i < alList.Count; i++)
            {
                if (num != 0)
                {
                    string subjectsName = Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(alList[i]));
                    // All checkboxes share the name chkbox and carry the subject name as value, so
                    // on postback Request["chkbox"] yields the checked names joined by commas, for
                    // example A,B.
                    Str.Append("<td><input name='chkbox' type='checkbox' value='" + subjectsName + "' checked>");
                    Str.Append(subjectsName);
                    if ((num%8) == 0)
                    {
                        Str.Append("</tr><tr>");
                    }
                    num++;
                }
            }
            Str.Append("</tr></table>");

            // The literal is added to Panel1 at run time, so it exists only on requests that call
            // this method.
            var lt = new Literal {Text = Str.ToString()};
            Panel1.Controls.Add(lt);
        }

        /// <summary>
        /// Takes the grade ID explicitly; the change handlers use this overload.
        /// </summary>
        private void DropClassBind(int gradeId)
        {
            IList<Model.Ssms.StudentClassInfo> list = Bll.Ssms.StudentClass.GetClassNameByGradeId(gradeId);
            if (list.Count > 0)
            {
                dropClass.DataSource = list;
                dropClass.DataBind();
            }
            else
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
        }

        /// <summary>
        ///     改变学校时，改年级
        /// </summary>
        protected void ChangeGrade(int schoolId)
        {
            // Grades of the school, narrowed by the fixed status string passed as the second
            // argument.
            var dic = Bll.Ssms.Grade.GetGradeListBySchoolId(schoolId, "在读");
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

        #endregion

        #region 下拉列表框的选项改变事件处理

        /// <summary>
        ///     学校下拉列表框的选项改变事件处理程序
        /// </summary>
        protected void DropSchool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Grades are refreshed first so the class list follows the newly selected first grade.
            ChangeGrade(Convert.ToInt32(dropSchool.SelectedValue));
            if (dropGrade.SelectedIndex !=
                dropGrade.Items.IndexOf(dropGrade.Items.FindByText("没有年级可以选择")))
            {
                DropClassBind(Convert.ToInt32(dropGrade.SelectedValue));
            }
            else
            {
                // With no grade available, the class list is also reset to its placeholder so
                // classes of the previous school are not left selectable.
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("没有班级可以选择"));
            }
        }

        /// <summary>
        ///     年级下拉列表框的选项改变事件处理程序
        /// </summary>
        protected void DropGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropClassBind(Convert.ToInt32(dropGrade.SelectedValue));
        }


        /// <summary>
        ///     考试下拉列表框的选项改变事件处理程序
        /// </summary>
        protected void DropTest_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Redraws the subject checkboxes for the newly selected test.
            SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
        }

        #endregion

        #region 向导上的下一步按钮的处理，如果不同的验证或处理程序，可添加针对步骤的处理

        protected void WzdStudentImport_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // 学号 always leads the subject list, so the repeater's first row maps the Excel column
            // for that field ahead of the chosen subjects.
            string subjects = "学号";
            if (e.CurrentStepIndex == 0) //设定要导入的科目和班级
            {
                if (!string.IsNullOrEmpty(Request["chkbox"]))
                {
                    // IDs are captured now because the later steps and finish read them from
                    // ViewState, not from the drop-downs.
                    ViewState["SchoolId"] = DataConverter.CLng(dropSchool.SelectedValue);
                    ViewState["GradeId"] = DataConverter.CLng(dropGrade.SelectedValue);
                    ViewState["ClassId"] = DataConverter.CLng(dropClass.SelectedValue);
                    ViewState["TestId"] = DataConverter.CLng(DropTest.SelectedValue);
                    // With subjects A and B checked this stores 学号,A,B, which the upload step and
                    // GetTableFields split on commas.
                    subjects = "学号," + Request["chkbox"];

                    ViewState["subjec"] = subjects;
                }
                else
                    WriteErrMsg("请选择科目");
            }
            if (e.CurrentStepIndex == 1) //读取Excel文件的字段
            {
                if (!UpExcellFile.HasFile)
                {
                    WriteErrMsg("<li>请选择你要上传的文件！</li>");
                }
                //上传文件
                string uploadFileName = Path.GetFileName(UpExcellFile.PostedFile.FileName.Replace('\\', '/'));
                string tempFolder = Path.GetFullPath(Server.MapPath("~/Temp/"));
                // A trailing separator makes the StartsWith test below a real folder prefix, so a
                // path inside a sibling folder such as TempX is not accepted.
                if (!tempFolder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                {
                    tempFolder += Path.DirectorySeparatorChar;
                }
                string targetPath = string.IsNullOrEmpty(uploadFileName)
                    ? string.Empty
                    : Path.GetFullPath(Path.Combine(tempFolder, uploadFileName));
                // Rejects empty or dot names, any path resolving outside the temp folder, a
                // target equal to the folder itself, and files that are not .xls or .xlsx.
                if (string.IsNullOrEmpty(uploadFileName) || uploadFileName == "." || uploadFileName == ".." ||
                    !targetPath.StartsWith(tempFolder, StringComparison.OrdinalIgnoreCase) ||
                    targetPath.Length == tempFolder.Length ||
                    !(string.Equals(Path.GetExtension(uploadFileName), ".xls", StringComparison.OrdinalIgnoreCase) ||
                      string.Equals(Path.GetExtension(uploadFileName), ".xlsx", StringComparison.OrdinalIgnoreCase)))
                {
                    WriteErrMsg("<li>请选择你要上传的文件！</li>");
                    return;
                }
                FileSource = targetPath;

                // The file is saved under the client's file name, so a later upload with the same
                // name goes to the same path.
                UpExcellFile.PostedFile.SaveAs(FileSource);
                string subject = ViewState["subjec"].ToString();
                // The split subject list becomes both the Name/Description table and the
                // repeater's row source, one row per entry.
                string[] array = subject.Split(',');
                TableFields = GetTableFields(array);
                var list = new List<string>(array);
                ExcelFields = Bll.Ssms.Score.GetExcelFields(FileSource);
                // A header list of exactly one entry is reported as a wrong or unreadable file.
                if (ExcelFields.Count == 1)
                {
                    WriteErrMsg("导入的数据文件有错误或输入了错误的文件类型，请从新选择正确的数据文件！");
                }
                RepeaterExcelFields.DataSource = list;
                RepeaterExcelFields.DataBind();
            }
        }

        protected void RepeaterExcelFields_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have no data item and none of these controls.
            if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem) return;
            var literal = (Literal) e.Item.FindControl("LiteralTableField");
            var dropDown = (DropDownList) e.Item.FindControl("DropExcelFields");
            literal.Text = e.Item.DataItem.ToString();
            dropDown.DataSource = ExcelFields;
            for (int i = 0; i < ExcelFields.Count; i++)
            {
                // Ordinal, case-sensitive comparison preselects the Excel column whose header
                // equals the subject name; if several match, the last one wins. SelectedValue is
                // set before DataBind, and the list control applies it once its items are bound.
                if (string.Compare(ExcelFields[i].ToString(), e.Item.DataItem.ToString(), StringComparison.Ordinal) ==
                    0)
                {
                    dropDown.SelectedValue = ExcelFields[i].ToString();
                }
            }
            dropDown.DataBind();
        }

        protected void WzdScore_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Going back from the upload step to step index 0 needs the dynamically added
            // checkboxes rebuilt, because the literal is not restored on postback.
            if (e.CurrentStepIndex == 1)
            {
                SowSubjects(DataConverter.CLng(DropTest.SelectedValue));
            }
        }

        #endregion

        #region 向导上的 “完成”按钮的处理

        protected void WzdStudentImport_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {
            //避免"列映射"中不同的字段，封闭设置：将Excel文件中的字段导入到成绩表中有关的字段中；其他字段导入不入库
            DataTable dtColumnsMapping = new DataTable();
            // FieldValueName holds the Excel column chosen in a row and FieldName the matching
            // table field name from TableFields.
            dtColumnsMapping.Columns.Add("FieldValueName", typeof (string));
            dtColumnsMapping.Columns.Add("FieldName", typeof (string));
            // Rows are read in display order, and each drop-down's SelectedValue is the user's
            // posted choice.
            for (int i = 0; i < RepeaterExcelFields.Items.Count; i++)
            {
                string fieldValueName =
                    ((DropDownList) RepeaterExcelFields.Items[i].FindControl("DropExcelFields")).SelectedValue;
                DataRow myDataRow = dtColumnsMapping.NewRow();
                string fieldDescription =
                    ((Literal) RepeaterExcelFields.Items[i].FindControl("LiteralTableField")).Text;
                myDataRow[0] = fieldValueName;
                DataTable dt = TableFields;
                // Single quotes are doubled for DataTable filter syntax. GetTableFields gives Name
                // and Description the same text, so the lookup returns the subject name itself,
                // while an unmatched label leaves FieldName as DBNull.
                DataRow[] dataRows = dt.Select("Description='" + fieldDescription.Replace("'", "''") + "'");
                if (dataRows.Length > 0)
                {
                    myDataRow[1] = dataRows[0][0];
                }
                dtColumnsMapping.Rows.Add(myDataRow);
            }
            // These values were stored when leaving step index 0.
            string subjc = ViewState["subjec"].ToString();
            int schoolId = DataConverter.CLng(ViewState["SchoolId"]);
            int gradeId = DataConverter.CLng(ViewState["GradeId"]);
            int classId = DataConverter.CLng(ViewState["ClassId"]);
            int testId = DataConverter.CLng(ViewState["TestId"]);
            // importedCount is the record count returned by the import. The subject list still begins with
            // "学号".
            int importedCount = Bll.Ssms.Score.BatchImport(dtColumnsMapping, FileSource, schoolId, gradeId, classId, testId, subjc);
            // Reports the returned count followed by the import's own message, passing
            // ScoreManager.aspx along with it.
            WriteSuccessMsg("成功导入" + importedCount + "个学生成绩记录！" + Bll.Ssms.Score.MessgeOfBatchImport, "ScoreManager.aspx");
        }

        #endregion

        #region 取得数据表可选择的字段

        private DataTable GetTableFields(string[] fieldsDescription)
        {
            // Re-splits the stored subject list alongside the argument, which comes from the same
            // string, so index i lines up. Each row thus gets equal Name and Description, e.g.
            // 学号,A gives (学号,学号) and (A,A).
            string subj = ViewState["subjec"].ToString();
            string namess = subj;
            string[] nameArrayC = namess.Split(',');
            var myDataTable = new DataTable();
            myDataTable.Columns.Add("Name", typeof (string));
            myDataTable.Columns.Add("Description", typeof (string));
            for (int i = 0; i < nameArrayC.Length; i++)
            {
                DataRow myDataRow = myDataTable.NewRow();
                myDataRow[0] = nameArrayC[i];
                myDataRow[1] = fieldsDescription[i];
                myDataTable.Rows.Add(myDataRow);
            }
            return myDataTable;
        }

        #endregion
    }
}
