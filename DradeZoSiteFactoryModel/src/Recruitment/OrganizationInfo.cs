/*
 * Stores one hiring organization's profile and contact data in private fields behind get/set
 * properties, with no logic beyond storage. Like the job and application models, it offers a bool
 * constructor whose only effect is the read-only IsNull flag. The default constructor leaves every
 * string null, every int 0 and both bools false. JobInfo and ApplyJobInfo refer to an organization
 * by OrganizationID, and JobInfo also stores its own copy of the name, so edits here do not reach
 * that copy.
 */
namespace DradeZo.SiteFactory.Model.Recruitment
{
    /// <summary>
    /// 招聘单位
    /// </summary>
    public class OrganizationInfo
    {
        /// <summary>
        /// 初始化 OrganizationInfo 类的新实例。
        /// </summary>
        public OrganizationInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public OrganizationInfo(bool isNull)
        {
            // Only the flag is set, so OrganizationID stays 0, which callers must not mistake for
            // a real id.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// There is no setter, so only construction decides whether this instance stands for a
        /// missing record.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_OrganizationID;
        /// <summary>
        /// ID
        /// </summary>
        public int OrganizationID
        {
            get { return m_OrganizationID; }
            set { m_OrganizationID = value; }
        }

        private string m_OrganizationName;
        /// <summary>
        /// OrganizationName
        /// </summary>
        public string OrganizationName
        {
            get { return m_OrganizationName; }
            set { m_OrganizationName = value; }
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
        /// 地址
        /// </summary>
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        /// <summary>
        /// The value is held as a string, so leading zeros are kept and no format is checked.
        /// </summary>
        private string m_ZipCode;
        /// <summary>
        /// 邮政编码
        /// </summary>
        public string ZipCode
        {
            get { return m_ZipCode; }
            set { m_ZipCode = value; }
        }

        /// <summary>
        /// Phone, Fax and Homepage are free strings with no format check, and each may be null or
        /// empty.
        /// </summary>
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
        /// 传真
        /// </summary>
        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        private string m_Homepage;
        /// <summary>
        /// 主页
        /// </summary>
        public string Homepage
        {
            get { return m_Homepage; }
            set { m_Homepage = value; }
        }

        /// <summary>
        /// CompanySize and CompanyKind are raw ints of the same type as the JobInfo fields of the
        /// same names, so they can be copied across directly but are not validated.
        /// </summary>
        private int m_CompanySize;
        /// <summary>
        /// CompanySize
        /// </summary>
        public int CompanySize
        {
            get { return m_CompanySize; }
            set { m_CompanySize = value; }
        }

        private string m_CompanyIntro;
        /// <summary>
        /// CompanyIntro
        /// </summary>
        public string CompanyIntro
        {
            get { return m_CompanyIntro; }
            set { m_CompanyIntro = value; }
        }

        private string m_OrganizationPic;
        /// <summary>
        /// OrganizationPic
        /// </summary>
        public string OrganizationPic
        {
            get { return m_OrganizationPic; }
            set { m_OrganizationPic = value; }
        }

        private string m_Contacter;
        /// <summary>
        /// Contacter
        /// </summary>
        public string Contacter
        {
            get { return m_Contacter; }
            set { m_Contacter = value; }
        }

        /// <summary>
        /// Sex is an int with no range check; the same int type is used for Sex in JobInfo,
        /// ResumeInfo and ApplyJobInfo.
        /// </summary>
        private int m_Sex;
        /// <summary>
        /// 性别
        /// </summary>
        public int Sex
        {
            get { return m_Sex; }
            set { m_Sex = value; }
        }

        private string m_Email;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        private string m_Industry;
        /// <summary>
        /// Industry
        /// </summary>
        public string Industry
        {
            get { return m_Industry; }
            set { m_Industry = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// Country, Province and City are separate strings with no consistency check between them.
        /// </summary>
        private string m_Country;
        /// <summary>
        /// 国家
        /// </summary>
        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        private string m_Province;
        /// <summary>
        /// 省份
        /// </summary>
        public string Province
        {
            get { return m_Province; }
            set { m_Province = value; }
        }

        private int m_CompanyKind;
        /// <summary>
        /// CompanyKind
        /// </summary>
        public int CompanyKind
        {
            get { return m_CompanyKind; }
            set { m_CompanyKind = value; }
        }

        /// <summary>
        /// This is a plain flag; setting it changes no other property.
        /// </summary>
        private bool m_IsAdmin;
        /// <summary>
        /// IsAdmin
        /// </summary>
        public bool IsAdmin
        {
            get { return m_IsAdmin; }
            set { m_IsAdmin = value; }
        }

        #endregion
    }
}
