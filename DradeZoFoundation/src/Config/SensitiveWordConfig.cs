namespace DradeZo.Foundation.Config
{
    /// <summary>
    /// 敏感词设置
    /// </summary>
    public class SensitiveWordConfig : BaseConfig<SensitiveWordConfig>
    {
        /// <summary>
        /// 是否检查敏感词
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// 敏感词，以逗号或换行分隔
        /// </summary>
        public string SensitiveWords { get; set; }
    }
}
