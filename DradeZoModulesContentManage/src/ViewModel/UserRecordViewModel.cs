namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 记录实体
    /// </summary>
    public class UserRecordViewModel
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 稿件Id
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }
    }
}
