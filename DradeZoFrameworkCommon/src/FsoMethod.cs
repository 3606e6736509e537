namespace DradeZo.Framework.Common
{
    /// <summary>
    /// FileSystemObject 操作的对象。
    /// </summary>
    public enum FsoMethod
    {
        /// <summary>
        /// 文件夹。
        /// </summary>
        Folder = 0,

        /// <summary>
        /// 文件。
        /// </summary>
        File = 1,

        /// <summary>
        /// 文件夹和其中的全部文件。
        /// </summary>
        MutiFile = 2
    }
}
