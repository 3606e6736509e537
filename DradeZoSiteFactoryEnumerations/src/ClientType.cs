namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 客户类别
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum ClientType
    {
        Company = 0,
        Enterprise = 0,
        Personal = 1,
        Person = 1
    }
}
