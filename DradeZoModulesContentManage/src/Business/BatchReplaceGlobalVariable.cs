/*
 * Holds static batch-replacement state for the whole assembly: a flag for whether replacement has
 * started, and running counts of successful and failed content updates.
 */
namespace DradeZo.Modules.ContentManage.Business
{
    public static class BatchReplaceGlobalVariable
    {
        #region 公共属性

        /// <summary>
        ///     是否开始执行替换
        /// </summary>
        internal static bool StartedReplace { get; set; }

        /// <summary>
        ///     批量替换内容成功数量
        /// </summary>
        internal static int UpdateSuccessCount { get; set; }

        /// <summary>
        ///     批量替换内容失败数量
        /// </summary>
        internal static int UpdateFailCount { get; set; }

        #endregion
    }
}
