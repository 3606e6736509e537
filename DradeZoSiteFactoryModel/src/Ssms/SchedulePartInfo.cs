/*
 * Holds one lesson period of the timetable as a mutable record: an integer ID, a name, and a start
 * and end time, each kept in a private field behind a plain get/set property with no checks.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 课次(时间段)
    /// </summary>
    public class SchedulePartInfo
    {
        #region 属性

        private int m_PartID;
        /// <summary>
        /// 课次ID
        /// </summary>
        public int PartID
        {
            get { return m_PartID; }
            set { m_PartID = value; }
        }

        private string m_PartName;
        /// <summary>
        /// 课次名称
        /// </summary>
        public string PartName
        {
            get { return m_PartName; }
            set { m_PartName = value; }
        }

        /// <summary>
        /// The start time is kept as text, so its format is whatever the caller stores. Nothing
        /// here parses it or compares it with EndTime.
        /// </summary>
        private string m_BeginTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public string BeginTime
        {
            get { return m_BeginTime; }
            set { m_BeginTime = value; }
        }

        private string m_EndTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

        #endregion
    }
}
