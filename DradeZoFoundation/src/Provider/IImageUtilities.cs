using System.IO;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 图片工具
    /// </summary>
    public interface IImageUtilities
    {
        /// <summary>
        /// 图片的宽、高与字节数
        /// </summary>
        (int Width, int Height, long Size) GetImageSizeInfo(Stream stream);
    }
}
