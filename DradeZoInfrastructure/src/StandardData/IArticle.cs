/*
 * Exposes a settable title for data that behaves like an article.
 */
namespace DradeZo.Infrastructure.StandardData
{
    /// <summary>
    /// 文章类的数据
    /// </summary>
    public interface IArticle
    {
        string Title { get; set; }
    }
}
