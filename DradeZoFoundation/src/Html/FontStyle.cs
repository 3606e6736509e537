/*
 * Text style for images drawn by ToImg, where each value selects the matching Skia font style.
 */
namespace DradeZo.Foundation.Html
{
    /// <summary>
    /// 标题字形
    /// </summary>
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2
    }
}
