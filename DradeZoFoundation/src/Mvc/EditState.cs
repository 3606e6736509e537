namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 编辑页的状态
    /// </summary>
    public enum EditState
    {
        /// <summary>
        /// 新建
        /// </summary>
        Create = 0,

        /// <summary>
        /// 修改
        /// </summary>
        Modify = 1
    }
}
