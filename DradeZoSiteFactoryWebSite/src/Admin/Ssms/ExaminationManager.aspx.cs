/*
 * Handles row actions and row display for the examination grid. EgvTest_RowCommand locks, unlocks
 * or deletes an examination by the id in the command argument, then rebinds the grid.
 * EgvTest_RowDataBound fills each row's subject label through ShowSubjectName and attaches a
 * delete confirmation.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class ExaminationManager : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void EgvTest_RowCommand(object sender, CommandEventArgs e)
        {
            // The command argument carries the examination id, converted to a number with
            // DataConverter.CLng.
            int testId = DataConverter.CLng(e.CommandArgument);

            switch (e.CommandName)
            {
                case "Disabled":
                    DradeZo.SiteFactory.Bll.Ssms.Examination.LockedTest(testId, true);//锁定
                    break;
                case "Enabled":
                    DradeZo.SiteFactory.Bll.Ssms.Examination.LockedTest(testId, false);//解锁
                    break;
                case "Del":
                    // The examination's subject links are deleted first, then the examination
                    // itself.
                    ExaminationSubject.Delete(testId);
                    DradeZo.SiteFactory.Bll.Ssms.Examination.Delete(testId);
                    break;
            }

            // The grid is rebound for every command name, including names no case matches, so it
            // shows the current data.
            EgvTestManager.DataBind();

        }

        protected void EgvTest_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            //绑定科目
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // Rows whose data item is not an ExaminationInfo are left as they are.
                ExaminationInfo examination = e.Row.DataItem as ExaminationInfo;
                if (examination != null)
                {
                    //删除按钮脚本
                    LinkButton btnDelete = e.Row.FindControl("LbtnDel") as LinkButton;

                    Label lblsujects = e.Row.FindControl("lblsujects") as Label;
                    lblsujects.Text = ShowSubjectName(examination.ExaminationId);
                    btnDelete.Enabled = true;
                    if (btnDelete.Enabled == true)
                    {
                        btnDelete.OnClientClick = "return confirm('确定要删除此记录吗？');";
                    }
                 }
            }
        
        }

        /// <summary>
        /// 已显示科目名称
        /// </summary>
        /// <param name="testId"></param>
        /// <returns></returns>
        protected  string ShowSubjectName(int testId)
        {
            string strCatename;

            // Each linked id costs one name lookup. Names are HTML-encoded and each one is
            // followed by a space; for example, ids 3 and 5 named Math and Art give "Math Art ".
            // An examination with no links gives an empty string.
            ArrayList idarrayList = ExaminationSubject.GetSubjectIdByTestId(testId);

            strCatename = "";
            for (int i = 0; i < idarrayList.Count; i++)
            {
                strCatename = strCatename +  HttpUtility.HtmlEncode(DradeZo.SiteFactory.Bll.Ssms.Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(idarrayList[i]))) + " ";

            }
            return strCatename;

        }
    }
}
