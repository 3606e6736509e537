/*
 * Carries the delivery address, contact details and custom order fields used during the order
 * flow, keyed by OrderId. The address is split into country, province, city, area and street,
 * unlike the single Address string on OrderInfo. Strings start as string.Empty, BeginDate as
 * DateTime.MinValue and Fields as null. As with the other models here, IsNull can be set only
 * through the bool constructor.
 */
using System;
using System.Data;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 订单流程中的收货地址与订单自定义字段
    /// </summary>
    [Serializable]
    public class OrderFlowInfo
    {
        /// <summary>
        /// 初始化 OrderFlowInfo 类的新实例。
        /// </summary>
        public OrderFlowInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public OrderFlowInfo(bool isNull)
        {
            // The only entry point for IsNull; instances from the parameterless constructor report
            // false.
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

        private int m_OrderId;
        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        /// <summary>
        /// Each address part is a separate string with no format check, so an empty Province or
        /// City is stored as given.
        /// </summary>
        private string m_Country = string.Empty;
        /// <summary>
        /// 国家
        /// </summary>
        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        private string m_Province = string.Empty;
        /// <summary>
        /// 省份
        /// </summary>
        public string Province
        {
            get { return m_Province; }
            set { m_Province = value; }
        }

        private string m_City = string.Empty;
        /// <summary>
        /// 城市
        /// </summary>
        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        private string m_Area = string.Empty;
        /// <summary>
        /// 区县
        /// </summary>
        public string Area
        {
            get { return m_Area; }
            set { m_Area = value; }
        }

        private string m_Address = string.Empty;
        /// <summary>
        /// 详细地址
        /// </summary>
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        private string m_ZipCode = string.Empty;
        /// <summary>
        /// 邮政编码
        /// </summary>
        public string ZipCode
        {
            get { return m_ZipCode; }
            set { m_ZipCode = value; }
        }

        private string m_ConsigneeName = string.Empty;
        /// <summary>
        /// 收货人
        /// </summary>
        public string ConsigneeName
        {
            get { return m_ConsigneeName; }
            set { m_ConsigneeName = value; }
        }

        /// <summary>
        /// HomePhone, Mobile and Email are independent; nothing requires at least one contact to be
        /// present.
        /// </summary>
        private string m_HomePhone = string.Empty;
        /// <summary>
        /// 电话
        /// </summary>
        public string HomePhone
        {
            get { return m_HomePhone; }
            set { m_HomePhone = value; }
        }

        private string m_Mobile = string.Empty;
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }

        private string m_Email = string.Empty;
        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        /// <summary>
        /// DateTime.MinValue until set, because DateTime is a value type with no empty state.
        /// </summary>
        private DateTime m_BeginDate;
        /// <summary>
        /// 订单开始日期
        /// </summary>
        public DateTime BeginDate
        {
            get { return m_BeginDate; }
            set { m_BeginDate = value; }
        }

        /// <summary>
        /// This field has no initializer, so Fields is null until a table is assigned; test for
        /// null before reading its Rows. The table is held by reference, so rows changed through
        /// another holder of the same DataTable show up here too.
        /// </summary>
        private DataTable m_Fields;
        /// <summary>
        /// 订单的自定义字段（FieldName、FieldValue、FieldType、FieldLevel）
        /// </summary>
        public DataTable Fields
        {
            get { return m_Fields; }
            set { m_Fields = value; }
        }

        #endregion
    }
}
