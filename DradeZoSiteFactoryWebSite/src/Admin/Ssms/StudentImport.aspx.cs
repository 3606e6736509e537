/*
 * Runs a two-step wizard that imports students from an uploaded Excel file into a school, grade
 * and class. The first Next saves the upload under ~/Temp and reads the sheet's column headers. A
 * repeater then offers, for each of twelve student fields, a dropdown of those headers,
 * preselecting a header whose name matches exactly. Finish turns the choices into a table mapping
 * Excel columns to database fields and passes it, the saved path and the ids to the Bll batch
 * import. The path, the field table and the headers live in ViewState between the steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
	/// <summary>
	/// StudentImport 的摘要说明
	/// </summary>
	public partial class StudentImport : AdminPage
	{
		/// <summary>
		/// Set on the first Next. Reading it before then throws, because the ViewState entry is
		/// null.
		/// </summary>
		private string FileSource
		{
			set { ViewState["FileSource"] = value; }
			get
			{
				return ViewState["FileSource"].ToString();
			}
		}

		private DataTable TableFields
		{
			set { ViewState["TableFields"] = value; }
			get { return (DataTable)ViewState["TableFields"]; }
		}
		private ArrayList ExcelFields
		{
			set { ViewState["ExcelFields"] = value; }
			get { return (ArrayList)ViewState["ExcelFields"]; }
		}
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// The ids are kept on first load because the Finish postback converts them back
				// from ViewState.
				ViewState["SchoolId"] = RequestInt32("SchoolId", -1);
				ViewState["GradeId"] = RequestInt32("GradeId", -1);
				ViewState["ClassId"] = RequestInt32("ClassId", -1);
			}
		}
		protected void WzdStudentImport_NextButtonClick(object sender, WizardNavigationEventArgs e)
		{
			if (!UpExcellFile.HasFile)
			{
				WriteErrMsg("<li>请选择你要上传的文件！</li>");
			}
			// The separator is trimmed so the folder matches what GetDirectoryName returns. Only a
			// bare file name is kept, and the full path must sit directly in ~/Temp. An empty name
			// and a file that is not .xls or .xlsx are rejected.
			string tempFolder = Path.GetFullPath(Server.MapPath("~/Temp/")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string fileName = Path.GetFileName(UpExcellFile.PostedFile.FileName);
			string fullPath = string.IsNullOrEmpty(fileName) ? string.Empty : Path.GetFullPath(Path.Combine(tempFolder, fileName));
			if (string.IsNullOrEmpty(fullPath)
				|| !string.Equals(Path.GetDirectoryName(fullPath), tempFolder, StringComparison.OrdinalIgnoreCase)
				|| !(string.Equals(Path.GetExtension(fileName), ".xls", StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Path.GetExtension(fileName), ".xlsx", StringComparison.OrdinalIgnoreCase)))
			{
				WriteErrMsg("<li>请选择你要上传的文件！</li>");
				return;
			}
			FileSource = fullPath;
			UpExcellFile.PostedFile.SaveAs(FileSource);                         //保存文件

			// These twelve descriptions stay in the same order as the column names in
			// GetTableFields, which pairs the two arrays by index.
			string[] fileDescription = { "学生姓名", "学号", "性别", "民族", "籍贯", "政治面貌", "出生日期", "入学日期", "家长姓名", "家庭地址", "联系电话", "备注" };
			TableFields = GetTableFields(fileDescription);
			List<string> FieldsDescription = new List<string>(fileDescription);
			ExcelFields = Bll.Ssms.Student.GetExcelFields(FileSource);
			// A header list with a single entry is treated as a bad file or a wrong file type.
			if (ExcelFields.Count == 1)
			{
				WriteErrMsg("导入的数据文件有错误或输入了错误的文件类型，请从新选择正确的数据文件！");
			}
			RepeaterExcelFields.DataSource = FieldsDescription;
			RepeaterExcelFields.DataBind();
		}
		protected void RepeaterExcelFields_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				Literal Ltl_TableField = (Literal)e.Item.FindControl("LiteralTableField");
				DropDownList drop_ExcelFields = (DropDownList)e.Item.FindControl("DropExcelFields");
				Ltl_TableField.Text = e.Item.DataItem.ToString();
				drop_ExcelFields.DataSource = ExcelFields;
				for (int i = 0; i < ExcelFields.Count; i++)
				{
					// SelectedValue is set before DataBind. The list keeps that value and selects
					// the matching header once its items exist.
					if (string.Compare(ExcelFields[i].ToString(), e.Item.DataItem.ToString(), StringComparison.Ordinal) == 0)
					{
						drop_ExcelFields.SelectedValue = ExcelFields[i].ToString();
					}
				}
				drop_ExcelFields.DataBind();
			}
		}

		protected void WzdStudentImport_FinishButtonClick(object sender, WizardNavigationEventArgs e)
		{
			DataTable Fields = new DataTable();
			Fields.Columns.Add("FieldValueName", typeof(string));
			Fields.Columns.Add("FieldName", typeof(string));
			for (int i = 0; i < RepeaterExcelFields.Items.Count; i++)
			{
				string FieldValueName = ((DropDownList)RepeaterExcelFields.Items[i].FindControl("DropExcelFields")).SelectedValue;
				DataRow drw = Fields.NewRow();
				string Description = ((Literal)RepeaterExcelFields.Items[i].FindControl("LiteralTableField")).Text;
				drw[0] = FieldValueName;

				DataTable dt = TableFields;    //获取已创建的table
				// Looks up the English field name by its description. A description with no match
				// leaves FieldName unset in that row.
				DataRow[] drs = dt.Select("Description='" + Description + "'");    //过滤table
				if (drs.Length > 0)
					drw[1] = drs[0][0]; //将查询出来的Name值赋给字段名
				Fields.Rows.Add(drw);
			}
			// Returns the number of students imported. MessgeOfBatchImport is appended to the
			// success text.
			int num = Bll.Ssms.Student.BatchImport(Fields, FileSource, DataConverter.CLng(ViewState["SchoolId"]), DataConverter.CLng(ViewState["GradeId"]), DataConverter.CLng(ViewState["ClassId"]));
			WriteSuccessMsg("成功导入学生" + num.ToString() + "个！" + Bll.Ssms.Student.MessgeOfBatchImport, "StudentManager.aspx?SchoolId=" + RequestInt32("SchoolId") + "&GradeId=" + RequestInt32("GradeId")
				+ "&ClassId=" + RequestInt32("ClassId") + "&Name=" + Server.UrlEncode(RequestString("Name")));
		}

		private DataTable GetTableFields(string[] fieldsDescription)
		{
			// Row i pairs fields[i] with fieldsDescription[i], so the array passed in needs at
			// least twelve entries.
			string[] fields = {"StudentName", "StudentNumber", "Sex", "Folk", "Place", "Politics", "Birthday", "Enrollment", 
								"Housemaster", "HouseAddress", "TelNum", "Remark"
							  };
			DataTable dt = new DataTable();
			dt.Columns.Add("Name", typeof(string));
			dt.Columns.Add("Description", typeof(string));

			for (int i = 0; i < fields.Length; i++)    //遍历数组        
			{
				DataRow drw = dt.NewRow();
				drw[0] = fields[i];
				drw[1] = fieldsDescription[i];
				dt.Rows.Add(drw);
			}


			return dt;
		}


	}
}
