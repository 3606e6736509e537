/*
 * Holds one contact person of a client: identity and parent link, personal details, phone numbers
 * and messaging accounts, addresses, education and interests, audit times, and a table of custom
 * fields. Typed choices such as contact type, sex and marriage use enums from the imported
 * enumeration namespaces, while income and education are raw int codes. Every property is a
 * getter/setter over its own private field, without validation or derived values, so callers can
 * fill them in any order. IsNull is the one exception: it has no setter and is fixed by the bool
 * constructor.
 */
using System;
using System.Data;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Components.Enumerations;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 联系人（PE_Contacter）
    /// </summary>
    [Serializable]
    public class ContacterInfo
    {
        /// <summary>
        /// 初始化 ContacterInfo 类的新实例。
        /// </summary>
        public ContacterInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ContacterInfo(bool isNull)
        {
            // Only the flag is set; a null-marked contact still has ClientId 0, null strings,
            // default enum values and a null Fields table.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此联系人）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// Reads 0 until set; nothing here assigns or checks it.
        /// </summary>
        private int m_ContacterId;
        /// <summary>
        /// 联系人ID
        /// </summary>
        public int ContacterId
        {
            get { return m_ContacterId; }
            set { m_ContacterId = value; }
        }

        /// <summary>
        /// Links to a client by int value alone; nothing here checks that the Company string
        /// matches that client.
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

        /// <summary>
        /// Any int is accepted, including this contact's own id; an unset parent reads as 0.
        /// </summary>
        private int m_ParentId;
        /// <summary>
        /// 上级联系人ID
        /// </summary>
        public int ParentId
        {
            get { return m_ParentId; }
            set { m_ParentId = value; }
        }

        /// <summary>
        /// Kept as a plain string separate from TrueName; it stays null for a contact where it was
        /// never set.
        /// </summary>
        private string m_UserName;
        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// An enum field defaults to the member with value 0, whatever that member is, until set.
        /// As C# enums allow, the setter also accepts casts of numbers that match no defined
        /// member.
        /// </summary>
        private ContacterType m_UserType;
        /// <summary>
        /// 联系人类型
        /// </summary>
        public ContacterType UserType
        {
            get { return m_UserType; }
            set { m_UserType = value; }
        }

        private string m_TrueName;
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string TrueName
        {
            get { return m_TrueName; }
            set { m_TrueName = value; }
        }

        /// <summary>
        /// Follows the same default rule as UserType: an unset value is the enum's 0 member.
        /// </summary>
        private UserSexType m_Sex;
        /// <summary>
        /// 性别
        /// </summary>
        public UserSexType Sex
        {
            get { return m_Sex; }
            set { m_Sex = value; }
        }

        private string m_Title;
        /// <summary>
        /// 称谓
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        /// <summary>
        /// A free-text name that is not linked to any company record; changing it here changes no
        /// other object.
        /// </summary>
        private string m_Company;
        /// <summary>
        /// 单位名称
        /// </summary>
        public string Company
        {
            get { return m_Company; }
            set { m_Company = value; }
        }

        private string m_Department;
        /// <summary>
        /// 所属部门
        /// </summary>
        public string Department
        {
            get { return m_Department; }
            set { m_Department = value; }
        }

        /// <summary>
        /// Position and Operation are separate free-text strings with no value list applied.
        /// </summary>
        private string m_Position;
        /// <summary>
        /// 职务
        /// </summary>
        public string Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        private string m_Operation;
        /// <summary>
        /// 负责业务
        /// </summary>
        public string Operation
        {
            get { return m_Operation; }
            set { m_Operation = value; }
        }

        private string m_CompanyAddress;
        /// <summary>
        /// 单位地址
        /// </summary>
        public string CompanyAddress
        {
            get { return m_CompanyAddress; }
            set { m_CompanyAddress = value; }
        }

        /// <summary>
        /// Stored as typed, with no format check on the address.
        /// </summary>
        private string m_Email;
        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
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
        /// QQ, Icq, Msn, Yahoo, UC and Aim are independent optional strings, and any of them may be
        /// null.
        /// </summary>
        private string m_QQ;
        /// <summary>
        /// QQ号码
        /// </summary>
        public string QQ
        {
            get { return m_QQ; }
            set { m_QQ = value; }
        }

        private string m_Icq;
        /// <summary>
        /// ICQ号码
        /// </summary>
        public string Icq
        {
            get { return m_Icq; }
            set { m_Icq = value; }
        }

        private string m_Msn;
        /// <summary>
        /// MSN帐号
        /// </summary>
        public string Msn
        {
            get { return m_Msn; }
            set { m_Msn = value; }
        }

        private string m_Yahoo;
        /// <summary>
        /// 雅虎通帐号
        /// </summary>
        public string Yahoo
        {
            get { return m_Yahoo; }
            set { m_Yahoo = value; }
        }

        private string m_UC;
        /// <summary>
        /// UC帐号
        /// </summary>
        public string UC
        {
            get { return m_UC; }
            set { m_UC = value; }
        }

        private string m_Aim;
        /// <summary>
        /// Aim帐号
        /// </summary>
        public string Aim
        {
            get { return m_Aim; }
            set { m_Aim = value; }
        }

        /// <summary>
        /// OfficePhone, HomePhone, Mobile, Phs and Fax are strings, so extensions, dashes and
        /// leading zeros are kept as given.
        /// </summary>
        private string m_OfficePhone;
        /// <summary>
        /// 办公电话
        /// </summary>
        public string OfficePhone
        {
            get { return m_OfficePhone; }
            set { m_OfficePhone = value; }
        }

        private string m_HomePhone;
        /// <summary>
        /// 住宅电话
        /// </summary>
        public string HomePhone
        {
            get { return m_HomePhone; }
            set { m_HomePhone = value; }
        }

        private string m_Mobile;
        /// <summary>
        /// 移动电话
        /// </summary>
        public string Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }

        private string m_Phs;
        /// <summary>
        /// 小灵通
        /// </summary>
        public string Phs
        {
            get { return m_Phs; }
            set { m_Phs = value; }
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

        /// <summary>
        /// Country, Province, City, Address and ZipCode are free strings with no cross-check
        /// between them.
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
        /// 省市/州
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

        private string m_NativePlace;
        /// <summary>
        /// 籍贯
        /// </summary>
        public string NativePlace
        {
            get { return m_NativePlace; }
            set { m_NativePlace = value; }
        }

        private string m_Nation;
        /// <summary>
        /// 民族
        /// </summary>
        public string Nation
        {
            get { return m_Nation; }
            set { m_Nation = value; }
        }

        /// <summary>
        /// Nullable, so an unknown birthday is null rather than DateTime.MinValue; no age is
        /// derived from it here.
        /// </summary>
        private DateTime? m_Birthday;
        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime? Birthday
        {
            get { return m_Birthday; }
            set { m_Birthday = value; }
        }

        /// <summary>
        /// Kept as text, so letters and leading zeros survive; no format is verified.
        /// </summary>
        private string m_IdCard;
        /// <summary>
        /// 证件号码
        /// </summary>
        public string IdCard
        {
            get { return m_IdCard; }
            set { m_IdCard = value; }
        }

        /// <summary>
        /// Like the other enum properties, it reads as the enum's 0 member until set.
        /// </summary>
        private UserMarriageType m_Marriage;
        /// <summary>
        /// 婚姻状况
        /// </summary>
        public UserMarriageType Marriage
        {
            get { return m_Marriage; }
            set { m_Marriage = value; }
        }

        /// <summary>
        /// Free text; unlike Marriage it is not an enum, so any description fits.
        /// </summary>
        private string m_Family;
        /// <summary>
        /// 家庭情况
        /// </summary>
        public string Family
        {
            get { return m_Family; }
            set { m_Family = value; }
        }

        /// <summary>
        /// Income and Education are raw int option codes that read 0 until set and are not checked
        /// against any list.
        /// </summary>
        private int m_Income;
        /// <summary>
        /// 收入情况（选项值）
        /// </summary>
        public int Income
        {
            get { return m_Income; }
            set { m_Income = value; }
        }

        private int m_Education;
        /// <summary>
        /// 学历（选项值）
        /// </summary>
        public int Education
        {
            get { return m_Education; }
            set { m_Education = value; }
        }

        /// <summary>
        /// Free text unrelated to the Education code; changing one leaves the other unchanged.
        /// </summary>
        private string m_GraduateFrom;
        /// <summary>
        /// 毕业学校
        /// </summary>
        public string GraduateFrom
        {
            get { return m_GraduateFrom; }
            set { m_GraduateFrom = value; }
        }

        /// <summary>
        /// The five interest fields are separate free-text strings, and nothing merges or splits
        /// them.
        /// </summary>
        private string m_InterestsOfLife;
        /// <summary>
        /// 生活爱好
        /// </summary>
        public string InterestsOfLife
        {
            get { return m_InterestsOfLife; }
            set { m_InterestsOfLife = value; }
        }

        private string m_InterestsOfCulture;
        /// <summary>
        /// 文化爱好
        /// </summary>
        public string InterestsOfCulture
        {
            get { return m_InterestsOfCulture; }
            set { m_InterestsOfCulture = value; }
        }

        private string m_InterestsOfAmusement;
        /// <summary>
        /// 娱乐休闲爱好
        /// </summary>
        public string InterestsOfAmusement
        {
            get { return m_InterestsOfAmusement; }
            set { m_InterestsOfAmusement = value; }
        }

        private string m_InterestsOfSport;
        /// <summary>
        /// 体育爱好
        /// </summary>
        public string InterestsOfSport
        {
            get { return m_InterestsOfSport; }
            set { m_InterestsOfSport = value; }
        }

        private string m_InterestsOfOther;
        /// <summary>
        /// 其他爱好
        /// </summary>
        public string InterestsOfOther
        {
            get { return m_InterestsOfOther; }
            set { m_InterestsOfOther = value; }
        }

        /// <summary>
        /// Non-nullable, so when unset it reads DateTime.MinValue; its setter does not touch
        /// UpdateTime.
        /// </summary>
        private DateTime m_CreateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        /// <summary>
        /// Also non-nullable, so a contact that was never updated reads DateTime.MinValue rather
        /// than a copy of CreateTime.
        /// </summary>
        private DateTime m_UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return m_UpdateTime; }
            set { m_UpdateTime = value; }
        }

        /// <summary>
        /// A free string that is not linked to the client's Owner, so changing one leaves the other
        /// unchanged.
        /// </summary>
        private string m_Owner;
        /// <summary>
        /// 录入的管理员
        /// </summary>
        public string Owner
        {
            get { return m_Owner; }
            set { m_Owner = value; }
        }

        /// <summary>
        /// Independent of ClientId: setting the id does not refresh this name, and it stays null
        /// until set.
        /// </summary>
        private string m_ShortedForm;
        /// <summary>
        /// 所属客户的助记名称（列表时读出）
        /// </summary>
        public string ShortedForm
        {
            get { return m_ShortedForm; }
            set { m_ShortedForm = value; }
        }

        /// <summary>
        /// Stores the assigned table by reference without copying, so edits made through the
        /// caller's reference show up here too.
        /// </summary>
        private DataTable m_Fields;
        /// <summary>
        /// 会员模型的自定义字段（FieldName、FieldValue、FieldType、FieldLevel）
        /// </summary>
        public DataTable Fields
        {
            // Null until set, and nothing checks that the table has the listed columns.
            get { return m_Fields; }
            set { m_Fields = value; }
        }

        #endregion
    }
}
