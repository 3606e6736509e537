/*
 * Holds one online interview as a mutable data object: title, guest text, content, four DateTime
 * values, the inputer and a GVInterviewType status. IsNull has no setter and is fixed by the
 * constructor, false unless the bool overload receives true. Every other property simply wraps its
 * private field, so the times are not checked against each other and Status is stored as given
 * rather than computed from them.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 在线访谈（PE_GV_Interview）
    /// </summary>
    public class InterviewInfo
    {
        /// <summary>
        /// 初始化 InterviewInfo 类的新实例。
        /// </summary>
        public InterviewInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public InterviewInfo(bool isNull)
        {
            // Only write of m_IsNull; a placeholder's Status holds the enum value whose underlying
            // number is 0.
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

        private int m_InterviewId;
        /// <summary>
        /// ID
        /// </summary>
        public int InterviewId
        {
            get { return m_InterviewId; }
            set { m_InterviewId = value; }
        }

        private string m_InterviewTitle;
        /// <summary>
        /// InterviewTitle
        /// </summary>
        public string InterviewTitle
        {
            get { return m_InterviewTitle; }
            set { m_InterviewTitle = value; }
        }

        /// <summary>
        /// Kept separate from BeginTime and EndTime; the class does not relate the three.
        /// </summary>
        private DateTime m_InterviewTime;
        /// <summary>
        /// InterviewTime
        /// </summary>
        public DateTime InterviewTime
        {
            get { return m_InterviewTime; }
            set { m_InterviewTime = value; }
        }

        private string m_HonoredGuest;
        /// <summary>
        /// HonoredGuest
        /// </summary>
        public string HonoredGuest
        {
            get { return m_HonoredGuest; }
            set { m_HonoredGuest = value; }
        }

        private string m_Content;
        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        private DateTime m_BeginTime;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BeginTime
        {
            get { return m_BeginTime; }
            set { m_BeginTime = value; }
        }

        /// <summary>
        /// The setter accepts any value, including one earlier than BeginTime.
        /// </summary>
        private DateTime m_EndTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

        private DateTime m_InputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        private string m_Inputer;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        /// <summary>
        /// Stored as given; it defaults to the GVInterviewType value with underlying number 0 and
        /// is not updated when the time fields change.
        /// </summary>
        private GVInterviewType m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public GVInterviewType Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        #endregion
    }
}
