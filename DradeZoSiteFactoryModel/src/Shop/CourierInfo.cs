/*
 * Stores one courier company's names, contact details, tracking lookup URL, status and sort
 * position. It is a serializable record with unchecked properties. IsNull is set only through the
 * bool constructor, to stand for a company that was not found.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 快递公司（PE_Courier）
    /// </summary>
    [Serializable]
    public class CourierInfo
    {
        /// <summary>
        /// 初始化 CourierInfo 类的新实例。
        /// </summary>
        public CourierInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public CourierInfo(bool isNull)
        {
            // This is the sole writer of m_IsNull.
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

        private int m_CourierId;
        /// <summary>
        /// 快递公司ID
        /// </summary>
        public int CourierId
        {
            get { return m_CourierId; }
            set { m_CourierId = value; }
        }

        /// <summary>
        /// Every string field in this class starts null, unlike the string.Empty defaults in
        /// DeliverItemInfo, so a fresh instance returns null for them.
        /// </summary>
        private string m_ShortName;
        /// <summary>
        /// 简称
        /// </summary>
        public string ShortName
        {
            get { return m_ShortName; }
            set { m_ShortName = value; }
        }

        /// <summary>
        /// ShortName and FullName are set independently, and neither is derived from the other.
        /// </summary>
        private string m_FullName;
        /// <summary>
        /// 全称
        /// </summary>
        public string FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        private string m_Address;
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        private string m_Telephone;
        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone
        {
            get { return m_Telephone; }
            set { m_Telephone = value; }
        }

        private string m_Contacter;
        /// <summary>
        /// 联系人
        /// </summary>
        public string Contacter
        {
            get { return m_Contacter; }
            set { m_Contacter = value; }
        }

        /// <summary>
        /// The URL is held as a raw string with no format check.
        /// </summary>
        private string m_SearchUrl;
        /// <summary>
        /// 快递单查询网址
        /// </summary>
        public string SearchUrl
        {
            get { return m_SearchUrl; }
            set { m_SearchUrl = value; }
        }

        /// <summary>
        /// The status is a plain int, so values besides the documented one pass through unchanged.
        /// </summary>
        private int m_Status;
        /// <summary>
        /// 状态：1 启用
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// This is a sort key, not an order number, and duplicates are allowed.
        /// </summary>
        private int m_OrderId;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        #endregion
    }
}
