namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 缩略图的缩放方式
    /// </summary>
    public enum ResizeModelType
    {
        /// <summary>
        /// 缩放到给定宽高，比例不同时从中间裁去多余部分
        /// </summary>
        HWSub
    }
}
