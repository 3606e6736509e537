/*
 * Data holder for one mail subscription topic: just an ID and a display name, each stored without
 * checks.
 */
namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 邮件订阅项目（PE_SubscriptionItems）
    /// </summary>
    public class MailSubscriptionItemInfo
    {
        /// <summary>
        /// 初始化 MailSubscriptionItemInfo 类的新实例。
        /// </summary>
        public MailSubscriptionItemInfo()
        {
        }

        #region 属性

        /// <summary>
        /// Defaults to 0 before a record is loaded, as int fields do.
        /// </summary>
        private int m_Id;
        /// <summary>
        /// 订阅项目ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private string m_Name;
        /// <summary>
        /// 订阅项目名称
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        #endregion
    }
}
