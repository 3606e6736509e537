/*
 * Grid row for the 部门录用量统计 report. For each department it shows the 报送量 (DataCount) and the 录用量
 * (ApproveDataCount), and only one row can be selected at a time.
 */
using System.ComponentModel;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    [DisplayName("部门录用量统计")]
    [Grid(MultiSelect =false)]
    public class CountByDepartmentApproveViewModel
    {
        /// <summary>
        /// DepartmentId and SourceSiteId are nullable, so an unset Id stays null rather than 0.
        /// Both carry ExcludeExport and have no GridColumn.
        /// </summary>
        [ExcludeExport]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 来源站点
        /// </summary>
        [ExcludeExport]
        public int? SourceSiteId { get; set; }

        /// <summary>
        /// DepartmentName is the grid's key column.
        /// </summary>
        [GridColumn("部门名称",Key =true,Sortable =true)]
        [GridSearch]
        [Text("部门名称")]
        public string DepartmentName { get; set; }

        [GridColumn("数据来源")]
        [Text("数据来源")]
        public string Source { get; set; }

        [GridColumn("报送量", Sortable = true, Fixed = true, Width = 8)]
        [Text("报送量")]
        public int DataCount { get; set; }

        [GridColumn("录用量", Sortable = true, Fixed = true, Width = 8)]
        [Text("录用量")]
        public int ApproveDataCount { get; set; }
    }
}
