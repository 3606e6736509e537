namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 旧系统的频道类型（PE_Channel.ChannelType）
    /// </summary>
    public enum ChannelTypeEnum
    {
        /// <summary>
        /// 外部链接
        /// </summary>
        OutLink = 2
    }
}
