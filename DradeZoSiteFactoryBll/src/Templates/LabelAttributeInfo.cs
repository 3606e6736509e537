namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 标签的一个参数（标签文件中的 attributes/attribute）
    /// </summary>
    public class LabelAttributeInfo
    {
        /// <summary>
        /// 参数名
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Intro { get; set; }
    }
}
