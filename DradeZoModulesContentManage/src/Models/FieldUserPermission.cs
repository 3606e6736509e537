/*
 * Stores a field permission row described as per-user. Like FieldPermission, it points at a
 * content model and, optionally, at an extended field. It has no NodePermissionSet link.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 字段用户个性化管理权限
    /// </summary>
    public class FieldUserPermission
    {


        [Id]
        public int Id { get; set; }

        public int MoldId { get; set; }


        /// <summary>
        /// Navigation resolved through MoldId.
        /// </summary>
        [ForeignKey("MoldId")]
        public virtual ContentMold ContentMold { get; set; }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string FieldName { get; set; }




        /// <summary>
        /// 自定义字段ID
        /// </summary>
        public int? ExtendFieldId { get; set; }


        /// <summary>
        /// When ExtendFieldId is null, this navigation has no target.
        /// </summary>
        [ForeignKey("ExtendFieldId")]
        public virtual ContentExtendField ContentExtendField { get; set; }

    }
}
