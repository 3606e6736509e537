/*
 * Adds or edits a grade for a school, depending on the Action query value. Page_Load stores the
 * school id in ViewState, and for Modify it also stores the grade's order id, name and enrollment
 * date. BtnSubmit_Click reads these values back to run the duplicate-name and duplicate-enrollment
 * checks, skipping a check when its value was not changed, and then adds or updates the grade.
 * Enrollment is chosen as a year and stored as September 1 of that year. Both the submit handler
 * and the return handler send the user to the grade list for the same school.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Bll.Ssms;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class Grade : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
             

            if (!Page.IsPostBack)
            {
               // -1 is the fallback argument for SchoolId. The id is kept in ViewState because the
               // submit and return handlers read it from there, not from the query.
               int  schoolId = RequestInt32("SchoolId",-1);
               ViewState["schoolId"]= schoolId;

               lblSchoolName.Text = DradeZo.SiteFactory.Bll.Ssms.School.GetSchoolNameById(schoolId);
               

               if (RequestString("Action") == "Add")
               {

                   // A new grade defaults its enrollment year to the current year.
                   selectEnfollYear.Value = DateTime.Now.Year.ToString();
               }

               if (RequestString("Action") == "Modify")
               {
                   GradeInfo grade = DradeZo.SiteFactory.Bll.Ssms.Grade.GetGradeById(RequestInt32("GradeId"));

                   lblSchoolName.Text = DradeZo.SiteFactory.Bll.Ssms.School.GetSchoolNameById(grade.SchoolId);          
                   TxtGradeName.Text = grade.GradeName;
                   TxtGradeCode.Text = grade.GradeCode;
                   selectEnfollYear.Value = grade.EnrollYear.Year.ToString();
                   // The grade's own school id replaces the one taken from the query.
                   ViewState["schoolId"] = grade.SchoolId;
                   // The order id is carried over unchanged into the update, and the original name
                   // and enrollment date let BtnSubmit_Click tell an unchanged value from a real
                   // clash.
                   ViewState["orderId"] = grade.OrderId;
                   ViewState["GradeName"] = grade.GradeName;
                   ViewState["EnrollYear"] = grade.EnrollYear;
                   int status = grade.Status;

                   // Selects the radio item whose value equals the status number; if none matches,
                   // no item is selected.
                   foreach (ListItem li in RadlStatus.Items)
                   {
                       if (li.Value == status.ToString())
                       {
                           li.Selected = true;
                       }
                   }
               }
            }
        }
        protected void RadlStatus_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            int sel = DataConverter.CLng(RadlStatus.SelectedValue);

            // Status 1 clears the message, 2 warns that users can only view the grade's data, and
            // 3 warns that users will no longer see it; any other value leaves the label as it
            // was.
            switch (sel)
            {
                case 1:
                    lblMsg.Text = String.Empty;                
                    break;

                case 2:
                    lblMsg.Text = "设置年级状态为毕业,用户只有查看该年级下的数据的权限!";
                    break;
                case 3:
                    lblMsg.Text="设置年级状态为其它,用户将会看不到该年级下的数据!";
                    break;
            
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {   
            string schoolName = DradeZo.SiteFactory.Bll.Ssms.School.GetSchoolNameById(DataConverter.CLng(ViewState["schoolId"]));

            bool checkEnrollYear = false;
            // The selected year plus "-09-01" is parsed exactly; for example, "2015" gives 1
            // September 2015, the same date saved to the grade below.
            checkEnrollYear = DradeZo.SiteFactory.Bll.Ssms.Grade.CheckEnrollYearBySchoolId(DataConverter.CLng(ViewState["schoolId"]),DateTime.ParseExact(selectEnfollYear.Value + "-09-01", "yyyy-MM-dd", null));

            bool checkGradeName = false;
            checkGradeName = DradeZo.SiteFactory.Bll.Ssms.Grade.CheckGradeName(TxtGradeName.Text.Trim(), DataConverter.CLng(ViewState["schoolId"].ToString()));

            GradeInfo grade = new GradeInfo();
            
            grade.EnrollYear = DateTime.ParseExact(selectEnfollYear.Value + "-09-01", "yyyy-MM-dd", null);

            if (RequestString("Action") == "Modify")
            {

                grade.GradeId = RequestInt32("GradeId");
                grade.OrderId=DataConverter.CLng(ViewState["orderId"]);

                // An unchanged enrollment date cannot clash with itself, so its check is cleared.
                if (DateTime.Compare(grade.EnrollYear, DataConverter.CDate(ViewState["EnrollYear"])) == 0)
                {
                    checkEnrollYear = false;
                }

                // Case-insensitive comparison with the name loaded on the first request.
                if (string.Compare(TxtGradeName.Text.Trim(), this.ViewState["GradeName"].ToString(), true) == 0)
                {
                    checkGradeName = false;

                }
               
            }
             
            if (checkGradeName)
            {
                // Both duplicate messages point back to the Add form for the same school, with the
                // school name URL-encoded.
                WriteErrMsg("相同名称已经存在！", "Grade.aspx?Action=Add&SchoolId=" + DataConverter.CLng(ViewState["schoolId"]) + "&Name=" + Server.UrlEncode(schoolName));
            }
            
            if (checkEnrollYear)
            {
                WriteErrMsg("相同入学年份已经存在！", "Grade.aspx?Action=Add&SchoolId=" + DataConverter.CLng(ViewState["schoolId"]) + "&Name=" + Server.UrlEncode(schoolName));
            }
  
            grade.GradeName = TxtGradeName.Text;
            grade.GradeCode = TxtGradeCode.Text;           
            grade.SchoolId = DataConverter.CLng(ViewState["schoolId"].ToString());
            grade.Status = DataConverter.CLng(RadlStatus.SelectedValue);

            bool result = false;

            if (RequestString("Action") == "Modify")
            {
                result = DradeZo.SiteFactory.Bll.Ssms.Grade.Update(grade);

            }
            else
            {
                result = DradeZo.SiteFactory.Bll.Ssms.Grade.Add(grade);

            }

            if (result)
            {
                // The list URL carries the school id, the result flag and the URL-encoded school
                // name.
                WriteSuccessMsg("保存数据成功！", "GradeManager.aspx?SchoolId=" + DataConverter.CLng(ViewState["schoolId"]) + "&result=" + result + "&Name=" + Server.UrlEncode(schoolName) + "");
            }
            else
            {
                WriteErrMsg("保存数据失败！", "GradeManager.aspx?SchoolId=" + DataConverter.CLng(ViewState["schoolId"]) + "&Name=" + Server.UrlEncode(schoolName));
            }
            
          }

        protected void btnreturn_Click(object sender, EventArgs e)
        {
            // Uses the school id kept in ViewState, so after Modify this is the grade's own
            // school.
            int schoolId = DataConverter.CLng(ViewState["schoolId"]);
            string schoolName = DradeZo.SiteFactory.Bll.Ssms.School.GetSchoolNameById(schoolId);

            ResponseRedirect("GradeManager.aspx?SchoolId=" + schoolId + "&Name=" + Server.UrlEncode(schoolName) + "");
        }

        }
    }
