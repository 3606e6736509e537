/*
 * Holds one Q&A question with its author, category, reward points, text, status, counters and
 * timestamps. Each value sits in its own private field behind a get/set pair, with no validation.
 * Status uses the QAQusetionStatus enum from the Enumerations namespace, and CategoryName sits
 * next to CategoryID as a separate copy for display. Only the bool constructor sets the read-only
 * IsNull flag, used when no record exists; other instances start with zeros, nulls, false flags
 * and DateTime.MinValue times.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.QA
{
    /// <summary>
    /// 问题（PE_QA_Question）
    /// </summary>
    public class QuestionInfo
    {
        /// <summary>
        /// 初始化 QuestionInfo 类的新实例。
        /// </summary>
        public QuestionInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public QuestionInfo(bool isNull)
        {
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

        private int m_QuestionID;
        /// <summary>
        /// ID
        /// </summary>
        public int QuestionID
        {
            get { return m_QuestionID; }
            set { m_QuestionID = value; }
        }

        private string m_Title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        /// <summary>
        /// CategoryID and CategoryName are not linked: assigning one leaves the other unchanged, so
        /// both must be set together to stay consistent.
        /// </summary>
        private int m_CategoryID;
        /// <summary>
        /// CategoryID
        /// </summary>
        public int CategoryID
        {
            get { return m_CategoryID; }
            set { m_CategoryID = value; }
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
        /// Point is a signed int and accepts any value, including zero or a negative number; any
        /// limit is up to the caller.
        /// </summary>
        private int m_Point;
        /// <summary>
        /// 分值
        /// </summary>
        public int Point
        {
            get { return m_Point; }
            set { m_Point = value; }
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
        /// IsAnonymity only flags the question. UserName is still stored, so hiding the name is up
        /// to whatever displays it.
        /// </summary>
        private bool m_IsAnonymity;
        /// <summary>
        /// 是否匿名
        /// </summary>
        public bool IsAnonymity
        {
            get { return m_IsAnonymity; }
            set { m_IsAnonymity = value; }
        }

        private string m_IP;
        /// <summary>
        /// IP地址
        /// </summary>
        public string IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }

        /// <summary>
        /// As an enum field it starts at the enum's zero value, and its setter accepts any value
        /// cast to QAQusetionStatus.
        /// </summary>
        private QAQusetionStatus m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public QAQusetionStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Hits and ReplyCount are plain settable ints. The class never increments them, so callers
        /// do any counting and write the new total.
        /// </summary>
        private int m_Hits;
        /// <summary>
        /// 点击数
        /// </summary>
        public int Hits
        {
            get { return m_Hits; }
            set { m_Hits = value; }
        }

        private bool m_IsElite;
        /// <summary>
        /// 是否推荐
        /// </summary>
        public bool IsElite
        {
            get { return m_IsElite; }
            set { m_IsElite = value; }
        }

        /// <summary>
        /// CreateTime and UpdateTime default to DateTime.MinValue and are never filled in or
        /// compared here.
        /// </summary>
        private DateTime m_CreateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        private DateTime m_UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return m_UpdateTime; }
            set { m_UpdateTime = value; }
        }

        private int m_ReplyCount;
        /// <summary>
        /// 回复数
        /// </summary>
        public int ReplyCount
        {
            get { return m_ReplyCount; }
            set { m_ReplyCount = value; }
        }

        /// <summary>
        /// HasNewReply is a bare flag that the class does not work out from ReplyCount or
        /// UpdateTime; it changes only when set.
        /// </summary>
        private bool m_HasNewReply;
        /// <summary>
        /// 是否有新回复
        /// </summary>
        public bool HasNewReply
        {
            get { return m_HasNewReply; }
            set { m_HasNewReply = value; }
        }

        private string m_ExtraDetail;
        /// <summary>
        /// 补充说明
        /// </summary>
        public string ExtraDetail
        {
            get { return m_ExtraDetail; }
            set { m_ExtraDetail = value; }
        }

        private string m_CategoryName;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName
        {
            get { return m_CategoryName; }
            set { m_CategoryName = value; }
        }

        #endregion
    }
}
