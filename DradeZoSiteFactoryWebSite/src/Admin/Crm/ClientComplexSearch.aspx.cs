/*
 * Collects the criteria of an advanced client search from a form and passes them to
 * ClientManage.aspx as a table of conditions. Page_Load fills the choice dropdowns once. It also
 * records in ViewState whether the user may search by any owner. On search, the client, company
 * and contacter sections each append rows through AddRow, which drops blank or "-1" entries and
 * normalises values by their type tag. The finished table travels in HttpContext.Items, so it is
 * only available to the target page because the request is continued with Server.Transfer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    ///<summary>
    ///复杂查询客户
    ///</summary>   
    public partial class ClientComplexSearch : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Each list gets a leading "所有类型" item with value -1 from DropDownListDataBind,
                // which AddRow later treats as no filter.
                DropDownListDataBind("PE_Client", "Area", DropArea);
                DropDownListDataBind("PE_Client", "ClientField", DropClientField);
                DropDownListDataBind("PE_Client", "ValueLevel", DropValueLevel);
                DropDownListDataBind("PE_Client", "CreditLevel", DropCreditLevel);
                DropDownListDataBind("PE_Client", "Importance", DropImportance);
                DropDownListDataBind("PE_Client", "ConnectionLevel", DropConnectionLevel);
                DropDownListDataBind("PE_Client", "SourceType", DropSourceType);
                DropDownListDataBind("PE_Client", "PhaseType", DropPhaseType);
                DropDownListDataBind("PE_Client", "GroupID", DropGroupID);

                DropDownListDataBind("PE_Company", "StatusInField", DropStatusInField);
                DropDownListDataBind("PE_Company", "CompanySize", DropCompanySize);
                DropDownListDataBind("PE_Company", "ManagementForms", DropManagementForms);

                DropDownListDataBind("PE_Contacter", "InCome", DropIncome);
                DropDownListDataBind("PE_Contacter", "Education", DropEducation);

                // HasPermissions is cast back to bool in AddClientFields on every search, so it
                // has to be set here on first load. It stays true for super admins and holders of
                // Client_All_Client; otherwise the owner box is disabled and the owner condition
                // is forced from the user's rights.
                ViewState["HasPermissions"] = true;
                if (!PEContext.Current.Admin.IsSuperAdmin && !RolePermissions.AccessCheck(OperateCode.Client_All_Client))
                {
                    TxtOwner.Enabled = false;
                    ViewState["HasPermissions"] = false;
                }
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Each row is one condition: column name, value, a type tag that drives conversion in
            // AddRow, an operator and the table alias it applies to. All five columns are strings.
            var dt = new DataTable("ClientComplexSearch");
            dt.Columns.Add("FieldName", typeof(string));
            dt.Columns.Add("FieldValue", typeof(string));
            dt.Columns.Add("DataType", typeof(string));
            dt.Columns.Add("Operator", typeof(string));
            dt.Columns.Add("TableName", typeof(string));

            // Company and contacter rows are only added when their client-type radio button is
            // checked, so with neither checked the search carries no ClientType condition.
            AddClientFields(dt);
            AddCompanyFields(dt);
            AddContacterFields(dt);

            // HttpContext.Items lasts for the current request only, and ClientManage.aspx reads
            // the conditions under this key.
            HttpContext.Current.Items["ComplexSearchDataTable"] = dt;

            Server.Transfer("ClientManage.aspx?SearchType=99"); //注:使用Server.Transfer才能不丢失客户端状态，否则要用到session
        }

        //客户基本信息
        private void AddClientFields(DataTable dt)
        {
            const string tableName = "client";
            AddRow(dt, "ClientName", TxtClientName.Text, "string", "like", tableName);
            AddRow(dt, "ShortedForm", TxtShortedForm.Text, "string", "like", tableName);
            AddRow(dt, "ClientNum", TxtClientNum.Text, "string", "like", tableName);

            // The selected parent client becomes an int equality; an empty or "-1" key adds no
            // row.
            AddRow(dt, "ParentID", ClientSelect.DataKey.ToString(), "int", "=", tableName);
            var hasPermissions = (bool)ViewState["HasPermissions"];//该客户所有者字段是否可读
            if (hasPermissions)
            {
                // Owner rows carry an empty table alias, unlike the other client fields.
                AddRow(dt, "Owner", TxtOwner.Text, "string", "=", "");
            }
            else
            {
                // Without the all-clients right, the user's own rights restrict the search.
                // Client_MyClient adds Owner equal to the current admin name, and
                // Client_CommonClient adds ViewCommon IS NULL. A user with both rights gets both
                // rows; a user with neither gets no owner condition.
                if (RolePermissions.AccessCheck(OperateCode.Client_MyClient))
                {
                    AddRow(dt, "Owner", PEContext.Current.Admin.AdminName, "string", "=", "");
                }
                if (RolePermissions.AccessCheck(OperateCode.Client_CommonClient))
                {
                    AddRow(dt, "ViewCommon", "NULL", "string", "IS", "");
                }
            }

            foreach (System.Web.UI.Control ctrl in TBodyClient.Controls)
            {
                // Only controls of exactly DropDownList type are picked up. The field name is the
                // ID after its four-character prefix, so DropArea becomes Area, and a new dropdown
                // in TBodyClient needs an ID of that form.
                if (ctrl.GetType() == typeof(DropDownList))
                    AddRow(dt, ctrl.ID.Substring(4), ((DropDownList)ctrl).SelectedValue, "int", "=", tableName);

            }
        }

        //单位信息
        private void AddCompanyFields(DataTable dt)
        {
            if (RadClientTypeCompany.Checked)
            {
                const string tableName = "company";
                // ClientType 0 marks a company client and is written against the client alias, not
                // company.
                AddRow(dt, "ClientType", "0", "int", "=", "client");
                AddRow(dt, "Province", Region1.Province, "string", "=", tableName);
                AddRow(dt, "City", Region1.City, "string", "=", tableName);
                AddRow(dt, "Address", TxtAddress.Text, "string", "like", tableName);
                AddRow(dt, "ZipCode", TxtZipCode.Text, "string", "=", tableName);
                //电话、传真
                AddRow(dt, "Phone", TxtPhone.Text, "string", "like", tableName);
                AddRow(dt, "Fax", TxtFax.Text, "string", "like", tableName);
                AddRow(dt, "BankOfDeposit", TxtBankOfDeposit.Text, "string", "like", tableName);
                AddRow(dt, "BankAccount", TxtBankAccount.Text, "string", "=", tableName);
                AddRow(dt, "TaxNum", TxtTaxNum.Text, "string", "=", tableName);
                AddRow(dt, "Homepage", TxtHomepage.Text, "string", "like", tableName);
                AddRow(dt, "BusinessScope", TxtBusinessScope.Text, "string", "like", tableName);
                AddRow(dt, "StatusInField", DropStatusInField.SelectedValue, "int", "=", tableName);
                AddRow(dt, "CompanySize", DropCompanySize.SelectedValue, "int", "=", tableName);
                AddRow(dt, "ManagementForms", DropManagementForms.SelectedValue, "int", "=", tableName);
                // The comparison operator for annual sales and registered capital comes from the
                // selected value of the paired dropdown instead of a fixed string.
                AddRow(dt, "AnnualSales", TxtAnnualSales.Text, "int", DropAnnualSales.SelectedValue, tableName);
                AddRow(dt, "RegisteredCapital", TxtRegisteredCapital.Text, "int", DropRegisteredCapital.SelectedValue, tableName);
            }
        }

        //联系人信息
        private void AddContacterFields(DataTable dt)
        {
            if (RadClientTypePerson.Checked)
            {
                const string tableName = "contacter";
                // ClientType 1 marks a person client, again against the client alias.
                AddRow(dt, "ClientType", "1", "int", "=", "client");
                AddRow(dt, "Province", Region1.Province, "string", "=", tableName);
                AddRow(dt, "City", Region1.City, "string", "=", tableName);
                AddRow(dt, "Sex", RadlSex.SelectedValue, "int", "=", tableName);
                AddRow(dt, "Marriage", RadlMarriage.SelectedValue, "int", "=", tableName);
                AddRow(dt, "Education", DropEducation.SelectedValue, "int", "=", tableName);
                AddRow(dt, "Income", DropIncome.SelectedValue, "int", "=", tableName);
                AddRow(dt, "Birthday", DpkBirthday.Text, "dateTime", "=", tableName);

                foreach (System.Web.UI.Control ctrl in TBodyPerson.Controls)
                {
                    // Text boxes in TBodyPerson become like-conditions named by the ID minus its
                    // three-character prefix. The fax and homepage boxes are mapped by hand, since
                    // TxtContacterFax would otherwise give ContacterFax and TxtHomepage0 would
                    // give Homepage0.
                    if (ctrl.GetType() == typeof(Framework.Controls.ExtendedTextBox) || ctrl.GetType() == typeof(TextBox))
                    {

                        if (ctrl.ID == "TxtContacterFax")
                        {//传真和主页name属性要加前缀
                            AddRow(dt, "Fax", TxtContacterFax.Text, "string", "like", tableName);
                        }
                        else if (ctrl.ID == "TxtHomepage0")
                        {
                            AddRow(dt, "Homepage", TxtHomepage0.Text, "string", "like", tableName);
                        }
                        else
                        {
                            AddRow(dt, ctrl.ID.Substring(3), ((TextBox)ctrl).Text, "string", "like", tableName);
                        }
                    }
                }
            }
        }


        //增加行
        private static void AddRow(DataTable dt, string name, string value, string datatype, string op, string type)
        {
            // Blank values and the -1 of the "所有类型" default mean no filter, so no row is added;
            // this check runs on the raw value, before Trim.
            if (string.IsNullOrEmpty(value) || value == "-1") return;
            switch (datatype)
            {
                // Dates are parsed with DataConverter.CDate and rewritten with ToShortDateString,
                // which follows the current culture's short date format.
                case "dateTime":
                    value = DataConverter.CDate(value).ToShortDateString();
                    break;
                // Numbers are passed through DataConverter.CLng and stored as its string form.
                case "int":
                    value = DataConverter.CLng(value).ToString();
                    break;
                // Strings pass through DataSecurity.FilterBadChar; any other type tag leaves the
                // value as given.
                case "string":
                    value = DataSecurity.FilterBadChar(value);
                    break;
                default:
                    break;
            }

            var dr = dt.NewRow();
            dr["FieldName"] = name;
            dr["FieldValue"] = value.Trim();
            dr["DataType"] = datatype;
            dr["Operator"] = op;
            dr["TableName"] = type;
            dt.Rows.Add(dr);
        }

        //获得选项信息
        private void DropDownListDataBind(string tableName, string fieldName, ListControl drop)
        {
            // Loads the dictionary values for one table field and inserts a default item at
            // position 0 with value -1. It then binds the list's text and value to the entries'
            // DataTextField and DataValueField properties.
            var defaultInfo = new ChoicesetValueInfo();
            ChoicesetValueInfoCollection entities = Choiceset.GetDictionaryFieldValueByName(tableName, fieldName);

            defaultInfo.DataTextField = "所有类型";
            defaultInfo.DataValueField = -1;
            defaultInfo.IsDefault = false;
            entities.Insert(0, defaultInfo);
            drop.DataSource = entities;
            drop.DataTextField = "DataTextField";
            drop.DataValueField = "DataValueField";
            drop.DataBind();
        }
    }
}
