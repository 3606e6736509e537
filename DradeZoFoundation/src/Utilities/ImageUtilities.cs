/*
 * Reads an image's width and height with ImageSharp's Identify, which reads the image metadata
 * without decoding pixels, and reports how many bytes the stream holds from its starting position.
 */
using System.IO;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using SixLabors.ImageSharp;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 图片工具（SixLabors.ImageSharp）
    /// </summary>
    public class ImageUtilities : IImageUtilities, IImageUtilitiesBuilderFactory, IInjectedService
    {
        public IImageUtilities GetImageToolProvider()
        {
            return this;
        }

        public (int Width, int Height, long Size) GetImageSizeInfo(Stream stream)
        {
            var start = stream.CanSeek ? stream.Position : 0;
            var info = Image.Identify(stream);
            // Size is Length minus the position saved before Identify. A stream already at byte
            // 100 of 1000 reports 900. A stream that can't seek reports 0.
            var size = stream.CanSeek ? stream.Length - start : 0;
            // If Identify gives null, width and height fall back to 0.
            return (info?.Width ?? 0, info?.Height ?? 0, size);
        }
    }
}
