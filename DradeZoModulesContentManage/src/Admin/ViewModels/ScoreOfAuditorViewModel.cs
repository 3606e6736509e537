using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 审核量统计模型
    /// </summary>
    [DisplayName("编辑工作量统计")]
    [Grid(MultiSelect = false)]
    public class ScoreOfAuditorViewModel
    {
        /// <summary>
        /// 管理员Id
        /// </summary>
        [GridColumn("AdministratorId", Hidden = true)]
        [Id]
        [ExcludeExport]
        public int AdministratorId { get; set; }

        /// <summary>
        /// 部门编号
        /// </summary>
        [ExcludeExport]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 管理员名称
        /// </summary>
        [Text("编辑名称")]
        [GridColumn("编辑名称", Sortable = true), GridSearch]
        public string AdministratorName { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        [Text("昵称")]
        [GridColumn("昵称", Sortable = true), GridSearch]
        public string NickName { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [Text("部门")]
        [GridColumn("部门", Sortable = true), GridSearch]
        public string DepartmentName { get; set; }

        /// <summary>
        /// 数据来源
        /// </summary>
        [Text("数据来源")]
        [GridColumn("数据来源")]
        public string Source { get; set; }

        /// <summary>
        /// 审核总量
        /// </summary>
        [Text("总数")]
        [GridColumn("总数", Sortable = true, Width = 8, Fixed = true)]
        public int TotalScore { get; set; }
    }
}
