/*
 * Collects contact search criteria from a form and hands them to the contact list page.
 * BtnSearch_Click turns each filled field into a row of a four-column table (field name, value,
 * data type, operator) through AddRow. It then puts the table in HttpContext.Items and transfers
 * to ContacterManage.aspx with SearchType=100. Server.Transfer keeps the same request, so the
 * table is still in Items there.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
	public partial class ContacterComplexSearch : AdminPage
	{



		protected void Page_Load(object sender, EventArgs e)
		{
			if (!Page.IsPostBack)
			{  
                //绑定下拉菜单
                DropDownListDataBind("PE_Contacter", "InCome", DropIncome);
                DropDownListDataBind("PE_Contacter", "Education", DropEducation);
			}
		}
		protected void BtnSearch_Click(object sender, EventArgs e)
		{
            DataTable table = new DataTable("ContacterComplexSearch");
            table.Columns.Add("FieldName", typeof(System.String));
            table.Columns.Add("FieldValue", typeof(System.String));
            table.Columns.Add("DataType", typeof(System.String));
            table.Columns.Add("Operator",typeof(System.String));
            // The fixed fields are typed and compared with "="; the free-text boxes gathered below
            // are matched with "like".
            AddRow(table, "ClientID", ClientSelect.DataKey, "int", "=");           
			AddRow(table, "ParentID", SelectContacter.DataKey, "int", "=");
			AddRow(table, "UserType", RadlUserType.SelectedValue, "int", "=");
            AddRow(table, "Province", Region1.Province, "string", "=");
            AddRow(table, "City", Region1.City, "string", "=");
            AddRow(table, "Sex", RadlSex.SelectedValue, "int", "=");
            AddRow(table, "Marriage", RadlMarriage.SelectedValue, "int", "=");
            AddRow(table, "Education", DropEducation.SelectedValue, "int", "=");
            AddRow(table, "Income", DropIncome.SelectedValue, "int", "=");
            AddRow(table, "Birthday", DpkBirthday.Text,"dateTime", "=");
			
			//动态控件值 
            foreach (Control f in TBodyPerson.Controls)
			{   //不能用is判断，自定义控件也是TextBox
				if (f.GetType() == typeof(ExtendedTextBox) || f.GetType() == typeof(TextBox))
				{
                    // The field name is the control ID without its three-letter prefix, e.g.
                    // TxtDepartment gives Department, so text box IDs have to match the searched
                    // column names.
                    AddRow(table, f.ID.Substring(3), ((TextBox)f).Text, "string", "like");
				}
			}
            HttpContext.Current.Items["ComplexSearchDataTable"] = table;
            Server.Transfer("ContacterManage.aspx?SearchType=100");
        }
        /// <summary>
        /// 绑定列表
        /// </summary>
        private void DropDownListDataBind(string tableName, string fieldName, ListControl drop)
        {
            ChoicesetValueInfo info = new ChoicesetValueInfo();
            ChoicesetValueInfoCollection infoCollection = Choiceset.GetDictionaryFieldValueByName(tableName, fieldName);
            info.DataTextField = "所有类型";
            info.DataValueField = -1;
            info.IsDefault = false;
            // A leading "all types" entry with value -1 is inserted; AddRow skips -1, so choosing
            // it leaves that field out of the search.
            infoCollection.Insert(0, info);
            drop.DataSource = infoCollection;
            drop.DataTextField = "DataTextField";
            drop.DataValueField = "DataValueField";
            drop.DataBind();
        }
		/// <summary> 
		/// 搜索元素绑定到表
		/// </summary> 
		private void AddRow(DataTable dt, string name, string value, string datatype, string op)
		{
			// Empty values and the -1 placeholder add no row, so only fields the admin actually
			// set become criteria.
			if (string.IsNullOrEmpty(value) || value == "-1")
			{
				return;
			}
			// Values are normalized by type: dates become short date strings, ints pass through
			// CLng, and strings go through FilterBadChar; any other type is kept as entered.
			switch (datatype)
			{
				case "dateTime":
					value = DataConverter.CDate(value).ToShortDateString();
					break;
				case "int":
					value = DataConverter.CLng(value).ToString();
					break;
				case "string":
					value = DataSecurity.FilterBadChar(value);
					break;
			}
            DataRow drow = dt.NewRow();
            drow["FieldName"] = name;
            drow["FieldValue"] = value.Trim();
            drow["DataType"] = datatype;
            drow["Operator"] = op;
            dt.Rows.Add(drow);
		}

	}
}
