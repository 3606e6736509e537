namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 状态数量
    /// </summary>
   public class StatusViewModel
    {
        /// <summary>
        /// 状态
        /// </summary>
        public Models.Status Status { get; set; }
        /// <summary>
        /// 状态名称
        /// </summary>
        public string StatusName { get; set; }
        /// <summary>
        /// 稿件数量
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 状态颜色
        /// </summary>
        public string StatusColor { get; set; }
    }
}
