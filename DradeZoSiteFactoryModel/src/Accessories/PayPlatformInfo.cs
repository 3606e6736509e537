/*
 * Data holder for an online payment platform's settings: merchant number, signing key, fee rate,
 * sort order, and default and disabled flags. The isNull constructor marks a platform that was not
 * found, and the properties only store values.
 */
namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 在线支付平台（PE_PayPlatform）
    /// </summary>
    public class PayPlatformInfo
    {
        /// <summary>
        /// 初始化 PayPlatformInfo 类的新实例。
        /// </summary>
        public PayPlatformInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PayPlatformInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Set only by the constructor; a default-constructed instance reports false.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_PayPlatformId;
        /// <summary>
        /// 支付平台ID
        /// </summary>
        public int PayPlatformId
        {
            get { return m_PayPlatformId; }
            set { m_PayPlatformId = value; }
        }

        private string m_PayPlatformName;
        /// <summary>
        /// 支付平台名称
        /// </summary>
        public string PayPlatformName
        {
            get { return m_PayPlatformName; }
            set { m_PayPlatformName = value; }
        }

        private string m_AccountsId;
        /// <summary>
        /// 商户号
        /// </summary>
        public string AccountsId
        {
            get { return m_AccountsId; }
            set { m_AccountsId = value; }
        }

        /// <summary>
        /// One string may carry two values: for Alipay it holds the partner ID and the check code
        /// joined by |, so code reading it must split on that character first.
        /// </summary>
        private string m_MD5;
        /// <summary>
        /// 密钥（支付宝为“合作者身份|交易安全校验码”）
        /// </summary>
        public string MD5
        {
            get { return m_MD5; }
            set { m_MD5 = value; }
        }

        /// <summary>
        /// A percent, not a fraction: a Rate of 1.5 means 1.5% of the amount, so a 200.00 payment
        /// carries a fee of 3.00.
        /// </summary>
        private double m_Rate;
        /// <summary>
        /// 手续费率（%）
        /// </summary>
        public double Rate
        {
            get { return m_Rate; }
            set { m_Rate = value; }
        }

        /// <summary>
        /// Sort key; values are not kept unique here.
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

        private bool m_IsDisabled;
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool IsDisabled
        {
            get { return m_IsDisabled; }
            set { m_IsDisabled = value; }
        }

        /// <summary>
        /// Not tied to IsDisabled by this class, so both may be true at once.
        /// </summary>
        private bool m_IsDefault;
        /// <summary>
        /// 是否默认
        /// </summary>
        public bool IsDefault
        {
            get { return m_IsDefault; }
            set { m_IsDefault = value; }
        }

        #endregion
    }
}
