/*
 * Lets an administrator assign a teacher to each subject of each class in one grade of a school.
 * On first load, Page_Load saves in view state whether the school has any teachers and binds the
 * class repeater. For each class row, RptClass_ItemDataBound fills one teacher dropdown per
 * subject and preselects the teacher already on record. Page_Load then hides the save button and
 * shows add-links when the grade has no classes, the school has no teachers, or no subject is
 * available. On postback, BtnSaveteacherclass_Click walks the same nested repeaters and adds or
 * updates one record for each class and subject whose dropdown has a teacher chosen.
 */
using System;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Enumerations.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class TeacherClassSubject : AdminPage
    {
         protected int Index;

         protected void Page_Load(object sender, EventArgs e)
         {
             if (!Page.IsPostBack)
             {
                 int schoolId = RequestInt32("SchoolId");
                 int gradeId = RequestInt32("GradeId");
                 bool isTeacherBySchoolId = Bll.Ssms.Teacher.IsTeacherBySchoolId(schoolId);
                 // Kept in view state because the save handler runs on a postback, where this
                 // branch is skipped, and it processes no rows when this flag is false.
                 ViewState["IsTeacherBySchoolId"] = isTeacherBySchoolId;
                 // Binding raises RptClass_ItemDataBound once per class row, which fills the
                 // teacher dropdowns; this happens only on the first request, and the save handler
                 // reads the existing rows without rebinding.
                 RptClass.DataSourceID = "OdsClass";
                 RptClass.DataBind();
                 string schoolName = Bll.Ssms.School.GetSchoolNameById(RequestInt32("SchoolId"));
                 // School and grade names are joined as "School>>Grade" and sent URL-encoded as
                 // the Name parameter of the add-class link.
                 string schoolgradesitemap = schoolName + ">>" + Bll.Ssms.Grade.GetGradeNameByGradeId(RequestInt32("GradeId"));

                 // 是否存在班级
                 if (!Bll.Ssms.StudentClass.IsClassByGradeId(gradeId))
                 {
                     // Each of the three checks hides the save button and appends (+=) to erromsg,
                     // so several missing prerequisites are listed together.
                     BtnSaveteacherclass.Visible = false;
                     erromsg.InnerHtml += "<br>该年级没有添加班级，（<a href='StudentClass.aspx?Action=Add&";
                     erromsg.InnerHtml += "SchoolId=" + RequestInt32("SchoolId") + "&GradeId=" + RequestInt32("GradeId");
                     erromsg.InnerHtml += "&Name=" + Server.UrlEncode(schoolgradesitemap) + "'>";
                     erromsg.InnerHtml += "<font color='red'>请添加班级</font></a>）。<br>";
                 }

                 // 是否存在教师
                 if (!isTeacherBySchoolId)
                 {
                     BtnSaveteacherclass.Visible = false;
                     erromsg.InnerHtml += "<br>该校没有教师，（<a href='Teacher.aspx?Action=Add&";
                     erromsg.InnerHtml += "SchoolId=" + RequestInt32("SchoolId") + "&Name=" + Server.UrlEncode(schoolName) + "'>";
                     erromsg.InnerHtml += "<font color='red'>请添加教师</font></a>）。</html>";
                 }

                 // 提示没有添加科目
                 if (Subject.SubjectNum(1) == 0)
                 {
                     // A zero count from Subject.SubjectNum(1) means no subject can be chosen, so
                     // there is nothing to assign.
                     BtnSaveteacherclass.Visible = false;

                     erromsg.InnerHtml += "没有可以选用科目，（<a href='Subjects.aspx?Action=Add'>";
                     erromsg.InnerHtml += "<font color='red'>请添加科目</font></a>）。";
                 }
             }
         }

         //绑定绑定班级下面的科目
         protected void RptClass_ItemDataBound(object sender, RepeaterItemEventArgs e)
         {
             // Header, footer and separator rows carry no class data, so only item and alternating
             // rows are processed.
             if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
             {
                 HiddenField hdnclassId = (HiddenField)e.Item.FindControl("hdnclassId");
                 Repeater RptTCSubject = (Repeater)e.Item.FindControl("RptTCSubject");
                 foreach (RepeaterItem item in RptTCSubject.Items)
                 {

                     HiddenField hdnsubjectId = (HiddenField)item.FindControl("hdnsubjectId");
                     DropDownList dropTeacherName = (DropDownList)item.FindControl("dropTeacherName");
                     // Every subject row gets its own dropdown filled from OdsTeacher.
                     dropTeacherName.DataSourceID = "OdsTeacher";
                     dropTeacherName.DataBind();
                     // Inserted after DataBind so the prompt sits at index 0; the save handler
                     // skips any dropdown whose SelectedIndex is 0.
                     dropTeacherName.Items.Insert(0, new ListItem("请选择教师"));

                     // When a record already exists for this class and subject, its id is looked
                     // up, the record is loaded and its teacher preselected; for example, class 5
                     // and subject 3 stored with teacher 12 selects the item whose value is "12".
                     if (DradeZo.SiteFactory.Bll.Ssms.TeacherClassSubject.IsClass(DradeZo.Framework.Common.DataConverter.CLng(hdnclassId.Value), DradeZo.Framework.Common.DataConverter.CLng(hdnsubjectId.Value)))
                     {
                         int TeacherClassSubjectId = DradeZo.SiteFactory.Bll.Ssms.TeacherClassSubject.GetTeacherClassSubjectIdBy(DradeZo.Framework.Common.DataConverter.CLng(hdnclassId.Value), DradeZo.Framework.Common.DataConverter.CLng(hdnsubjectId.Value));
                         TeacherClassSubjectInfo ciList = DradeZo.SiteFactory.Bll.Ssms.TeacherClassSubject.GetTeacherClassSubjectById(TeacherClassSubjectId);
                         dropTeacherName.SelectedValue = ciList.TeacherId.ToString();
                     }
                 }
             }
         }

         protected void BtnSaveteacherclass_Click(object sender, EventArgs e)
         {
             // result holds the outcome of the latest add or update, and failed stays true once
             // any of them fails; the success message needs result true and failed false.
             bool result = false;
             bool failed = false;
             // When the school had no teachers at first load, no row is processed, result stays
             // false and the failure message is shown.
             if (DradeZo.Framework.Common.DataConverter.CBoolean(this.ViewState["IsTeacherBySchoolId"].ToString()))
             {
                 // One info object is reused for every row; ClassId, SubjectId and TeacherId are
                 // overwritten before each Add or Update.
                 TeacherClassSubjectInfo tcsinfo = new TeacherClassSubjectInfo();
                 foreach (RepeaterItem item in RptClass.Items)
                 {
                     HiddenField hdnclassId = (HiddenField)item.FindControl("hdnclassId");
                     tcsinfo.ClassId = DradeZo.Framework.Common.DataConverter.CLng(hdnclassId.Value);
                     if (item.ItemType == ListItemType.Item || item.ItemType == ListItemType.AlternatingItem)
                     {
                         Repeater RptTCSubject = (Repeater)item.FindControl("RptTCSubject");
                         foreach (RepeaterItem subjectItem in RptTCSubject.Items)
                         {
                             HiddenField hdnsubjectId = (HiddenField)subjectItem.FindControl("hdnsubjectId");
                             DropDownList dropTeacherName = (DropDownList)subjectItem.FindControl("dropTeacherName");
                             tcsinfo.TeacherId = DradeZo.Framework.Common.DataConverter.CLng(dropTeacherName.SelectedValue);
                             tcsinfo.SubjectId = DradeZo.Framework.Common.DataConverter.CLng(hdnsubjectId.Value);
                             // result is set true before the skip check, so rows left on the
                             // prompt do not count as failures; if every dropdown is left on the
                             // prompt, nothing is written and the success branch is taken.
                             result = true;
                             if (dropTeacherName.SelectedIndex == 0)
                             {
                                 continue;
                             }
                             // An existing class and subject record is updated with the chosen
                             // teacher, otherwise a new record is added; for example, class 5,
                             // subject 3, teacher 12 with a record present sets that record's
                             // TeacherId to 12.
                             if (DradeZo.SiteFactory.Bll.Ssms.TeacherClassSubject.IsClass(tcsinfo.ClassId, tcsinfo.SubjectId) && result != false)
                             {
                                 int TeacherClassSubjectId = DradeZo.SiteFactory.Bll.Ssms.TeacherClassSubject.GetTeacherClassSubjectIdBy(tcsinfo.ClassId, tcsinfo.SubjectId);
                                 tcsinfo.TeacherClassSubjectId = TeacherClassSubjectId;
                                 result = DradeZo.SiteFactory.Bll.Ssms.TeacherClassSubject.Update(tcsinfo);
                             }
                             else
                             {
                                 result = DradeZo.SiteFactory.Bll.Ssms.TeacherClassSubject.Add(tcsinfo);
                             }
                             if (!result)
                             {
                                 failed = true;
                             }
                         }
                     }
                 }
             }
             // Success requires at least one reached row and no failed write along the way.
             if (result && !failed)
             {
                 this.lblSucMsg.Text = "保存成功！";
                 erromsg.Visible = false;
             }
             else
             {
                 string schoolName = Bll.Ssms.School.GetSchoolNameById(RequestInt32("SchoolId"));
                 string schoolgradesitemap = schoolName + ">>" + Bll.Ssms.Grade.GetGradeNameByGradeId(RequestInt32("GradeId"));
                 // Assignment (=) replaces any earlier prompts, then lists all three possible
                 // causes with the same add-links as Page_Load, since the handler does not tell
                 // which cause applied.
                 erromsg.InnerHtml = "<html><font color='red'>保存失败！</font><br>可能产生错误原因如下：";
                 erromsg.InnerHtml += "<br>1、该年级没有添加班级，（<a href='StudentClass.aspx?Action=Add&";
                 erromsg.InnerHtml += "SchoolId=" + RequestInt32("SchoolId") + "&GradeId=" + RequestInt32("GradeId");
                 erromsg.InnerHtml += "&Name=" + Server.UrlEncode(schoolgradesitemap) + "'>";
                 erromsg.InnerHtml += "<font color='red'>请添加班级</font></a>）。<br>";
                 erromsg.InnerHtml += "2、没有可以选用科目，（<a href='Subjects.aspx?Action=Add'>";
                 erromsg.InnerHtml += "<font color='red'>请添加科目</font></a>）。";
                 erromsg.InnerHtml += "<br>3、该校没有教师，（<a href='Teacher.aspx?Action=Add&";
                 erromsg.InnerHtml += "SchoolId=" + RequestInt32("SchoolId") + "&Name=" + Server.UrlEncode(schoolName) + "'>";
                 erromsg.InnerHtml += "<font color='red'>请添加教师</font></a>）。</html>";
                 this.lblSucMsg.Visible = false;
             }
         }
    }
}
