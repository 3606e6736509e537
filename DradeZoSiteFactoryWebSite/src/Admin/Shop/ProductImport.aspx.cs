/*
 * Two-step wizard that imports products from an uploaded CSV, XLS or tab-separated text file into
 * a chosen shop node and model. On Next the upload is saved under ~/Temp, and the target fields
 * are built as sixteen fixed product columns plus the model's own fields. The file's header names
 * are read, and a repeater shows one row per target field with a dropdown of source columns,
 * preselected by exact name or by per-format aliases. On Finish the chosen pairs are collected
 * into a table of source value and database field name and passed with the saved file to
 * Product.BatchImport. The file path, type, field tables and header map are kept in ViewState so
 * they survive between the two steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductImport : AdminPage
    {


        /// <summary>
        /// Lower-cased extension of the uploaded file, set on Next and passed to BatchImport on
        /// Finish.
        /// </summary>
        private string FileType
        {
            get
            {
                return this.ViewState["FileType"].ToString();
            }
            set
            {
                this.ViewState["FileType"] = value;
            }
        }

        /// <summary>
        /// Server path of the saved upload under ~/Temp; set on Next and read again on Finish.
        /// </summary>
        private string FileSource
        {
            get
            {
                return this.ViewState["FileSource"].ToString();
            }
            set
            {
                this.ViewState["FileSource"] = value;
            }
        }
        /// <summary>
        /// Table of database field Name and display Description, used on Finish to translate each
        /// repeater label back into a field name.
        /// </summary>
        private DataTable TableFields
        {
            get
            {
                return (DataTable)this.ViewState["TableFields"];
            }
            set
            {
                this.ViewState["TableFields"] = value;
            }
        }

        /// <summary>
        /// Column names returned by Product.GetExcelFields; only the xls branch of the repeater
        /// binds them.
        /// </summary>
        private ArrayList ExcelFields
        {
            get
            {
                return (ArrayList)this.ViewState["ExcelFields"];
            }
            set
            {
                this.ViewState["ExcelFields"] = value;
            }
        }

        /// <summary>
        /// Map from header text to zero-based column index, built lazily from the posted file on
        /// first read and cached in ViewState.
        /// </summary>
        private Hashtable Fields
        {
            get
            {

                // A null entry, including after Next sets Fields to null, forces a rebuild from
                // the current upload.
                if (this.ViewState["Fields"] == null)
                {
                    ViewState["Fields"] = this.GetFields();
                }
                return this.ViewState["Fields"] as Hashtable;
            }
            set
            {
                this.ViewState["Fields"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                DropShopNodeList.DataSource = Nodes.GetShopNodeList();
                DropShopNodeList.DataBind();
                // Called directly so the model list matches the initially selected shop node
                // without a postback.
                DropShopNodeList_SelectedIndexChanged(sender, e);

            }

        }

        private Hashtable GetFields()
        {
            Hashtable Fields = new Hashtable();
            string[] fieldLine;
            // Import format "2" is read as Unicode, tab-separated text; every other format as
            // comma-separated text in the system default encoding.
            switch (dropFileType.SelectedValue)
            {
                case "2":
                    StreamReader strReader = new StreamReader(UpExcellFile.PostedFile.InputStream, Encoding.Unicode);
                    // Only the text before the first newline is used as the header line.
                    string strFields = strReader.ReadToEnd().Split('\n')[0];
                    fieldLine = strFields.Split('\t');
                    break;
                default:
                    StreamReader strReaderCsv = new StreamReader(
                        UpExcellFile.PostedFile.InputStream,
                        Encoding.Default);
                    string strFieldsCsv = strReaderCsv.ReadToEnd().Split('\n')[0];
                    fieldLine = strFieldsCsv.Split(',');
                    for (int i = 0; i < fieldLine.Length; i++)
                    {
                        // Double quotes are stripped so quoted CSV headers such as "名称" match
                        // unquoted names.
                        fieldLine[i] = fieldLine[i].Replace("\"", "");
                    }
                    break;
            }

            //检测选择的上载文件是否符合标准模板
            if (!string.IsNullOrEmpty(fieldLine[0]) && fieldLine[0].Length > 20)
            {
                // A first header longer than 20 characters is treated as a file that does not
                // match the chosen format.
                this.WriteErrMsg("导入的文件类型与选中的文件类型不匹配,请重新选择", "ProductImport.aspx");
            }
            // E.g. headers 名称,价格,数量 give {名称:0, 价格:1, 数量:2}.
            int columnIndex = 0;
            foreach (var fieldValue in fieldLine)
            {
                // This maps the header text to its zero-based column index. A duplicate header
                // keeps the index of its first occurrence.
                if (!Fields.Contains(fieldValue))
                {
                    Fields.Add(fieldValue, columnIndex);
                }
                columnIndex++;
            }
            return Fields;
        }


        protected void WzdProductImport_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {


            // Both a missing file and a name without .csv or .xls extension are rejected; the
            // extension check ignores case.
            if (!UpExcellFile.HasFile)
            {
                this.WriteErrMsg("<li>请选择你要上传的文件！</li>");
            }
            //Excel文件的存储在服务器上的绝对路径
            string uploadFileName = Path.GetFileName(UpExcellFile.PostedFile.FileName);
            string uploadExtension = Path.GetExtension(uploadFileName).ToLowerInvariant();
            if (string.IsNullOrEmpty(uploadFileName) || (uploadExtension != ".csv" && uploadExtension != ".xls"))
            {
                this.WriteErrMsg("导入的数据文件有错误或输入了错误的文件类型，请从新选择正确的数据文件！");
                return;
            }
            // The file is saved under its own file name in ~/Temp, so a later upload with the same
            // name writes to the same path.
            FileSource = Server.MapPath("~/Temp/" + uploadFileName);

            UpExcellFile.PostedFile.SaveAs(FileSource);
            // Clearing the cached header map makes the next read of Fields parse the newly
            // uploaded file.
            this.Fields = null;
            // These sixteen labels pair by index with the field names in GetTableFields, so both
            // arrays must keep the same length and order.
            string[] tableFieldsDescription = { "商品名称", "商品编号", "单位", "零售价", "会员零售价", "代理商价格", "市场参考价", "重量（kg）", "库存数量", "库存报警下限", "生产商", "品牌/商标", "条形码",  "商品简介",  "详细介绍", "商品推荐等级" };
            this.TableFields = GetTableFields(tableFieldsDescription);
            //binding databable
            List<String> fieldsDescription = new List<string>(tableFieldsDescription);

            // The model's own fields become extra targets, except the two FieldType values
            // excluded below.
            IList<DradeZo.SiteFactory.Model.CommonModel.FieldInfo> fieldlist = DradeZo.SiteFactory.Bll.CommonModel.Field.GetFieldList(DataConverter.CLng(this.DropModelList.SelectedValue), false);
            foreach (DradeZo.SiteFactory.Model.CommonModel.FieldInfo item in fieldlist)
            {
                if (item.FieldType != DradeZo.SiteFactory.Enumerations.FieldType.NullIntArea && item.FieldType != DradeZo.SiteFactory.Enumerations.FieldType.NullStringArea)
                {
                    fieldsDescription.Add(item.FieldAlias);
                    DataRow dr = this.TableFields.NewRow();

                    // Model fields get the "_F" suffix on their field name and use their alias as
                    // the label shown in the repeater.
                    dr[0] = item.FieldName + "_F";
                    dr[1] = item.FieldAlias;
                    this.TableFields.Rows.Add(dr);
                }
            }

            //获取Excell的字段
            this.ExcelFields = Product.GetExcelFields(FileSource);


            //file type
            string[] nameParts = UpExcellFile.FileName.Split('.');
            // Takes the text after the last dot; a name with no dot yields the whole name, which
            // then fails the csv/xls test.
            this.FileType = nameParts[nameParts.Length - 1].ToLower();

                if (this.FileType == "csv" || this.FileType == "xls")
                {
                    this.RepeaterExcelFields.DataSource = fieldsDescription;
                    RepeaterExcelFields.DataBind();

                    // Counts rows whose dropdown value equals the skip label; if every row does,
                    // no column was matched and the template is rejected.
                    int flag = 0;
                    for (int j = 0; j < RepeaterExcelFields.Items.Count; j++)
                    {
                        DropDownList droplist = (DropDownList)RepeaterExcelFields.Items[j].FindControl("dropExcelFields");
                        if (droplist.SelectedValue == "不导入此项")
                        {
                            flag++;
                        }

                    }
                    if (flag == RepeaterExcelFields.Items.Count)
                    {
                        this.WriteErrMsg("导入的数据文件的模板有错误，请从新选择正确的数据文件！");
                    }
                }
                else
                {
                    this.WriteErrMsg("导入的数据文件有错误或输入了错误的文件类型，请从新选择正确的数据文件！");
                }


           

        }
        /// <summary>
        /// Fills each mapping row: the label shows the target field, and the dropdown lists the
        /// file's columns with a preselected match where one is found.
        /// </summary>
        protected void RepeaterExcelFields_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {

                string path = this.UpExcellFile.FileName;
                string[] pathParts = path.Split('.');

                Literal tableField = (Literal)e.Item.FindControl("LiteralTableField");
                DropDownList ExcelFields = (DropDownList)e.Item.FindControl("DropExcelFields");
                tableField.Text = e.Item.DataItem.ToString();


                if (pathParts[pathParts.Length - 1].ToLower() == "xls")
                {
                    // For xls files the dropdown lists the column names from GetExcelFields, and
                    // an exact ordinal match of name and label selects it.
                    ExcelFields.DataSource = this.ExcelFields;

                    for (int i = 0; i < this.ExcelFields.Count; i++)
                    {
                        if (string.Compare(this.ExcelFields[i].ToString(), e.Item.DataItem.ToString(), StringComparison.Ordinal) == 0)
                        {
                            ExcelFields.SelectedValue = this.ExcelFields[i].ToString();
                        }
                    }
                    // SelectedValue set before DataBind is held by the DropDownList and applied
                    // once its items are bound.
                    ExcelFields.DataBind();
                }
                else
                {
                    // The skip choice carries value -1; every other choice carries the column
                    // index from Fields as its value.
                    ExcelFields.Items.Add(new ListItem("不导入此项", "-1"));
                    // Hashtable order is not defined, so header choices may not appear in file
                    // column order.
                    foreach (DictionaryEntry Item in Fields)
                    {
                        ExcelFields.Items.Add(new ListItem(Item.Key.ToString(), Item.Value.ToString()));
                    }

                    // Formats 2, 3 and 4 map four targets (name, retail price, stock, description)
                    // from their own header names; other formats need an exact header match.
                    switch (this.dropFileType.SelectedValue)
                    {
                        case "2":
                            Literal taobaoTableField = (Literal)e.Item.FindControl("LiteralTableField");
                            switch (taobaoTableField.Text)
                            {
                                case "商品名称":
                                    if (Fields.Contains("宝贝名称"))
                                    {
                                        // E.g. with 宝贝价格 as the fourth header in format 2, the 零售价
                                        // row preselects value "3".
                                        ExcelFields.SelectedValue = Fields["宝贝名称"].ToString();
                                    }
                                    break;
                                case "零售价":
                                    if (Fields.Contains("宝贝价格"))
                                    {
                                        ExcelFields.SelectedValue = Fields["宝贝价格"].ToString();
                                    }
                                    break;
                                case "库存数量":
                                    if (Fields.Contains("宝贝数量"))
                                    {
                                        ExcelFields.SelectedValue = Fields["宝贝数量"].ToString();
                                    }
                                    break;
                                case "详细介绍":
                                    if (Fields.Contains("宝贝描述"))
                                    {
                                        ExcelFields.SelectedValue = Fields["宝贝描述"].ToString();
                                    }
                                    break;
                            }
                            break;
                        case "3":
                            Literal paipaiTableField = (Literal)e.Item.FindControl("LiteralTableField");
                            switch (paipaiTableField.Text)
                            {
                                case "商品名称":
                                    if (Fields.Contains("商品名称"))
                                    {
                                        ExcelFields.SelectedValue = Fields["商品名称"].ToString();
                                    }
                                    break;
                                case "零售价":
                                    if (Fields.Contains("价格"))
                                    {
                                        ExcelFields.SelectedValue = Fields["价格"].ToString();
                                    }
                                    break;
                                case "库存数量":
                                    if (Fields.Contains("商品数量"))
                                    {
                                        ExcelFields.SelectedValue = Fields["商品数量"].ToString();
                                    }
                                    break;
                                case "详细介绍":
                                    if (Fields.Contains("商品详情"))
                                    {
                                        ExcelFields.SelectedValue = Fields["商品详情"].ToString();
                                    }
                                    break;
                            }
                            break;
                        case "4":
                            Literal youaTableField = (Literal)e.Item.FindControl("LiteralTableField");
                            switch (youaTableField.Text)
                            {
                                case "商品名称":
                                    if (Fields.Contains("商品名称"))
                                    {
                                        ExcelFields.SelectedValue = Fields["商品名称"].ToString();
                                    }
                                    break;
                                case "零售价":
                                    if (Fields.Contains("商品价格"))
                                    {
                                        ExcelFields.SelectedValue = Fields["商品价格"].ToString();
                                    }
                                    break;
                                case "库存数量":
                                    if (Fields.Contains("商品数量"))
                                    {
                                        ExcelFields.SelectedValue = Fields["商品数量"].ToString();
                                    }
                                    break;
                                case "详细介绍":
                                    if (Fields.Contains("商品描述"))
                                    {
                                        ExcelFields.SelectedValue = Fields["商品描述"].ToString();
                                    }
                                    break;
                            }
                            break;
                        default:
                            // The label itself is looked up in the header map, so a CSV header
                            // equal to a label such as 商品名称 is chosen automatically.
                            if (Fields.Contains(e.Item.DataItem))
                            {
                                ExcelFields.SelectedValue = Fields[e.Item.DataItem].ToString();
                            }
                            break;
                    }
                }

            }
        }
        /// <summary>
        /// Collects the mapping chosen in each repeater row and runs the import with the file saved
        /// on Next.
        /// </summary>
        protected void WzdProductImport_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {
            //绑定所有属性
            DataTable headersTable = new DataTable();
            // FieldValueName gets the dropdown value (column index, column name or -1); FieldName
            // gets the database field name.
            headersTable.Columns.Add("FieldValueName", typeof(string));
            headersTable.Columns.Add("FieldName", typeof(string));
            for (int i = 0; i < RepeaterExcelFields.Items.Count; i++)
            {
                string excelfieldsName = ((DropDownList)RepeaterExcelFields.Items[i].FindControl("DropExcelFields")).SelectedValue;
                string tableFieldsDescription = ((Literal)RepeaterExcelFields.Items[i].FindControl("LiteralTableField")).Text;
                DataRow dr = headersTable.NewRow();
                dr[0] = excelfieldsName;
                DataTable tableFieldsName = this.TableFields;
                // Single quotes are doubled so a label containing ' stays a valid DataTable.Select
                // filter.
                DataRow[] drc = tableFieldsName.Select("Description='" + tableFieldsDescription.Replace("'", "''") + "'");
                // With no matching description the row's FieldName is left as DBNull.
                if (drc.Length > 0)
                    dr[1] = drc[0][0];
                headersTable.Rows.Add(dr);
            }

            // The node, model, special-type value, file type and import format chosen in the
            // wizard all go to BatchImport together.
            int importNumber = Product.BatchImport(headersTable, FileSource, SpecialType1.FieldValue, DataConverter.CLng(DropShopNodeList.SelectedValue), DataConverter.CLng(DropModelList.SelectedValue), FileType, dropFileType.SelectedValue);
            // BatchImport returns the imported count, and Product.MessgeOfBatchImport adds its
            // message to the success text.
            WriteSuccessMsg("成功导入商品" + importNumber + "个！" + Product.MessgeOfBatchImport, "ProductImport.aspx");
        }
        protected void DropShopNodeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the model list whenever the shop node changes, so the model chosen for
            // import always belongs to the selected node.
            DropModelList.DataSource = ModelManager.GetModelListByNodeId(DataConverter.CLng(DropShopNodeList.SelectedValue), true);
            DropModelList.DataBind();
        }


        /// <summary>
        /// Builds the Name/Description table by pairing each fixed field name with the label at the
        /// same index, e.g. index 3 gives Price/零售价.
        /// </summary>
        private DataTable GetTableFields(string[] fieldsDescription)
        {
            string[] fieldsName = {
                                    "ProductName",
                                    "ProductNum",
                                    "Unit",
                                    "Price",
                                    "PriceMember",
                                    "PriceAgent",
                                    "Price_Market",
                                    "Weight",
                                    "Stocks",
                                    "AlarmNum",
									"ProducerName",
									"TrademarkName",
									"BarCode",                      
                                    "ProductIntro",
                                    "ProductExplain",
                                    "Stars"
                };

            DataTable headersTable = new DataTable();
            headersTable.Columns.Add("Name", typeof(string));
            headersTable.Columns.Add("Description", typeof(string));
            // Runs over the sixteen names, so a descriptions array shorter than that throws
            // IndexOutOfRangeException.
            for (int i = 0; i < fieldsName.Length; i++)
            {
                DataRow dr = headersTable.NewRow();
                dr[0] = fieldsName[i];
                dr[1] = fieldsDescription[i];
                headersTable.Rows.Add(dr);
            }
            return headersTable;
        }
    }
}
