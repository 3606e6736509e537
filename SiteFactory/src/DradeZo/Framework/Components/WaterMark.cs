using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DradeZo.Framework.Common;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 按水印设置给上传的图片加水印。
    /// </summary>
    public static class WaterMark
    {
        /// <summary>
        /// 给上传目录下的图片加上文字水印（水印类型 1）或图片水印（水印类型 2），覆盖原文件；其他水印类型不处理。
        /// </summary>
        /// <param name="filePath">相对于上传目录的文件路径</param>
        public static void AddWaterMark(string filePath)
        {
            WaterMarkConfig config = SiteConfig.WaterMarkConfig;
            if (config.WaterMarkType != 1 && config.WaterMarkType != 2)
            {
                return;
            }
            string fileName = Utility.ServerMapPath("~/" + SiteConfig.UploadFilesConfig.UploadDir.TrimEnd('/') + "/" + filePath);
            using (Image source = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName))))
            using (Bitmap bitmap = new Bitmap(source.Width, source.Height))
            {
                ImageFormat format = source.RawFormat;
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.DrawImage(source, 0, 0, source.Width, source.Height);
                    if (config.WaterMarkType == 1)
                    {
                        DrawText(graphics, config.WaterMarkTextInfo, source.Size);
                    }
                    else
                    {
                        DrawImage(graphics, config.WaterMarkImageInfo, source.Size);
                    }
                }
                bitmap.Save(fileName, format);
            }
        }

        private static void DrawText(Graphics graphics, WaterMarkText text, Size size)
        {
            FontStyle style = FontStyle.Regular;
            if (!string.IsNullOrEmpty(text.FoneStyle))
            {
                style = (FontStyle)Enum.Parse(typeof(FontStyle), text.FoneStyle, true);
            }
            Color color = string.IsNullOrEmpty(text.FoneColor) ? Color.Black : ColorTranslator.FromHtml(text.FoneColor);
            using (Font font = new Font(string.IsNullOrEmpty(text.FoneType) ? FontFamily.GenericSansSerif.Name : text.FoneType, text.FoneSize > 0 ? text.FoneSize : 12, style, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(color))
            {
                Size textSize = Size.Ceiling(graphics.MeasureString(text.Text, font));
                graphics.DrawString(text.Text, font, brush, GetPosition(text.WaterMarkPosition, text.WaterMarkPositionX, text.WaterMarkPositionY, size, textSize));
            }
        }

        private static void DrawImage(Graphics graphics, WaterMarkImage image, Size size)
        {
            using (Image mark = Image.FromFile(Utility.ServerMapPath("~/" + image.ImagePath)))
            {
                graphics.DrawImage(mark, new Rectangle(GetPosition(image.WaterMarkPosition, image.WaterMarkPositionX, image.WaterMarkPositionY, size, mark.Size), mark.Size));
            }
        }

        /// <summary>
        /// 位置 1 到 9 是左上、上中、右上、左中……右下的九宫格，其他值按左上；偏移是离所在边的距离。
        /// </summary>
        private static Point GetPosition(string position, int offsetX, int offsetY, Size size, Size markSize)
        {
            int index = DataConverter.CLng(position) - 1;
            if (index < 0 || index > 8)
            {
                index = 0;
            }
            return new Point(GetOffset(index % 3, offsetX, size.Width, markSize.Width), GetOffset(index / 3, offsetY, size.Height, markSize.Height));
        }

        private static int GetOffset(int cell, int offset, int length, int markLength)
        {
            switch (cell)
            {
                case 0:
                    return offset;
                case 1:
                    return (length - markLength) / 2;
                default:
                    return length - markLength - offset;
            }
        }
    }
}
