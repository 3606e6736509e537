/*
 * Records one field-level permission on a content model. The field is named by FieldName and can
 * also point at a ContentExtendField through ExtendFieldId. Each row belongs to one
 * NodePermissionSet.
 */
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 字段管理权限
    /// </summary>
    public class FieldPermission
    {


        [Id]
        public int Id { get; set; }

        public int MoldId { get; set; }


        /// <summary>
        /// MoldId is the foreign key behind this navigation.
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
        /// The key is nullable, so a row can name a field without linking any extended field.
        /// </summary>
        [ForeignKey("ExtendFieldId")]
        public virtual ContentExtendField ContentExtendField { get; set; }

        public int NodePermissionSetId { get; set; }

        /// <summary>
        /// Has no ForeignKey attribute. NodePermissionSetId pairs with it by the Entity Framework
        /// naming convention.
        /// </summary>
        public virtual NodePermissionSet NodePermissionSet { get; set; }

    }
}
