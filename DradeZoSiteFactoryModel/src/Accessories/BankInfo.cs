/*
 * Plain data holder for a bank account that payers can remit to. It carries display fields (short
 * name, icon, description), a sort order, and default and disabled flags. Properties only pass
 * values to backing fields and enforce nothing.
 */
namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 银行账户（PE_Bank）
    /// </summary>
    public class BankInfo
    {
        /// <summary>
        /// 初始化 BankInfo 类的新实例。
        /// </summary>
        public BankInfo()
        {
        }

        #region 属性

        /// <summary>
        /// Zero until a record is loaded or the value is assigned, since int fields default to 0.
        /// </summary>
        private int m_BankId;
        /// <summary>
        /// 银行账户ID
        /// </summary>
        public int BankId
        {
            get { return m_BankId; }
            set { m_BankId = value; }
        }

        private string m_BankShortName;
        /// <summary>
        /// 银行简称
        /// </summary>
        public string BankShortName
        {
            get { return m_BankShortName; }
            set { m_BankShortName = value; }
        }

        private string m_BankName;
        /// <summary>
        /// 开户行
        /// </summary>
        public string BankName
        {
            get { return m_BankName; }
            set { m_BankName = value; }
        }

        /// <summary>
        /// Account number and card number are strings, so leading zeros and long digit runs keep
        /// their exact form instead of being parsed as numbers.
        /// </summary>
        private string m_Accounts;
        /// <summary>
        /// 账号
        /// </summary>
        public string Accounts
        {
            get { return m_Accounts; }
            set { m_Accounts = value; }
        }

        private string m_CardNum;
        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNum
        {
            get { return m_CardNum; }
            set { m_CardNum = value; }
        }

        private string m_HolderName;
        /// <summary>
        /// 户名
        /// </summary>
        public string HolderName
        {
            get { return m_HolderName; }
            set { m_HolderName = value; }
        }

        private string m_BankIntro;
        /// <summary>
        /// 说明
        /// </summary>
        public string BankIntro
        {
            get { return m_BankIntro; }
            set { m_BankIntro = value; }
        }

        private string m_BankPic;
        /// <summary>
        /// 银行图标
        /// </summary>
        public string BankPic
        {
            get { return m_BankPic; }
            set { m_BankPic = value; }
        }

        /// <summary>
        /// Sort key among accounts; nothing here keeps values unique, so two accounts may share
        /// one.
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

        /// <summary>
        /// Independent of IsDisabled: the class lets both flags be true together and lets several
        /// accounts be default, leaving the choice of account to callers.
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

        private bool m_IsDisabled;
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool IsDisabled
        {
            get { return m_IsDisabled; }
            set { m_IsDisabled = value; }
        }

        #endregion
    }
}
