/*
 * Turns a repeater-based entry form into a four-column table with one row per field, ready for
 * saving content. CreateContentData defines the columns. GetDataTableFromContentForm walks the
 * repeater items, finds each item's field control through FindField, and writes its name, value,
 * control type and level, splitting region fields into four rows. GetDataTableFromRepeater ignores
 * its action argument and returns the same table.
 */
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.Bll.CommonModel
{
    /// <summary>
    /// 从模型字段的录入表单（各项含 ID 为 Field 的 FieldControl 的 Repeater）取得内容数据：
    /// FieldName、FieldValue、FieldType、FieldLevel 各列的表，每个字段一行
    /// </summary>
    public class ModelUtility
    {
        /// <summary>
        /// 空的内容数据表
        /// </summary>
        public static DataTable CreateContentData()
        {
            var contentData = new DataTable();
            // Column order matters because Rows.Add below passes values by position in this order.
            contentData.Columns.Add("FieldName", typeof(string));
            contentData.Columns.Add("FieldValue", typeof(string));
            contentData.Columns.Add("FieldType", typeof(string));
            contentData.Columns.Add("FieldLevel", typeof(int));
            return contentData;
        }

        /// <summary>
        /// 表单中各字段控件的值；地区字段的值（"国家,省,市,区"）分为 字段名_Country、_Province、_City、_Area 四个字段
        /// </summary>
        public DataTable GetDataTableFromContentForm(Repeater contentForm)
        {
            DataTable contentData = CreateContentData();
            foreach (RepeaterItem item in contentForm.Items)
            {
                FieldControl field = FindField(item);
                // Items without a field control add no row.
                if (field == null)
                {
                    continue;
                }
                if (field.ControlType == FieldType.RegionType)
                {
                    // The three extra commas guarantee at least four parts, so parts[3] is never
                    // out of range. For example, "A,B" becomes "A,B,,," and yields A, B, empty and
                    // empty. Parts beyond the fourth are dropped.
                    string[] parts = (field.Value + ",,,").Split(',');
                    string[] suffixes = { "_Country", "_Province", "_City", "_Area" };
                    for (int i = 0; i < suffixes.Length; i++)
                    {
                        contentData.Rows.Add(field.FieldName + suffixes[i], parts[i], field.ControlType.ToString(), field.FieldLevel);
                    }
                    continue;
                }
                contentData.Rows.Add(field.FieldName, field.Value, field.ControlType.ToString(), field.FieldLevel);
            }
            return contentData;
        }

        /// <summary>
        /// 同 GetDataTableFromContentForm（添加与修改时表单相同）
        /// </summary>
        public DataTable GetDataTableFromRepeater(Repeater repeater, string action)
        {
            return GetDataTableFromContentForm(repeater);
        }

        /// <summary>
        /// 项中的字段控件：项的子控件，或项的子控件中的（取最后找到的）
        /// </summary>
        private static FieldControl FindField(Control item)
        {
            // The direct lookup comes first. Only when it fails are the item's child controls
            // searched one by one, and a later match overwrites an earlier one.
            FieldControl field = item.FindControl("Field") as FieldControl;
            if (field == null)
            {
                foreach (Control control in item.Controls)
                {
                    FieldControl found = control.FindControl("Field") as FieldControl;
                    if (found != null)
                    {
                        field = found;
                    }
                }
            }
            return field;
        }
    }
}
