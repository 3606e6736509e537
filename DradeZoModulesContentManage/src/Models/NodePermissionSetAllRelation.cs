using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 权限集合与可用栏目（站点）关系
    /// </summary>
    public class NodePermissionSetAllRelation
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
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }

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
