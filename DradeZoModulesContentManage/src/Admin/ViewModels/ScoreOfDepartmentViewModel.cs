using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    ///<summary>
    ///部门总分视图
    ///</summary>
    [DisplayName("部门总分统计")]
    [Grid(MultiSelect = false)]
    public class ScoreOfDepartmentViewModel
    {
        /// <summary>
        /// 部门名称
        /// </summary>
        [GridColumn("部门名称", Key = true, Sortable = true)]
        [GridSearch]
        [Text("部门名称")]
        public string DepartmentName { get; set; }

        /// <summary>
        /// 部门Id
        /// </summary>
        [ExcludeExport]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 数据来源
        /// </summary>
        [GridColumn("数据来源")]
        [Text("数据来源")]
        public string Source { get; set; }

        /// <summary>
        /// 部门类型
        /// </summary>
        [GridFilter]
        [DynamicMetadata]
        [IntegerSelect("部门分类", ShowForDisplay = false, ShowForEdit = true, Order = 2)]
        public int? CategoryId { get; set; }

        /// <summary>
        /// 部门类型
        /// </summary>
        [DynamicMetadata]
        [GridColumn(Width = 20, Fixed = true)]
        [SimpleText("部门分类")]
        public virtual GlobalDepartmentCategory DepartmentCategory { get; set; }


        /// <summary>
        /// 报送量
        /// </summary>
        [GridColumn("报送量", Sortable = true, Fixed = true, Width = 8)]
        [Text("报送量")]
        public int DataCount { get; set; }

        /// <summary>
        /// 录用量
        /// </summary>
        [GridColumn("录用量", Sortable = true, Fixed = true, Width = 8)]
        [Text("录用量")]
        public int ApproveDataCount { get; set; }

        /// <summary>
        /// 内容总分数
        /// </summary>
        [GridColumn("内容总分数", Sortable = true, Fixed = true, Width = 8)]
        [Text("内容总分数")]
        public int ContentScore { get; set; }

        /// <summary>
        /// 图片总分数
        /// </summary>
        [GridColumn("图片总分数", Sortable = true, Fixed = true, Width = 8)]
        [Text("图片总分数")]
        public int PhotoScore { get; set; }

        /// <summary>
        /// 合稿总分数
        /// </summary>
        [GridColumn("合稿总分数", Sortable = true, Fixed = true, Width = 8)]
        [Text("合稿总分数")]
        public int MergeScore { get; set; }

        /// <summary>
        /// 时效总分数
        /// </summary>
        [GridColumn("时效总分数", Sortable = true, Fixed = true, Width = 8)]
        [Text("时效总分数")]
        public int TimeScore { get; set; }

        /// <summary>
        /// 总分
        /// </summary>
        [GridColumn("总分", Sortable = true, Fixed = true, Width = 8)]
        [Text("总分")]
        public int TotalScore { get; set; }
    }
}
