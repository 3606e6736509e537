using DradeZo.Foundation.RequestFiltering;

namespace DradeZo.Foundation.IPLimit
{
    /// <summary>
    /// 有 IP 访问限制的内容
    /// </summary>
    public class ContentIPLimitCacheModel : RequestFilteringCacheModel
    {
        public int ContentId { get; set; }

        public int NodeId { get; set; }

        /// <summary>
        /// 内容模型类型名称
        /// </summary>
        public string MoldType { get; set; }
    }
}
