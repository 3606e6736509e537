/*
 * Holds one interview topic row as plain settable properties with no logic of its own. A data
 * layer fills it field by field or, when no row is found, builds it with the bool constructor so
 * callers can test IsNull instead of checking for a null reference.
 */
using System;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 访谈话题（PE_GV_InterviewTopic）
    /// </summary>
    public class InterviewTopicInfo
    {
        /// <summary>
        /// 初始化 InterviewTopicInfo 类的新实例。
        /// </summary>
        public InterviewTopicInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public InterviewTopicInfo(bool isNull)
        {
            // The flag is only assigned here, since IsNull has no setter; passing false gives the
            // same state as the parameterless constructor.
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

        private int m_TopicId;
        /// <summary>
        /// TopicID
        /// </summary>
        public int TopicId
        {
            get { return m_TopicId; }
            set { m_TopicId = value; }
        }

        private int m_InterviewId;
        /// <summary>
        /// InterviewID
        /// </summary>
        public int InterviewId
        {
            get { return m_InterviewId; }
            set { m_InterviewId = value; }
        }

        private string m_NickName;
        /// <summary>
        /// NickName
        /// </summary>
        public string NickName
        {
            get { return m_NickName; }
            set { m_NickName = value; }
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

        private DateTime m_InputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            // If never assigned, InputTime holds default(DateTime), i.e. DateTime.MinValue, not
            // the current time.
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        /// <summary>
        /// Status is a bare int with no range check, so any value, including a negative one, is
        /// stored as given.
        /// </summary>
        private int m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        #endregion
    }
}
