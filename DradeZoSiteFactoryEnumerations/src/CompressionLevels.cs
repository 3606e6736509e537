namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 视图状态的压缩级别
    /// </summary>
    public enum CompressionLevels
    {
        /// <summary>
        /// 压缩库的默认级别
        /// </summary>
        Default = 0,

        /// <summary>
        /// 最快
        /// </summary>
        Fastest = 1,

        /// <summary>
        /// 较高压缩
        /// </summary>
        Compressed = 2,

        /// <summary>
        /// 最高压缩
        /// </summary>
        BestCompression = 3
    }
}
