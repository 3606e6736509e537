/*
 * Popup teacher picker: each grid row links to a script that writes the chosen teacher's name and
 * id into two fields of the opener window and closes the popup. Page_Load builds that ReturnValue
 * script from the OpenerText, OpenerKey and ReturnJs query values and registers it on every
 * request. RowDataBound turns each row's name cell into the link that calls it.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class TeacherList : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            int schoolId = RequestInt32("SchoolId", -1);
            string smpTextBoxID = RequestString("OpenerText");

            string smpValueBoxID = RequestString("OpenerKey");
            string returnJs = RequestString("ReturnJs");

            //注册弹出脚本
            if (!ClientScript.IsStartupScriptRegistered("ReturnValue"))
            {
                string script = "<script type='text/javascript'>";
                script += "function ReturnValue(strText ,strValue)";
                // Element ids are JavaScript-string encoded because they sit inside single-quoted
                // script literals.
                script += "{window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(smpValueBoxID) + "').value=strValue;";
                script += "window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(smpTextBoxID) + "').value=strText;";
                // ReturnJs is called only when it is a dotted identifier path; "Form.refresh"
                // passes, while "alert(1)" fails the pattern and is left out.
                if (!string.IsNullOrEmpty(returnJs) && Regex.IsMatch(returnJs, @"^[A-Za-z_$][\w$]*(\.[A-Za-z_$][\w$]*)*$"))
                {
                    script += "window.opener." + returnJs + "();";
                }
                script += "window.close();}";
                script += "</script>";
                ClientScript.RegisterStartupScript(GetType(), "ReturnValue", script);
            }
        }
        //选项绑定超链接
        protected void EgvTeacherList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TeacherInfo info = e.Row.DataItem as TeacherInfo;
                // The name is JavaScript-string encoded for the ReturnValue argument and then
                // attribute-encoded because it sits inside the double-quoted onclick attribute;
                // the visible link text is HTML-encoded separately.
                string teacherNameJs = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(info.TeacherName));
                e.Row.Cells[1].Text = "<a href='#' onclick=\"ReturnValue('" + teacherNameJs + "','" + info.TeacherId.ToString() + "')\">" + HttpUtility.HtmlEncode(info.TeacherName) + "</a>";
                // One school-name lookup is made per data row.
                e.Row.Cells[2].Text = Bll.Ssms.School.GetSchoolNameById(info.SchoolId);
            }
        }
    }
}
