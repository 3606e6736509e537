/*
 * Lists one school's grades in a grid and lets an administrator reorder, delete and open related
 * pages (grade edit, classes, teachers, upgrade). The first request stores SchoolID and the school
 * name in ViewState, and the later redirect handlers read them from there. On every render,
 * Page_PreRender fills each row's order dropdown with 1..N and emits a client script that keeps
 * the dropdowns a permutation. BtnSaveSort_Click then writes the chosen positions back through
 * SetOrderId. EgvGrade_RowDataBound builds each row's links and enables them by grade status, and
 * actions that change grades reload SsmsNodeTree.aspx in the parent's left frame so the tree stays
 * current.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Enumerations.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using System.Text;
namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    /// <summary>
    /// 年级管理
    /// </summary>
    public partial class GradeManager : AdminPage
    {
        #region Override Method

        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // GradeUpgradeList.aspx redirects here with result=True after a successful save,
                // so the tree frame is refreshed to show the renamed grades.
                if (RequestString("result") == "True")
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "GradeManager", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");
                }
                // -1 marks "no school given"; it is kept in ViewState because the Upgrade, Add and
                // Add-teacher buttons post back and no longer read it from the query string.
                int schoolId = RequestInt32("SchoolID",-1);
                ViewState["schoolId"] = schoolId;
                ViewState["schoolsitemapname"] = Bll.Ssms.School.GetSchoolNameById(schoolId);
                
                // With no school the grid pages and hides column 7. With a school, paging is off
                // so every grade is on one page.
                if (schoolId == -1)
                {
                    EgvGradeManager.AllowPaging = true;
                            EgvGradeManager.Columns[7].Visible = false;
                    return;
                }
                else
                {
                           EgvGradeManager.Columns[7].Visible= true;
                        EgvGradeManager.AllowPaging = false;
                }
            }
        }

        /// <summary>
        /// PreRender方法
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Runs after any postback handler has rebound the grid, so the dropdowns always match
            // the rows actually rendered.
            int GradeCount = EgvGradeManager.Rows.Count;
            string[] arrId = new string[GradeCount];
            ListItemCollection listitems = new ListItemCollection();
            // Choices are 1..N, where N is the row count; row i starts at value i+1, so the list
            // shows the current display order.
            for (int i = 1; i <= GradeCount; i++)
            {
                ListItem listitem = new ListItem(i.ToString(), i.ToString());
                listitems.Add(listitem);
            }
            foreach (GridViewRow row in EgvGradeManager.Rows)
            {
                DropDownList DropDown = (DropDownList)row.FindControl("DropOrderId");
                DropDown.DataSource = listitems;
                DropDown.DataBind();
                DropDown.SelectedIndex = row.RowIndex;


                // Client IDs are collected by row index so the emitted script can find every order
                // dropdown in the form by name.
                arrId[row.RowIndex] = DropDown.ClientID;

                DropDown.Attributes.Add("onchange", "Reorder(this, " + row.RowIndex + "," + GradeCount + ")");
            }
            StringBuilder strscript = null;
            strscript = new StringBuilder();
            strscript.Append("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            strscript.Append("var arrId = new Array(");
            int intloop;
            // With zero rows the script still declares an empty arrId array, so Reorder stays
            // syntactically valid.
            if (GradeCount == 0)
            {
                strscript.Append(");\n");
            }
            else
            {
                for (intloop = 0; intloop < GradeCount; intloop++)
                {
                    strscript.Append("\"" + arrId[intloop] + "\",");
                }
                // Drops the trailing comma after the last quoted ID.
                strscript.Remove(strscript.Length - 1, 1);
                strscript.Append(");\n");
            }
            // Reorder keeps the dropdown values a permutation after one is changed. First it marks
            // every value now in use; the one value left unused is the changed dropdown's old
            // position. Then it shifts every other dropdown whose value lies between the old and
            // new positions one step toward the old one.
            strscript.Append("function Reorder(eSelect, iCurrentField, numSelects)\n");
            strscript.Append("{\n");
            strscript.Append("    var eForm = eSelect.form;\n");
            strscript.Append("    var iNewOrder = eSelect.selectedIndex + 1;\n");
            strscript.Append("    var iPrevOrder;\n");
            strscript.Append("    var positions = new Array(numSelects);\n");
            strscript.Append("    var ix;\n");
            strscript.Append("    for (ix = 0; ix < numSelects; ix++)\n");
            strscript.Append("    {\n");
            strscript.Append("            positions[ix] = 0;\n");
            strscript.Append("    }\n");
            strscript.Append("    for (ix = 0; ix < numSelects; ix++)\n");
            strscript.Append("    {\n");
            // After a change two dropdowns share a value, so exactly one slot in positions stays
            // 0, and that index is the old position.
            strscript.Append("            positions[eSelect.form[arrId[ix].toString()].selectedIndex] = 1;\n");
            strscript.Append("    }\n");
            strscript.Append("    for (ix = 0; ix < numSelects; ix++)\n");
            strscript.Append("    {\n");
            strscript.Append("            if (positions[ix] == 0)\n");
            strscript.Append("            {\n");
            strscript.Append("                    iPrevOrder = ix + 1;\n");
            strscript.Append("                    break;\n");
            strscript.Append("            }\n");
            strscript.Append("    }\n");
            // Worked example with 4 rows at 1,2,3,4: row 0 is set to 3, leaving values 3,2,3,4.
            // Slot 1 is free, so iPrevOrder=1, iInc=-1 and the range is 1..3. Rows 1 and 2 drop to
            // 1 and 2, giving 3,1,2,4.
            strscript.Append("    if (iNewOrder != iPrevOrder)\n");
            strscript.Append("    {\n");
            strscript.Append("            var iInc = iNewOrder > iPrevOrder? -1:1\n");
            strscript.Append("            var iMin = Math.min(iNewOrder, iPrevOrder);\n");
            strscript.Append("            var iMax = Math.max(iNewOrder, iPrevOrder);\n");
            strscript.Append("            for (var iField = 0; iField < numSelects; iField++)\n");
            strscript.Append("            {\n");
            strscript.Append("                    if (iField != iCurrentField)\n");
            strscript.Append("                    {\n");
            strscript.Append("                            if (eSelect.form[arrId[iField].toString()].selectedIndex + 1 >= iMin && eSelect.form[arrId[iField].toString()].selectedIndex + 1<= iMax)\n");
            strscript.Append("                            {\n");
            strscript.Append("                                    eSelect.form[arrId[iField].toString()].selectedIndex += iInc;\n");
            strscript.Append("                            }\n");
            strscript.Append("                    }\n");
            strscript.Append("            }\n");
            strscript.Append("    }\n");
            strscript.Append("}\n");
            strscript.Append("</script>\n");
            // Registered as a block rather than a startup script so Reorder and arrId exist before
            // any onchange fires.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "Order", strscript.ToString());
        }
        #endregion
        #region 事件



        /// <summary>
        /// RowCommand事件：删除年级
        /// </summary>
        protected void EgvGrade_RowCommand(object sender, CommandEventArgs e)
        {
            // The command argument carries the grade ID for the Del command.
            int GradeId = DataConverter.CLng(e.CommandArgument);
            if (e.CommandName == "Del")
            {
                Bll.Ssms.Grade.Delete(GradeId);
                Page.ClientScript.RegisterStartupScript(GetType(), "GradeManagerdel", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");
            }
            // Rebinding after the command refreshes the grid, whichever command was raised.
            EgvGradeManager.DataBind();
        }
        #endregion

        #region 其它辅助方法
        /// <summary>
        /// gridrows置绑定修改，设置，删除，冻结状态
        /// </summary>
        protected void EgvGrade_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Rows whose data item is not a GradeInfo are left untouched.
                GradeInfo model = e.Row.DataItem as GradeInfo;
                if (model == null)
                    return;
              
                LinkButton lbtnmodify = e.Row.FindControl("lbtnmodify") as LinkButton;
                LinkButton LbtnDel = e.Row.FindControl("LbtnDel") as LinkButton;
                LinkButton LbtnDisabled = e.Row.FindControl("LbtnDisabled") as LinkButton;
                LinkButton lbtnadd = e.Row.FindControl("lbtnadd") as LinkButton;
                LinkButton lbtnview = e.Row.FindControl("lbtnview") as LinkButton;

                // The "school>>grade" label is URL-encoded into the Name parameter of the
                // add-class, view-class and modify-grade links.
                string schoolandgrade = Bll.Ssms.School.GetSchoolNameById(model.SchoolId)+">>" + Bll.Ssms.Grade.GetGradeNameByGradeId(model.GradeId);
                lbtnadd.PostBackUrl = "StudentClass.aspx?Action=Add&SchoolId=" + model.SchoolId + "&GradeId=" + model.GradeId + "&Name=" + Server.UrlEncode(schoolandgrade);
                lbtnview.PostBackUrl = "StudentClassManager.aspx?&SchoolId=" + model.SchoolId + "&GradeId=" + model.GradeId + "&Name=" +Server.UrlEncode(schoolandgrade );

                lbtnmodify.PostBackUrl = "Grade.aspx?Action=Modify&SchoolId=" + model.SchoolId + "&GradeId=" + model.GradeId + "&Name=" + Server.UrlEncode(schoolandgrade);
                EgvGradeManager.RowDblclickUrl = "StudentClassManager.aspx?&SchoolId=" + model.SchoolId + "&GradeId=" + model.GradeId + "&Name=" +Server.UrlEncode(schoolandgrade );
                LbtnDel.Enabled = true;
                
                // Normal enables both class links, OutSchool allows viewing only, and FreezeUp
                // disables both. Any other status leaves the controls as the template defines
                // them.
                if (model.Status == (int)GradeStatus.Normal)
                {
                    lbtnadd.Enabled = true;
                    lbtnview.Enabled = true;
                }
                if (model.Status == (int)GradeStatus.OutSchool)
                {
                    lbtnadd.Enabled = false;
                    lbtnview.Enabled = true;
                }
                if (model.Status == (int)GradeStatus.FreezeUp)
                {
                  
                    lbtnview.Enabled = false;
                    lbtnadd.Enabled = false;
                }
                // Delete is enabled just above, so every data row gets the confirmation. It warns
                // that dependent records are deleted with the grade.
                if (LbtnDel.Enabled)
                {
                    LbtnDel.OnClientClick = "return confirm('删除此记录将会删除所属级联数据，确定要删除此记录吗？');";
                }
                
                       
            }
        }
     

        /// <summary>
        ///  排序单击事件方法
        /// </summary>
        protected void BtnSaveSort_Click(object sender, EventArgs e)
        {

            // Each row's chosen order is saved separately against the grid's DataKey for that row
            // index.
            foreach (GridViewRow row in EgvGradeManager.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {

                    DropDownList DropDown = (DropDownList)row.FindControl("DropOrderId");
                    int orderId = DataConverter.CLng(DropDown.SelectedValue);
                    int id = DataConverter.CLng(EgvGradeManager.DataKeys[row.RowIndex].Value);
                    Bll.Ssms.Grade.SetOrderId(id, orderId);
                }
            }

            // Rebinding reloads the grids from the data source, and Page_PreRender then resets
            // each dropdown to its row index.
            EgvGradeManager.DataBind();
            Page.ClientScript.RegisterStartupScript(GetType(), "GradeManager", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");

        }

        /// <summary>
        /// 显示状态方法
        /// </summary>
        /// <param name="status">状态号</param>
        /// <returns>状态名称</returns>
        protected string ShowStutus(int status)
        {
            // Maps a StudentClassStatus value to coloured HTML text; any other value returns an
            // empty string.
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


        /// <summary>
        /// 显示学校名字
        /// </summary>
        protected string ShowSchoolName(int schoolId)
        {
            return Bll.Ssms.School.GetSchoolNameById(schoolId);
        }

        #endregion

        #region 升级方法

        protected void BtnUpgrade_Click(object sender, EventArgs e)
        {
            // Reads the school ID and name stored in ViewState on the first request.
            ResponseRedirect("GradeUpgradeList.aspx?SchoolId=" + DataConverter.CLng(ViewState["schoolId"]) + "&Name=" + ViewState["schoolsitemapname"].ToString());
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            ResponseRedirect("Grade.aspx?Action=Add&SchoolId=" + DataConverter.CLng(ViewState["schoolId"]) + "&Name=" + ViewState["schoolsitemapname"].ToString());
        }
        protected void btnAddteacher_Click(object sender, EventArgs e)
        {
            ResponseRedirect("Teacher.aspx?Action=Add&SchoolId=" + DataConverter.CLng(ViewState["schoolId"]) + "&Name=" + ViewState["schoolsitemapname"].ToString());
        }

        #endregion
    }
}
