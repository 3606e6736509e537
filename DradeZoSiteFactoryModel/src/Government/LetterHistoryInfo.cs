/*
 * Carries one processing step of a letter: which letter and department it concerns, who handled
 * it, its time span, a remark, a status and a result. It is a passive record whose setters store
 * values unchanged. The bool constructor marks a not-found record through IsNull, while a
 * default-constructed instance reports IsNull as false even when every field is empty.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 信件处理记录（PE_GV_LetterHistory）
    /// </summary>
    public class LetterHistoryInfo
    {
        /// <summary>
        /// 初始化 LetterHistoryInfo 类的新实例。
        /// </summary>
        public LetterHistoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public LetterHistoryInfo(bool isNull)
        {
            // IsNull is read-only, so this assignment fixes the flag for the lifetime of the
            // instance.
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

        private int m_ID;
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// LetterId and DepartmentId are plain ints with no link enforced here; 0 is what an unset
        /// instance reports.
        /// </summary>
        private int m_LetterId;
        /// <summary>
        /// LetterID
        /// </summary>
        public int LetterId
        {
            get { return m_LetterId; }
            set { m_LetterId = value; }
        }

        private int m_DepartmentId;
        /// <summary>
        /// 部门ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
        }

        private string m_AdminName;
        /// <summary>
        /// AdminName
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        private DateTime m_StartTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        /// <summary>
        /// TargetDate is the only nullable date here: null means no target was set, whereas
        /// StartTime and EndTime fall back to DateTime.MinValue when never assigned.
        /// </summary>
        private DateTime? m_TargetDate;
        /// <summary>
        /// TargetDate
        /// </summary>
        public DateTime? TargetDate
        {
            get { return m_TargetDate; }
            set { m_TargetDate = value; }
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

        private string m_Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        /// <summary>
        /// An enum field accepts any underlying integer, so a value outside the named
        /// GVLetterStatus members is stored without complaint; an unset record holds the enum's
        /// zero value.
        /// </summary>
        private GVLetterStatus m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public GVLetterStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private string m_Result;
        /// <summary>
        /// Result
        /// </summary>
        public string Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }

        #endregion
    }
}
