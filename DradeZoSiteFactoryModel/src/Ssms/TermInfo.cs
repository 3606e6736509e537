/*
 * Describes one school term: ID, name, start and end dates, a flag marking the current term, and a
 * remark, each a plain property over a private field.
 */
using System;

namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 学期
    /// </summary>
    public class TermInfo
    {
        #region 属性

        private int m_TermID;
        /// <summary>
        /// 学期ID
        /// </summary>
        public int TermID
        {
            get { return m_TermID; }
            set { m_TermID = value; }
        }

        private string m_TermName;
        /// <summary>
        /// 学期名称
        /// </summary>
        public string TermName
        {
            get { return m_TermName; }
            set { m_TermName = value; }
        }

        /// <summary>
        /// The date setters accept any pair of dates, so nothing here keeps BeginDate on or before
        /// EndDate.
        /// </summary>
        private DateTime m_BeginDate;
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime BeginDate
        {
            get { return m_BeginDate; }
            set { m_BeginDate = value; }
        }

        private DateTime m_EndDate;
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }

        /// <summary>
        /// The current-term flag is set per instance, so this class cannot ensure that only one
        /// term is flagged at a time.
        /// </summary>
        private bool m_ActivitiesStatus;
        /// <summary>
        /// 是否当前学期
        /// </summary>
        public bool ActivitiesStatus
        {
            get { return m_ActivitiesStatus; }
            set { m_ActivitiesStatus = value; }
        }

        private string m_Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        #endregion
    }
}
