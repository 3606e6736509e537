/*
 * Holds one client-history row as a serializable set of properties: a history id, the client it
 * belongs to, an action name with its time, and the operator's IP, name and remark. Every property
 * except IsNull is a plain read/write wrapper over its own private field, so nothing is validated
 * or derived and callers may set values in any order. IsNull has no setter and is fixed by the
 * bool constructor; the parameterless constructor leaves it false.
 */
using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 客户交互历程（PE_ClientHistory）
    /// </summary>
    [Serializable]
    public class ClientHistoryInfo
    {
        /// <summary>
        /// 初始化 ClientHistoryInfo 类的新实例。
        /// </summary>
        public ClientHistoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ClientHistoryInfo(bool isNull)
        {
            // Passing false gives the same state as the parameterless constructor; all other
            // fields keep their defaults either way.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此历程）
        /// </summary>
        public bool IsNull
        {
            // Read-only, so the flag cannot change after construction; an instance filled in later
            // still reports whatever was passed in.
            get { return m_IsNull; }
        }

        /// <summary>
        /// ClientHistoryId and ClientID are plain ints with no check between them; both read 0
        /// until set.
        /// </summary>
        private int m_ClientHistoryId;
        /// <summary>
        /// 历程ID
        /// </summary>
        public int ClientHistoryId
        {
            get { return m_ClientHistoryId; }
            set { m_ClientHistoryId = value; }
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

        private string m_ActionName;
        /// <summary>
        /// 操作
        /// </summary>
        public string ActionName
        {
            get { return m_ActionName; }
            set { m_ActionName = value; }
        }

        /// <summary>
        /// Not nullable, so an unset time reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime m_ActionTime;
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime ActionTime
        {
            get { return m_ActionTime; }
            set { m_ActionTime = value; }
        }

        private string m_UserIP;
        /// <summary>
        /// 操作者IP
        /// </summary>
        public string UserIP
        {
            get { return m_UserIP; }
            set { m_UserIP = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 操作的管理员
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        #endregion
    }
}
