/*
 * Lists a grade's classes in an admin grid where the user can reorder them with per-row dropdowns,
 * delete them singly or in a batch, and open pages to add, edit or view them. Page_Load stores the
 * school, grade and class ids from the query string in ViewState and builds a "school>>grade"
 * breadcrumb. Row binding, the add handler and the batch-delete redirect reuse that breadcrumb.
 * Page_PreRender fills each row's order dropdown and emits a client script that keeps the numbers
 * in sequence as one changes, and BtnSaveSort_Click writes the chosen numbers back. After deletes
 * and saves, a script reloads SsmsNodeTree.aspx in the left frame.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
	/// <summary>
	/// StudentClassManager 的摘要说明
	/// </summary>
	public partial class StudentClassManager : AdminPage
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			// The batch-delete redirect adds result=True, so the page that loads after it reloads
			// the left-frame tree.
			if (RequestString("result") == "True")
			{
				Page.ClientScript.RegisterStartupScript(GetType(), "StudentClassManager", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");
			}

			if (!Page.IsPostBack)
			{
				// A missing id becomes -1. The ids go into ViewState because btnAdd_Click reads
				// them on a later postback.
				int schoolId = RequestInt32("SchoolId", -1);
				int gradeId = RequestInt32("GradeId", -1);
				int classId = RequestInt32("ClassId", -1);
				ViewState["SchoolId"] = schoolId;
				ViewState["GradeId"] = gradeId;
				ViewState["ClassId"] = classId;
				int status = Bll.Ssms.Grade.GetStatusByGradeId(gradeId);
				// Adding is allowed only while the grade's status is 1, the value the row binding
				// treats as normal. Any other status disables the button.
				if (status != 1)
				{
					btnAdd.Enabled = false;
				}
				string schoolName = Bll.Ssms.School.GetSchoolNameById(RequestInt32("SchoolId"));
				string gradeName = Bll.Ssms.Grade.GetGradeNameByGradeId(gradeId);

				// Row binding, btnAdd_Click and the batch-delete redirect use this "school>>grade"
				// text as the start of their Name parameter.
				ViewState["gradesitemapname"] = schoolName + ">>" + gradeName;

				// With a grade, paging is off, so the 1..count order numbers built in
				// Page_PreRender run over one unpaged list instead of a single page.
				if (gradeId == -1)
				{
					EgvClassManager.AllowPaging = true;
					EgvClassManager.Columns[6].Visible = false;
				}
				else
				{
					EgvClassManager.Columns[6].Visible = true;
					EgvClassManager.AllowPaging = false;
				}
			}
		}

		protected void Page_PreRender(object sender, EventArgs e)
		{
			// This runs after postback events, so it numbers the rows the grid holds after any
			// rebind they did.
			int count = EgvClassManager.Rows.Count;
			string[] ids = new string[count];
            var listItems = new ListItemCollection();
            // The options are "1" to count, with text and value alike. Row i starts on option i+1,
            // so saving without changes keeps the displayed order.
            for (int i = 1; i <= count; i++)
            {

                var listItem = new ListItem(i.ToString(), i.ToString());
                listItems.Add(listItem);
            }

			foreach (GridViewRow gvr in EgvClassManager.Rows)
			{
				DropDownList ddlOrder = (DropDownList)gvr.FindControl("DropOrderId");
			    ddlOrder.DataSource = listItems;
				ddlOrder.DataBind();
				ddlOrder.SelectedIndex = gvr.RowIndex;
				// ids is indexed by row index, so arrId in the script lines up with the
				// iCurrentField argument that onchange passes.
				ids[gvr.RowIndex] = ddlOrder.ClientID;
				ddlOrder.Attributes.Add("onchange", "Reorder(this, " + gvr.RowIndex.ToString() + "," + count.ToString() + ")");
			}


			StringBuilder strJs = new StringBuilder();
			strJs.Append("<script language=\"JavaScript\" type=\"text/JavaScript\">");
			strJs.Append("var arrId = new Array(");
			if (count == 0)
			{
				strJs.Append(");\n");
			}
			else
			{
				for (int i = 0; i < count; i++)
				{
					strJs.Append("\"" + ids[i] + "\",");
				}
				// Drops the comma left after the last id.
				strJs.Remove(strJs.Length - 1, 1);
				strJs.Append(");\n");
			}


			// Reorder keeps the dropdowns a permutation by treating the one number that no
			// dropdown now shows as the changed row's old value. For example, four rows show
			// 1,2,3,4 and row 0 is set to 3. The shown indices become 2,1,2,3, so the missing
			// number is 1 and iInc is -1. The other rows holding 1 to 3 each drop by one, giving
			// 3,1,2,4.
			strJs.Append("function Reorder(eSelect, iCurrentField, numSelects)\n");
			strJs.Append("{\n");
			strJs.Append("    var eForm = eSelect.form;\n");
			strJs.Append("    var iNewOrder = eSelect.selectedIndex + 1;\n");
			strJs.Append("    var iPrevOrder;\n");
			strJs.Append("    var positions = new Array(numSelects);\n");
			strJs.Append("    var ix;\n");
			strJs.Append("    for (ix = 0; ix < numSelects; ix++)\n");
			strJs.Append("    {\n");
			strJs.Append("            positions[ix] = 0;\n");
			strJs.Append("    }\n");
			strJs.Append("    for (ix = 0; ix < numSelects; ix++)\n");
			strJs.Append("    {\n");
			strJs.Append("            positions[eSelect.form[arrId[ix].toString()].selectedIndex] = 1;\n");
			strJs.Append("    }\n");
			strJs.Append("    for (ix = 0; ix < numSelects; ix++)\n");
			strJs.Append("    {\n");
			strJs.Append("            if (positions[ix] == 0)\n");
			strJs.Append("            {\n");
			strJs.Append("                    iPrevOrder = ix + 1;\n");
			strJs.Append("                    break;\n");
			strJs.Append("            }\n");
			strJs.Append("    }\n");
			strJs.Append("    if (iNewOrder != iPrevOrder)\n");
			strJs.Append("    {\n");
			strJs.Append("            var iInc = iNewOrder > iPrevOrder? -1:1\n");
			strJs.Append("            var iMin = Math.min(iNewOrder, iPrevOrder);\n");
			strJs.Append("            var iMax = Math.max(iNewOrder, iPrevOrder);\n");
			strJs.Append("            for (var iField = 0; iField < numSelects; iField++)\n");
			strJs.Append("            {\n");
			strJs.Append("                    if (iField != iCurrentField)\n");
			strJs.Append("                    {\n");
			strJs.Append("                            if (eSelect.form[arrId[iField].toString()].selectedIndex + 1 >= iMin && eSelect.form[arrId[iField].toString()].selectedIndex + 1<= iMax)\n");
			strJs.Append("                            {\n");
			strJs.Append("                                    eSelect.form[arrId[iField].toString()].selectedIndex += iInc;\n");
			strJs.Append("                            }\n");
			strJs.Append("                    }\n");
			strJs.Append("            }\n");
			strJs.Append("    }\n");
			strJs.Append("}\n");
			strJs.Append("</script>\n");

			Page.ClientScript.RegisterClientScriptBlock(GetType(), "Order", strJs.ToString());


		}

		#region gridview数据关联操作
		protected void EgvClass_RowCommand(object sender, CommandEventArgs e)
		{
			// The command argument is a class id. Only Del deletes, but the grid is rebound for
			// any command.
			int classId = DataConverter.CLng(e.CommandArgument);
			if (e.CommandName == "Del")
			{
				Bll.Ssms.StudentClass.Delete(classId);
				Page.ClientScript.RegisterStartupScript(GetType(), "classManagerdel", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");
			}
			EgvClassManager.DataBind();
		}
		protected void EgvClass_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				StudentClassInfo studentClassInfo = e.Row.DataItem as StudentClassInfo;
				if (studentClassInfo != null)
				{
					LinkButton BtnModify = e.Row.FindControl("lbtnmodify") as LinkButton;
					LinkButton BtnDelete = e.Row.FindControl("LbtnDel") as LinkButton;
					LinkButton BtnAdd = e.Row.FindControl("lbtnadd") as LinkButton;
					LinkButton BtnView = e.Row.FindControl("lbtnview") as LinkButton;
					Label LblMasterTeacher = e.Row.FindControl("lblmaster") as Label;

					// Name is the breadcrumb "school>>grade>>class", passed URL-encoded to the
					// modify, add-student and student-list pages.
					string ClassName = Bll.Ssms.StudentClass.GetClassNameByClassId(studentClassInfo.ClassId);
					string Name = ViewState["gradesitemapname"] + ">>" + ClassName;

					int schoolid = Bll.Ssms.Grade.GetSchoolIdByGradeId(studentClassInfo.GradeId);

					BtnModify.PostBackUrl =
						"StudentClass.aspx?Action=Modify&SchoolId=" + schoolid + "&GradeId=" + studentClassInfo.GradeId
						+ "&ClassId=" + studentClassInfo.ClassId + "&Name=" + Server.UrlEncode(Name);
					BtnAdd.PostBackUrl =
						"Student.aspx?Action=Add&SchoolId=" + schoolid + "&GradeId=" + studentClassInfo.GradeId
						+ "&ClassId=" + studentClassInfo.ClassId + "&Name=" + Server.UrlEncode(Name);
					BtnView.PostBackUrl =
						"StudentManager.aspx?SchoolId=" + schoolid + "&GradeId=" + studentClassInfo.GradeId
						+ "&ClassId=" + studentClassInfo.ClassId + "&Name=" + Server.UrlEncode(Name);
					// A status other than 1, 2 or 3 matches no case in the switch below. Delete
					// then stays enabled and the other buttons keep their state.
					BtnDelete.Enabled = true;
					this.EgvClassManager.RowDblclickUrl =
						"StudentManager.aspx?SchoolId=" + schoolid + "&GradeId=" + studentClassInfo.GradeId
						+ "&ClassId=" + studentClassInfo.ClassId + "&Name=" + Server.UrlEncode(Name);
					int status = Bll.Ssms.Grade.GetStatusByGradeId(studentClassInfo.GradeId);
					switch (status)
					{
						case 1://正常
							BtnModify.Enabled = true;
							BtnDelete.Enabled = true;
							BtnAdd.Enabled = true;
							BtnView.Enabled = true;
							break;
						case 2://冻结
							BtnModify.Enabled = false;
							BtnDelete.Enabled = false;
							BtnView.Enabled = true;
							BtnAdd.Enabled = false;
							break;
						case 3://删除
							BtnModify.Enabled = false;
							BtnDelete.Enabled = false;
							BtnAdd.Enabled = false;
							BtnView.Enabled = false;
							break;
					};
					// The confirm prompt is attached only when Delete stays enabled, which happens
					// under status 1 or an unmatched status.
					if (BtnDelete.Enabled)
					{
						BtnDelete.OnClientClick = "return confirm('删除此记录将会删除所属级联数据，确定要删除此记录吗？');";
					}
					LblMasterTeacher.Text = Bll.Ssms.Teacher.GetTeacherNameByTeacherId(studentClassInfo.MasterTeacherId);

				}
			}

		}
		#endregion

		#region EgvClassManager批量删除操作
		protected void EBtnBatchDelete_Click(object sender, EventArgs e)
		{
			// SelectList holds the ticked class ids as one string, which is passed whole to the
			// Bll delete.
			string strItemId = EgvClassManager.SelectList.ToString();
			CheckSelectListIsEmpty(strItemId, "<li>对不起，您还没选择要删除的班级！</li>");

			bool result = Bll.Ssms.StudentClass.Delete(strItemId);
			if (result)
			{
				// result=True makes the reloaded page refresh the left-frame tree.
				BasePage.ResponseRedirect("StudentClassManager.aspx?SchoolId=" + RequestInt32("SchoolId") + "&GradeId="
					+ RequestInt32("GradeId") + "&Name=" + ViewState["gradesitemapname"] + "&result=True");
			}
			else
			{
				WriteErrMsg("<li>删除失败！</li>");
			}
		}
		private void CheckSelectListIsEmpty(string strItemId, string errorMsg)
		{
			if (string.IsNullOrEmpty(strItemId))
			{
				WriteErrMsg(errorMsg);
				return;
			}
		}

		#endregion

		//保存GridView界面的排序数据
		protected void BtnSaveSort_Click(object sender, EventArgs e)
		{
			// Each row's dropdown value, which is 1-based, becomes the order id of the class keyed
			// at the same row index. The rows and DataKeys therefore come from the same binding.
			foreach (GridViewRow gvr in EgvClassManager.Rows)
			{
				if (gvr.RowType == DataControlRowType.DataRow)
				{
					DropDownList ddlorder = (DropDownList)gvr.FindControl("DropOrderId");
					int orderid = DataConverter.CLng(ddlorder.SelectedValue);
					int classid = DataConverter.CLng(EgvClassManager.DataKeys[gvr.RowIndex].Value);
					Bll.Ssms.StudentClass.SetOrderId(classid, orderid);
				}

			}
			// Rebinds so the grid shows the saved order, then reloads the tree.
			EgvClassManager.DataBind();
			Page.ClientScript.RegisterStartupScript(GetType(), "StudentClassManager", "<script>parent.frames['left'].location = 'SsmsNodeTree.aspx'; </script>");

		}
		/// <summary>
		/// 获取学生学号
		/// </summary>
		public static string ShowStudentNum(int schoolId, int gradeId, int classId)
		{
			string studentNum = string.Empty;
			string schoolCode = Bll.Ssms.School.GetSchoolCodeBySchoolId(schoolId);
			string gradeCode = Bll.Ssms.Grade.GetGradeCodeByGradeId(gradeId);
			string classCode = Bll.Ssms.StudentClass.GetClassCodeByClassId(classId);
			// The prefix joins the school, grade and class codes with no separator. For example,
			// codes "01", "2" and "05" give "01205".
			studentNum = schoolCode + gradeCode + classCode;
			return studentNum;
		}

		/// <summary>
		/// 获取学校名称
		/// </summary>
		protected string ShowSchoolName(int schoolId)
		{
			return Bll.Ssms.School.GetSchoolNameById(schoolId);
		}

		protected int GetSchoolIdByGradeId(int gradeId)
		{
			return Bll.Ssms.Grade.GetSchoolIdByGradeId(gradeId);
		}
		/// <summary>
		/// 截取字符串，超过8个字符时截断并加上省略号
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		protected string youstring(string str)
		{
			// A string over 8 characters keeps its first 8 plus "...", so a 10-character name
			// shows as 11 characters. A null str throws.
			if (str.Length > 8)
			{
				string strnew = str.Substring(0, 8);
				return strnew + "...";
			}
			else
			{
				return str;
			}
		}

		protected void btnAdd_Click(object sender, EventArgs e)
		{
			// The ids come from ViewState set on first load. A missing id was stored there as -1.
			string pageurl = "StudentClass.aspx?Action=Add&SchoolId=" + DataConverter.CLng(ViewState["SchoolId"]);
			pageurl = pageurl + "&GradeId=" + DataConverter.CLng(ViewState["GradeId"]);
			pageurl = pageurl + "&Name=" + ViewState["gradesitemapname"];

			BasePage.ResponseRedirect(pageurl);
		}
	}
}
