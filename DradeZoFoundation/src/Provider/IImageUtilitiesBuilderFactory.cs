/*
 * Supplies an IImageUtilities instance for reading image dimensions and byte size.
 */
namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 取图片工具
    /// </summary>
    public interface IImageUtilitiesBuilderFactory
    {
        IImageUtilities GetImageToolProvider();
    }
}
