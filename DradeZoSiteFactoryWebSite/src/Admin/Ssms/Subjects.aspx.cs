/*
 * Adds or edits subjects. On first load it points the parent frameset's left frame at
 * SubjectsGuide.aspx and prefills the name from subjectName; in Modify mode it loads the subject,
 * selects its status radio and keeps the original name in ViewState. BtnSubmit_Click updates one
 * subject in Modify mode. Otherwise it adds one subject or, when the text contains CRLF breaks,
 * one per line, and then shows a success or error message based on the last result.
 */
using System;
using System.Text.RegularExpressions;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Bll.Ssms;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class Subjects : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                //当页面加载的时候，显示科目首页
                this.Page.ClientScript.RegisterStartupScript(GetType(), "subject", "<script>parent.frames['left'].location = 'SubjectsGuide.aspx'; </script>");

                if (!string.IsNullOrEmpty(RequestString("subjectName")))
                {
                    TxtSubject.Text = RequestString("subjectName");
                }

                //绑定科目基本信息
                if (RequestString("Action") == "Modify")
                {
                    SubjectInfo info = Subject.GetSubjectById(RequestInt32("ID"));
                    TxtSubject.Text = info.SubjectName;
                    // The original name lets BtnSubmit_Click skip the duplicate check when the
                    // name is unchanged.
                    ViewState["SubjectName"] = TxtSubject.Text; //把科目名称保存起来
                    int status = info.Status;
                    //设置radio被选中
                    foreach (System.Web.UI.WebControls.ListItem li in RadlStatus.Items)
                    {
                        if (li.Value == status.ToString())
                        {
                            li.Selected = true;
                        }

                    }

                }
            }
        }

        //保存科目
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            SubjectInfo info = new SubjectInfo();
            // One SubjectInfo is reused for every add, so all subjects of a batch share this
            // status.
            info.Status = Convert.ToInt32(RadlStatus.SelectedValue);
            bool result = false;
            bool flag = true;
            //修改
            if (RequestString("Action") == "Modify")
            {
                //获取参数设置修改条件
                info.SubjectId = RequestInt32("ID");
                if (TxtSubject.Text.Length <= 20)
                {
                    // The duplicate check runs only when the trimmed name differs from the
                    // original, ignoring case, so a rename that only changes letter case is never
                    // treated as a duplicate.
                    if (string.Compare(TxtSubject.Text.Trim(), ViewState["SubjectName"].ToString(), true) != 0 && Subject.ExistssubjectName(TxtSubject.Text.Trim()))
                    {
                        WriteErrMsg("相同名称已经存在！", "Subjects.aspx?Ation=Add&subjectName=" + TxtSubject.Text);
                    }
                    info.SubjectName = TxtSubject.Text.Trim();

                    result = Subject.Update(info);
                }
                else
                {
                    result = false;
                }
            }
            else//添加
            {

                string subject = TxtSubject.Text.Trim();
                // Example: "Math\r\nArt" splits into "Math", "" and "Art" and contains one CRLF,
                // so the batch path runs and skips the empty piece. Text with only bare \n breaks
                // has no CRLF and is added as a single name.
                string[] subjects = subject.Split('\r', '\n');
                int iEnter = 0;
                System.Text.RegularExpressions.MatchCollection maches = System.Text.RegularExpressions.Regex.Matches(subject, "\r\n");
                iEnter = maches.Count;

                //批量添加：回车符判断
                if (iEnter > 0)
                {
                    for (int i = 0; i < subjects.Length; i++)
                    {
                        if (subjects[i].Length <= 20)
                        {
                            if (flag != false)
                            {
                                if (subjects[i] != "")
                                {
                                    info.SubjectName = subjects[i].ToString();

                                    if (Subject.ExistssubjectName(info.SubjectName))
                                    {
                                        WriteErrMsg("部分科目添加失败！批量添加科目出现同名科目", "SubjectsManager.aspx");
                                    }
                                    result = Subject.Add(info);
                                    // A failed Add sets flag to false, so the remaining lines are
                                    // skipped and result stays false.
                                    flag = result;
                                }
                            }
                        }
                        else
                        {
                            // A piece over 20 characters sets result to false and ends the loop;
                            // subjects added before it remain.
                            result = false;
                            i = subjects.Length;
                        }
                    }
                }
                else//简单添加
                {
                    // A single name is limited to 20 characters after trimming.
                    if (subject.Length <= 20)
                    {
                        if (flag != false)
                        {
                            info.SubjectName = subject;
                            if (Subject.ExistssubjectName(info.SubjectName))
                            {
                                WriteErrMsg("相同名称已经存在！", "Subjects.aspx?Ation=Add&subjectName=" + TxtSubject.Text);
                            }
                            result = Subject.Add(info);
                            flag = result;

                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            // result reflects only the last update or add that ran; the success link passes the
            // incoming result parameter on to SubjectsManager.aspx.
            if (result)
            {
                WriteSuccessMsg("保存数据成功！", "SubjectsManager.aspx?result=" + RequestString("result"));
            }
            else
            {
                this.WriteErrMsg("保存数据失败！单个科目名称不能大于20个字符！");
            }



        }
    }
}
