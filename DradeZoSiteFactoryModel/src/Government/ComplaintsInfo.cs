/*
 * Carries one complaint as a mutable data object that also holds the fields of its reply, so a
 * single instance can describe both the submission and its handling. The IsNull flag follows the
 * same pattern as the other Info classes here: it has no setter and is fixed by the bool
 * constructor, while the parameterless constructor leaves it false. Every other property is a
 * plain wrapper over a private field with no validation, so strings may be null and dates stay
 * DateTime.MinValue until assigned.
 */
using System;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 投诉（PE_GV_Complaints）
    /// </summary>
    public class ComplaintsInfo
    {
        /// <summary>
        /// 初始化 ComplaintsInfo 类的新实例。
        /// </summary>
        public ComplaintsInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ComplaintsInfo(bool isNull)
        {
            // This is the only path to a true IsNull; all other fields keep their defaults, so a
            // placeholder carries zero IDs, null strings and DateTime.MinValue dates.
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

        private int m_CID;
        /// <summary>
        /// CID
        /// </summary>
        public int CID
        {
            get { return m_CID; }
            set { m_CID = value; }
        }

        private string m_CNO;
        /// <summary>
        /// CNO
        /// </summary>
        public string CNO
        {
            get { return m_CNO; }
            set { m_CNO = value; }
        }

        private string m_CName;
        /// <summary>
        /// CName
        /// </summary>
        public string CName
        {
            get { return m_CName; }
            set { m_CName = value; }
        }

        private string m_CContent;
        /// <summary>
        /// CContent
        /// </summary>
        public string CContent
        {
            get { return m_CContent; }
            set { m_CContent = value; }
        }

        private string m_CContact;
        /// <summary>
        /// CContact
        /// </summary>
        public string CContact
        {
            get { return m_CContact; }
            set { m_CContact = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue; no code here stamps the current time when an instance is
        /// created.
        /// </summary>
        private DateTime m_CTime;
        /// <summary>
        /// CTime
        /// </summary>
        public DateTime CTime
        {
            get { return m_CTime; }
            set { m_CTime = value; }
        }

        private int m_CType;
        /// <summary>
        /// CType
        /// </summary>
        public int CType
        {
            get { return m_CType; }
            set { m_CType = value; }
        }

        private int m_CDType;
        /// <summary>
        /// CDType
        /// </summary>
        public int CDType
        {
            get { return m_CDType; }
            set { m_CDType = value; }
        }

        /// <summary>
        /// Held as an int, while RState further down is a string, so the two status fields cannot
        /// be compared without a conversion.
        /// </summary>
        private int m_CState;
        /// <summary>
        /// CState
        /// </summary>
        public int CState
        {
            get { return m_CState; }
            set { m_CState = value; }
        }

        /// <summary>
        /// Stored as a plain string with no format check.
        /// </summary>
        private string m_CIP;
        /// <summary>
        /// CIP
        /// </summary>
        public string CIP
        {
            get { return m_CIP; }
            set { m_CIP = value; }
        }

        private int m_CAdminID;
        /// <summary>
        /// CAdminID
        /// </summary>
        public int CAdminID
        {
            get { return m_CAdminID; }
            set { m_CAdminID = value; }
        }

        /// <summary>
        /// Zero until assigned, like the other reply fields below, whose strings stay null and
        /// whose RTime stays DateTime.MinValue.
        /// </summary>
        private int m_RID;
        /// <summary>
        /// RID
        /// </summary>
        public int RID
        {
            get { return m_RID; }
            set { m_RID = value; }
        }

        private int m_RAdminID;
        /// <summary>
        /// RAdminID
        /// </summary>
        public int RAdminID
        {
            get { return m_RAdminID; }
            set { m_RAdminID = value; }
        }

        private string m_RContent;
        /// <summary>
        /// RContent
        /// </summary>
        public string RContent
        {
            get { return m_RContent; }
            set { m_RContent = value; }
        }

        private string m_RState;
        /// <summary>
        /// RState
        /// </summary>
        public string RState
        {
            get { return m_RState; }
            set { m_RState = value; }
        }

        private DateTime m_RTime;
        /// <summary>
        /// RTime
        /// </summary>
        public DateTime RTime
        {
            get { return m_RTime; }
            set { m_RTime = value; }
        }

        #endregion
    }
}
