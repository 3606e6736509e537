/*
 * Records one asker's satisfaction score for the administrator who handled a question, along with
 * the grader's name, the administrator's name, a time and an opinion. Like QuestionGradeInfo, it
 * is a plain serializable record. Its only state fixed at construction is IsNull, which the bool
 * constructor sets to stand for a missing row.
 */
using System;

namespace DradeZo.SiteFactory.Model.ServiceCenter
{
    /// <summary>
    /// 提问人对服务的满意度评分（PE_SC_SatisfactionDegree）
    /// </summary>
    [Serializable]
    public class SatisfactionDegreeInfo
    {
        /// <summary>
        /// 初始化 SatisfactionDegreeInfo 类的新实例。
        /// </summary>
        public SatisfactionDegreeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public SatisfactionDegreeInfo(bool isNull)
        {
            // This is the sole writer of m_IsNull; the parameterless constructor keeps it false.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此评分）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_Id;
        /// <summary>
        /// 评分ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// The question is referenced by a bare int. Nothing links it to a QuestionInfo instance or
        /// checks that the question exists.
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

        private string m_Grader;
        /// <summary>
        /// 评分人
        /// </summary>
        public string Grader
        {
            get { return m_Grader; }
            set { m_Grader = value; }
        }

        private string m_AdminName;
        /// <summary>
        /// 被评的管理员
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        /// <summary>
        /// The time starts at DateTime.MinValue until it is set.
        /// </summary>
        private DateTime m_CreateTime;
        /// <summary>
        /// 评分时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        /// <summary>
        /// No range is enforced, so a score of 0 or below is stored as given.
        /// </summary>
        private int m_Score;
        /// <summary>
        /// 分数
        /// </summary>
        public int Score
        {
            get { return m_Score; }
            set { m_Score = value; }
        }

        private string m_Opinion;
        /// <summary>
        /// 意见
        /// </summary>
        public string Opinion
        {
            get { return m_Opinion; }
            set { m_Opinion = value; }
        }

        #endregion
    }
}
