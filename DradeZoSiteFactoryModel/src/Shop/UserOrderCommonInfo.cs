/*
 * Flattens an order item into one serializable row for a member's purchase lists. The row combines
 * the order's number with the product's name, service period and download details. Each property
 * is plain storage. No end date is stored or computed here; it follows only from combining
 * BeginDate, ServiceTerm and ServiceTermUnit. Strings have no initializer and read as null until
 * set. An instance built with true stands for a missing row.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 会员已购买的订单项（PE_OrderItem 与其订单、商品）：下载与充值卡的列表用
    /// </summary>
    [Serializable]
    public class UserOrderCommonInfo
    {
        /// <summary>
        /// 初始化 UserOrderCommonInfo 类的新实例。
        /// </summary>
        public UserOrderCommonInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public UserOrderCommonInfo(bool isNull)
        {
            // This is the only assignment of the flag, which IsNull then exposes read-only.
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

        private int m_OrderItemId;
        /// <summary>
        /// 订单项ID
        /// </summary>
        public int OrderItemId
        {
            get { return m_OrderItemId; }
            set { m_OrderItemId = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        private string m_OrderNum;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNum
        {
            get { return m_OrderNum; }
            set { m_OrderNum = value; }
        }

        private int m_ProductId;
        /// <summary>
        /// 商品ID
        /// </summary>
        public int ProductId
        {
            get { return m_ProductId; }
            set { m_ProductId = value; }
        }

        private string m_TableName;
        /// <summary>
        /// 商品所在的模型表
        /// </summary>
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }

        private string m_ProductName;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return m_ProductName; }
            set { m_ProductName = value; }
        }

        /// <summary>
        /// When unset this is DateTime.MinValue, so a row filled without a start date reports the
        /// earliest possible date.
        /// </summary>
        private DateTime m_BeginDate;
        /// <summary>
        /// 开始服务日期
        /// </summary>
        public DateTime BeginDate
        {
            get { return m_BeginDate; }
            set { m_BeginDate = value; }
        }

        /// <summary>
        /// Combined with ServiceTermUnit, a term of 3 counts three of that unit from BeginDate. The
        /// 0 case means no limit, so it must not be read as a zero-length term that has already
        /// ended.
        /// </summary>
        private int m_ServiceTerm;
        /// <summary>
        /// 服务期限，0 为不限
        /// </summary>
        public int ServiceTerm
        {
            get { return m_ServiceTerm; }
            set { m_ServiceTerm = value; }
        }

        /// <summary>
        /// Defaults to the enum's zero value. The unit carries no meaning when ServiceTerm is 0.
        /// </summary>
        private ServiceTermUnit m_ServiceTermUnit;
        /// <summary>
        /// 服务期限的单位
        /// </summary>
        public ServiceTermUnit ServiceTermUnit
        {
            get { return m_ServiceTermUnit; }
            set { m_ServiceTermUnit = value; }
        }

        private string m_Remark;
        /// <summary>
        /// 商品的下载说明
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        /// <summary>
        /// Stored as given; nothing here checks its form.
        /// </summary>
        private string m_DownloadUrl;
        /// <summary>
        /// 商品的下载地址
        /// </summary>
        public string DownloadUrl
        {
            get { return m_DownloadUrl; }
            set { m_DownloadUrl = value; }
        }

        #endregion
    }
}
