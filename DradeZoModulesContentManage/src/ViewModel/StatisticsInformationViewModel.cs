using System.ComponentModel;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 统计信息
    /// </summary>
    [DisplayName("统计信息")]
    public class StatisticsInformationViewModel
    {
        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartmentName { get; set; }

        /// <summary>
        /// 积分量
        /// </summary>
        public int ScoreCount { get; set; }
        /// <summary>
        /// 总分
        /// </summary>
        public int TotalScore { get; set; }
    }
}
