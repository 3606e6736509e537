/*
 * Holds one training course with its name, time span and description as plain settable properties.
 * Unlike the shop records, it has no serialization attribute and no missing-record constructor.
 */
using System;

namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 培训课程
    /// </summary>
    public class CourseInfo
    {
        #region 属性

        /// <summary>
        /// Defaults to 0 when not set.
        /// </summary>
        private int m_CourseID;
        /// <summary>
        /// 课程ID
        /// </summary>
        public int CourseID
        {
            get { return m_CourseID; }
            set { m_CourseID = value; }
        }

        private string m_CourseName;
        /// <summary>
        /// 课程名称
        /// </summary>
        public string CourseName
        {
            get { return m_CourseName; }
            set { m_CourseName = value; }
        }

        /// <summary>
        /// BeginTime and EndTime are set independently, and nothing here keeps EndTime after
        /// BeginTime. Both read as DateTime.MinValue when unset.
        /// </summary>
        private DateTime m_BeginTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BeginTime
        {
            get { return m_BeginTime; }
            set { m_BeginTime = value; }
        }

        private DateTime m_EndTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

        /// <summary>
        /// Null until assigned, as are the other strings here.
        /// </summary>
        private string m_Description;
        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        #endregion
    }
}
