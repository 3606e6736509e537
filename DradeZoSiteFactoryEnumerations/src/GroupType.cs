namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 会员组类型
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum GroupType
    {
        UserGroup = 0,
        Personal = 0,
        Consumer = 0,
        Register = 0,
        SysDefaultGroup = 0,
        SystemGroup = 0,
        Agent = 1,
        Agents = 1,
        AgentGroup = 1
    }
}
