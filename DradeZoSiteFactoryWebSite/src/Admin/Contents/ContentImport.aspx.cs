/*
 * Drives a wizard that imports rows from an uploaded Excel sheet as content items of a chosen node
 * and content model. The first step saves the upload to a temp .xls path and keeps that path and
 * the sheet's column headers in view state. A repeater then shows one row per model field, each
 * with a drop-down of those headers. Finishing reads sheet1 through OLE DB and checks that
 * required fields are mapped. Each sheet row then becomes a name/value/type/level table that is
 * stored, rendered to HTML and credited to the importing admin's user record.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.StaticHtml;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.WebSite.Controls.FieldControl;
using DradeZo.SiteFactory.Web.UI;
using Nodes = DradeZo.SiteFactory.Bll.Contents.Nodes;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class ContentImport : AdminPage
    {

        /// <summary>
        /// Kept in view state so the temp file path from the upload step survives until the finish
        /// postback; the getter calls ToString and so needs the setter to have run first.
        /// </summary>
        private string FileSource
        {
            get { return ViewState["FileSource"].ToString(); }
            set { ViewState["FileSource"] = value; }
        }

        /// <summary>
        /// Sheet headers read in the upload step; every repeater row's drop-down is bound to this
        /// list when the field rows are bound.
        /// </summary>
        private ArrayList ExcelFields
        {
            get { return (ArrayList)ViewState["ExcelFields"]; }
            set { ViewState["ExcelFields"] = value; }
        }


        #region Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request fills the node list; the explicit handler call then loads the
            // models for whichever node is selected by default.
            if (!IsPostBack)
            {
                DropContentNodeList.DataSource = Nodes.GetNodeNameForContainerItems();
                DropContentNodeList.DataBind();
                DropContentNodeList_SelectedIndexChanged(sender, e);
            }
        }
        #endregion

        #region 内容节点
        protected void DropContentNodeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The boolean argument is passed on to the model lookup for the selected node id,
            // converted with CLng.
            DropModelList.DataSource = ModelManager.GetContentModelListByNodeId(DataConverter.CLng(DropContentNodeList.SelectedValue), true);
            DropModelList.DataBind();
        }
        #endregion

        #region WizardStep1
        protected void WzdContentImport_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            if (!UpExcellFile.HasFile)
            {
                WriteErrMsg("<li>请选择你要上传的文件！</li>");
            }
            // A 32-digit hex GUID ("N" format, no hyphens) gives each upload its own file under
            // ~/Temp, so concurrent imports do not overwrite each other.
            FileSource = Server.MapPath("~/Temp/" + Guid.NewGuid().ToString("N") + ".xls");
            UpExcellFile.PostedFile.SaveAs(FileSource);

            ExcelFields = Product.GetExcelFields(FileSource);
            // A header list with exactly one entry is reported as a wrong or damaged data file.
            if (ExcelFields.Count == 1)
            {
                WriteErrMsg("导入的数据文件有错误或输入了错误的文件类型，请从新选择正确的数据文件！");
            }

            // The mapping rows come from the fields of the selected model, not from the sheet, so
            // each model field gets one drop-down of sheet columns.
            RepeaterExcelFields.DataSource = Field.GetFieldList(DataConverter.CLng(DropModelList.SelectedValue), false);
            RepeaterExcelFields.DataBind();

        }
        #endregion
        #region RepeaterExcelFields
        protected void RepeaterExcelFields_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var field = (FieldInfo)e.Item.DataItem;

                var hdnFieldName = e.Item.FindControl("HdnFieldName") as HiddenField;
                var hdnFieldType = e.Item.FindControl("HdnFieldType") as HiddenField;
                var hdnFieldLevel = e.Item.FindControl("HdnFieldLevel") as HiddenField;
                var hdnEnableNull = e.Item.FindControl("HdnEnableNull") as HiddenField;
                var hdnFieldTemp = e.Item.FindControl("HdnFieldTemp") as HiddenField;

                // Node, info and special fields are hidden but stay in the repeater's Items, so
                // the finish step still walks them and fills their values from the page instead of
                // the sheet.
                switch (field.FieldType)
                {
                    case FieldType.NodeType:
                    case FieldType.InfoType:
                    case FieldType.SpecialType:
                        e.Item.Visible = false;
                        break;
                    case FieldType.TitleType:
                        // When the title field's fourth setting is true, the hidden flag makes the
                        // import add a PinyinTitle row built from the title.
                        if (field.Settings.Count > 3 && DataConverter.CBoolean(field.Settings[3]))
                            hdnFieldTemp.Value = "true";
                        break;

                }

                hdnFieldName.Value = field.FieldName;
                hdnFieldType.Value = field.FieldType.ToString();
                hdnFieldLevel.Value = field.FieldLevel.ToString();

                var literalTableField = (Literal)e.Item.FindControl("LiteralTableField");
                var literalShowNotes = (Literal)e.Item.FindControl("LiteralShowNotes");
                var dropExcelFields = (DropDownList)e.Item.FindControl("DropExcelFields");

                literalTableField.Text = field.FieldAlias;
                dropExcelFields.DataSource = ExcelFields;
                for (int i = 0; i < ExcelFields.Count; i++)
                {
                    // Ordinal comparison needs an exact, case-sensitive match between a sheet
                    // header and the field alias. The value is set before DataBind, and
                    // DropDownList holds it as a pending selection until its items exist.
                    if (string.Compare(ExcelFields[i].ToString(), field.FieldAlias, StringComparison.Ordinal) == 0)
                    {
                        dropExcelFields.SelectedValue = ExcelFields[i].ToString();
                    }
                }
                dropExcelFields.DataBind();
                // Fields with EnableNull true get the red asterisk, and the finish step rejects
                // them if left on "不导入此项".
                if (field.EnableNull)
                {
                    hdnEnableNull.Value = "true";
                    literalShowNotes.Text = "&nbsp;<span style='color:red;'>*</span>";
                }

            }
        }
        #endregion

        #region 导入数据
        protected void WzdContentImport_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // HDR=Yes makes the first sheet row the column headers that GetExcelFieldValue looks
            // up by name; IMEX=1 makes the Jet provider read mixed-type columns as text.
            string connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FileSource;
            connstr += ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\"";
            var myconn = new OleDbConnection(connstr);
            const string strExcel = "select * from [sheet1$]";
            var myCommand = new OleDbDataAdapter(strExcel, myconn);
            var myDataSet = new DataSet();

            try
            {
                myCommand.Fill(myDataSet, "ss");
            }
            catch (OleDbException)
            {
                WriteErrMsg("<li>获取Excel文件信息数据失败，请检查路径是否正确！</li>");
            }
            int successItems = 0;
            var strErr = new StringBuilder();


            foreach (RepeaterItem item in RepeaterExcelFields.Items)
            {
                var hdnFieldName = item.FindControl("HdnFieldName") as HiddenField;
                var hdnEnableNull = item.FindControl("HdnEnableNull") as HiddenField;
                var dropExcelFields = item.FindControl("DropExcelFields") as DropDownList;
                // Node, special and info fields are skipped because their values come from the
                // page controls. Any other flagged field still on "不导入此项" adds one message, and
                // all messages are shown together.
                if (hdnFieldName.Value != "NodeId" && hdnFieldName.Value != "SpecialId" && hdnFieldName.Value != "InfoId" &&
                    DataConverter.CBoolean(hdnEnableNull.Value) && dropExcelFields.SelectedValue == "不导入此项")
                {
                    strErr.Append("<li>" + hdnFieldName.Value + "为必填项，必须导入此项目！</li>");
                }
            }
            if (!string.IsNullOrEmpty(strErr.ToString()))
            {
                WriteErrMsg(strErr.ToString(), "ContentImport.aspx");
            }

            // Each data row below the header is imported independently. A failed Add only adds a
            // message, so with five rows where the third fails, the result reports 4 successes and
            // "第3条" failed.
            for (int i = 0; i < myDataSet.Tables[0].Rows.Count; i++)
            {
                DataRow rows = myDataSet.Tables[0].Rows[i];
                DataTable dataTable = GetDataTableFromRepeater(rows);
                if (ContentManage.Add(DataConverter.CLng(DropModelList.SelectedValue), dataTable))
                {
                    // Experience and HTML generation run only after ContentManage.Add returns
                    // true, using the same field table that was added.
                    SavePresentExp(dataTable);
                    HtmlContent.CreateHtml(dataTable);
                    successItems++;
                }
                else
                {
                    strErr.Append("<li>Excel 中第" + (i + 1) + "条信息导入失败！</li>");
                }
            }

            WriteSuccessMsg("<li>成功导入信息" + successItems + "个！</li>" + strErr, "ContentImport.aspx");
        }

        #region 得到上传信息前期处理
        /// <summary>
        /// Builds the FieldName/FieldValue/FieldType/FieldLevel table for one sheet row, one entry
        /// per repeater item plus the extra rows added below.
        /// </summary>
        private DataTable GetDataTableFromRepeater(DataRow rows)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("FieldName");
            dataTable.Columns.Add("FieldValue");
            dataTable.Columns.Add("FieldType");
            dataTable.Columns.Add("FieldLevel");
            foreach (RepeaterItem item in RepeaterExcelFields.Items)
            {
                var hdnFieldName = item.FindControl("HdnFieldName") as HiddenField;
                var hdnFieldType = item.FindControl("HdnFieldType") as HiddenField;
                var hdnFieldLevel = item.FindControl("HdnFieldLevel") as HiddenField;
                var hdnFieldTemp = item.FindControl("HdnFieldTemp") as HiddenField;
                var dropExcelFields = item.FindControl("DropExcelFields") as DropDownList;
                switch (hdnFieldType.Value)
                {
                    case "NodeType":
                        // The node value comes from the node drop-down, and an empty infoid row of
                        // InfoType is added next to it.
                        AddNewRows(dataTable, hdnFieldName.Value, DropContentNodeList.SelectedValue, FieldType.NodeType, DataConverter.CLng(hdnFieldLevel.Value));
                        AddNewRows(dataTable, "infoid", "", FieldType.InfoType, 0);
                        break;
                    case "SpecialType":
                        AddNewRows(dataTable, hdnFieldName.Value, SpecialType1.FieldValue, FieldType.SpecialType, DataConverter.CLng(hdnFieldLevel.Value));
                        break;
                    case "KeywordType":
                        // The mapped keyword text is passed through ReplaceDoubleChar with a space
                        // and '|' before being stored.
                        AddNewRows(dataTable, hdnFieldName.Value, StringHelper.ReplaceDoubleChar(GetExcelFieldValue(rows, dropExcelFields.SelectedValue, hdnFieldName.Value, string.Empty), ' ', '|'), FieldType.KeywordType, DataConverter.CLng(hdnFieldLevel.Value));
                        break;
                    case "TitleType":
                        string strTitle = GetExcelFieldValue(rows, dropExcelFields.SelectedValue, hdnFieldName.Value, string.Empty);
                        AddNewRows(dataTable, hdnFieldName.Value, strTitle, FieldType.TitleType, DataConverter.CLng(hdnFieldLevel.Value));
                        if (DataConverter.CBoolean(hdnFieldTemp.Value) && !string.IsNullOrEmpty(strTitle))
                        {
                            AddNewRows(dataTable, "PinyinTitle", ChineseSpell.MakeSpellCode(strTitle, SpellOptions.FirstLetterOnly), FieldType.TextType, 0);
                        }
                        break;
                    default:
                        // Any other type name is parsed back into FieldType from the string
                        // written when the item was bound.
                        AddNewRows(dataTable, hdnFieldName.Value, GetExcelFieldValue(rows, dropExcelFields.SelectedValue, hdnFieldName.Value, string.Empty), (FieldType)Enum.Parse(typeof(FieldType), hdnFieldType.Value), DataConverter.CLng(hdnFieldLevel.Value));
                        break;
                }
            }
            AddNewRows(dataTable, "Inputer", PEContext.Current.Admin.UserName, FieldType.TextType, 0);
            // The status value is read from the rows just added; when it is 99, Editor and
            // PassedTime (today as yyyy-MM-dd) rows are appended.
            int status = GetStatusFromDataTable(dataTable);
            if (status == 99)
            {
                AddNewRows(dataTable, "Editor", PEContext.Current.Admin.AdminName, FieldType.TextType, 0);
                AddNewRows(dataTable, "PassedTime", DateTime.Now.ToString("yyyy-MM-dd"), FieldType.DateTimeType, 0);
            }
            return dataTable;
        }
        /// <summary>
        /// FieldType is stored in an untyped column, so the row keeps the enum value as the
        /// column's default string type.
        /// </summary>
        private static void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, FieldType fieldType, int fieldLevel)
        {
            DataRow newRows = dataTable.NewRow();
            newRows["FieldName"] = fieldName;
            newRows["FieldValue"] = fieldValue;
            newRows["FieldType"] = fieldType;
            newRows["FieldLevel"] = fieldLevel;
            dataTable.Rows.Add(newRows);
        }

        private static string GetExcelFieldValue(DataRow rows, string fieldAlias, string fieldname, string defaultValue)
        {
            string result = defaultValue;
            string fields = "不导入此项";
            // The spreadsheet column is looked up by the column chosen in the drop-down. If no
            // column has that header, the "不导入此项" marker is used and the default value is
            // returned.
            if (rows.Table.Columns[fieldAlias] != null)
            {
                fields = fieldAlias;
            }
            // Reaches the row only when a matching header was found above; otherwise result stays
            // at the default.
            if (String.Compare("不导入此项", fields, StringComparison.CurrentCulture) != 0)
            {
                result = rows[fields].ToString();
                // A field named "stars" (any case) must convert to 1–5; "7" or "abc" (CLng gives a
                // value outside that range) falls back to the default.
                if (String.Compare(fieldname, "stars", true) == 0)
                {
                    int stars = DataConverter.CLng(result);
                    if (stars < 1 || stars > 5)
                    {
                        result = defaultValue;
                    }
                }
            }

            // Empty cells also fall back to the default value.
            if (string.IsNullOrEmpty(result))
            {
                result = defaultValue;
            }
            return result;
        }
        #endregion

        #region 增加用户经验
        /// <summary>
        /// Looks up the admin's user record by user name and updates its counters once per imported
        /// item; no update is made when that record is null.
        /// </summary>
        private void SavePresentExp(DataTable dataTable)
        {
            string userName = PEContext.Current.Admin.UserName;
            UserInfo user = Users.GetUsersByUserName(userName);
            if (!user.IsNull)
            {
                int status = GetStatusFromDataTable(dataTable);

                var up = user.UserPurview;
                // With no purview record, MaxPublicInfoOneDay is set to -1 and the experience
                // multiplier to 1.
                if (up.IsNull)
                {
                    up.MaxPublicInfoOneDay = -1;
                    up.GetExp = 1; 
                }
                //会员组无经验值
                if (up.GetExp == 0)
                {
                    up.GetExp = 1;
                }

                NodeInfo Node = Nodes.GetCacheNodeById(DataConverter.CLng(DropContentNodeList.SelectedValue));
                // Experience gained is the node's PresentExp times the multiplier; for example
                // PresentExp 5 with GetExp 0 becomes 5 × 1 = 5.
                int MultiValue = Node.Settings.PresentExp*up.GetExp;

                GetGeneralId(dataTable);

                // Only status 99 adds experience and PassedItems; PostItems grows for every
                // imported item.
                if (status == 99)
                {
                    user.UserExp = user.UserExp + MultiValue;
                    user.PassedItems = user.PassedItems + 1;
                }
                user.PostItems = user.PostItems + 1;
                Users.Update(user);
            }
        }
        #endregion

        #region 检测状态
        private static int GetStatusFromDataTable(DataTable dataTable)
        {
            // Select matches FieldName exactly; only the first matching row's FieldValue is read
            // and converted with CLng.
            DataRow[] rows = dataTable.Select("FieldName = 'status'");
            return DataConverter.CLng(rows[0]["FieldValue"].ToString());
        }
        #endregion

        #region 查询GeneralID
        private static int GetGeneralId(DataTable dataTable)
        {
            // Same lookup as the status reader, for the generalId row.
            DataRow[] rows = dataTable.Select("FieldName = 'generalId'");
            return DataConverter.CLng(rows[0]["FieldValue"].ToString());
        }
        #endregion

        #endregion
    }
}
