/*
 * Stores one evaluation of a proposal: the proposal it refers to, a text comment, a Marks score,
 * the user and IP it came from, when it was made, and integer type and status codes. Unlike most
 * record classes in this namespace it has no IsNull flag and no explicit constructor, so a
 * not-found result cannot be signalled through the object itself.
 */
using System;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 提案评价（PE_GV_ProposalEvaluation）
    /// </summary>
    public class ProposalEvaluationInfo
    {
        #region 属性

        private int m_Id;
        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private int m_ProposalId;
        /// <summary>
        /// ProposalID
        /// </summary>
        public int ProposalId
        {
            get { return m_ProposalId; }
            set { m_ProposalId = value; }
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
        /// Marks is an unbounded int; no scale or range is enforced on the score.
        /// </summary>
        private int m_Marks;
        /// <summary>
        /// Marks
        /// </summary>
        public int Marks
        {
            get { return m_Marks; }
            set { m_Marks = value; }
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

        private DateTime m_CreateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        /// <summary>
        /// IP is kept as a string, so both IPv4 and IPv6 text forms fit without conversion.
        /// </summary>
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
        /// EvaluationType and Status are bare ints with no enum behind them, so the class accepts
        /// any code.
        /// </summary>
        private int m_EvaluationType;
        /// <summary>
        /// EvaluationType
        /// </summary>
        public int EvaluationType
        {
            get { return m_EvaluationType; }
            set { m_EvaluationType = value; }
        }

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
