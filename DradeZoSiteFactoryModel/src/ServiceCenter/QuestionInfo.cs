/*
 * Carries a customer-service question between the data layer and its callers. It holds the
 * question's type and level, the asker, the status flags, the last reply, the handling
 * administrator, and a DataTable of extra fields. Every member is a field-backed property without
 * validation. IsNull is fixed at construction by the bool constructor and marks a not-found
 * placeholder. Because the class is Serializable, the DataTable is serialized along with the other
 * fields.
 */
using System;
using System.Data;

namespace DradeZo.SiteFactory.Model.ServiceCenter
{
    /// <summary>
    /// 客户服务中心的问题（PE_SC_Question，标题、内容等自定义字段在 PE_SC_QuestionText）
    /// </summary>
    [Serializable]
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
            // This is the sole writer of m_IsNull; new QuestionInfo() leaves it false.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此问题）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_Id;
        /// <summary>
        /// 问题ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private int m_TypeId;
        /// <summary>
        /// 问题类型ID
        /// </summary>
        public int TypeId
        {
            get { return m_TypeId; }
            set { m_TypeId = value; }
        }

        private int m_LevelId;
        /// <summary>
        /// 问题级别ID
        /// </summary>
        public int LevelId
        {
            get { return m_LevelId; }
            set { m_LevelId = value; }
        }

        private string m_QuestionTitle;
        /// <summary>
        /// 问题标题
        /// </summary>
        public string QuestionTitle
        {
            get { return m_QuestionTitle; }
            set { m_QuestionTitle = value; }
        }

        private string m_QuestionCreator;
        /// <summary>
        /// 提问人
        /// </summary>
        public string QuestionCreator
        {
            get { return m_QuestionCreator; }
            set { m_QuestionCreator = value; }
        }

        /// <summary>
        /// QuestionCreateTime and LastUpdateTime are non-nullable, so they hold DateTime.MinValue
        /// until a caller sets them.
        /// </summary>
        private DateTime m_QuestionCreateTime;
        /// <summary>
        /// 提问时间
        /// </summary>
        public DateTime QuestionCreateTime
        {
            get { return m_QuestionCreateTime; }
            set { m_QuestionCreateTime = value; }
        }

        /// <summary>
        /// The address is kept as a plain string with no format check, and it starts null.
        /// </summary>
        private string m_IP;
        /// <summary>
        /// 提问IP
        /// </summary>
        public string IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }

        /// <summary>
        /// IsReply, IsSolved, IsGrade and IsPublic are independent bools and nothing here ties them
        /// together. For example, IsSolved can be true while IsReply is false unless callers keep
        /// them consistent.
        /// </summary>
        private bool m_IsReply;
        /// <summary>
        /// 是否已回复
        /// </summary>
        public bool IsReply
        {
            get { return m_IsReply; }
            set { m_IsReply = value; }
        }

        private bool m_IsSolved;
        /// <summary>
        /// 是否已解决
        /// </summary>
        public bool IsSolved
        {
            get { return m_IsSolved; }
            set { m_IsSolved = value; }
        }

        private bool m_IsGrade;
        /// <summary>
        /// 是否已评级
        /// </summary>
        public bool IsGrade
        {
            get { return m_IsGrade; }
            set { m_IsGrade = value; }
        }

        private bool m_IsPublic;
        /// <summary>
        /// 是否公开
        /// </summary>
        public bool IsPublic
        {
            get { return m_IsPublic; }
            set { m_IsPublic = value; }
        }

        private string m_LastReplyCreator;
        /// <summary>
        /// 最后回复人
        /// </summary>
        public string LastReplyCreator
        {
            get { return m_LastReplyCreator; }
            set { m_LastReplyCreator = value; }
        }

        /// <summary>
        /// Unlike the other times this one is nullable, so a question with no reply yet can hold
        /// null rather than DateTime.MinValue. HasValue tells the two cases apart.
        /// </summary>
        private DateTime? m_LastReplyTime;
        /// <summary>
        /// 最后回复时间
        /// </summary>
        public DateTime? LastReplyTime
        {
            get { return m_LastReplyTime; }
            set { m_LastReplyTime = value; }
        }

        private DateTime m_LastUpdateTime;
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime LastUpdateTime
        {
            get { return m_LastUpdateTime; }
            set { m_LastUpdateTime = value; }
        }

        private string m_AdminName;
        /// <summary>
        /// 受理的管理员
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        /// <summary>
        /// This starts null. The setter stores the caller's DataTable reference without copying it,
        /// so later edits to that table show through this property and the reverse.
        /// </summary>
        private DataTable m_Fields;
        /// <summary>
        /// 自定义字段（FieldName、FieldValue、FieldType、FieldLevel）
        /// </summary>
        public DataTable Fields
        {
            get { return m_Fields; }
            set { m_Fields = value; }
        }

        #endregion
    }
}
