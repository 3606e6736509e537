/*
 * Describes one scheduled reminder: who created it and when, when it is due, its text, the client
 * and contact it concerns, which of three channels should deliver it, and whether it has been
 * handled. It is a Serializable set of fields with plain getters and setters; nothing is checked
 * or derived, and IsNull is fixed when the object is built.
 */
using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 预约提醒（PE_RemindItem）
    /// </summary>
    [Serializable]
    public class RemindItemInfo
    {
        /// <summary>
        /// 初始化 RemindItemInfo 类的新实例。
        /// </summary>
        public RemindItemInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public RemindItemInfo(bool isNull)
        {
            // Only this constructor can set IsNull; the parameterless one leaves it false.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此提醒）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_RemindId;
        /// <summary>
        /// 提醒ID
        /// </summary>
        public int RemindId
        {
            get { return m_RemindId; }
            set { m_RemindId = value; }
        }

        private string m_Creater;
        /// <summary>
        /// 创建者
        /// </summary>
        public string Creater
        {
            get { return m_Creater; }
            set { m_Creater = value; }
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
        /// RemindTime and CreateTime are independent; the class allows a due time earlier than the
        /// creation time, and an unset one reads as DateTime.MinValue.
        /// </summary>
        private DateTime m_RemindTime;
        /// <summary>
        /// 提醒时间
        /// </summary>
        public DateTime RemindTime
        {
            get { return m_RemindTime; }
            set { m_RemindTime = value; }
        }

        private string m_RemindContent;
        /// <summary>
        /// 提醒内容
        /// </summary>
        public string RemindContent
        {
            get { return m_RemindContent; }
            set { m_RemindContent = value; }
        }

        private int m_CorrelativeClient;
        /// <summary>
        /// 相关客户ID
        /// </summary>
        public int CorrelativeClient
        {
            get { return m_CorrelativeClient; }
            set { m_CorrelativeClient = value; }
        }

        /// <summary>
        /// Stored as a string while CorrelativeClient is an int, so the two cannot be compared or
        /// joined without conversion by the caller.
        /// </summary>
        private string m_CorrelativeContacter;
        /// <summary>
        /// 相关联系人ID
        /// </summary>
        public string CorrelativeContacter
        {
            get { return m_CorrelativeContacter; }
            set { m_CorrelativeContacter = value; }
        }

        /// <summary>
        /// Carried alongside CorrelativeClient but not derived from it; changing the id leaves this
        /// name unchanged.
        /// </summary>
        private string m_ClientName;
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName
        {
            get { return m_ClientName; }
            set { m_ClientName = value; }
        }

        /// <summary>
        /// The three channel flags are separate booleans, so any mix is allowed, from none to all
        /// three; for example, all false stores a reminder with no delivery channel.
        /// </summary>
        private bool m_RemindByTips;
        /// <summary>
        /// 冒泡提示提醒
        /// </summary>
        public bool RemindByTips
        {
            get { return m_RemindByTips; }
            set { m_RemindByTips = value; }
        }

        private bool m_RemindByEmail;
        /// <summary>
        /// 邮件提醒
        /// </summary>
        public bool RemindByEmail
        {
            get { return m_RemindByEmail; }
            set { m_RemindByEmail = value; }
        }

        private bool m_RemindBySms;
        /// <summary>
        /// 短信提醒
        /// </summary>
        public bool RemindBySms
        {
            get { return m_RemindBySms; }
            set { m_RemindBySms = value; }
        }

        /// <summary>
        /// False on a fresh instance, so a new reminder starts as unhandled unless a caller sets
        /// it.
        /// </summary>
        private bool m_Status;
        /// <summary>
        /// 是否已处理
        /// </summary>
        public bool Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// An option value kept as a string; the class does not check it against any option list.
        /// </summary>
        private string m_RelationType;
        /// <summary>
        /// 联系方式（选项值）
        /// </summary>
        public string RelationType
        {
            get { return m_RelationType; }
            set { m_RelationType = value; }
        }

        #endregion
    }
}
