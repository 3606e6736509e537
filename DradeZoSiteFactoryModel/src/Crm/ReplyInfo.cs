/*
 * Records one reply to a question: the question it belongs to, who wrote it, when, and the text.
 * It is a Serializable set of fields with no logic, plus an IsNull flag that only the constructor
 * can set.
 */
using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 问题的回复（PE_SC_Reply）
    /// </summary>
    [Serializable]
    public class ReplyInfo
    {
        /// <summary>
        /// 初始化 ReplyInfo 类的新实例。
        /// </summary>
        public ReplyInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ReplyInfo(bool isNull)
        {
            // No setter exists for IsNull, so this value holds for the object's lifetime.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此回复）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_Id;
        /// <summary>
        /// 回复ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// Links the reply to a question only by integer id; the class holds no QuestionInfo
        /// reference and does not check that the id exists.
        /// </summary>
        private int m_QuestionId;
        /// <summary>
        /// 问题ID
        /// </summary>
        public int QuestionId
        {
            get { return m_QuestionId; }
            set { m_QuestionId = value; }
        }

        private string m_ReplyCreator;
        /// <summary>
        /// 回复人
        /// </summary>
        public string ReplyCreator
        {
            get { return m_ReplyCreator; }
            set { m_ReplyCreator = value; }
        }

        /// <summary>
        /// Not nullable here, whereas QuestionInfo.ReplyTime is, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime m_ReplyTime;
        /// <summary>
        /// 回复时间
        /// </summary>
        public DateTime ReplyTime
        {
            get { return m_ReplyTime; }
            set { m_ReplyTime = value; }
        }

        private string m_ReplyContent;
        /// <summary>
        /// 回复内容
        /// </summary>
        public string ReplyContent
        {
            get { return m_ReplyContent; }
            set { m_ReplyContent = value; }
        }

        #endregion
    }
}
