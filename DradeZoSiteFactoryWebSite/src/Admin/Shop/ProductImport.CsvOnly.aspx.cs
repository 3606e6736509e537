/*
 * Imports products into a chosen shop node and model from an uploaded CSV or XLS file through a
 * two-step wizard. The first step saves the upload under ~/Temp and builds the list of target
 * fields: built-in product fields plus the model's custom fields other than video and image. It
 * then binds one repeater row per target, each with a dropdown of source columns. The finish step
 * turns the dropdown choices into a table of source-to-field pairs and hands it, with the saved
 * file path, to Product.BatchImport. State between the steps is kept in ViewState-backed
 * properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Web.UI;
using System.Data;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductImport : AdminPage
    {
        /// <summary>
        /// Lowercased extension of the upload; it must be assigned in the upload step before being
        /// read, since the getter calls ToString on the stored value.
        /// </summary>
        private string FileType
        {
            get { return this.ViewState["FileType"].ToString(); }
            set { this.ViewState["FileType"] = value; }
        }
        /// <summary>
        /// 保存上传文件的路径
        /// </summary>
        private string FileSource
        {
            get { return this.ViewState["FileSource"].ToString(); }
            set { this.ViewState["FileSource"] = value; }
        }

        /// <summary>
        /// Pairs of internal field name and display description, used at the finish step to turn a
        /// chosen description back into the field to fill.
        /// </summary>
        private DataTable TableFields
        {
            get { return (DataTable)this.ViewState["TableFields"]; }
            set { this.ViewState["TableFields"] = value; }
        }
        private ArrayList ExcelFields
        {
            get { return (ArrayList)this.ViewState["ExcelFields"]; }
            set { this.ViewState["ExcelFields"] = value; }
        }
        /// <summary>
        /// CSV header name to column index, parsed on first read and cached in ViewState. The parse
        /// reads the upload control's stream, so setting this to null forces a fresh parse that
        /// only works in a request carrying the file.
        /// </summary>
        private Hashtable Fields
        {
            get
            {
                if (this.ViewState["Fields"] == null)
                    this.ViewState["Fields"] = GetFields();
                return ViewState["Fields"] as Hashtable;
            }
            set { this.ViewState["Fields"] = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DropShopNodeList.DataSource = Nodes.GetShopNodeList();
                DropShopNodeList.DataBind();
                // Called directly so the model list matches the initially selected node.
                DropShopNodeList_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// 获取表头字段
        /// </summary>
        /// <returns></returns>
        private Hashtable GetFields()
        {
            Hashtable hashtable = new Hashtable();
            StreamReader sr = new StreamReader(UpExcellFile.PostedFile.InputStream, Encoding.Default);
            // Only the first line is used, though the whole stream is read to get it.
            string lineTxt = sr.ReadToEnd().Split('\n')[0];//Read FirstLine
            string[] strLine = lineTxt.Split(',');
            int i = 0;
            foreach (string str in strLine)
            {
                // Maps each CSV header to its column index, for example "a,b" gives a→0 and b→1. A
                // repeated header keeps the index of its first occurrence.
                if (!hashtable.Contains(str))
                {
                    hashtable.Add(str, i);
                }
                i++;
            }
            return hashtable;
        }
        /// <summary>
        /// 第一步点击下一步操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void WzdProductImport_NextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            if (!UpExcellFile.HasFile)
            {
                this.WriteErrMsg("<li>请选择你要上传的文件！</li>");
            }

            string filetype = UpExcellFile.FileName;
            string[] strfile = filetype.Split('.');
            // The extension is the text after the last dot, lowercased, e.g. "Goods.CSV" gives
            // "csv"; a name without a dot yields the whole name and is rejected.
            FileType = strfile[strfile.Length - 1].ToLower();
            if (FileType != "csv" && FileType != "xls")
            {
                this.WriteErrMsg("导入的数据文件有错误或输入了错误的文件类型，请从新选择正确的数据文件！");
                return;
            }

            //获取文件服务器路径
            FileSource = Server.MapPath("~/Temp/" + Path.GetFileName(UpExcellFile.PostedFile.FileName));
            // FileSource keeps this saved copy's path for GetExcelFields and for the finish step,
            // with the file stored under its client name.
            UpExcellFile.PostedFile.SaveAs(FileSource);
            // Drops headers cached from an earlier upload so the next read parses this file.
            Fields = null;


            //从训数据添加供下拉框选择的文本
            string[] tableFieldsDescription = new string[]{"商品名称","商品编号","单位","零售价","会员零售价","代理商价格","市场参考价"
                                                              ,"重量（kg）" ,"库存数量" ,"库存报警下限","生产商" ,"品牌/商标","条形码" ,"商品简介","详细介绍","商品推荐等级"};

            // Descriptions pair with GetTableFields' internal names by position; both arrays hold
            // 16 entries.
            TableFields = this.GetTableFields(tableFieldsDescription);
            List<string> listTableFields = new List<string>(tableFieldsDescription);

            //从自定义字段添加供下拉框选择的文本

            IList<FieldInfo> fieldList = Field.GetFieldList(DataConverter.CLng(DropModelList.SelectedValue), false);

            foreach (FieldInfo field in fieldList)
            {
                //不导入视频和图像
                if (! (field.FieldType == FieldType.VideoField || field.FieldType == FieldType.ImageField))
                {
                    listTableFields.Add(field.FieldAlias);

                    // TableFields returns the table object held in ViewState, so rows added here
                    // stay in it. Custom fields use their field name with an "_F" suffix as
                    // internal name and their alias as description.
                    DataTable DtTableFields = TableFields;
                    DataRow DrIdentity = DtTableFields.NewRow();
                    DrIdentity[0] = field.FieldName + "_F";
                    DrIdentity[1] = field.FieldAlias;
                    DtTableFields.Rows.Add(DrIdentity);
                }
            }

            //读取Excel字段名
            ExcelFields = Product.GetExcelFields(FileSource);

            if (FileType == "csv" || FileType == "xls")
            {
                // One repeater row per target description, with built-in fields first and custom
                // aliases after.
                RepeaterExcelFields.DataSource = listTableFields;
                RepeaterExcelFields.DataBind();
            }
            else
            {
                this.WriteErrMsg("导入的数据文件有错误或输入了错误的文件类型，请从新选择正确的数据文件！");
            }
        }

        protected void RepeaterExcelFields_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string filetype = UpExcellFile.FileName;
                string[] strfile = filetype.Split('.');

                Literal ltlTableField = (Literal)e.Item.FindControl("LiteralTableField");
                DropDownList dropExcelFields = (DropDownList)e.Item.FindControl("DropExcelFields");

                ltlTableField.Text = e.Item.DataItem.ToString();
                if (strfile[strfile.Length - 1].ToLower() == "xls")
                {
                    //Excel类型
                    dropExcelFields.DataSource = ExcelFields;
                    // For Excel, the column whose name equals the target description exactly
                    // (ordinal comparison) is preselected.
                    for (int i = 0; i < ExcelFields.Count; i++)
                    {
                        if (string.Compare(ExcelFields[i].ToString(), e.Item.DataItem.ToString(), StringComparison.Ordinal) == 0)
                        {
                            dropExcelFields.SelectedValue = ExcelFields[i].ToString();
                        }
                    }
                    dropExcelFields.DataBind();
                }
                else
                {
                    //Csv类型
                    dropExcelFields.Items.Add(new ListItem("不导入此项", "-1"));
                    // For CSV, the first entry with value -1 means "do not import". Each header
                    // follows with its column index as value, in Hashtable enumeration order
                    // rather than column order, and a header equal to the description is
                    // preselected.
                    foreach (DictionaryEntry entry in Fields)
                    {
                        dropExcelFields.Items.Add(new ListItem(entry.Key.ToString(), entry.Value.ToString()));
                    }
                    if (Fields.Contains(e.Item.DataItem.ToString()))
                        dropExcelFields.SelectedValue = Fields[e.Item.DataItem].ToString();
                }
            }
        }

        /// <summary>
        /// 最后一步添加操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void WzdProductImport_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {
            //获取表里的结构
            DataTable dt = new DataTable();
            dt.Columns.Add("FieldValueName", typeof(string));
            dt.Columns.Add("FieldName", typeof(string));

            // One mapping row per repeater item: the chosen source (Excel column name, CSV column
            // index, or -1) and the matching internal field name.
            for (int i = 0; i < RepeaterExcelFields.Items.Count; i++)
            {
                string tmpValue = ((DropDownList)RepeaterExcelFields.Items[i].FindControl("DropExcelFields")).SelectedValue;

                DataRow dr = dt.NewRow();
                string tmpDescription = (((Literal)RepeaterExcelFields.Items[i].FindControl("LiteralTableField")).Text);

                dr[0] = tmpValue;
                // Finds the internal name by description; single quotes are doubled for the filter
                // expression, e.g. a'b becomes 'a''b'.
                DataRow[] haveRestr = TableFields.Select("Description='" + tmpDescription.Replace("'", "''") + "'");
                // When no description matches, FieldName is left as DBNull.
                if (haveRestr.Length != 0)
                {
                    dr[1] = haveRestr[0][0];
                }

                dt.Rows.Add(dr);
            }

            // BatchImport receives the mapping, saved file path, special type value, node, model
            // and file type; its count and message are shown to the user.
            int sucessImportCount = Product.BatchImport(dt, FileSource, SpecialType1.FieldValue, DataConverter.CLng(DropShopNodeList.SelectedValue), DataConverter.CLng(DropModelList.SelectedValue),
                                                FileType );

            this.WriteSuccessMsg("成功导入商品"	+sucessImportCount.ToString()+"个！" + Product.MessgeOfBatchImport, "ProductImport.aspx");
        }
        protected void DropShopNodeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds the model list to the models of the newly selected node.
            DropModelList.DataSource = ModelManager.GetModelListByNodeId(DataConverter.CLng(DropShopNodeList.SelectedValue), true);
            DropModelList.DataBind();
        }

        private DataTable GetTableFields(string[] fieldsDescription)
        {
            // Internal names in the same order as the descriptions; fieldsDescription needs at
            // least as many entries as this array.
            string[] fieldValueArray = new string[] {"ProductName", "ProductNum", "Unit", "Price","PriceMember","PriceAgent","Price_Market"
                                                    ,"Weight" ,"Stocks" ,"AlarmNum" ,"ProducerName","TrademarkName" ,"BarCode","ProductIntro","ProductExplain","Stars"};
            DataTable dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Description", typeof(string));

            for (int i = 0; i < fieldValueArray.Length; i++)
            {
                DataRow dr = dt.NewRow();
                dr[0] = fieldValueArray[i];
                dr[1] = fieldsDescription[i];
                dt.Rows.Add(dr);
            }
            return dt;
        }

    }
}
