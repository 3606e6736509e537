/*
 * Per-site counts of articles, photos, videos, general content, public information and archives,
 * together with the site name.
 */
namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 站点各类内容的数量
    /// </summary>
    public class DataCenterInfo
    {
        public string SiteName { get; set; }

        public int ArticleCount { get; set; }

        public int PhotoCount { get; set; }

        public int VideoCount { get; set; }

        public int ContentCount { get; set; }

        public int PublicInformationCount { get; set; }

        public int ArchiveCount { get; set; }
    }
}
