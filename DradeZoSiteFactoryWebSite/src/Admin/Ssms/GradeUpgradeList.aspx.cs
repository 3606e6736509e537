/*
 * Promotes all of a school's grades in one step. On the first request a repeater is bound to
 * OdsGrade, and while binding, each row's text box is prefilled from GetGradeNameByIndex using a
 * running counter. On save, each row is matched to its grade record by the enrollment year in its
 * label and rewritten. The first rows keep the typed name and status, the next is prefixed (已毕业)
 * with status 2, and the rest take a label's text with status 2. On success the page returns to
 * GradeManager.aspx with result=True.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Enumerations.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;
using System.Text.RegularExpressions;
namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    /// <summary>
    /// 年级升级类
    /// </summary>
    public partial class GradeUpgradeList : AdminPage
    {
        /// <summary>
        /// 索引
        /// </summary>
        protected int Index = 1;
        /// <summary>
        /// Per-request counter incremented once per bound item, so the first item sees 2.
        /// </summary>
        protected int num = 1;
        #region  页面加载
        /// <summary>
        ///   Page_Load方法
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int schoolId = RequestInt32("SchoolId",-1);
                RptGrade.DataSourceID = "OdsGrade";
                RptGrade.DataBind();
            }
        }
        #endregion
        #region Rpt事件
        /// <summary>
        /// RptItemDataBound事件
        /// </summary>
        protected void RptGrade_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Read for every item, including header and footer, though only data items use it.
            int schoolId = RequestInt32("SchoolId");
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {

                TextBox tbx = (TextBox)e.Item.FindControl("txtGradeName");

                num++;

                 // Example: if the two GradeNum counts sum to 3, items get indexes -1, 0, 1 and so
                 // on from GetGradeNameByIndex.
                 int needupcount = Bll.Ssms.Grade.GradeNum(1, schoolId) + Bll.Ssms.Grade.GradeNum(2, schoolId);
                tbx.Text = Bll.Ssms.Grade.GetGradeNameByIndex(num-needupcount, schoolId);


            }
        }
        #endregion
        #region 事件


        /// <summary>
        /// 保存按钮事件方法：保存数据更改，将毕业年级标记为毕业
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            int schoolId = RequestInt32("SchoolId");
            // One GradeInfo is reused for every row; each Update sets GradeId, name, status, code,
            // enroll year, order and school again.
            GradeInfo grade = new GradeInfo();
            bool isSuccess = false;
            Index = 1;
            foreach (RepeaterItem item in RptGrade.Items)
            {
                //更新数据
                TextBox tbx = (TextBox)item.FindControl("txtGradeName");
                Label lblno = (Label)item.FindControl("lblUpGradeName2");
                Label lblyes = (Label)item.FindControl("lblUpGradeName3");
                Label lblid = (Label)item.FindControl("lblEnrollYear");
                string enrollyear = lblid.Text;
                int idid = Bll.Ssms.Grade.GetIdByEnrollYear(enrollyear, schoolId);
                GradeInfo gradeinfo = Bll.Ssms.Grade.GetGradeById(idid);
                grade.GradeId = idid;
                // Incremented before the tests, so the first row compares as 2. With GradeNum(1,
                // schoolId)=3, rows 1–2 keep the typed name, row 3 is prefixed (已毕业) and rows 4 on
                // use lblUpGradeName3.
                Index++;
                if (Index <= Bll.Ssms.Grade.GradeNum(1, schoolId))
                {
                    grade.GradeName = tbx.Text;
                    grade.Status = gradeinfo.Status;
                }
                else if (Index == (Bll.Ssms.Grade.GradeNum(1, RequestInt32("SchoolId")) + 1))
                {

                    grade.GradeName ="(已毕业)" + lblno.Text;
                    grade.Status = 2;
                }
                else
                {
                    grade.GradeName = lblyes.Text;
                    grade.Status = 2;
                }
                grade.GradeCode = gradeinfo.GradeCode;
                grade.EnrollYear = gradeinfo.EnrollYear;
                grade.OrderId = gradeinfo.OrderId;
                grade.SchoolId = gradeinfo.SchoolId;
                isSuccess = Bll.Ssms.Grade.Update(grade);
            }
            // isSuccess holds only the last Update result; with no rows it stays false and the
            // error message is shown.
            if (isSuccess)
            {
                WriteSuccessMsg("保存数据成功!",
                    "GradeManager.aspx?SchoolID=" + RequestInt32("SchoolId") + "&result=" + isSuccess + "&Name=" +Server.UrlEncode (Bll.Ssms.School.GetSchoolNameById(RequestInt32("SchoolId"))));
            }
            else
            {

                WriteErrMsg("保存数据失败!");
            }

        }
        #endregion
        #region  其它辅助方法
        /// <summary>
        /// 已毕业的年级名称以红色显示
        /// </summary>
        protected string CheckGradeName(string gradeName)
        {
            int num = 0;
             // The parentheses form a regex group, so the pattern matches the three characters 已毕业
             // anywhere in the name.
             MatchCollection m = Regex.Matches(gradeName, "(已毕业)");
            num = m.Count;
            if (num != 0)
            {
                return "<font color='red'>" + HttpUtility.HtmlEncode(gradeName) + "</font>";
            }
            else
            {
                return HttpUtility.HtmlEncode(gradeName);
            }


        }
        /// <summary>
        /// 显示状态
        /// </summary>
        protected string ShowStutus(int status)
        {
            // Maps a StudentClassStatus value to coloured HTML text; unlisted values give an empty
            // string.
            string outString = "";
            switch (status)
            {
                case (int)StudentClassStatus.Normal:
                    outString = "<font color=green>在读</font>";
                    break;
                case (int)StudentClassStatus.OutSchool:
                    outString = "<font color=red>毕业</font>";
                    break;
                case (int)StudentClassStatus.FreezeUp:
                    outString = "<font color=red>其它</font>";
                    break;
            }
            return outString;
        }
        #endregion
    }
}
