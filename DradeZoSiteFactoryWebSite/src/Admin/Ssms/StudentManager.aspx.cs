/*
 * Lists the students of one school, optionally narrowed to a grade and class, and drives add,
 * import, view, modify, delete, search and Excel export for them. On first load Page_Load reads
 * SchoolId, GradeId, ClassId, type, Keyword and rank from the query string, keeps them in
 * ViewState and hidden fields, gates the buttons by grade status and fills the grade and class
 * drop-downs. Search, batch delete, add and import all leave by redirect with these values in the
 * URL, so the filter survives by being read again on the next first load.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Bll.Ssms;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class StudentManager : AdminPage
    {
        //页面载入
        protected void Page_Load(object sender, EventArgs e)
        {
            //如果页面第一次加载
            if (!Page.IsPostBack)
            {
                //绑定条件查询导航
                if (!string.IsNullOrEmpty(RequestString("type")))
                {
                    // The breadcrumb node is added only when a type parameter is present, which
                    // btnSeach_Click always puts in its redirect.
                    SmpNavigator.AdditionalNode = ShowUserNode();
                }
                //传入查询条件
                int type = BasePage.RequestInt32("type", 1);
                // Type defaults to 1 when absent, and it is kept with the keyword in hidden fields
                // on the page.
                Hdntype.Value = type.ToString();
                //传入查询关键字
                string keyword = string.Empty;
                keyword = RequestString("Keyword");
                Hdnkeyword.Value = keyword;
                //获取学校、年级、班级Id参数
                int schoolId = BasePage.RequestInt32("SchoolId", -1);
                int gradeId = BasePage.RequestInt32("GradeId", -1);
                int classId = BasePage.RequestInt32("ClassId", -1);
                // -1 marks an id that was not given; btnAdd_Click, btnImport_Click and the export
                // read these ViewState copies later, because postbacks do not rerun this block.
                ViewState["schoolId"] = schoolId;
                ViewState["gradeId"] = gradeId;
                ViewState["classId"] = classId;
                //获取学生操作权限等级
                int rank = BasePage.RequestInt32("rank", -1);
                // rank 1 leaves both drop-downs editable, 2 locks the grade but not the class, and
                // 3 locks both; any other value, including the -1 default, leaves them as the
                // markup set them.
                if (rank!=-1)
                {
                    switch (rank)
                    {
                        case 1:
                            dropGrade.Enabled = true;
                            dropClass.Enabled = true;
                            break;
                        case 2:
                            dropGrade.Enabled = false;
                            dropClass.Enabled =true;
                            break;
                        case 3:
                            dropGrade.Enabled = false;
                            dropClass.Enabled = false;
                            break;
                        default:
                            break;
                    }
                }
                // Add, import and export need a concrete grade and class, so the buttons are
                // hidden unless both ids are given.
                if (gradeId==-1 || classId == -1)
                {
                    btnAdd.Visible = false;
                    btnImport.Visible = false;
                    BtnExportExcel.Visible = false;
                }
                // Only grade status 1 allows adding and importing; any other status disables them
                // and hides export. The same status values gate the per-row buttons in
                // EgvStudent_RowDataBound.
                int state = Bll.Ssms.Grade.GetStatusByGradeId(gradeId);
                if(state!=1)
                {
                    btnAdd.Enabled = false;
                    btnImport.Enabled = false;
                    BtnExportExcel.Visible = false;
                }
                //如果从年级管理进入
                string name= Bll.Ssms.School.GetSchoolNameById(schoolId);
                string gradeName = Bll.Ssms.Grade.GetGradeNameByGradeId(gradeId);
                string className = Bll.Ssms.StudentClass.GetClassNameByClassId(classId);
                // This school>>grade>>class label is URL-encoded into the Name parameter of every
                // row link and of the add and import URLs.
                string allName = name + ">>" + gradeName + ">>" + className;
                //保存班级名称
                ViewState["className"] = allName;
                //保存班级ID
                HdnschoolId.Value = schoolId.ToString();
                HdngradeId.Value = gradeId.ToString();
                HdnclassId.Value = classId.ToString();
                lblschoolname.Text = name;
                // With a grade given, its school's grades are bound and the grade is preselected,
                // then that grade's classes are bound; when no class was given, an "all classes"
                // item is put first instead of a selection.
                if (gradeId != -1)
                {
                    //根据学校加载所有年级
                    DropGradeIdBind(schoolId);
                    //绑定年级Id
                    dropGrade.SelectedValue = gradeId.ToString();
                    if (classId!=-1)
                    {
                        //根据年级加载所有班级
                        DropClassBind(gradeId);
                        //绑定班级Id
                        dropClass.SelectedValue = classId.ToString();
                    }
                    else
                    {
                        DropClassBind(gradeId);
                        dropClass.Items.Insert(0, new ListItem("全部班级"));
                    }
                }
                else//如果从学校添加跳转，默认为第一个班级，如果没有则为空
                {
                    // Without a grade, a leading "all grades" item is selected and the class list
                    // holds only "all classes"; DropGrade_SelectedIndexChanged recognises these
                    // items by their text.
                    DropGradeIdBind(schoolId);
                    dropGrade.Items.Insert(0, new ListItem("全部年级"));
                    dropGrade.SelectedIndex = 0;
                    dropClass.Items.Clear();
                    dropClass.Items.Insert(dropClass.Items.Count, new ListItem("全部班级"));
                }
            }
        }

        /// <summary>
        /// Builds the HTML breadcrumb text for a search: "all students" when there is no keyword,
        /// otherwise the field name for type 1 to 4 followed by the HTML-encoded keyword. An
        /// unknown type leaves the field name empty.
        /// </summary>
        protected string ShowUserNode()
        {
            string keyword = RequestString("KeyWord");
            string nodeStr = string.Empty;
            int schoolId = RequestInt32("SchoolId", -1);
            int gradeId = RequestInt32("GradeId", -1);
            int classId = RequestInt32("ClassId", -1);

            int type = RequestInt32("type", -1);
            string typeName = string.Empty;
            switch (type)
            {
                case 1:
                    typeName = "姓名";
                    break;
                case 2:
                    typeName = "学号";
                    break;
                case 3:
                    typeName = "ID";
                    break;
                case 4:
                    typeName = "性别";
                    break;
            }
            if (string.IsNullOrEmpty(keyword))
            {
                nodeStr += "<span style='color:#f00'>全体学生</span>";
            }
            else
            {
                nodeStr += "<span style='color:#f00'> " + typeName + " ";
                nodeStr += "</span>中包含有 <span style='color:#f00'>" + DataSecurity.HtmlEncode(keyword) + "</span> 的学生";

            }
            return nodeStr;


        }
        //绑定年级
        private void DropGradeIdBind(int schoolId)
        {
            // Dictionary keys become item values and dictionary values the item text. When the
            // school has no grades nothing is bound, so the list keeps whatever items it already
            // had.
            Dictionary<int, string> dict = Bll.Ssms.Grade.GetGradeListBySchoolId(schoolId,"毕业或在读");
            if (dict.Count > 0)
            {

                dropGrade.DataSource = dict;
                dropGrade.DataValueField = "key";
                dropGrade.DataTextField = "value";
                dropGrade.DataBind();
            }
        }

        //绑定班级
        private void DropClassBind(int gradeId)
        {
            IList<StudentClassInfo> list = Bll.Ssms.StudentClass.GetClassNameByGradeId(gradeId);
            // An empty result replaces the items with a single "no class available" entry whose
            // value is its own text.
            if (list.Count>0)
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

        //改变选择年级
        protected void DropGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing the "all grades" item resets the class list to just "all classes"; any
            // other choice reloads the classes of the selected grade id.
            if (dropGrade.SelectedIndex == dropGrade.Items.IndexOf(dropGrade.Items.FindByText("全部年级")))
            {
                dropClass.Items.Clear();
                dropClass.Items.Insert(dropClass.Items.Count, new ListItem("全部班级"));
            }
            else
            {
                DropClassBind(Convert.ToInt32(dropGrade.SelectedValue));
            }
        }

        //删除事件
        protected void EgvStudent_RowCommand(object sender, CommandEventArgs e)
        {
            // The command argument is the student id; a command other than Del only rebinds the
            // grid.
            int Id = DataConverter.CLng(e.CommandArgument);
            //简单删除
            if (e.CommandName == "Del")
            {
                Bll.Ssms.Student.Delete(Id);
            }
            EgvStudentManager.DataBind();
        }

        protected void EgvStudent_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's view and modify links carry the student's school, grade, class
                // and id plus the shared Name label, so the target page and its return trip keep
                // the same context.
                StudentInfo info = e.Row.DataItem as StudentInfo;
                //设置按钮传值
                if (info != null)
                {
                    LinkButton lbtnview = e.Row.FindControl("lbtnview") as LinkButton;
                    LinkButton lbtnmodify = e.Row.FindControl("lbtnmodify") as LinkButton;
                    LinkButton lbtnDel = e.Row.FindControl("LbtnDel") as LinkButton;
                    lbtnDel.Enabled = true;
                    //设置双击传值
                    EgvStudentManager.RowDblclickUrl = "StudentView.aspx?SchoolId=" + info.SchoolId + "&GradeId=" + info.GradeId + "&ClassId=" + info.ClassId + "&ID=" + info.StudentId + "&Name=" + Server.UrlEncode(ViewState["className"].ToString());
                    lbtnview.PostBackUrl = "StudentView.aspx?SchoolId=" + info.SchoolId + "&GradeId=" + info.GradeId + "&ClassId=" + info.ClassId + "&ID=" + info.StudentId + "&Name=" + Server.UrlEncode(ViewState["className"].ToString());
                    lbtnmodify.PostBackUrl = "Student.aspx?Action=Modify&SchoolId=" + info.SchoolId + "&GradeId=" + info.GradeId + "&ClassId=" + info.ClassId + "&ID=" + info.StudentId + "&Name=" + Server.UrlEncode(ViewState["className"].ToString());

                    // Grade status 1 enables all three row buttons, 2 allows only viewing, and 3
                    // disables all of them; any other status leaves delete enabled from above and
                    // the other two at their defaults. The status is looked up once per row.
                    int state = Bll.Ssms.Grade.GetStatusByGradeId(info.GradeId);
                    switch (state)
                    {
                        case 1:
                            lbtnmodify.Enabled = true;
                            lbtnDel.Enabled = true;
                            lbtnview.Enabled = true;
                            break;
                        case 2:
                            lbtnmodify.Enabled = false;
                            lbtnDel.Enabled = false;
                            lbtnview.Enabled = true;
                            break;
                        case 3:
                            lbtnmodify.Enabled = false;
                            lbtnDel.Enabled = false;
                            lbtnview.Enabled = false;
                            break;
                    }
                    // The confirm prompt is attached only to enabled delete buttons.
                    if (lbtnDel.Enabled)
                    {
                        lbtnDel.OnClientClick = "return confirm('确定要删除此记录吗？');";
                    }
                }
            }
        }

        //执行批量删除
        protected void EBtnBatchDelete_Click(object sender, EventArgs e)
        {
            // The checked row ids arrive as one string, which goes whole to the string overload of
            // Delete.
            string strItemId = EgvStudentManager.SelectList.ToString();
            CheckSelectListIsEmpty(strItemId, "<li>对不起，您还没选择要删除的学生！</li>");
            Boolean bn = Bll.Ssms.Student.Delete(strItemId);
            if (bn)
            {
                // On success the page redirects to itself with the same school, grade, class and
                // Name, so Page_Load rebuilds the filtered list; a false result shows an error
                // instead.
                string state = "StudentManager.aspx?SchoolId=" + BasePage.RequestInt32("SchoolId") + "&GradeId=" + BasePage.RequestInt32("GradeId", -1) + "&ClassId=" + BasePage.RequestInt32("ClassId", -1) + "&Name=" + BasePage.RequestString("Name");
                // result repeats the class id; btnAdd_Click and btnImport_Click read it back into
                // ViewState["classId"].
                state = state + "&result=" + BasePage.RequestInt32("ClassId");
                BasePage.ResponseRedirect(state);
            }
            else
            {
                WriteErrMsg("<li>删除失败！</li>");
                return;
            }
        }

        private void CheckSelectListIsEmpty(string strItemId, string errorMsg)
        {
            if (string.IsNullOrEmpty(strItemId))
            {
                WriteErrMsg(errorMsg);
            }
        }

        //绑定班级名称
        protected string ShowClassName(int classId)
        {
            return Bll.Ssms.StudentClass.GetClassNameByClassId(classId);
        }

        #region 按钮事件

        //添加
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // After the batch-delete redirect, result overrides the class id that Page_Load stored
            // before the add URL is built.
            if (!string.IsNullOrEmpty(RequestString("result")))
            {
                ViewState["classId"] = RequestInt32("result");
            }
            // The add form receives the ViewState ids and the URL-encoded school>>grade>>class
            // label as Name; btnImport_Click sends the same parameters to the import page.
            string url = "Student.aspx?Action=Add&SchoolID=" + DataConverter.CLng(ViewState["schoolId"]);
            url = url + "&GradeId=" + DataConverter.CLng(ViewState["gradeId"]);
            url = url + "&ClassId=" + DataConverter.CLng(ViewState["classId"]);
            url = url + "&Name=" + Server.UrlEncode(ViewState["className"].ToString());
            BasePage.ResponseRedirect(url);
        }

        //导入
        protected void btnImport_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(RequestString("result")))
            {
                ViewState["classId"] = RequestInt32("result");
            }
            string url = "StudentImport.aspx?SchoolID=" + DataConverter.CLng(ViewState["schoolId"]);
            url = url + "&GradeId=" + DataConverter.CLng(ViewState["gradeId"]);
            url = url + "&ClassId=" + DataConverter.CLng(ViewState["classId"]);
            url = url + "&Name=" + Server.UrlEncode(ViewState["className"].ToString());
            BasePage.ResponseRedirect(url);
        }

        //搜索
        protected void btnSeach_Click(object sender, EventArgs e)
        {
            // Builds a new filter from the drop-downs: a positive grade value sets gradeId and
            // appends the grade name to the label, and inside that a positive class value does the
            // same for classId; otherwise both stay -1. Example: grade 5 and class 12 give
            // GradeId=5&ClassId=12.
            int schoolId = BasePage.RequestInt32("SchoolId");
            int gradeId = -1;
            int classId = -1;
            string str = Bll.Ssms.School.GetSchoolNameById(schoolId);
            if (DataConverter.CLng(dropGrade.SelectedValue) > 0)
            {
                gradeId = DataConverter.CLng(dropGrade.SelectedValue);
                str += ">>" + Bll.Ssms.Grade.GetGradeNameByGradeId(gradeId);
                if (DataConverter.CLng(dropClass.SelectedValue) > 0)
                {
                    classId = DataConverter.CLng(dropClass.SelectedValue);
                    str += ">>" + Bll.Ssms.StudentClass.GetClassNameByClassId(classId);
                }
            }
            else
            {
                gradeId = -1;
                classId = -1;
            }
            // The search is a redirect, not a rebind. type is always in this URL, so Page_Load
            // adds the search breadcrumb, and rank is passed on so the drop-down locking stays the
            // same.
            string keyword = "StudentManager.aspx?SchoolId=" + schoolId + "&GradeId=" + gradeId+"&ClassId="+classId+"&Keyword="+txtkeyword.Text+"&type="+ DataConverter.CLng(dropType.SelectedValue) + "&Name=" + Server.UrlEncode(str) + "&rank=" + BasePage.RequestInt32("rank");
            BasePage.ResponseRedirect(keyword);
        }

    //导出Excel
    protected void BtnExportExcel_Click(object sender, EventArgs e)
    {
        // Export runs only when the grid shows rows. GetList is called with 0 and 200, the
        // ViewState ids and the query's type and keyword; the grid's own rows are not read.
        if (EgvStudentManager.Rows.Count>0)
        {
            //根据条件查询所有班级
            IList<StudentInfo> list = Bll.Ssms.Student.GetList(0, 200, DataConverter.CLng(ViewState["schoolId"]),
                                                      DataConverter.CLng(ViewState["gradeId"]), DataConverter.CLng(ViewState["classId"]), RequestInt32("type", 1), RequestString("Keyword"));
            var sb = new StringBuilder();
            Response.Clear();
            Response.AppendHeader("content-disposition", "attachment;filename=student.xls");
            // The response is an HTML table sent as an .xls attachment in GB2312, which
            // spreadsheet programs open as a sheet.
            Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            Response.ContentType = "application/vnd.xls";
            sb.Append(
                "<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>"
                );

            sb.Append("<tr>");
            // Twelve header cells; each data row also writes twelve cells in the same order, four
            // from its first NewCell call and eight from its second.
            NewCell(sb, "学生姓名", "学号", "性别", "民族", "籍贯", "政治面貌", "出生日期", "入学日期", "家长姓名", "家庭地址", "联系电话", "备注");
            sb.Append("</tr>");
            foreach (StudentInfo info in list)
            {
                sb.Append("<tr>");
                // Student number, sex and ethnicity are HTML-encoded here because NewCell appends
                // values as given.
                NewCell(sb, info.StudentName.ToString(), (char)30 + DataSecurity.HtmlEncode(info.StudentNumber), DataSecurity.HtmlEncode(info.Sex), DataSecurity.HtmlEncode(info.Folk));                
                NewCell(sb, info.Place.ToString(), info.Politics.ToString(), info.Birthday.ToShortDateString(), info.Enrollment.ToShortDateString(), info.Housemaster.ToString(), info.HouseAddress.ToString(), info.TelNum.ToString(), info.Remark.ToString());
                sb.Append("</tr>");
            }
            Response.Write(sb.ToString());
            // Ending the response sends only the table, not the page markup.
            Response.End();
        }
    }

    /// <summary>
    /// Appends one bold, centred table cell per value.
    /// </summary>
    private void NewCell(StringBuilder sb, params string[] values)
    {
        foreach (string value in values)
        {
            sb.Append("<td align='center'><b>").Append(value).Append("</b></td>");
        }
    }

    //花名册导出
    protected void BtnPrint_Click(object sender, EventArgs e)
    {
        // The roster page is reached without any filter parameters.
        BasePage.ResponseRedirect("PrintStudent.aspx");
    }
    #endregion



    }
}
