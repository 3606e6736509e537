namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// Chooses which management list a page shows. There are no Display names for labels.
    /// </summary>
    public enum ManageListType
    {
        /// <summary>
        /// 信息管理
        /// </summary>
        ContentHome = 0,
        
        /// <summary>
        /// 回收站管理
        /// </summary>
        ContentRecycle = 1,

        /// <summary>
        /// 打回重传管理
        /// </summary>
        ContentRejection = 2,
    }
}
