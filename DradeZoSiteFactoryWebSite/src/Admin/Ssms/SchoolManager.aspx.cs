/*
 * Lists schools in a grid and lets an admin reorder, enable, disable, delete and navigate from
 * each school. Before rendering, every row's order dropdown is filled with 1..n and set to its row
 * position. An emitted Reorder script then shifts the other dropdowns so that their values stay a
 * permutation of 1..n. The save button writes each row's chosen order back through SetOrderId. The
 * row commands and the save button rebind the grid and reload the left frame's SsmsNodeTree.aspx
 * so the tree matches the change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    /// <summary>
    /// 学校列表及学校管理（学校新建、修改、删除、设置是否开启）
    /// </summary>
    public partial class SchoolManager : AdminPage
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only on the first load, a query value result=True reloads the left frame's tree
                // page.
                if (RequestString("result") == "True")
                    Page.ClientScript.RegisterStartupScript(GetType(), "StudentClassManager", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");
            }
        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            // arrOrderObj is indexed by RowIndex and collects each dropdown's ClientID for the
            // script array arrId.
            int rowsCount = EgvSchoolManager.Rows.Count;
            var arrOrderObj = new string[rowsCount];

            // One option list, 1..rowsCount, feeds every dropdown. Row i selects index i, so with
            // 3 rows the dropdowns show "1", "2" and "3", and row 1 shows "2".
            var ltFirstSchool = new ListItemCollection();
            for (int i = 1; i <= rowsCount; i++)
            {
                var li = new ListItem(i.ToString(), i.ToString());
                ltFirstSchool.Add(li);
            }

            foreach (GridViewRow row in EgvSchoolManager.Rows)
            {
                var ddList = (DropDownList)row.FindControl("DropOrderId");
                ddList.DataSource = ltFirstSchool;
                ddList.DataBind();
                ddList.SelectedIndex = row.RowIndex;

                arrOrderObj[row.RowIndex] = ddList.ClientID;
                // The handler passes its own row index and the row count, which Reorder uses to
                // skip itself and to size its loops.
                ddList.Attributes.Add("onchange",
                                          "Reorder(this, " + row.RowIndex + "," + rowsCount.ToString() + ")");
            }

            var strScript = new StringBuilder();
            strScript.Append("<script language=\"JavaScript\" type=\"text/JavaScript\">");
            strScript.Append("var arrId = new Array(");
            // Builds the array literal arrId. The trailing comma left by the loop is removed, and
            // an empty grid yields "new Array();".
            if (rowsCount == 0)
            {
                strScript.Append(");\n");
            }
            else
            {
                for (int i = 0; i < rowsCount; i++)
                {
                    strScript.Append("\"" + arrOrderObj[i] + "\",");
                }
                strScript.Remove(strScript.Length - 1, 1);
                strScript.Append(");\n");
            }

            // After a change, two selects hold the same value. Marking every used index leaves one
            // gap, and the first gap is the changed select's previous order. The others that fall
            // between the old and new orders then shift one step toward the gap. Example with 4
            // rows: row 0 goes from 1 to 3, giving 3,2,3,4; the gap is 1, iInc is -1, and the
            // result is 3,1,2,4.
            strScript.Append("function Reorder(eSelect, iCurrentField, numSelects)\n");
            strScript.Append("{\n");
            strScript.Append("    var eForm = eSelect.form;\n");
            strScript.Append("    var iNewOrder = eSelect.selectedIndex + 1;\n");
            strScript.Append("    var iPrevOrder;\n");
            strScript.Append("    var positions = new Array(numSelects);\n");
            strScript.Append("    var ix;\n");
            strScript.Append("    for (ix = 0; ix < numSelects; ix++)\n");
            strScript.Append("    {\n");
            strScript.Append("            positions[ix] = 0;\n");
            strScript.Append("    }\n");
            strScript.Append("    for (ix = 0; ix < numSelects; ix++)\n");
            strScript.Append("    {\n");
            strScript.Append("            positions[eSelect.form[arrId[ix].toString()].selectedIndex] = 1;\n");
            strScript.Append("    }\n");
            strScript.Append("    for (ix = 0; ix < numSelects; ix++)\n");
            strScript.Append("    {\n");
            strScript.Append("            if (positions[ix] == 0)\n");
            strScript.Append("            {\n");
            strScript.Append("                    iPrevOrder = ix + 1;\n");
            strScript.Append("                    break;\n");
            strScript.Append("            }\n");
            strScript.Append("    }\n");
            strScript.Append("    if (iNewOrder != iPrevOrder)\n");
            strScript.Append("    {\n");
            strScript.Append("            var iInc = iNewOrder > iPrevOrder? -1:1\n");
            strScript.Append("            var iMin = Math.min(iNewOrder, iPrevOrder);\n");
            strScript.Append("            var iMax = Math.max(iNewOrder, iPrevOrder);\n");
            strScript.Append("            for (var iField = 0; iField < numSelects; iField++)\n");
            strScript.Append("            {\n");
            strScript.Append("                    if (iField != iCurrentField)\n");
            strScript.Append("                    {\n");
            strScript.Append(
                "                            if (eSelect.form[arrId[iField].toString()].selectedIndex + 1 >= iMin && eSelect.form[arrId[iField].toString()].selectedIndex + 1<= iMax)\n");
            strScript.Append("                            {\n");
            strScript.Append("                                    eSelect.form[arrId[iField].toString()].selectedIndex += iInc;\n");
            strScript.Append("                            }\n");
            strScript.Append("                    }\n");
            strScript.Append("            }\n");
            strScript.Append("    }\n");
            strScript.Append("}\n");
            strScript.Append("</script>\n");
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "Order", strScript.ToString());
        }
        #endregion

        #region 学校管理页面事件
        protected void EgvSchool_RowCommand(object sender, CommandEventArgs e)
        {
            // The command argument is the school id. "Disabled" and "Enabled" call DisableSchool
            // with true and false, and "Del" deletes the school. Each uses its own startup script
            // key, and any other command name only rebinds.
            var schoolID = DataConverter.CLng(e.CommandArgument);
            switch (e.CommandName)
            {
                case "Disabled":
                    Bll.Ssms.School.DisableSchool(schoolID, true);
                    Page.ClientScript.RegisterStartupScript(GetType(), "Student1", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");
                    break;
                case "Enabled":
                    Bll.Ssms.School.DisableSchool(schoolID, false);
                    Page.ClientScript.RegisterStartupScript(GetType(), "Student2", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");
                    break;
                case "Del":
                    Bll.Ssms.School.Delete(schoolID);
                    Page.ClientScript.RegisterStartupScript(GetType(), "schoolManagerdel", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");
                    break;
            }
            EgvSchoolManager.DataBind();
        }
        protected void EgvSchool_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows whose DataItem is a SchoolInfo are changed; header, footer and other
            // items are left alone.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var school = e.Row.DataItem as SchoolInfo;
                if (school != null)
                {
                    var lblnmodify = e.Row.FindControl("lblnmodify") as LinkButton;
                    var lbtnDel = e.Row.FindControl("LbtnDel") as LinkButton;
                    e.Row.FindControl("LbtnDisabled");
                    var lbtnadd = e.Row.FindControl("lbtnadd") as LinkButton;
                    var lbtnview = e.Row.FindControl("lbtnview") as LinkButton;
                    var lbtnteacheradd = e.Row.FindControl("lbtnteacheradd") as LinkButton;
                    var lblnteacherview = e.Row.FindControl("lblnteacherview") as LinkButton;
                    string name = school.SchoolName;
                    // Every link carries the school id and the URL-encoded name, so a name
                    // containing spaces or "&" does not break the query string.
                    lbtnteacheradd.PostBackUrl = "Teacher.aspx?Action=Add&SchoolID=" + school.SchoolId + "&Name=" + Server.UrlEncode(name);
                    lblnteacherview.PostBackUrl = "TeacherManager.aspx?SchoolID=" + school.SchoolId + "&Name=" + Server.UrlEncode(name);
                    lbtnadd.PostBackUrl = "Grade.aspx?Action=Add&SchoolID=" + school.SchoolId + "&Name=" + Server.UrlEncode(name);
                    lbtnview.PostBackUrl = "GradeManager.aspx?SchoolID=" + school.SchoolId + "&Name=" + Server.UrlEncode(name);
                    lblnmodify.PostBackUrl = "School.aspx?Action=Modify&SchoolId=" + school.SchoolId + "&Name=" + Server.UrlEncode(name);
                    lbtnDel.Enabled = true;
                    // RowDblclickUrl belongs to the grid, not the row, so each data row reassigns
                    // it and the last bound school's URL remains.
                    EgvSchoolManager.RowDblclickUrl = "GradeManager.aspx?SchoolId=" + school.SchoolId + "&Name=" + Server.UrlEncode(name);
                    if (lbtnDel.Enabled)
                    {
                        // Returning false from the confirm dialog cancels the postback, so no
                        // "Del" command reaches the server.
                        lbtnDel.OnClientClick = "return confirm('删除此记录将会删除所属级联数据，确定要删除此记录吗？');";
                    }
                    // The grade and teacher links follow school.Disabled: they are enabled when it
                    // is true and disabled when it is false.
                    if (school.Disabled)
                    {
                        lbtnadd.Enabled = true;
                        lbtnview.Enabled = true;
                        lbtnteacheradd.Enabled = true;
                        lblnteacherview.Enabled = true;
                    }
                    else
                    {
                        lbtnadd.Enabled = false;
                        lbtnview.Enabled = false;
                        lbtnteacheradd.Enabled = false;
                        lblnteacherview.Enabled = false;
                    }
                }
            }
        }
        #endregion

        #region 学校管理页面按钮操作
        /// <summary>
        /// Writes each data row's selected order for the school id from DataKeys at the same row
        /// index, one SetOrderId call per row. It then rebinds so the grid is shown in the stored
        /// order, and reloads the tree.
        /// </summary>
        protected void BtnSaveSort_Click(object sender, EventArgs e)
        {
            foreach (GridViewRow row in EgvSchoolManager.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    var ddList = (DropDownList)row.FindControl("DropOrderId");
                    int intOrderId = DataConverter.CLng(ddList.SelectedValue);
                    int intSchoolId = DataConverter.CLng(EgvSchoolManager.DataKeys[row.RowIndex].Value);
                    Bll.Ssms.School.SetOrderId(intSchoolId, intOrderId);
                }
            }
            EgvSchoolManager.DataBind();
            Page.ClientScript.RegisterStartupScript(GetType(), "schoolManagerdel", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // The add form is opened with Action=Add and no school id.
            ResponseRedirect("School.aspx?Action=Add");
        }
        #endregion
    }
}
