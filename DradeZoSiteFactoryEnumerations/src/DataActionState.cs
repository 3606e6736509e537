/*
 * Result of a data operation: 0 means failure under three names, 1 success under two, and 2
 * unknown.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 数据操作结果
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum DataActionState
    {
        /// <summary>
        /// default(DataActionState) is 0, so an unassigned result reads as failure.
        /// </summary>
        Failed = 0,
        Error = 0,
        Fail = 0,
        Success = 1,
        Successed = 1,
        Unknown = 2
    }
}
