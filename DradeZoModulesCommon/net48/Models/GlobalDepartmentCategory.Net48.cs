using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 部门分类（会员模块 3.1 的迁移给它重新排序）
    /// </summary>
    [Table("PE_Common_GlobalDepartmentCategory")]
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
        public int Order { get; set; }
    }
}
