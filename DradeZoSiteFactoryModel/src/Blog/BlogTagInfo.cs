/*
 * Holds a tag name with its integer ID and a quote count as plain get/set properties. Unlike most
 * blog models, it has no IsNull flag.
 */
namespace DradeZo.SiteFactory.Model.Blog
{
    /// <summary>
    /// 博客标签
    /// </summary>
    public class BlogTagInfo
    {
        #region 属性

        private string m_TagName;
        /// <summary>
        /// 标签名
        /// </summary>
        public string TagName
        {
            get { return m_TagName; }
            set { m_TagName = value; }
        }

        private int m_TagID;
        /// <summary>
        /// TagID
        /// </summary>
        public int TagID
        {
            get { return m_TagID; }
            set { m_TagID = value; }
        }

        /// <summary>
        /// Never recomputed here; it holds whatever the caller sets.
        /// </summary>
        private int m_QuoteTimes;
        /// <summary>
        /// QuoteTimes
        /// </summary>
        public int QuoteTimes
        {
            get { return m_QuoteTimes; }
            set { m_QuoteTimes = value; }
        }

        #endregion
    }
}
