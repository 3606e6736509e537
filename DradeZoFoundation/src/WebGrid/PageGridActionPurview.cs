namespace DradeZo.Foundation.WebGrid
{
    /// <summary>
    /// 表格中一行（按主键）的操作权限
    /// </summary>
    public class PageGridActionPurview
    {
        /// <summary>
        /// 行的主键
        /// </summary>
        public int Id { get; set; }

        public GridActionPurviewDictionary PurviewDictionary { get; set; }
    }
}
