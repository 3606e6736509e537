namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 前台模板中分页的信息
    /// </summary>
    public class PageModel
    {
        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        /// <summary>
        /// 数据总数
        /// </summary>
        public int DataCount { get; set; }

        /// <summary>
        /// 页数
        /// </summary>
        public int PageCount => PageSize <= 0 ? 0 : (DataCount + PageSize - 1) / PageSize;
    }
}
