/*
 * Renders a string as a single-line PNG with SkiaSharp and returns it as a base64 data URL. A
 * typeface is picked from the installed families and replaced at most once by one covering the
 * first character it lacks. The surface is sized to the measured text and cleared to transparent,
 * so only the glyphs are opaque.
 */
using System;
using SkiaSharp;

namespace DradeZo.Foundation.Html
{
    /// <summary>
    /// 把文字画成图片（如图片标题），结果为可直接用作 img src 的 PNG data 地址
    /// </summary>
    public static class TextImageExtensions
    {
        /// <summary>
        /// 文字画成的 PNG 图片地址；文字为空时为 null
        /// </summary>
        /// <param name="text">文字</param>
        /// <param name="size">字号（像素）</param>
        /// <param name="font">字体：已安装字体中的序号，0 或超出时为默认字体</param>
        /// <param name="color">颜色，如 #000000</param>
        /// <param name="style">字形</param>
        public static string ToImg(this string text, int size = 12, int font = 0, string color = "#000000", FontStyle style = FontStyle.Normal)
        {
            if (string.IsNullOrEmpty(text))
            {
                // An empty or null string produces no image at all.
                return null;
            }
            var fontStyle = style == FontStyle.Bold ? SKFontStyle.Bold : style == FontStyle.Italic ? SKFontStyle.Italic : SKFontStyle.Normal;
            var families = SKFontManager.Default.GetFontFamilies();
            // Index 0 or an index out of range leaves family null, which makes MatchFamily use the
            // default family. For example, font 3 with five installed families picks families[3].
            var family = font > 0 && font < families.Length ? families[font] : null;
            var typeface = SKFontManager.Default.MatchFamily(family, fontStyle) ?? SKTypeface.Default;
            using var skFont = new SKFont(typeface, size);
            // 默认字体没有的字（如中文）改用含有它的字体
            foreach (var c in text)
            {
                if (!char.IsWhiteSpace(c) && !skFont.ContainsGlyph(c))
                {
                    // Only the first non-whitespace character without a glyph picks the
                    // replacement typeface. If no installed font covers it, the original typeface
                    // stays.
                    skFont.Typeface = SKFontManager.Default.MatchCharacter(family, fontStyle, null, c) ?? typeface;
                    break;
                }
            }
            // A colour that cannot be parsed falls back to black instead of failing.
            using var paint = new SKPaint { Color = SKColor.TryParse(color, out var skColor) ? skColor : SKColors.Black, IsAntialias = true };
            // The width is the full text advance rounded up, and at least 1 so the surface is
            // never zero-sized. For example, a measured 40.2 gives 41 pixels.
            var width = Math.Max(1, (int)Math.Ceiling(skFont.MeasureText(text)));
            // The height is the font's line spacing, rounded up in the same way.
            var height = Math.Max(1, (int)Math.Ceiling(skFont.Spacing));
            using var surface = SKSurface.Create(new SKImageInfo(width, height));
            surface.Canvas.Clear(SKColors.Transparent);
            // Ascent is negative, so putting the baseline at -Ascent aligns the tops of the
            // tallest glyphs with the image's top edge.
            surface.Canvas.DrawText(text, 0, -skFont.Metrics.Ascent, SKTextAlign.Left, skFont, paint);
            using var image = surface.Snapshot();
            using var data = image.Encode(SKEncodedImageFormat.Png, 100);
            return "data:image/png;base64," + Convert.ToBase64String(data.ToArray());
        }
    }
}
