/*
 * Holds one application for information disclosure as filed: the department asked, personal and
 * organization identity fields of the applicant, contact data, what is requested and why, how the
 * answer is to be provided and collected, and the processing state and outcome. Every property is
 * a plain field with no checks or derived values, so which fields go together is up to the code
 * that fills it. Enum-typed fields start at their zero value and strings at null, and the class
 * has no Serializable attribute.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 依申请公开的申请表（PE_GV_ApplicationForm）
    /// </summary>
    public class ApplicationFormInfo
    {
        /// <summary>
        /// 初始化 ApplicationFormInfo 类的新实例。
        /// </summary>
        public ApplicationFormInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ApplicationFormInfo(bool isNull)
        {
            // The only way IsNull becomes true; there is no setter.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_Id;
        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// An integer id only; it is zero on a fresh instance and is not checked against any
        /// department.
        /// </summary>
        private int m_DepartmentId;
        /// <summary>
        /// 部门ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
        }

        private string m_ApplyerName;
        /// <summary>
        /// ApplyerName
        /// </summary>
        public string ApplyerName
        {
            get { return m_ApplyerName; }
            set { m_ApplyerName = value; }
        }

        /// <summary>
        /// Company and CompanyName are two separate strings; neither is filled from the other.
        /// </summary>
        private string m_Company;
        /// <summary>
        /// 单位
        /// </summary>
        public string Company
        {
            get { return m_Company; }
            set { m_Company = value; }
        }

        private string m_CertificateName;
        /// <summary>
        /// CertificateName
        /// </summary>
        public string CertificateName
        {
            get { return m_CertificateName; }
            set { m_CertificateName = value; }
        }

        /// <summary>
        /// Kept as a string, so leading zeros and non-digit characters are stored as given, with no
        /// format check.
        /// </summary>
        private string m_IdentityNumber;
        /// <summary>
        /// IdentityNumber
        /// </summary>
        public string IdentityNumber
        {
            get { return m_IdentityNumber; }
            set { m_IdentityNumber = value; }
        }

        private string m_CompanyName;
        /// <summary>
        /// CompanyName
        /// </summary>
        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }

        private string m_OrganizationNumber;
        /// <summary>
        /// OrganizationNumber
        /// </summary>
        public string OrganizationNumber
        {
            get { return m_OrganizationNumber; }
            set { m_OrganizationNumber = value; }
        }

        private string m_LegalRepresentative;
        /// <summary>
        /// LegalRepresentative
        /// </summary>
        public string LegalRepresentative
        {
            get { return m_LegalRepresentative; }
            set { m_LegalRepresentative = value; }
        }

        private string m_Contact;
        /// <summary>
        /// Contact
        /// </summary>
        public string Contact
        {
            get { return m_Contact; }
            set { m_Contact = value; }
        }

        /// <summary>
        /// Contact fields are free strings with no format check; any left unset stay null.
        /// </summary>
        private string m_TelePhone;
        /// <summary>
        /// TelePhone
        /// </summary>
        public string TelePhone
        {
            get { return m_TelePhone; }
            set { m_TelePhone = value; }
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

        private string m_Address;
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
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

        private string m_Email;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        /// <summary>
        /// A bool, so it can tell only two kinds of applicant apart, and it defaults to false on a
        /// fresh instance.
        /// </summary>
        private bool m_ApplyerType;
        /// <summary>
        /// ApplyerType
        /// </summary>
        public bool ApplyerType
        {
            get { return m_ApplyerType; }
            set { m_ApplyerType = value; }
        }

        private string m_Description;
        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// Description and Purpose are free text with no length limit in this class.
        /// </summary>
        private string m_Purpose;
        /// <summary>
        /// Purpose
        /// </summary>
        public string Purpose
        {
            get { return m_Purpose; }
            set { m_Purpose = value; }
        }

        /// <summary>
        /// ProvideMode, GetMode and ApplyChannel are enum fields; a fresh instance holds each
        /// enum's zero value, whether or not that is a named member.
        /// </summary>
        private GVProvideMode m_ProvideMode;
        /// <summary>
        /// ProvideMode
        /// </summary>
        public GVProvideMode ProvideMode
        {
            get { return m_ProvideMode; }
            set { m_ProvideMode = value; }
        }

        private GVGetMode m_GetMode;
        /// <summary>
        /// GetMode
        /// </summary>
        public GVGetMode GetMode
        {
            get { return m_GetMode; }
            set { m_GetMode = value; }
        }

        /// <summary>
        /// False unless set; nothing in the class acts on it.
        /// </summary>
        private bool m_IsNotify;
        /// <summary>
        /// IsNotify
        /// </summary>
        public bool IsNotify
        {
            get { return m_IsNotify; }
            set { m_IsNotify = value; }
        }

        /// <summary>
        /// Same enum type as ApplicationFormHistoryInfo.Status; the class keeps no history list, so
        /// this is only the current value, and nothing here updates it when history entries change.
        /// </summary>
        private GVApplicationFormStatus m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public GVApplicationFormStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Free text with no link to Status; setting a result does not change the status.
        /// </summary>
        private string m_Results;
        /// <summary>
        /// Results
        /// </summary>
        public string Results
        {
            get { return m_Results; }
            set { m_Results = value; }
        }

        /// <summary>
        /// A string separate from the integer Id; the class neither builds it from Id nor checks
        /// that it is unique.
        /// </summary>
        private string m_ApplicationFormNumber;
        /// <summary>
        /// ApplicationFormNumber
        /// </summary>
        public string ApplicationFormNumber
        {
            get { return m_ApplicationFormNumber; }
            set { m_ApplicationFormNumber = value; }
        }

        /// <summary>
        /// Not nullable, so an unset apply time reads as DateTime.MinValue.
        /// </summary>
        private DateTime m_ApplyTime;
        /// <summary>
        /// ApplyTime
        /// </summary>
        public DateTime ApplyTime
        {
            get { return m_ApplyTime; }
            set { m_ApplyTime = value; }
        }

        /// <summary>
        /// Nullable, so an unfinished application can leave it null; it is not tied to Status, and
        /// nothing checks that it is later than ApplyTime.
        /// </summary>
        private DateTime? m_ApplyFinishTime;
        /// <summary>
        /// ApplyFinishTime
        /// </summary>
        public DateTime? ApplyFinishTime
        {
            get { return m_ApplyFinishTime; }
            set { m_ApplyFinishTime = value; }
        }

        private GVApplyChannel m_ApplyChannel;
        /// <summary>
        /// ApplyChannel
        /// </summary>
        public GVApplyChannel ApplyChannel
        {
            get { return m_ApplyChannel; }
            set { m_ApplyChannel = value; }
        }

        /// <summary>
        /// A free string; the class does not relate it to ApplyerName or ApplyChannel.
        /// </summary>
        private string m_Inputer;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        #endregion
    }
}
