namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 邮件订阅人（PE_MailList）
    /// </summary>
    public class MailSubscribeInfo
    {
        /// <summary>
        /// 初始化 MailSubscribeInfo 类的新实例。
        /// </summary>
        public MailSubscribeInfo()
        {
        }

        #region 属性

        private int m_Id;
        /// <summary>
        /// 订阅人ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private string m_MailList;
        /// <summary>
        /// 订阅人的邮件地址
        /// </summary>
        public string MailList
        {
            get { return m_MailList; }
            set { m_MailList = value; }
        }

        #endregion
    }
}
