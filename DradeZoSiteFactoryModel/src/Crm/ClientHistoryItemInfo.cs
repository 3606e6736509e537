/*
 * Describes one changed field of a history record: which field, its old value and its new value,
 * linked to that record by ClientHistoryId. It only stores values: IsNull is fixed by the
 * constructor, and every other property is a free read/write wrapper with no checks.
 */
using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 客户交互历程中一个字段的修改（PE_ClientHistoryItem）
    /// </summary>
    [Serializable]
    public class ClientHistoryItemInfo
    {
        /// <summary>
        /// 初始化 ClientHistoryItemInfo 类的新实例。
        /// </summary>
        public ClientHistoryItemInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ClientHistoryItemInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此修改项）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ItemID;
        /// <summary>
        /// 修改项ID
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }

        /// <summary>
        /// Only an int copy of the id is kept; nothing here checks that a matching history record
        /// exists.
        /// </summary>
        private int m_ClientHistoryId;
        /// <summary>
        /// 所属历程ID
        /// </summary>
        public int ClientHistoryId
        {
            get { return m_ClientHistoryId; }
            set { m_ClientHistoryId = value; }
        }

        private string m_FieldName;
        /// <summary>
        /// 字段名称
        /// </summary>
        public string FieldName
        {
            get { return m_FieldName; }
            set { m_FieldName = value; }
        }

        /// <summary>
        /// Old and new values are kept as text whatever the field's real type, so numbers or dates
        /// must be parsed back before they can be compared; either value may be null when unset.
        /// </summary>
        private string m_OldValue;
        /// <summary>
        /// 旧值
        /// </summary>
        public string OldValue
        {
            get { return m_OldValue; }
            set { m_OldValue = value; }
        }

        private string m_NewValue;
        /// <summary>
        /// 新值
        /// </summary>
        public string NewValue
        {
            get { return m_NewValue; }
            set { m_NewValue = value; }
        }

        #endregion
    }
}
