/*
 * Represents one committee membership row as a mutable object pairing a meeting ID with a user
 * name and an integer member type; each property simply wraps its private field, and with no
 * declared constructor the ints start at zero and UserName at null.
 */
namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 委员会（PE_GV_Committee）
    /// </summary>
    public class CommitteeInfo
    {
        #region 属性

        private int m_CommitteeId;
        /// <summary>
        /// ID
        /// </summary>
        public int CommitteeId
        {
            get { return m_CommitteeId; }
            set { m_CommitteeId = value; }
        }

        private int m_MeetingId;
        /// <summary>
        /// MeetingID
        /// </summary>
        public int MeetingId
        {
            get { return m_MeetingId; }
            set { m_MeetingId = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// Stored as a raw int, so any value is accepted.
        /// </summary>
        private int m_MemberType;
        /// <summary>
        /// MemberType
        /// </summary>
        public int MemberType
        {
            get { return m_MemberType; }
            set { m_MemberType = value; }
        }

        #endregion
    }
}
