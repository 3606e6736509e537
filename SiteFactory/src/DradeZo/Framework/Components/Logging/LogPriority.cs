namespace DradeZo.Framework.Components.Logging
{
    /// <summary>
    /// 日志优先级
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum LogPriority
    {
        Lowest = 0,
        Low = 1,
        Normal = 2,
        High = 3,
        Highest = 4
    }
}
