using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 部门（机构）
    /// </summary>
    public partial class GlobalDepartment : NestedTree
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
        /// 部门标识符
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// 组织机构代码
        /// </summary>
        public string OrganizationCode { get; set; }

        /// <summary>
        /// 已用的最大流水号（“年-序号”，生成索引号时递增）
        /// </summary>
        public string MaxSerialNumber { get; set; }

        /// <summary>
        /// 所属站点Id
        /// </summary>
        public int SiteId { get; set; }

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

        /// <summary>
        /// 部门分类Id
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 部门分类
        /// </summary>
        [ForeignKey(nameof(CategoryId))]
        public GlobalDepartmentCategory DepartmentCategory { get; set; }
    }
}
