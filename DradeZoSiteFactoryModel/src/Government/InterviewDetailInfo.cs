/*
 * Stores one entry of an interview's content as a mutable data object keyed by DetailId and tied
 * to an interview through InterviewId. IsNull is read-only and set only through the bool
 * constructor; the other properties are plain get/set wrappers that keep their type defaults until
 * assigned.
 */
using System;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 访谈内容（PE_GV_InterviewDetail）
    /// </summary>
    public class InterviewDetailInfo
    {
        /// <summary>
        /// 初始化 InterviewDetailInfo 类的新实例。
        /// </summary>
        public InterviewDetailInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public InterviewDetailInfo(bool isNull)
        {
            // Sole writer of the flag; a placeholder still reports DetailId and InterviewId as 0.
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

        private int m_DetailId;
        /// <summary>
        /// DetailID
        /// </summary>
        public int DetailId
        {
            get { return m_DetailId; }
            set { m_DetailId = value; }
        }

        /// <summary>
        /// No reference to an InterviewInfo object is held; the link is the integer alone, so this
        /// class cannot check that it matches an existing interview.
        /// </summary>
        private int m_InterviewId;
        /// <summary>
        /// InterviewID
        /// </summary>
        public int InterviewId
        {
            get { return m_InterviewId; }
            set { m_InterviewId = value; }
        }

        private string m_Speaker;
        /// <summary>
        /// Speaker
        /// </summary>
        public string Speaker
        {
            get { return m_Speaker; }
            set { m_Speaker = value; }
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

        /// <summary>
        /// DateTime.MinValue unless a caller assigns it.
        /// </summary>
        private DateTime m_InputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        #endregion
    }
}
