/*
 * Two-step wizard for entering per-subject target scores for a set of students. Step one renders
 * checkboxes for the enabled subjects. It picks students either by school, grade and class, or by
 * a student-number keyword within a school, using cascading drop-down lists filled from the Ssms
 * business classes, with a placeholder item when a list is empty. Moving to step two drops
 * students who already have a target for every checked subject, binds the rest in a repeater with
 * a nested textbox per subject, and prefills stored scores. Submitting updates existing targets,
 * adds new ones and reports how many were saved.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Web.UI.WebControls;
    using System.Collections;
    using DradeZo.SiteFactory.Bll.Ssms;
    using DradeZo.SiteFactory.Model.Ssms;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Controls;

    /// <summary>
    /// 科目目标分数管理
    /// </summary>
    public partial class TargetScore : AdminPage
    {
        protected int Index;//步骤数
        /// <summary>
        /// 页面装载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // First load renders the subjects, fills both school lists and starts in class mode
            // with the student-number panel hidden.
            if (!Page.IsPostBack)
            {
                SowSubjects();
                DropschoolBind();
                DropSchoolIdBind();
                pnlstudentnum.Visible = false;
                pnlclass.Visible = true;
                // The placeholder is found by its text; when it is absent, FindByText returns null
                // and IndexOf gives -1, which never equals a real SelectedIndex, so the cascade
                // continues.
                if (dropSchool.SelectedIndex != dropSchool.Items.IndexOf(dropSchool.Items.FindByText("没有学校可以选择")))
                {
                    // Grades are first filled from GetGradeListByGradeId so a class list can be
                    // tried. Once a real class exists, grades are refilled for the selected
                    // school, limited by "在读", and the classes are refilled for the grade then
                    // selected.
                    DropGradeIdBind();
                    if (dropGrade.SelectedIndex != dropGrade.Items.IndexOf(dropGrade.Items.FindByText("没有年级可以选择")))
                    {
                        DropClassBind();
                        if (dropClass.SelectedIndex != dropClass.Items.IndexOf(dropClass.Items.FindByText("没有班级可以选择")))
                        {
                            ChangeGrade(Convert.ToInt32(dropSchool.SelectedValue));
                            DropClassBind(DataConverter.CLng(dropGrade.SelectedValue));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Feeds the school list used in student-number mode; DropSchoolIdBind fills the class-mode
        /// list from the same source.
        /// </summary>
        private void DropschoolBind()
        {
            Dictionary<int, string> dic = Bll.Ssms.School.GetSchoolList();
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
                // The placeholder is built from text only, so its value equals its text; the
                // handlers compare by that text to detect it.
                Dropschoolname.Items.Insert(Dropschoolname.Items.Count, new ListItem("没有学校可以选择"));
            }
        }

        private void DropSchoolIdBind()
        {
            // Feeds dropSchool, the head of the school, grade and class cascade.
            Dictionary<int, string> dic = Bll.Ssms.School.GetSchoolList();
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

        private void DropGradeIdBind()
        {
            // Fills the grade list with no school filter; ChangeGrade is the school-specific
            // version.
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

        private void DropClassBind()
        {
            // Needs a numeric grade value; the grade placeholder's value is its text, which
            // Convert.ToInt32 rejects with a FormatException, so Page_Load calls this only after
            // checking for the placeholder.
            IList<StudentClassInfo> list = Bll.Ssms.StudentClass.GetClassNameByGradeId(Convert.ToInt32(dropGrade.SelectedValue));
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
        /// 显示科目
        /// </summary>
        protected void SowSubjects()
        {
            // i counts rendered boxes from 1, and a row is closed after every 8th; for example, 10
            // subjects give a row of 8 and a row of 2.
            int i = 1;
            IList<SubjectInfo> InList = Subject.GetList(0, 100, (int)Status.Enabled);
            StringBuilder sd = new StringBuilder();
            sd.Append("<table border='0' cellspacing='0' cellpadding='3'><tr>");
            for (int x = 0; InList.Count > x; x++)
            {
                if (i != 0)
                {
                    string txt = InList[x].SubjectName.ToString();
                    // Every box shares the name chkbox and carries the subject name as its value,
                    // so the browser posts the checked names, which Request["chkbox"] returns as
                    // one comma-joined string. The names are later turned back into ids with
                    // GetSubjectIdBySubjectsName.
                    sd.Append("<td><input name='chkbox' type='checkbox' value='" + txt + "' checked>");
                    sd.Append(txt);

                    if ((i % 8) == 0) { sd.Append("</tr><tr>"); }
                    i++;
                }
            }
            sd.Append("</tr></table>");
            Literal li = new Literal();
            li.Text = sd.ToString();
            // A control added at runtime is not recreated on postback, so each handler that shows
            // step one again calls this method; the boxes return all checked.
            Panel1.Controls.Add(li);
        }

        private void DropClassBind(int gradeId)
        {
            // Same as the parameterless overload, but takes the grade id from the caller instead
            // of reading dropGrade.
            IList<StudentClassInfo> list = Bll.Ssms.StudentClass.GetClassNameByGradeId(gradeId);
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

        protected void ChangeGrade(int schoolId)
        {
            // "在读" is passed to GetGradeListBySchoolId as a filter on the grades returned for the
            // school.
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
        /// 切换学校
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DropSchool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refills grades for the new school. If only the grade placeholder remains, the class
            // list is reset to its own placeholder instead of being bound from a non-numeric grade
            // value.
            SowSubjects();
            ChangeGrade(Convert.ToInt32(dropSchool.SelectedValue));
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

        /// <summary>
        /// 切换年级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DropGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refills the classes for the newly chosen grade and renders the subject checkboxes
            // again.
            SowSubjects();
            DropClassBind(Convert.ToInt32(dropGrade.SelectedValue));
        }

        /// <summary>
        /// 创建新的第二步控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rptstudent_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Fires for each repeater item and stores the posted subject names in
            // ViewState["subjec"], which InitializationValue and BtnSubmit_Click read later.
            // rptstudent is bound only after WzdScore_NextButtonClick has checked that chkbox is
            // non-empty, so Split is not reached with null here.
            string subsrttxt = Request["chkbox"];
            ViewState["subjec"] = subsrttxt;
            string[] st;
            ArrayList arrSubject = new ArrayList();
            st = subsrttxt.Split(',');
            for (int i = 0; i < st.Length; i++)
            {
                arrSubject.Add(st[i]);
            }
            // Only on the header item event is each rptsubject repeater found and bound with the
            // subject names.
            foreach (RepeaterItem ri in rptstudent.Controls)
            {
                if (e.Item.ItemType == ListItemType.Header)
                {
                    Repeater rptname = (Repeater)ri.FindControl("rptsubject");
                    rptname.DataSource = arrSubject;
                    rptname.DataBind();
                }
            }
        }

        protected void WzdScore_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Step two is built only when at least one subject box was posted; otherwise an error
            // message is shown.
            if (!string.IsNullOrEmpty(Request["chkbox"]))
            {
                //判断科目是否有学生
                int subjectId = 0;
                bool flag = false;
                ArrayList studentId = new ArrayList();
                Dictionary<int, string> dic = new Dictionary<int, string>();
                // Value 1 selects the whole chosen class; any other value searches by the
                // student-number keyword within the school chosen in Dropschoolname.
                if (DataConverter.CLng(RadlStatus.SelectedValue) == 1)
                {
                    studentId = Bll.Ssms.Student.GetStudentIdByClassId(DataConverter.CLng(dropClass.SelectedValue));
                    dic = Bll.Ssms.Student.GetStudentListByClassId(DataConverter.CLng(dropClass.SelectedValue));
                }
                else
                {
                    studentId = Bll.Ssms.Student.GetStudentIdByKeyword(txtStuNum.Text, DataConverter.CLng(Dropschoolname.SelectedValue));
                    dic = Bll.Ssms.Student.GetStudentListByKeyword(txtStuNum.Text, DataConverter.CLng(Dropschoolname.SelectedValue));
                }
                string chk = Request["chkbox"];
                string[] st;
                st = chk.Split(',');
                // A student is removed only when every checked subject already has a target for
                // them. For example, with subjects A and B, a student with a target for A only
                // stays in the list; one with both is removed.
                for (int i = 0; i < studentId.Count; i++)
                {
                    for (int j = 0; j < st.Length; j++)
                    {
                        subjectId = Subject.GetSubjectIdBySubjectsName(st[j]);
                        flag = TargeScore.FindTargeScore(subjectId, DataConverter.CLng(studentId[i]));
                        if (!flag)
                        {
                            // Setting j past the end stops the inner loop at the first subject
                            // without a target, leaving flag false.
                            j = st.Length;
                        }
                    }
                    if (flag)
                    {
                        dic.Remove(DataConverter.CLng(studentId[i]));
                    }
                }
                // The label states the chosen group: the keyword text in mode 2, or school, grade
                // and class names otherwise.
                if (DataConverter.CLng(RadlStatus.SelectedValue) == 2)
                {
                    lblStudent.Text = "学号包含有 " + txtStuNum.Text + " ";
                }
                else
                {
                    string sch = Bll.Ssms.School.GetSchoolNameById(DataConverter.CLng(dropSchool.SelectedValue));
                    string grd = Bll.Ssms.Grade.GetGradeNameByGradeId(DataConverter.CLng(dropGrade.SelectedValue));
                    string seclass = Bll.Ssms.StudentClass.GetClassNameByClassId(DataConverter.CLng(dropClass.SelectedValue));
                    lblStudent.Text = sch + grd + seclass + "全体同学";
                }
                if (dic.Count > 0)
                {
                    pnlmsg.Visible = false;
                    lblerrmsg.Text = string.Empty;
                    rptstudent.DataSource = dic;
                    rptstudent.DataBind();
                    // Maps subject id to name for the nested textbox repeaters; if two names
                    // resolved to the same id, Dictionary.Add would throw ArgumentException.
                    Dictionary<int, string> diclist = new Dictionary<int, string>();
                    int selectedSubjectId = 0;
                    for (int i = 0; i < st.Length; i++)
                    {
                        selectedSubjectId = Subject.GetSubjectIdBySubjectsName(st[i]);
                        diclist.Add(selectedSubjectId, st[i]);
                    }
                    //显示科目名称
                    foreach (RepeaterItem ri in rptstudent.Items)
                    {
                        Repeater rptTxtname = (Repeater)ri.FindControl("rptTxtName");
                        rptTxtname.DataSource = diclist;
                        rptTxtname.DataBind();
                    }
                    // Must run after the nested repeaters are bound, because the textboxes it
                    // fills exist only then.
                    InitializationValue();
                }
                else
                {
                    // A non-empty lblerrmsg also tells BtnSubmit_Click that there is nothing to
                    // save.
                    pnlmsg.Visible = true;
                    lblerrmsg.Text = "目前没有符合条件的学生";
                }
            }
            else
            {
                WriteErrMsg("请选择科目");
            }
        }

        /// <summary>
        /// 重新设置科目列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void WzdScore_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // Going back from the second step re-renders the checkboxes, since the literal in
            // Panel1 is not kept across postbacks.
            if (e.CurrentStepIndex == 1)
            {
                SowSubjects();
            }
        }

        /// <summary>
        /// 显示班级或学号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RadlStatus_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Value 1 shows the class cascade and value 2 the student-number panel; other values
            // change nothing, and both shown cases re-render the subject checkboxes.
            int inputMode = DataConverter.CLng(RadlStatus.SelectedValue);
            switch (inputMode)
            {
                case 1:
                    {
                        pnlstudentnum.Visible = false;
                        pnlclass.Visible = true;
                        SowSubjects();
                        break;
                    }
                case 2:
                    {
                        pnlclass.Visible = false;
                        pnlstudentnum.Visible = true;
                        SowSubjects();
                        break;
                    }
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // chenggongShu counts successful saves; weiShu gathers the student and subject ids of
            // failed saves.
            int chenggongShu = 0;
            string weiShu = "保存失败的记录为：";
            bool blnflag = false;//是否保存成功
            bool flag = false;//是否已有目标分数记录

            // An empty lblerrmsg means step two was built with at least one student.
            if (string.IsNullOrEmpty(lblerrmsg.Text))
            {
                // One object is reused: StudentId, SubjectId and TargeScore are assigned again
                // before each save.
                TargeScoreInfo targeScoreInfo = new TargeScoreInfo();
                string sub = ViewState["subjec"].ToString();
                string[] data = sub.Split(',');
                foreach (RepeaterItem ri in rptstudent.Items)
                {
                    HiddenField hidden = (HiddenField)ri.FindControl("studentId");
                    targeScoreInfo.StudentId = DataConverter.CLng(hidden.Value);
                    // Only data rows hold the nested rptTxtName repeater with the score textboxes.
                    if (ri.ItemType == ListItemType.Item || ri.ItemType == ListItemType.AlternatingItem)
                    {
                        Repeater reptxt = (Repeater)ri.FindControl("rptTxtName");
                        foreach (RepeaterItem re in reptxt.Items)
                        {
                            HiddenField hiddenname = (HiddenField)re.FindControl("sujbectId");
                            targeScoreInfo.SubjectId = DataConverter.CLng(hiddenname.Value);
                            TextBox tx = (TextBox)re.FindControl("txtname");
                            // An empty textbox is skipped: it is neither saved nor listed as a
                            // failure.
                            if (!string.IsNullOrEmpty(tx.Text))
                            {
                                targeScoreInfo.TargeScore = DataConverter.CSingle(tx.Text);
                                // An existing target is updated under its looked-up id; otherwise
                                // a new record is added.
                                flag = TargeScore.FindTargeScore(targeScoreInfo.SubjectId, targeScoreInfo.StudentId);
                                //判断是否是修改记录
                                if (flag)
                                {
                                    targeScoreInfo.TargeScoreId = TargeScore.GetTargetScoreIddBy(targeScoreInfo.StudentId, targeScoreInfo.SubjectId);
                                    blnflag = TargeScore.Update(targeScoreInfo);
                                    if (blnflag)
                                    {
                                        chenggongShu++;
                                    }
                                    else
                                    {
                                        weiShu = weiShu + "学生ID为：" + targeScoreInfo.StudentId + "科目ID为：" + targeScoreInfo.SubjectId;
                                    }
                                }
                                else
                                {
                                    blnflag = TargeScore.Add(targeScoreInfo);
                                    if (blnflag)
                                    {
                                        chenggongShu++;
                                    }
                                    else
                                    {
                                        weiShu = weiShu + "学生ID为：" + targeScoreInfo.StudentId + "科目ID为：" + targeScoreInfo.SubjectId;
                                    }
                                }

                            }
                        }
                    }
                }
            }
            // Any success gives the success message with the count; for example, 6 filled boxes
            // with one failed update report 5 and do not show the failure list. The error message
            // appears only when nothing was saved.
            if (chenggongShu != 0)
            {
                this.WriteSuccessMsg("保存数据成功！保存记录数为:" + chenggongShu + "条");
            }
            else
            {
                this.WriteErrMsg("数据保存失败！失败记录为" + weiShu);
            }
        }

        /// <summary>
        /// Prefills each student and subject textbox from the stored target score so existing
        /// values can be edited. It matches rows through the studentId and sujbectId hidden fields,
        /// as BtnSubmit_Click does.
        /// </summary>
        protected void InitializationValue()
        {
            string sub = ViewState["subjec"].ToString();
            string[] data = sub.Split(',');
            foreach (RepeaterItem studentItem in rptstudent.Items)
            {
                HiddenField hidden = (HiddenField)studentItem.FindControl("studentId");
                if (studentItem.ItemType == ListItemType.Item || studentItem.ItemType == ListItemType.AlternatingItem)
                {
                    Repeater reptxt = (Repeater)studentItem.FindControl("rptTxtName");
                    foreach (RepeaterItem subjectItem in reptxt.Items)
                    {
                        TextBox tx = (TextBox)subjectItem.FindControl("txtname");
                        HiddenField hiddenname = (HiddenField)subjectItem.FindControl("sujbectId");
                        // GetTargetScore takes the subject id first and the student id second; its
                        // result is shown as text.
                        tx.Text = TargeScore.GetTargetScore(DataConverter.CLng(hiddenname.Value), DataConverter.CLng(hidden.Value)).ToString();
                    }
                }
            }
        }
    }
}
