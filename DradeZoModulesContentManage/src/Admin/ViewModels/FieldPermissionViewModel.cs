/*
 * Holds one row of a field-permission grid. The field's display name serves as the row key, and
 * the extend-field id is carried in a hidden column beside the ExtendField text that is shown.
 */
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 字段权限
    /// </summary>
    public class FieldPermissionViewModel
    {
        [GridColumn("字段显示名称", Key = true, Sortable = false)]
        public string DisplayName { get; set; }

        [GridColumn("字段名称")]
        public string FieldName { get; set; }

        [GridColumn("扩展字段Id", Hidden = true)]
        public int? ExtendFieldId { get; set; }


        [GridColumn("扩展字段", Width = 40, Fixed = true)]
        public string ExtendField { get; set; }
    }

}
