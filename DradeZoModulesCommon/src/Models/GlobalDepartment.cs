using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 部门（机构）
    /// </summary>
    public class GlobalDepartment
    {
        /// <summary>
        /// 部门Id
        /// </summary>
        [Key]
        public int DepartmentId { get; set; }

        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartmentName { get; set; }

        /// <summary>
        /// 上级部门Id
        /// </summary>
        public int? ParentId { get; set; }

        /// <summary>
        /// 所属站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 深度
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// 左值（嵌套集合）
        /// </summary>
        public int Left { get; set; }

        /// <summary>
        /// 右值（嵌套集合）
        /// </summary>
        public int Right { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 部门模型Id
        /// </summary>
        public int? MoldId { get; set; }

        /// <summary>
        /// 扩展字段内容（JSON）
        /// </summary>
        public string ExtendContent { get; set; }
    }
}
