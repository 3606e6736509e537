/*
 * Carries one customer-service question as flat fields: who asked and when, the text, the asker's
 * software environment and error details, a score, and the reply and solved state. No method
 * computes anything, and each setter stores its value unchanged, so every rule about which fields
 * go together rests with the code that fills the object. Besides the fields it keeps a read-only
 * IsNull flag set only through the constructor. The class is marked Serializable, so binary
 * serialization copies all private fields, IsNull included.
 */
using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 客户服务中心的问题（PE_SC_Question）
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
            // The parameterless constructor leaves this false, so only an instance built with true
            // reports itself empty, and no later setter can change that.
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

        /// <summary>
        /// Kept separately from TypeId; changing TypeId does not refresh this name.
        /// </summary>
        private string m_TypeName;
        /// <summary>
        /// 问题类型名称（读出时）
        /// </summary>
        public string TypeName
        {
            get { return m_TypeName; }
            set { m_TypeName = value; }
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

        private string m_QuestionContent;
        /// <summary>
        /// 问题内容
        /// </summary>
        public string QuestionContent
        {
            get { return m_QuestionContent; }
            set { m_QuestionContent = value; }
        }

        private string m_QuestionCreator;
        /// <summary>
        /// 提问人（会员名）
        /// </summary>
        public string QuestionCreator
        {
            get { return m_QuestionCreator; }
            set { m_QuestionCreator = value; }
        }

        /// <summary>
        /// A DateTime field that is never set reads as DateTime.MinValue rather than as a missing
        /// value, since the type here is not nullable.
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

        private string m_ProductVersion;
        /// <summary>
        /// 产品版本
        /// </summary>
        public string ProductVersion
        {
            get { return m_ProductVersion; }
            set { m_ProductVersion = value; }
        }

        /// <summary>
        /// The environment and error fields are free strings with no length or format check; any
        /// left unset stay null.
        /// </summary>
        private string m_ProductDBType;
        /// <summary>
        /// 数据库类型
        /// </summary>
        public string ProductDBType
        {
            get { return m_ProductDBType; }
            set { m_ProductDBType = value; }
        }

        private string m_SystemType;
        /// <summary>
        /// 操作系统
        /// </summary>
        public string SystemType
        {
            get { return m_SystemType; }
            set { m_SystemType = value; }
        }

        private string m_AntiVirus;
        /// <summary>
        /// 杀毒软件
        /// </summary>
        public string AntiVirus
        {
            get { return m_AntiVirus; }
            set { m_AntiVirus = value; }
        }

        private string m_FireWall;
        /// <summary>
        /// 防火墙
        /// </summary>
        public string FireWall
        {
            get { return m_FireWall; }
            set { m_FireWall = value; }
        }

        private string m_ErrorCode;
        /// <summary>
        /// 错误代码
        /// </summary>
        public string ErrorCode
        {
            get { return m_ErrorCode; }
            set { m_ErrorCode = value; }
        }

        private string m_ErrorText;
        /// <summary>
        /// 错误提示
        /// </summary>
        public string ErrorText
        {
            get { return m_ErrorText; }
            set { m_ErrorText = value; }
        }

        private string m_Url;
        /// <summary>
        /// 出错网址
        /// </summary>
        public string Url
        {
            get { return m_Url; }
            set { m_Url = value; }
        }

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
        /// A plain int with no range check, so zero or negative values are stored as given.
        /// </summary>
        private int m_Score;
        /// <summary>
        /// 问题难度对应的站点币
        /// </summary>
        public int Score
        {
            get { return m_Score; }
            set { m_Score = value; }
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

        /// <summary>
        /// IsReply, IsSolved and ReplyTime are set independently; the class does not require
        /// ReplyTime to have a value when IsReply is true.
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

        /// <summary>
        /// Holds only the latest replier, the same kind of value as ReplyInfo.ReplyCreator; the
        /// class keeps no list of replies, and nothing here keeps this field in step with them.
        /// </summary>
        private string m_ReplyCreator;
        /// <summary>
        /// 最后回复人
        /// </summary>
        public string ReplyCreator
        {
            get { return m_ReplyCreator; }
            set { m_ReplyCreator = value; }
        }

        /// <summary>
        /// Nullable, unlike QuestionCreateTime and LastUpdateTime, so a question without any reply
        /// can hold null here instead of DateTime.MinValue.
        /// </summary>
        private DateTime? m_ReplyTime;
        /// <summary>
        /// 最后回复时间
        /// </summary>
        public DateTime? ReplyTime
        {
            get { return m_ReplyTime; }
            set { m_ReplyTime = value; }
        }

        /// <summary>
        /// Not nullable and not updated by any other setter; changing other properties leaves this
        /// time as it was until it is set itself.
        /// </summary>
        private DateTime m_LastUpdateTime;
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime LastUpdateTime
        {
            get { return m_LastUpdateTime; }
            set { m_LastUpdateTime = value; }
        }

        #endregion
    }
}
