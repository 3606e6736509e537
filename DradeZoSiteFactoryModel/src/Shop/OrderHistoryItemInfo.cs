/*
 * Stores one changed field of an order edit: the field name and its old and new values. It is tied
 * to the owning OrderHistoryInfo entry through OrderHistoryId. Values are plain strings whatever
 * the field's real type, so comparing them as numbers or dates requires parsing first.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 订单修改记录中被修改的字段（PE_OrderHistoryItem）
    /// </summary>
    [Serializable]
    public class OrderHistoryItemInfo
    {
        /// <summary>
        /// 初始化 OrderHistoryItemInfo 类的新实例。
        /// </summary>
        public OrderHistoryItemInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public OrderHistoryItemInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ItemID;
        /// <summary>
        /// 记录ID
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }

        /// <summary>
        /// Matches OrderHistoryInfo.OrderHistoryId. Nothing here stops several items from sharing
        /// it, one per changed field.
        /// </summary>
        private int m_OrderHistoryId;
        /// <summary>
        /// 所属历史记录ID
        /// </summary>
        public int OrderHistoryId
        {
            get { return m_OrderHistoryId; }
            set { m_OrderHistoryId = value; }
        }

        private string m_FieldName = string.Empty;
        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName
        {
            get { return m_FieldName; }
            set { m_FieldName = value; }
        }

        /// <summary>
        /// Both values start as string.Empty, so an empty OldValue cannot be told apart from a
        /// field that was blank before the change.
        /// </summary>
        private string m_OldValue = string.Empty;
        /// <summary>
        /// 旧值
        /// </summary>
        public string OldValue
        {
            get { return m_OldValue; }
            set { m_OldValue = value; }
        }

        private string m_NewValue = string.Empty;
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
