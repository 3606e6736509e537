using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点权限集合中的一项权限
    /// </summary>
    public class NodePermission : DradeZo.Foundation.Web.IRoleActionPermission
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 权限集合Id
        /// </summary>
        public int PermissionSetId { get; set; }

        /// <summary>
        /// 权限
        /// </summary>
        public string Permission { get; set; }

        /// <summary>
        /// 权限的显示名称
        /// </summary>
        public string DisplayPermission { get; set; }
    }
}
