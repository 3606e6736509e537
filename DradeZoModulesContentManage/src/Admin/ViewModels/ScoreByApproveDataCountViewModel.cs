using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 录入者录用量统计模型
    /// </summary>
    [DisplayName("录入者录用量统计")]
    [Grid(MultiSelect = false)]
    public class ScoreByApproveDataCountViewModel
    {
        /// <summary>
        /// Id
        /// </summary>
        [Id]
        [GridColumn("Id", Hidden = true)]
        [ExcludeExport]
        public int Id { get; set; }
        /// <summary>
        /// 管理员名称
        /// </summary>
        [Text("管理员/用户" )]
        [GridColumn("管理员/用户", Sortable = true), GridSearch]  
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
        /// 部门编号
        /// </summary>
        [ExcludeExport]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 数据来源
        /// </summary>
        [Text("数据来源")]
        [GridColumn("数据来源")]
        public string Source { get; set; }

        /// <summary>
        /// 报送量
        /// </summary>
        [Text("报送量")]
        [GridColumn("报送量", Sortable = true, Width = 8, Fixed = true)]
        public int DataCount { get; set; }

        /// <summary>
        /// 录用量
        /// </summary>
        [Text("录用量")]
        [GridColumn("录用量", Sortable = true, Width = 8, Fixed = true)]
        public int ApproveDataCount { get; set; }
        
        /// <summary>
        /// 待审核量
        /// </summary>
        [Text("待审核量")]
        [GridColumn("待审核量", Sortable = true, Width = 8, Fixed = true)]
        public int PendingDataCount { get; set; }

        /// <summary>
        /// 退稿量
        /// </summary>
        [Text("退稿量")]
        [GridColumn("退稿量", Sortable = true, Width = 8, Fixed = true)]
        public int NotApproveDataCount { get; set; }
    }
}
