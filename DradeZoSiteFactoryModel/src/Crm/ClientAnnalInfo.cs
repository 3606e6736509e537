/*
 * Holds one contact log entry for a client as a serializable record: who was contacted, how, when,
 * what was said, when it was logged and by whom. The bool constructor marks a lookup that found
 * nothing. Otherwise every property stores what it is given.
 */
using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 客户联系记录（PE_ClientAnnal）
    /// </summary>
    [Serializable]
    public class ClientAnnalInfo
    {
        /// <summary>
        /// 初始化 ClientAnnalInfo 类的新实例。
        /// </summary>
        public ClientAnnalInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ClientAnnalInfo(bool isNull)
        {
            // The only way IsNull is set. ClientAnnalID and ClientID then stay 0, the strings stay
            // null, and both dates are DateTime.MinValue.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此联系记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ClientAnnalID;
        /// <summary>
        /// 联系记录ID
        /// </summary>
        public int ClientAnnalID
        {
            get { return m_ClientAnnalID; }
            set { m_ClientAnnalID = value; }
        }

        private int m_ClientID;
        /// <summary>
        /// 客户ID
        /// </summary>
        public int ClientID
        {
            get { return m_ClientID; }
            set { m_ClientID = value; }
        }

        /// <summary>
        /// Stored as a string, so the contact is kept as text and not checked against any contact
        /// record.
        /// </summary>
        private string m_Contacter;
        /// <summary>
        /// 联系人ID
        /// </summary>
        public string Contacter
        {
            get { return m_Contacter; }
            set { m_Contacter = value; }
        }

        private string m_RelationType;
        /// <summary>
        /// 联系方式（选项值）
        /// </summary>
        public string RelationType
        {
            get { return m_RelationType; }
            set { m_RelationType = value; }
        }

        /// <summary>
        /// RelationTime is when the contact happened and AnnalTime is when the entry was written.
        /// The two are set independently and both start at DateTime.MinValue.
        /// </summary>
        private DateTime m_RelationTime;
        /// <summary>
        /// 联系时间
        /// </summary>
        public DateTime RelationTime
        {
            get { return m_RelationTime; }
            set { m_RelationTime = value; }
        }

        private string m_AnnalContent;
        /// <summary>
        /// 联系内容
        /// </summary>
        public string AnnalContent
        {
            get { return m_AnnalContent; }
            set { m_AnnalContent = value; }
        }

        private DateTime m_AnnalTime;
        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime AnnalTime
        {
            get { return m_AnnalTime; }
            set { m_AnnalTime = value; }
        }

        /// <summary>
        /// The person who entered the log, kept as plain text and not validated here.
        /// </summary>
        private string m_Inputer;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        #endregion
    }
}
