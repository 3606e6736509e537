namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 删除后的数据
    /// </summary>
    public class DeleteResultContentViewModel
    {
        /// <summary>
        /// 判断删除前是否是归档
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// 模型ID
        /// </summary>
        public int? MoldId { get; set; }
        /// <summary>
        /// 内容Id
        /// </summary>
        public int ContentId { get; set; }

    }
}
