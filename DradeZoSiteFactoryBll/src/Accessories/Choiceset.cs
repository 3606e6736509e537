/*
 * Reads option lists stored per table and field and binds them to Web Forms list controls. A
 * stored list is split into items, each item's position becomes its value, and the enabled and
 * default flags decide which items are shown and preselected. The binding methods share BindList
 * for data binding and SelectValue for choosing an item, and work from enabled options only.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 数据字典：各表字段的选项集
    /// </summary>
    public sealed class Choiceset
    {
        private Choiceset() { }

        private static readonly IChoiceset dal = DataAccess.CreateChoiceset();

        /// <summary>
        /// 所有选项集
        /// </summary>
        public static IList<ChoicesetInfo> GetChoicesetList()
        {
            return dal.GetChoicesetList();
        }

        /// <summary>
        /// 某表某字段已启用的选项
        /// </summary>
        public static ChoicesetValueInfoCollection GetDictionaryFieldValueByName(string tableName, string fieldName)
        {
            return GetDictionaryFieldValueByName(tableName, fieldName, true);
        }

        /// <summary>
        /// 某表某字段的选项；isEnable 为 true 时只取已启用的，为 false 时取全部。
        /// 选项集存为“文本|是否启用|是否默认”，各项以 $ 分隔，项的序号（从 0 起）为它的值。
        /// </summary>
        public static ChoicesetValueInfoCollection GetDictionaryFieldValueByName(string tableName, string fieldName, bool isEnable)
        {
            ChoicesetValueInfoCollection values = new ChoicesetValueInfoCollection();
            ChoicesetInfo choiceset = dal.GetChoicesetByName(tableName, fieldName);
            // A missing option set or an empty stored value both give an empty collection, never
            // null.
            if (choiceset.IsNull || string.IsNullOrEmpty(choiceset.FieldValue))
            {
                return values;
            }
            // Empty segments are dropped before numbering, so "A$$B" gives A the value 0 and B the
            // value 1.
            string[] items = choiceset.FieldValue.Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < items.Length; i++)
            {
                string[] parts = items[i].Split('|');
                ChoicesetValueInfo value = new ChoicesetValueInfo();
                value.DataTextField = parts[0];
                // The value is the item's position among all items, disabled ones included, so
                // filtering never renumbers; for "Red|1|0$Blue|0|0$Green" the values are 0, 1 and
                // 2, and Blue is left out when isEnable is true.
                value.DataValueField = i;
                // An item without flags, such as "Green", counts as enabled and not default.
                value.IsEnable = parts.Length < 2 || parts[1] == "1";
                value.IsDefault = parts.Length > 2 && parts[2] == "1";
                if (value.IsEnable || !isEnable)
                {
                    values.Add(value);
                }
            }
            return values;
        }

        /// <summary>
        /// 某表某字段中值为 dataValueField 的选项的文本，没有时为空串
        /// </summary>
        public static string GetDataText(string tableName, string fieldName, int dataValueField)
        {
            // Disabled options are included here so stored values still resolve to their text.
            foreach (ChoicesetValueInfo value in GetDictionaryFieldValueByName(tableName, fieldName, false))
            {
                if (value.DataValueField == dataValueField)
                {
                    return value.DataTextField;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 以某表某字段已启用的选项填充列表控件，选中默认选项
        /// </summary>
        public static void DropDownListDataBind(string tableName, string fieldName, ListControl listControl)
        {
            ChoicesetValueInfoCollection values = GetDictionaryFieldValueByName(tableName, fieldName);
            BindList(values, listControl);
            // Only the first default option is selected.
            foreach (ChoicesetValueInfo value in values)
            {
                if (value.IsDefault)
                {
                    SelectValue(listControl, value.DataValueField);
                    break;
                }
            }
        }

        /// <summary>
        /// 以某表某字段已启用的选项填充列表控件，选中值为 selectedValue 的选项
        /// </summary>
        public static void DropDownListDataBind(string tableName, string fieldName, ListControl listControl, int selectedValue)
        {
            BindList(GetDictionaryFieldValueByName(tableName, fieldName), listControl);
            SelectValue(listControl, selectedValue);
        }

        private static void BindList(ChoicesetValueInfoCollection values, ListControl listControl)
        {
            listControl.DataSource = values;
            listControl.DataTextField = "DataTextField";
            listControl.DataValueField = "DataValueField";
            listControl.DataBind();
        }

        private static void SelectValue(ListControl listControl, int value)
        {
            ListItem item = listControl.Items.FindByValue(value.ToString());
            if (item != null)
            {
                // Clearing first keeps a single item selected, which a DropDownList requires; when
                // the value is not found the current selection is left as it was.
                listControl.ClearSelection();
                item.Selected = true;
            }
        }
    }
}
