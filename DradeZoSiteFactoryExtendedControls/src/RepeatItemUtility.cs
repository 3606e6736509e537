using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 模型字段 Repeater 的项绑定：把字段的属性交给项中的 FieldControl，修改时填入内容数据中的字段值，添加时填入默认值
    /// </summary>
    public static class RepeatItemUtility
    {
        /// <summary>
        /// 绑定一项的字段控件
        /// </summary>
        /// <param name="action">add 或 modify</param>
        /// <param name="contentData">内容数据，第一行各列是字段的值</param>
        /// <param name="fieldControl">项中的字段控件</param>
        /// <param name="fieldInfo">项的字段</param>
        public static void ItemDataBind(string action, DataTable contentData, FieldControl fieldControl, FieldInfo fieldInfo)
        {
            ItemDataBind(action, contentData, fieldControl, fieldInfo, null, null, -1);
        }

        /// <summary>
        /// 绑定一项的字段控件
        /// </summary>
        /// <param name="action">add 或 modify</param>
        /// <param name="contentData">内容数据，第一行各列是字段的值</param>
        /// <param name="fieldControl">项中的字段控件；为 null 时在 controls 的子控件中找 ID 为 Field 的控件</param>
        /// <param name="fieldInfo">项的字段</param>
        /// <param name="tab">字段所在的选项卡，随字段控件显示或隐藏；可为 null</param>
        /// <param name="controls">项的控件集合（字段控件不是项的直接子控件时）</param>
        /// <param name="index">controls 中含字段控件的子控件的位置；小于 0 时逐个查找，取最后找到的</param>
        public static void ItemDataBind(string action, DataTable contentData, FieldControl fieldControl, FieldInfo fieldInfo, HtmlControl tab, ControlCollection controls, int index)
        {
            if (fieldControl == null && controls != null)
            {
                if (index < 0)
                {
                    foreach (Control control in controls)
                    {
                        FieldControl found = control.FindControl("Field") as FieldControl;
                        if (found != null)
                        {
                            fieldControl = found;
                        }
                    }
                }
                else
                {
                    fieldControl = (FieldControl)controls[index].FindControl("Field");
                }
            }
            if (fieldControl == null)
            {
                return;
            }

            fieldControl.ControlType = fieldInfo.FieldType;
            fieldControl.FieldName = fieldInfo.FieldName;
            fieldControl.FieldAlias = fieldInfo.FieldAlias;
            fieldControl.FieldLevel = fieldInfo.FieldLevel;
            fieldControl.Tips = fieldInfo.Tips;
            fieldControl.Description = fieldInfo.Description;
            fieldControl.EnableNull = fieldInfo.EnableNull;
            fieldControl.Settings = fieldInfo.Settings;
            if (action == "modify")
            {
                if (contentData != null && contentData.Rows.Count > 0 && fieldInfo.FieldType == FieldType.RegionType)
                {
                    //地区字段的值分在四个字段中，合为"国家,省,市,区"
                    DataRow row = contentData.Rows[0];
                    string name = fieldInfo.FieldName;
                    fieldControl.Value = row[name + "_Country"] + "," + row[name + "_Province"] + "," + row[name + "_City"] + "," + row[name + "_Area"];
                }
                else if (contentData != null && contentData.Rows.Count > 0)
                {
                    fieldControl.Value = contentData.Rows[0][fieldInfo.FieldName].ToString();
                }
            }
            else
            {
                fieldControl.Value = fieldInfo.DefaultValue;
            }

            if (tab != null)
            {
                Control field = fieldControl.FindControl("DradeZo2007");
                tab.Visible = field != null && field.Visible;
            }
        }
    }
}
