using System.ComponentModel;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 发文部门统计信息
    /// </summary>
    [DisplayName("发文部门统计信息")]
    public class DispatchDepartmentStatisticsViewModel
    {
        /// <summary>
        /// 部门Id
        /// </summary>
        public int DepartmentId { get; set; }

        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartmentName { get; set; }

        /// <summary>
        /// 审核通过数量
        /// </summary>
        public int ApproveCount { get; set; }

        /// <summary>
        /// 总数
        /// </summary>
        public int Total { get; set; }
    }
}
