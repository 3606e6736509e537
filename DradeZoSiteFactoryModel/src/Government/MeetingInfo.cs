/*
 * Represents one meeting row with full and short names, a year and a type code, plus the IsNull
 * marker that the bool constructor sets for a record that was not found.
 */
namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 会议（PE_GV_Meeting）
    /// </summary>
    public class MeetingInfo
    {
        /// <summary>
        /// 初始化 MeetingInfo 类的新实例。
        /// </summary>
        public MeetingInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public MeetingInfo(bool isNull)
        {
            // IsNull has no setter, so this is the only way to make it true.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_MeetingId;
        /// <summary>
        /// ID
        /// </summary>
        public int MeetingId
        {
            get { return m_MeetingId; }
            set { m_MeetingId = value; }
        }

        private string m_FullName;
        /// <summary>
        /// FullName
        /// </summary>
        public string FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        private string m_ShortName;
        /// <summary>
        /// ShortName
        /// </summary>
        public string ShortName
        {
            get { return m_ShortName; }
            set { m_ShortName = value; }
        }

        /// <summary>
        /// Year is an int here, unlike the string Year in PublicCatalogInfo, so it holds a number
        /// with no leading zeros or other formatting.
        /// </summary>
        private int m_Year;
        /// <summary>
        /// Year
        /// </summary>
        public int Year
        {
            get { return m_Year; }
            set { m_Year = value; }
        }

        /// <summary>
        /// MeetingType is a raw int rather than an enum, so the set of valid codes is not
        /// constrained by this class.
        /// </summary>
        private int m_MeetingType;
        /// <summary>
        /// MeetingType
        /// </summary>
        public int MeetingType
        {
            get { return m_MeetingType; }
            set { m_MeetingType = value; }
        }

        #endregion
    }
}
