using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 部门与站点、管理员的关系
    /// </summary>
    public class GlobalDepartmentRelation
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 部门Id
        /// </summary>
        public int DepartmentId { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 管理员Id
        /// </summary>
        public int? AdministratorId { get; set; }
    }
}
