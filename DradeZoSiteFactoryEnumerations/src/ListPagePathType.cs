/*
 * List page path type with four distinct values, 0 through 3.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 栏目列表页的路径类型
    /// </summary>
    public enum ListPagePathType
    {
        AutoHidden = 0,
        UserCreate = 1,
        /// <summary>
        /// Default is 2, so default(ListPagePathType) is AutoHidden (0), not this member.
        /// </summary>
        Default = 2,
        CustomRule = 3
    }
}
