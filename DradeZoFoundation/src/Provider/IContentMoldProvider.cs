namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 内容模型信息
    /// </summary>
    public interface IContentMoldProvider
    {
        /// <summary>
        /// 内容模型的类型值
        /// </summary>
        int GetModeType(int moldId);
    }
}
