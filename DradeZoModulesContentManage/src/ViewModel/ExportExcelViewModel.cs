using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 导出视图
    /// </summary>
    [Grid(NotPager = true, RowNum = int.MaxValue, MultiSelect = false)]
    public class ExportExcelViewModel
    {
        /// <summary>
        /// 内容Id
        /// </summary>
        [Id]
        [GridColumn(Sortable = false)]
        public int ContentId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [GridColumn("标题", Align = Align.left)]
        public string Title { get; set; }
    }
}
