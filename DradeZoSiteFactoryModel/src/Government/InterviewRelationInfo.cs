/*
 * Associates an interview, by InterviewId, with the item identified by GeneralId and ModelId,
 * tagged with a GVInterviewRelationType. It follows the same IsNull pattern as the other Info
 * classes: the flag has no setter and only the bool constructor can make it true.
 */
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 访谈关联信息（PE_GV_InterviewRelationInfo）
    /// </summary>
    public class InterviewRelationInfo
    {
        /// <summary>
        /// 初始化 InterviewRelationInfo 类的新实例。
        /// </summary>
        public InterviewRelationInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public InterviewRelationInfo(bool isNull)
        {
            // Sole writer of the flag; a placeholder keeps RelationID, InterviewId, GeneralId and
            // ModelId at 0.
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

        private int m_RelationID;
        /// <summary>
        /// RelationID
        /// </summary>
        public int RelationID
        {
            get { return m_RelationID; }
            set { m_RelationID = value; }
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

        private int m_GeneralId;
        /// <summary>
        /// 内容ID
        /// </summary>
        public int GeneralId
        {
            get { return m_GeneralId; }
            set { m_GeneralId = value; }
        }

        private int m_ModelId;
        /// <summary>
        /// 模型ID
        /// </summary>
        public int ModelId
        {
            get { return m_ModelId; }
            set { m_ModelId = value; }
        }

        /// <summary>
        /// Defaults to the enum value whose underlying number is 0 until set; the setter accepts
        /// any value of the enum type, including ones not declared as members.
        /// </summary>
        private GVInterviewRelationType m_InfoType;
        /// <summary>
        /// InfoType
        /// </summary>
        public GVInterviewRelationType InfoType
        {
            get { return m_InfoType; }
            set { m_InfoType = value; }
        }

        #endregion
    }
}
