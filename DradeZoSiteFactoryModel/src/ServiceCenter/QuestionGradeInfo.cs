/*
 * Holds one administrator's grading of a question as a plain serializable record: a score, an
 * opinion, who graded it and when, keyed by a grade ID and a question ID. Every property is a
 * field-backed getter and setter that checks nothing. The exception is IsNull, which only the bool
 * constructor can set, so a lookup can hand back a placeholder object instead of null.
 */
using System;

namespace DradeZo.SiteFactory.Model.ServiceCenter
{
    /// <summary>
    /// 管理员对问题的评级（PE_SC_QuestionGrade）
    /// </summary>
    [Serializable]
    public class QuestionGradeInfo
    {
        /// <summary>
        /// 初始化 QuestionGradeInfo 类的新实例。
        /// </summary>
        public QuestionGradeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public QuestionGradeInfo(bool isNull)
        {
            // This is the only place m_IsNull is written. The parameterless constructor leaves it
            // false, so a default instance counts as a real grade.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此评级）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_GradeId;
        /// <summary>
        /// 评级ID
        /// </summary>
        public int GradeId
        {
            get { return m_GradeId; }
            set { m_GradeId = value; }
        }

        private int m_QuestionId;
        /// <summary>
        /// 问题ID
        /// </summary>
        public int QuestionId
        {
            get { return m_QuestionId; }
            set { m_QuestionId = value; }
        }

        private string m_AdminName;
        /// <summary>
        /// 评级的管理员
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        private DateTime m_CreateTime;
        /// <summary>
        /// 评级时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        private int m_Score;
        /// <summary>
        /// 分数
        /// </summary>
        public int Score
        {
            // The score is stored exactly as given with no range check, so zero and negative
            // values pass through unchanged.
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
