using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 部门分类
    /// </summary>
    public class GlobalDepartmentCategory
    {
        /// <summary>
        /// 分类Id
        /// </summary>
        [Key]
        public int CategoryId { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Priority { get; set; }
    }
}
