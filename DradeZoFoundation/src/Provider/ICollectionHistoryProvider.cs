namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 会员的收藏与浏览记录
    /// </summary>
    public interface ICollectionHistoryProvider
    {
        /// <summary>
        /// 删除某条内容的所有记录（内容被删除时）
        /// </summary>
        void Delete(string moldName, int contentId);
    }
}
