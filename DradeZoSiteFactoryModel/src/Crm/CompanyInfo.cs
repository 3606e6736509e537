/*
 * Holds the company profile of a client: name, address and phone details, bank and tax data, size
 * and status codes, free-text business figures, and a table of custom fields. It refers to its
 * client only through the ClientId value and does no lookup of its own. Every property is a plain
 * getter/setter with no validation, except IsNull, which only the bool constructor can set.
 * System.Data is imported only for the DataTable type of Fields.
 */
using System;
using System.Data;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 企业客户的企业资料（PE_Company）
    /// </summary>
    [Serializable]
    public class CompanyInfo
    {
        /// <summary>
        /// 初始化 CompanyInfo 类的新实例。
        /// </summary>
        public CompanyInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public CompanyInfo(bool isNull)
        {
            // Only the flag changes and Fields stays null, so code that reads a null-marked
            // instance must check Fields before using its rows.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此企业）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// CompanyId and ClientId are separate ids, and both read 0 when unset.
        /// </summary>
        private int m_CompanyId;
        /// <summary>
        /// 企业ID
        /// </summary>
        public int CompanyId
        {
            get { return m_CompanyId; }
            set { m_CompanyId = value; }
        }

        /// <summary>
        /// A plain int copy; changing it affects only this object and moves nothing elsewhere.
        /// </summary>
        private int m_ClientId;
        /// <summary>
        /// 所属客户ID
        /// </summary>
        public int ClientId
        {
            get { return m_ClientId; }
            set { m_ClientId = value; }
        }

        private string m_CompanyName;
        /// <summary>
        /// 单位名称
        /// </summary>
        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }

        /// <summary>
        /// Country, Province and City are free strings, not codes, so no consistency between them
        /// is checked.
        /// </summary>
        private string m_Country;
        /// <summary>
        /// 国家/地区
        /// </summary>
        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        private string m_Province;
        /// <summary>
        /// 省市/州郡
        /// </summary>
        public string Province
        {
            get { return m_Province; }
            set { m_Province = value; }
        }

        private string m_City;
        /// <summary>
        /// 城市
        /// </summary>
        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        private string m_Address;
        /// <summary>
        /// 联系地址
        /// </summary>
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        private string m_ZipCode;
        /// <summary>
        /// 邮政编码
        /// </summary>
        public string ZipCode
        {
            get { return m_ZipCode; }
            set { m_ZipCode = value; }
        }

        private string m_Phone;
        /// <summary>
        /// 电话
        /// </summary>
        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        private string m_Fax;
        /// <summary>
        /// 传真号码
        /// </summary>
        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        private string m_Homepage;
        /// <summary>
        /// 相关网址
        /// </summary>
        public string Homepage
        {
            get { return m_Homepage; }
            set { m_Homepage = value; }
        }

        /// <summary>
        /// Because these values are strings, leading zeros and separators are kept exactly as set;
        /// no format check is applied.
        /// </summary>
        private string m_BankOfDeposit;
        /// <summary>
        /// 开户银行
        /// </summary>
        public string BankOfDeposit
        {
            get { return m_BankOfDeposit; }
            set { m_BankOfDeposit = value; }
        }

        private string m_BankAccount;
        /// <summary>
        /// 银行账户
        /// </summary>
        public string BankAccount
        {
            get { return m_BankAccount; }
            set { m_BankAccount = value; }
        }

        private string m_TaxNum;
        /// <summary>
        /// 税号
        /// </summary>
        public string TaxNum
        {
            get { return m_TaxNum; }
            set { m_TaxNum = value; }
        }

        /// <summary>
        /// StatusInField, CompanySize and ManagementForms are raw int option codes that read 0
        /// until set.
        /// </summary>
        private int m_StatusInField;
        /// <summary>
        /// 行业地位（选项值）
        /// </summary>
        public int StatusInField
        {
            get { return m_StatusInField; }
            set { m_StatusInField = value; }
        }

        private int m_CompanySize;
        /// <summary>
        /// 公司规模（选项值）
        /// </summary>
        public int CompanySize
        {
            get { return m_CompanySize; }
            set { m_CompanySize = value; }
        }

        private string m_BusinessScope;
        /// <summary>
        /// 业务范围
        /// </summary>
        public string BusinessScope
        {
            get { return m_BusinessScope; }
            set { m_BusinessScope = value; }
        }

        /// <summary>
        /// Kept as text, not as a number, so ranges or units can be stored, but sums or comparisons
        /// need parsing first; RegisteredCapital is the same.
        /// </summary>
        private string m_AnnualSales;
        /// <summary>
        /// 年销售额
        /// </summary>
        public string AnnualSales
        {
            get { return m_AnnualSales; }
            set { m_AnnualSales = value; }
        }

        private int m_ManagementForms;
        /// <summary>
        /// 经营状态（选项值）
        /// </summary>
        public int ManagementForms
        {
            get { return m_ManagementForms; }
            set { m_ManagementForms = value; }
        }

        private string m_RegisteredCapital;
        /// <summary>
        /// 注册资本
        /// </summary>
        public string RegisteredCapital
        {
            get { return m_RegisteredCapital; }
            set { m_RegisteredCapital = value; }
        }

        private string m_CompanyIntro;
        /// <summary>
        /// 公司简介
        /// </summary>
        public string CompanyIntro
        {
            get { return m_CompanyIntro; }
            set { m_CompanyIntro = value; }
        }

        /// <summary>
        /// Holds a reference to the caller's table, and setting it does not copy the rows, so later
        /// changes made through either reference are seen by both.
        /// </summary>
        private DataTable m_Fields;
        /// <summary>
        /// 企业模型的自定义字段（FieldName、FieldValue、FieldType、FieldLevel）
        /// </summary>
        public DataTable Fields
        {
            // Returns null until set, and nothing here checks that an assigned table has the
            // columns named above.
            get { return m_Fields; }
            set { m_Fields = value; }
        }

        #endregion
    }
}
