/*
 * Line drawn before a tree row: 0 none, 1 middle, 2 last.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 树形列表中一行的线条：无（顶层），├（后面还有同级），└（同级中最后一项）
    /// </summary>
    public enum TreeLineType
    {
        None = 0,
        Middle = 1,
        Last = 2
    }
}
