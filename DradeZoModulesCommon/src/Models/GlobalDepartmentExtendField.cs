using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 部门扩展字段
    /// </summary>
    public class GlobalDepartmentExtendField
    {
        /// <summary>
        /// 扩展字段Id
        /// </summary>
        [Key]
        public int ExtendFieldId { get; set; }

        /// <summary>
        /// 部门模型Id
        /// </summary>
        public int MoldId { get; set; }

        /// <summary>
        /// 字段名
        /// </summary>
        public string ExtendFieldName { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string ExtendFieldDisplayName { get; set; }
    }
}
