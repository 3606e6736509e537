using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点权限集合
    /// </summary>
    public class NodePermissionSet
    {
        /// <summary>
        /// 权限集合Id
        /// </summary>
        [Key]
        public int NodePermissionSetId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string NodePermissionSetName { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 内容范围
        /// </summary>
        public ContentRange ContentRange { get; set; }

        /// <summary>
        /// 权限
        /// </summary>
        [ForeignKey(nameof(NodePermission.PermissionSetId))]
        public ICollection<NodePermission> NodePermissions { get; set; } = new List<NodePermission>();

        /// <summary>
        /// 可用管理员
        /// </summary>
        public ICollection<NodePermissionSetRelation> NodePermissionSetRelations { get; set; } = new List<NodePermissionSetRelation>();

        /// <summary>
        /// 自定义审核步骤（所选审核步骤的Id，随表单提交；关系存于 NodePermissionSetAuditProcessStep）
        /// </summary>
        [NotMapped]
        public List<int> AuditProcessSteps { get; set; } = new List<int>();
    }
}
