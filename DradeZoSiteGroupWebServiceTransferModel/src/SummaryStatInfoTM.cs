namespace DradeZo.SiteGroup.WebService.TransferModel
{
    /// <summary>
    /// 站点的汇总统计
    /// </summary>
    public class SummaryStatInfoTM
    {
        private int m_UsersCount;
        private int m_ArticleCount;
        private int m_TodayHitCount;
        private int m_TotalView;

        /// <summary>
        /// 会员数
        /// </summary>
        public int UsersCount
        {
            get { return this.m_UsersCount; }
            set { this.m_UsersCount = value; }
        }

        /// <summary>
        /// 文章数
        /// </summary>
        public int ArticleCount
        {
            get { return this.m_ArticleCount; }
            set { this.m_ArticleCount = value; }
        }

        /// <summary>
        /// 今日访问量
        /// </summary>
        public int TodayHitCount
        {
            get { return this.m_TodayHitCount; }
            set { this.m_TodayHitCount = value; }
        }

        /// <summary>
        /// 总访问量
        /// </summary>
        public int TotalView
        {
            get { return this.m_TotalView; }
            set { this.m_TotalView = value; }
        }
    }
}
