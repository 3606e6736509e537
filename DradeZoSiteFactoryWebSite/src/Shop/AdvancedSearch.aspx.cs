/*
 * Builds a product search form and hands the chosen criteria to ShowSearch.aspx. The model
 * drop-down decides which custom fields appear, and ItemDataBound creates an input control for
 * each field inside its repeater row. On submit, the fixed product inputs and the filled custom
 * fields are packed into two Name/Value/Type tables and passed to ShowSearch.aspx through
 * HttpContext.Items and Server.Transfer. Custom text boxes carry the ID prefixes Num_, Mny_ and
 * Dat_, which the submit handler strips to get back the field name and choose a value type.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ModelControls;
using FieldControl = DradeZo.SiteFactory.ExtendedControls.FieldControl;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    /// <summary>
    /// 高级搜索页
    /// </summary>
    public class AdvancedSearch : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The model list is loaded and bound only on the first request. On postbacks the
            // drop-down keeps its items and the user's selection through view state.
            if (!IsPostBack)
            {
                DropModel.DataSource = ModelManager.GetModelList(ModelType.ShopChannel, ModelShowType.ContentForm);
                DropModel.DataBind();
                // The item is inserted after DataBind so that it sits at index 0 and is selected
                // by default. Its value 0 makes RptFieldsDataBind show no custom fields.
                DropModel.Items.Insert(0, new ListItem("所有类型商品", "0"));
            }
            // This runs on every request, postbacks included, because the custom inputs are
            // created in code rather than declared in markup. Without this rebind,
            // IbtnSubmit_Click would find empty TdField cells. It also picks up a newly selected
            // model.
            RptFieldsDataBind(DataConverter.CLng(DropModel.SelectedItem.Value));
        }

        /// <summary>
        /// 数据绑定时执行的方法
        /// </summary>
        protected void RptFields_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no FieldInfo, so controls are built only
            // for data rows.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                FieldInfo info = (FieldInfo)e.Item.DataItem;
                switch (info.FieldType)
                {
                    case FieldType.SingleLineText:
                    case FieldType.MultiLineText:
                    case FieldType.RichTextBox:
                    case FieldType.Int:
                    case FieldType.Decimal:
                    case FieldType.Number:
                    case FieldType.Date:
                    case FieldType.Mail:
                    case FieldType.Url:
                    case FieldType.Controls:
                    case FieldType.Color:
                    case FieldType.Keyword:
                    case FieldType.Author:
                    case FieldType.Source:
                    case FieldType.Telephone:
                    case FieldType.PostCode:
                    case FieldType.ContentType:
                    case FieldType.Specification:
                        {
                            Literal LitFieldItem = (Literal)e.Item.FindControl("LitFieldItem");
                            HtmlTableCell TdField = (HtmlTableCell)e.Item.FindControl("TdField");
                            LitFieldItem.Text = info.FieldAlias + "：";
                            TextBox TxtTemp = new TextBox();
                            TxtTemp.Width = Unit.Pixel(180);
                            // The ID prefix records how the value should be typed. For example, a
                            // Date field named BuyDate gets the ID Dat_BuyDate, and the submit
                            // handler turns that back into BuyDate with type DateTime. Int and the
                            // other types keep the bare field name and are searched as strings.
                            switch (info.FieldType)
                            {

                                case FieldType.Number:
                                    TxtTemp.ID = "Num_" + info.FieldName;
                                    break;
                                case FieldType.Decimal:
                                    TxtTemp.ID = "Mny_" + info.FieldName;
                                    break;
                                case FieldType.Date:
                                    TxtTemp.ID = "Dat_" + info.FieldName;
                                    break;
                                default:
                                    TxtTemp.ID = info.FieldName;
                                    break;
                            }
                            // The text box is the only control in the cell, and the submit handler
                            // reads it as Controls[0].
                            TdField.Controls.Add(TxtTemp);
                        }
                        return;
                    case FieldType.OptionList: //选项选择
                        {
                            Literal LitFieldItem = (Literal)e.Item.FindControl("LitFieldItem");
                            HtmlTableCell TdField = (HtmlTableCell)e.Item.FindControl("TdField");
                            LitFieldItem.Text = info.FieldAlias + "：";
                            Collection<string> settings = info.Settings;
                            ListControl optionControl;
                            // The second setting chooses the control. Values 1 and 3 give a
                            // drop-down with a leading 不限 item, 2 gives a 200x100 multi-select
                            // list box, 4 gives a flow-layout checkbox list, and any other value
                            // gives a plain drop-down with no 不限 item.
                            int flag = DataConverter.CLng(settings[1]);
                            switch (flag)
                            {
                                case 1:
                                case 3:
                                    optionControl = new DropDownList();
                                    // The submit handler treats index 0 of a drop-down as no
                                    // filter, so this 不限 entry stands for "any".
                                    optionControl.Items.Add("不限");
                                    break;
                                case 2:
                                    optionControl = new ListBox();
                                    optionControl.Width = Unit.Pixel(200);
                                    optionControl.Height = Unit.Pixel(100);
                                    ((ListBox)optionControl).SelectionMode = ListSelectionMode.Multiple;
                                    break;
                                case 4:
                                    optionControl = new CheckBoxList();
                                    ((CheckBoxList)optionControl).RepeatLayout = RepeatLayout.Flow;
                                    break;
                                default:
                                    optionControl = new DropDownList();
                                    break;
                            }
                            optionControl.ID = info.FieldName;
                            if (settings.Count > 0)
                            {
                                // The first setting holds the options separated by "$$$", and
                                // empty pieces are dropped. A piece such as "Red|1" becomes text
                                // Red with value 1. A piece without "|" uses the same string for
                                // both text and value.
                                string[] optionList = settings[0].Split(new string[1] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string optionItem in optionList)
                                {
                                    if (optionItem.Contains("|"))
                                    {
                                        string[] item = optionItem.Split('|');
                                        optionControl.Items.Add(new ListItem(item[0], item[1]));
                                    }
                                    else
                                    {
                                        optionControl.Items.Add(optionItem);
                                    }
                                }
                                // The control is added only when settings has entries. Otherwise
                                // the cell stays empty and the submit handler skips this row.
                                TdField.Controls.Add(optionControl);
                            }
                        }
                        return;
                    case FieldType.Area:
                        {
                            Literal LitFieldItem = (Literal)e.Item.FindControl("LitFieldItem");
                            HtmlTableCell TdField = (HtmlTableCell)e.Item.FindControl("TdField");
                            LitFieldItem.Text = info.FieldAlias + "：";
                            // Area fields use the shared FieldControl, and the submit handler
                            // reads its Value as a string.
                            TdField.Controls.Add(CreateFieldControl(info));
                        }
                        return;
                    case FieldType.YesOrNo:
                        {
                            Literal LitFieldItem = (Literal)e.Item.FindControl("LitFieldItem");
                            HtmlTableCell TdField = (HtmlTableCell)e.Item.FindControl("TdField");
                            // Unlike the other branches, no colon is appended to the label here.
                            LitFieldItem.Text = info.FieldAlias;
                            DropDownList yesOrNoList = new DropDownList();
                            yesOrNoList.ID = info.FieldName;
                            // 不限 at index 0 means no filter. 是 and 否 carry the values 1 and 0,
                            // which are submitted with type Option.
                            yesOrNoList.Items.Add("不限");
                            yesOrNoList.Items.Add(new ListItem("是", "1"));
                            yesOrNoList.Items.Add(new ListItem("否", "0"));
                            TdField.Controls.Add(yesOrNoList);
                        }
                        return;
                    default: return;
                }
            }
        }
        /// <summary>
        /// 根据类型创建用户控件
        /// </summary>
        private FieldControl CreateFieldControl(FieldInfo info)
        {
            // The display and settings data are copied from the field definition. ID is set to the
            // field name so the submit handler can use it directly as the search column name.
            // IsAdminManage is set to false.
            return new FieldControl
            {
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
        private void RptFieldsDataBind(int modelId)
        {
            List<FieldInfo> palyinfo;
            // Id 0 is the 所有类型商品 entry, which has no field list, so the repeater renders no rows.
            if (modelId == 0)
            {
                palyinfo = new List<FieldInfo>();
            }
            else
            {
                palyinfo = (List<FieldInfo>)Field.GetFieldList(modelId, false);
            }
            // Only fields flagged EnableShowOnSearchForm get a row on the form.
            RptFields.DataSource = palyinfo.FindAll(f => f.EnableShowOnSearchForm);
            RptFields.DataBind();
        }

        protected void IbtnSubmit_Click(object sender, ImageClickEventArgs e)
        {
            if (IsValid)
            {
                // Each row holds Name, Value and Type. AddSearchField leaves out empty inputs, so
                // only the boxes the user filled become criteria.
                DataTable dtBaseSerchField = CreateTable(); // 商品的基本属性
                AddSearchField(dtBaseSerchField, "ProductName", TxtProductName.Text, "String");
                AddSearchField(dtBaseSerchField, "ProductIntro", TxtProductintro.Text, "String");
                AddSearchField(dtBaseSerchField, "ProductExplain", TxtProductexplain.Text, "String");
                AddSearchField(dtBaseSerchField, "ProducerName", TxtProducername.Text, "String");
                AddSearchField(dtBaseSerchField, "TrademarkName", TxtTrademarkname.Text, "String");
                AddSearchField(dtBaseSerchField, "LowPrice", TxtLowprice.Text, "Decimal");
                AddSearchField(dtBaseSerchField, "HighPrice", TxtHighprice.Text, "Decimal");
                AddSearchField(dtBaseSerchField, "ProductNum", TxtProductNum.Text, "String");

                DataTable dtFieldSerchField = CreateTable(); // 商品的自定义属性
                // The repeater items were rebuilt in Page_Load, so each TdField holds the single
                // control created for its field, or nothing.
                for (int i = 0; i < RptFields.Items.Count; i++)
                {
                    RepeaterItem item = RptFields.Items[i];
                    HtmlTableCell TdField = (HtmlTableCell)item.FindControl("TdField");

                    if (TdField.HasControls())
                    {
                        // The control ID is the field name, possibly with a type prefix that is
                        // stripped below.
                        string fileName = TdField.Controls[0].ID;
                        string value = string.Empty;
                        string type = string.Empty;

                        // The match is on the exact runtime class name. A control whose class name
                        // is not one of these cases leaves value empty, and its row is skipped.
                        switch (TdField.Controls[0].GetType().Name)
                        {
                            case "TextBox":
                                value = (TdField.Controls[0] as TextBox).Text;
                                // Empty text leaves value empty, and the check after the switch
                                // skips the row.
                                if (string.IsNullOrEmpty(value)) break;
                                // Substring(4) drops the four-character prefix. For example,
                                // Num_Weight becomes Weight with type Double.
                                if (fileName.StartsWith("Num_"))
                                {
                                    fileName = fileName.Substring(4);
                                    type = "Double";
                                    break;
                                }
                                if (fileName.StartsWith("Mny_"))
                                {
                                    fileName = fileName.Substring(4);
                                    type = "Decimal";
                                    break;
                                }
                                if (fileName.StartsWith("Dat_"))
                                {
                                    fileName = fileName.Substring(4);
                                    type = "DateTime";
                                    break;
                                }
                                type = "String";
                                break;
                            case "DropDownList":
                                DropDownList DlConTrols = (TdField.Controls[0] as DropDownList);
                                // Index 0 is skipped: the 不限 entry for option lists and yes/no
                                // fields, or the first real option for a plain drop-down.
                                if (DlConTrols.SelectedIndex == 0) break;
                                value = DlConTrols.SelectedValue;
                                type = "Option";
                                break;
                            case "ListBox":
                            case "CheckBoxList":
                                ListControl CblConTrols = (TdField.Controls[0] as ListControl);
                                // The selected values are joined with commas, so selecting values
                                // 1 and 3 gives "1,3". With nothing selected, value stays empty
                                // and the row is skipped.
                                foreach (ListItem li in CblConTrols.Items)
                                {
                                    if (li.Selected)
                                    {
                                        value = value + li.Value + ",";
                                    }
                                }
                                value = value.TrimEnd(',');
                                type = "Option";
                                break;
                            case "FieldControl":
                                value = (TdField.Controls[0] as FieldControl).Value;
                                type = "String";
                                break;
                        }

                        // Rows the user left blank are not added to the custom-field table.
                        if (string.IsNullOrEmpty(value)) continue;

                        AddSearchField(dtFieldSerchField, fileName, value, type);
                    }
                }

                ModelInfo modelInfo = ModelManager.GetCacheModelById(DataConverter.CLng(DropModel.SelectedValue));
                // ShowSearch.aspx reads these three keys. TableName is stored as an empty string
                // when the model has no table name.
                HttpContext.Current.Items["TableName"] = (string.IsNullOrEmpty(modelInfo.TableName) ? string.Empty : modelInfo.TableName);
                HttpContext.Current.Items["BaseDataTable"] = dtBaseSerchField;
                HttpContext.Current.Items["FieldDataTable"] = dtFieldSerchField;

                // HttpContext.Items lasts only for the current request. This works because
                // Server.Transfer runs the target page within that same request instead of
                // redirecting. Nothing after this call on this page runs.
                HttpContext.Current.Server.Transfer("ShowSearch.aspx");
            }
            

        }

        /// <summary>
        /// 向DataTable中添加记录
        /// </summary>
        private void AddSearchField(DataTable dt, string fieldName, string value, string type)
        {
            // A null or empty value produces no row, so callers can pass raw text box contents.
            if (!string.IsNullOrEmpty(value))
            {
                DataRow dr = dt.NewRow();
                dr["Name"] = fieldName;
                dr["Type"] = type;
                // String values are trimmed and passed through DataSecurity.FilterBadChar. Int,
                // Decimal and Double values are converted with DataConverter and written back as
                // text. DateTime values are formatted as yyyy-MM-dd HH:mm:ss. Option and any other
                // type are only trimmed.
                switch (type)
                {

                    case "String": // 字符串
                        dr["Value"] = DataSecurity.FilterBadChar(value.Trim());
                        break;
                    case "Int": // 整形
                        dr["Value"] = DataConverter.CLng(value).ToString();
                        break;
                    case "Decimal": // 货币
                        dr["Value"] = DataConverter.CDecimal(value).ToString();
                        break;
                    case "DateTime": // 日期
                        dr["Value"] = DataConverter.CDate(value).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case "Double": // 数值
                        dr["Value"] = DataConverter.CDouble(value).ToString();
                        break;
                    default:
                        dr["Value"] = value.Trim();
                        break;
                }

                dt.Rows.Add(dr);
            }
        }
        /// <summary>
        /// 建立DataTable
        /// </summary>
        private DataTable CreateTable()
        {
            // The collection initializer adds three columns by name, and each defaults to type
            // string.
            return new DataTable { Columns = { "Name", "Value", "Type" } };
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// These fields are bound to the controls of the same ID in the .aspx markup.
        /// </summary>
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdataPanel1;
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
        #endregion
    }
}
