/*
 * Builds a product advanced-search form whose extra inputs are generated from the fields of the
 * chosen product model, then hands the collected criteria to ShowSearch.aspx. Page_Load fills the
 * model dropdown once and rebinds the field repeater on every request. RptFields_ItemDataBound
 * turns each searchable field into a TextBox, list control, yes/no dropdown or FieldControl inside
 * the row's TdField cell. On submit, the fixed product inputs and the generated controls are read
 * back into two Name/Value/Type tables, built by CreateTable and filled by AddSearchField. Those
 * tables are passed through HttpContext.Items during a Server.Transfer.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    /// <summary>
    /// 产品高级搜索
    /// </summary>
    public class AdvancedSearch : DynamicPage
    {
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdataPanel1;
        /// <summary>
        /// Model selector; the item with value "0" means all product types and yields no custom
        /// field rows.
        /// </summary>
        protected DropDownList DropModel;
        protected TextBox TxtProductName;
        protected TextBox TxtProductintro;
        protected TextBox TxtProductexplain;
        protected TextBox TxtProducername;
        protected TextBox TxtTrademarkname;
        protected TextBox TxtProductNum;
        protected TextBox TxtLowprice;
        protected TextBox TxtHighprice;
        protected Repeater RptFields;
        protected ImageButton IbtnSubmit;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only product models of the category-page show type are offered; binding only on
                // the first request keeps the user's selection across postbacks.
                DropModel.DataSource = Bll.CommonModel.ModelManager.GetModelList(ModelType.ShopProduct, ModelShowType.CategoryPage);
                DropModel.DataBind();
                // Inserted after DataBind so that the "all types" entry with value 0 is first and
                // is not removed by the binding.
                DropModel.Items.Insert(0, new ListItem("所有类型商品", "0"));
            }
            // Runs on every request, postbacks included, so the generated field controls exist
            // again when IbtnSubmit_Click looks them up in RptFields.Items; the model selected in
            // DropModel decides which fields appear.
            RptFieldsDataBind(DataConverter.CLng(DropModel.SelectedItem.Value));
        }

        protected void RptFields_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no FieldInfo, so only data rows are
            // handled.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                FieldInfo info = (FieldInfo)e.Item.DataItem;
                // URL and embedded-media fields get no control; their TdField cell stays empty,
                // and the submit handler skips it through HasControls.
                if (info.FieldType == FieldType.Url || info.FieldType == FieldType.EmbedMedia)
                {
                    return;
                }
                Literal literal = (Literal)e.Item.FindControl("LitFieldItem");
                HtmlTableCell tdField = (HtmlTableCell)e.Item.FindControl("TdField");
                switch (info.FieldType)
                {
                    case FieldType.Char:
                    case FieldType.Text:
                    case FieldType.MultipleText:
                    case FieldType.Int:
                    case FieldType.Number:
                    case FieldType.Money:
                    case FieldType.Date:
                    case FieldType.DateTime:
                    case FieldType.Email:
                    case FieldType.Phone:
                    case FieldType.Mobile:
                    case FieldType.IDCard:
                    case FieldType.Zip:
                    case FieldType.Fax:
                    case FieldType.Address:
                    case FieldType.QQ:
                    case FieldType.Msn:
                    case FieldType.Icq:
                        {
                            literal.Text = info.FieldAlias + "：";
                            TextBox box1 = new TextBox();
                            box1.Width = 180;
                            // The ID prefix tells the submit handler how to convert the value: a
                            // Number field named Weight gets ID "Num_Weight", which
                            // IbtnSubmit_Click strips back to "Weight" with type Double. Types
                            // without a prefix, Int and DateTime included, are submitted as
                            // String.
                            switch (info.FieldType)
                            {
                                case FieldType.Number:
                                    box1.ID = "Num_" + info.FieldName;
                                    break;
                                case FieldType.Money:
                                    box1.ID = "Mny_" + info.FieldName;
                                    break;
                                case FieldType.Date:
                                    box1.ID = "Dat_" + info.FieldName;
                                    break;
                                default:
                                    box1.ID = info.FieldName;
                                    break;
                            }
                            tdField.Controls.Add(box1);
                            return;
                        }
                    case FieldType.Option:
                        {
                            literal.Text = info.FieldAlias + "：";
                            Collection<string> settings = info.Settings;
                            // settings[1] holds the display style: 1 or 3 give a single-choice
                            // dropdown with a leading "不限" (any) entry, 2 a multi-select list box,
                            // 4 a check box list, and any other value a dropdown without the "any"
                            // entry.
                            int num = DataConverter.CLng(settings[1]);
                            ListControl control;
                            switch (num)
                            {
                                case 1:
                                case 3:
                                    control = new DropDownList();
                                    // This entry sits at index 0; the submit handler ignores a
                                    // dropdown whose SelectedIndex is 0.
                                    control.Items.Add("不限");
                                    break;
                                case 2:
                                    control = new ListBox();
                                    control.Width = 200;
                                    control.Height = 100;
                                    ((ListBox)control).SelectionMode = ListSelectionMode.Multiple;
                                    break;
                                case 4:
                                    control = new CheckBoxList();
                                    ((CheckBoxList)control).RepeatLayout = RepeatLayout.Flow;
                                    break;
                                default:
                                    control = new DropDownList();
                                    break;
                            }
                            control.ID = info.FieldName;
                            if (settings.Count > 0)
                            {
                                // settings[0] lists the options separated by "$$$", each either
                                // "text|value" or plain text used as both; for example
                                // "Red|1$$$Blue|2$$$Green" yields Red(1), Blue(2) and
                                // Green(Green).
                                string[] strArray = settings[0].Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string str in strArray)
                                {
                                    if (str.Contains("|"))
                                    {
                                        string[] strArray2 = str.Split(new char[] { '|' });
                                        // Only the first two parts of a text|value pair are used.
                                        control.Items.Add(new ListItem(strArray2[0], strArray2[1]));
                                    }
                                    else
                                    {
                                        control.Items.Add(str);
                                    }
                                }
                            }
                            tdField.Controls.Add(control);
                            return;
                        }
                    case FieldType.ImageUpload:
                        literal.Text = info.FieldAlias + "：";
                        // Image fields use the shared FieldControl, built from the field's own
                        // settings with IsAdminManage off.
                        tdField.Controls.Add(this.CreateFieldControl(info));
                        return;

                    case FieldType.YesOrNo:
                        // Unlike the other field types, this label gets no trailing colon.
                        literal.Text = info.FieldAlias;
                        {
                            DropDownList list = new DropDownList();
                            list.ID = info.FieldName;
                            // The leading "any" entry at index 0 is skipped on submit; 是 posts 1
                            // and 否 posts 0.
                            list.Items.Add("不限");
                            list.Items.Add(new ListItem("是", "1"));
                            list.Items.Add(new ListItem("否", "0"));
                            tdField.Controls.Add(list);
                            return;
                        }
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Copies the field definition onto a FieldControl whose ID is the field name, which the
        /// submit handler later uses as the search column name.
        /// </summary>
        private FieldControl CreateFieldControl(FieldInfo info)
        {
            return new FieldControl { 
                ControlType = info.FieldType, 
                Description = info.Description, 
                FieldAlias = info.FieldAlias, 
                FieldName = info.FieldName, 
                IsAdminManage = false, 
                Settings = info.Settings, 
                Tips = info.Tips, 
                ID = info.FieldName, 
                FieldLevel = info.FieldLevel 
            };
        }

        protected void DropModel_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Model 0 (all types) binds an empty list, so no custom field rows appear; otherwise only
        /// fields with EnableShowOnSearchForm set are bound.
        /// </summary>
        private void RptFieldsDataBind(int modelId)
        {
            List<FieldInfo> list;
            if (modelId == 0)
            {
                list = new List<FieldInfo>();
            }
            else
            {
                list = (List<FieldInfo>)Bll.CommonModel.Field.GetFieldList(modelId, false);
            }
            RptFields.DataSource = list.FindAll(f => f.EnableShowOnSearchForm);
            RptFields.DataBind();
        }

        protected void IbtnSubmit_Click(object sender, ImageClickEventArgs e)
        {
            // When IsValid is false, nothing is collected and no transfer happens.
            if (IsValid)
            {
                #region 系统字段

                // Fixed product columns; each non-empty input becomes one Name/Value/Type row.
                DataTable dt = CreateTable();

                AddSearchField(dt, "ProductName", TxtProductName.Text, "String");
                AddSearchField(dt, "ProductIntro", TxtProductintro.Text, "String");
                AddSearchField(dt, "ProductExplain", TxtProductexplain.Text, "String");
                AddSearchField(dt, "ProducerName", TxtProducername.Text, "String");
                AddSearchField(dt, "TrademarkName", TxtTrademarkname.Text, "String");
                // Both price bounds are converted as decimals; an empty bound adds no row.
                AddSearchField(dt, "LowPrice", TxtLowprice.Text, "Decimal");
                AddSearchField(dt, "HighPrice", TxtHighprice.Text, "Decimal");
                AddSearchField(dt, "ProductNum", TxtProductNum.Text, "String");
                #endregion


                #region 自定义字段
                // Custom-field criteria are collected in their own table, which is later stored
                // under FieldDataTable.
                DataTable dt1 = CreateTable();
                for (int i = 0; i < RptFields.Items.Count; i++)
                {
                    RepeaterItem item = RptFields.Items[i];
                    HtmlTableCell cell = (HtmlTableCell)item.FindControl("TdField");
                    if (cell.HasControls())
                    {
                        // Only the first control in the cell is read; its ID is the field name,
                        // possibly carrying a type prefix added in RptFields_ItemDataBound.
                        string fieldName = cell.Controls[0].ID;
                        string value = string.Empty;
                        string type = string.Empty;

                        // The control is recognised by its runtime class name; a class not named
                        // here leaves the value empty, so the field is skipped.
                        switch (cell.Controls[0].GetType().Name)
                        {
                            #region TextBox
                            case "TextBox":
                                value = ((TextBox)cell.Controls[0]).Text;
                                if (!string.IsNullOrEmpty(value))
                                {
                                   

                                    // Removes the four-character prefix: "Mny_Price" becomes field
                                    // "Price" with type Decimal, "Dat_Start" becomes "Start" with
                                    // type DateTime.
                                    if (fieldName.StartsWith("Num_"))
                                    {
                                        fieldName = fieldName.Substring(4);
                                        type = "Double";
                                    }
                                    else if (fieldName.StartsWith("Mny_"))
                                    {
                                        fieldName = fieldName.Substring(4);
                                        type = "Decimal";
                                    }
                                    else if (fieldName.StartsWith("Dat_"))
                                    {
                                        fieldName = fieldName.Substring(4);
                                        type = "DateTime";
                                    }
                                    else
                                    {
                                        type = "String";
                                    }
                                }
                                break;
                            #endregion

                            #region DropDownList 单选

                            case "DropDownList":
                                {
                                    DropDownList list = (DropDownList)cell.Controls[0];
                                    // Index 0 is the "any" entry of option and yes/no dropdowns,
                                    // so selecting it adds no criterion.
                                    if (list.SelectedIndex != 0)
                                    {
                                        value = list.SelectedValue;
                                        type = "Option";
                                    }
                                    break;
                                }
                            #endregion

                            #region ListBox,CheckBox 多选
                            case "ListBox":
                            case "CheckBoxList":
                                {
                                    ListControl control = (ListControl)cell.Controls[0];
                                    foreach (ListItem it in control.Items)
                                    {
                                        if (it.Selected)
                                        {
                                            // Selected values are joined with commas: choosing
                                            // values 1 and 3 builds "1,3," and the trim leaves
                                            // "1,3"; with nothing selected the string stays empty
                                            // and the field is skipped.
                                            value += it.Value + ",";
                                        }
                                    }
                                    value = value.TrimEnd(new char[] { ',' });
                                    type = "Option";
                                    break;
                                }
                            #endregion

                            #region      其他      
                            case "FieldControl":
                                {
                                    value = ((FieldControl)cell.Controls[0]).Value;
                                    type = "String";
                                    break;
                                }
                            #endregion
                        }

                        // Empty values, such as blank text boxes or lists with nothing chosen, add
                        // no row.
                        if (string.IsNullOrEmpty(value))
                        {
                            continue;
                        }
                        else
                        {

                            AddSearchField(dt1, fieldName, value, type);
                        }
                    }
                }
                #endregion
                // The selected model's table name is passed along, with an empty string stored
                // when the name is empty.
                ModelInfo info = Bll.CommonModel.ModelManager.GetCacheModelById(DataConverter.CLng(DropModel.SelectedValue));
                HttpContext.Current.Items["TableName"] = string.IsNullOrEmpty(info.TableName) ? string.Empty : info.TableName;
                HttpContext.Current.Items["BaseDataTable"] = dt;
                HttpContext.Current.Items["FieldDataTable"] = dt1;
                // Server.Transfer continues the same request, so the three HttpContext.Items
                // entries can be read by ShowSearch.aspx.
                HttpContext.Current.Server.Transfer("ShowSearch.aspx");
            }
        }

        /// <summary>
        /// Adds a row only for non-empty input and normalises the value by type: strings are
        /// trimmed and passed through FilterBadChar, numbers are converted with DataConverter,
        /// dates are written as yyyy-MM-dd HH:mm:ss, and other types such as Option are only
        /// trimmed, so "1,3" is stored unchanged.
        /// </summary>
        private void AddSearchField(DataTable dt, string fieldName, string value, string type)
        {
            if (!string.IsNullOrEmpty(value))
            {
                DataRow row = dt.NewRow();
                row["Name"] = fieldName;
                row["Type"] = type;
                switch (type)
                {
                    case "String":
                        row["Value"] = DataSecurity.FilterBadChar(value.Trim());
                        break;
                    case "Int":
                        row["Value"] = DataConverter.CLng(value).ToString();
                        break;
                    case "Decimal":
                        row["Value"] = DataConverter.CDecimal(value).ToString();
                        break;
                    case "DateTime":
                        row["Value"] = DataConverter.CDate(value).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case "Double":
                        row["Value"] = DataConverter.CDouble(value).ToString();
                        break;
                    default:
                        row["Value"] = value.Trim();
                        break;
                }

                dt.Rows.Add(row);
            }
        }

        /// <summary>
        /// All three columns get the default string type, so every Value is stored as text whatever
        /// its Type says.
        /// </summary>
        private DataTable CreateTable()
        {
            DataTable baseTable = new DataTable();
            baseTable.Columns.Add("Name");
            baseTable.Columns.Add("Value");
            baseTable.Columns.Add("Type");
            return baseTable;
        }

    }
}
