using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 权限集合与管理员（组）及节点的关系
    /// </summary>
    public class NodePermissionSetRelation
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 权限集合Id
        /// </summary>
        public int NodePermissionSetId { get; set; }

        /// <summary>
        /// 权限集合
        /// </summary>
        public NodePermissionSet NodePermissionSet { get; set; }

        /// <summary>
        /// 节点Id
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 节点
        /// </summary>
        public Node Node { get; set; }

        /// <summary>
        /// 管理员Id
        /// </summary>
        public int? AdministratorId { get; set; }

        /// <summary>
        /// 管理员
        /// </summary>
        public Administrator Administrator { get; set; }

        /// <summary>
        /// 管理员组Id
        /// </summary>
        public int? AdministratorGroupId { get; set; }

        /// <summary>
        /// 管理员组
        /// </summary>
        public AdministratorGroup AdministratorGroup { get; set; }
    }
}
