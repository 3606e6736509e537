/*
 * Adds or edits teachers of one school, whose id travels from the query string into ViewState and
 * out again in the return links. Page_Load fills in the school name and, in Modify mode, the
 * teacher's name. BtnSubmit_Click then either updates one teacher or adds one teacher per
 * non-empty line of the text box. On success it sends the user to TeacherManager.aspx with the
 * school id and the URL-encoded school name.
 */
using System;
using System.Text.RegularExpressions;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Ssms;
using TeacherBll = DradeZo.SiteFactory.Bll.Ssms.Teacher;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class Teacher : AdminPage
    {

        #region Method
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {
                // -1 is passed as the fallback when SchoolId is absent. The value is kept in
                // ViewState so the submit and return handlers can read it on postback.
                int sid = RequestInt32("SchoolId", -1);
                ViewState["SchoolId"] = sid;

                lblSchoolName.Text = Bll.Ssms.School.GetSchoolNameById(sid);


                string modifyOrAdd = RequestString("Action");
                if (modifyOrAdd == "Modify")  //当为修改操作时
                {
                    int id = RequestInt32("ID");
                    TeacherInfo info = TeacherBll.GetTeacherById(id);
                    TxtTeacherName.Text = info.TeacherName;

                    lblSchoolName.Text = Bll.Ssms.School.GetSchoolNameById(info.SchoolId);

                    // In Modify mode, the teacher's own school replaces the one from the query
                    // string.
                    ViewState["SchoolId"] = info.SchoolId;
                }
            }
        }
        #endregion

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            string modifyOrAdd = RequestString("Action");
            bool success = false;
            bool flag = true;
            string name = Bll.Ssms.School.GetSchoolNameById(DataConverter.CLng(ViewState["SchoolId"]));


            TeacherInfo info = new TeacherInfo();
            info.SchoolId = DataConverter.CLng(ViewState["SchoolId"]);



            if (modifyOrAdd == "Modify")
            {
                info.TeacherId = RequestInt32("ID");
                // The 20-character limit is checked on the untrimmed text, while the trimmed text
                // is what gets saved.
                if (TxtTeacherName.Text.Length <= 20)
                {
                    info.TeacherName = TxtTeacherName.Text.Trim();
                    success = TeacherBll.Update(info);
                }
                else
                {
                    success = false;
                }

            }
            else
            {

                string teacherName = TxtTeacherName.Text.Trim();

                // Splitting on both \r and \n turns "A\r\nB" into "A", "" and "B"; the empty
                // entries are skipped below.
                string[] teacherArray = teacherName.Split(new char[] { '\r', '\n' });

                int count = 0;
                // The multi-line path is taken only when the text contains at least one \r\n pair;
                // text split only by bare \n characters goes to the single-name path below.
                MatchCollection mc = Regex.Matches(teacherName, "\r\n");
                count = mc.Count;
                if (count > 0)
                {
                    for (int i = 0; i < teacherArray.Length; i++)
                    {
                        // Each name is added in turn as long as every earlier Add succeeded. A
                        // failed Add or a line longer than 20 characters sets success to false and
                        // ends the loop by moving i past the end, and names already added stay in
                        // place.
                        if (teacherArray[i].Length <= 20 && flag != false)
                        {
                            if (teacherArray[i] != "")
                            {
                                info.TeacherName = teacherArray[i].ToString();
                                if(!string.IsNullOrEmpty(info.TeacherName))
                                {
                                    success = TeacherBll.Add(info);
                                }
                              
                                flag = success;
                            }
                        }
                        else
                        {
                            success = false;
                            i = teacherArray.Length;
                        }
                    }
                }
                else
                {
                    // A single name over 20 characters is not saved, and success stays false.
                    if (teacherName.Length <= 20&&flag!=false)
                    {
                        info.TeacherName = teacherName;
                        success = TeacherBll.Add(info);
                        flag = success;
                    }
                    else
                    {
                        success = false;
                    }
                }




            }



            if (success)
            {
                // The return address carries the school id and the URL-encoded school name, the
                // same as in btnreturn_Click.
                string sb = "TeacherManager.aspx?SchoolId=" + DataConverter.CLng(ViewState["SchoolId"]);

                sb = sb + "&Name=" + Server.UrlEncode(name);


                WriteSuccessMsg("保存数据成功！", sb); //返回信息地址
            }
            else
            {
                WriteErrMsg("保存数据失败！");
            }

        }
        protected void btnreturn_Click(object sender, EventArgs e)
        {
            int sid = DataConverter.CLng(ViewState["SchoolId"]);

            string name = Bll.Ssms.School.GetSchoolNameById(sid);

            ResponseRedirect("TeacherManager.aspx?SchoolId=" + sid + "&Name=" + Server.UrlEncode(name)); //URL传中文
        }


    }
}
