using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 部门模型
    /// </summary>
    public class GlobalDepartmentMold
    {
        /// <summary>
        /// 模型Id
        /// </summary>
        [Key]
        public int MoldId { get; set; }

        /// <summary>
        /// 模型名称
        /// </summary>
        public string MoldName { get; set; }

        /// <summary>
        /// 扩展字段
        /// </summary>
        public ICollection<GlobalDepartmentExtendField> ExtendFields { get; set; } = new List<GlobalDepartmentExtendField>();
    }
}
