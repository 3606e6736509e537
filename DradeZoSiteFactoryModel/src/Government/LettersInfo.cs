/*
 * Models one letter submitted through the site: sender details, identity document, subject and
 * body, submission time, status, index number and whether it may be shown publicly. Every property
 * but IsNull is a read/write wrapper over a private field with no validation or cross-field rule,
 * so consistency between, say, LetterTypeId and DepartmentId is left to callers. The bool
 * constructor lets the data layer hand back a non-null object that signals a missing row.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 信件（PE_GV_Letters）
    /// </summary>
    public class LettersInfo
    {
        /// <summary>
        /// 初始化 LettersInfo 类的新实例。
        /// </summary>
        public LettersInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public LettersInfo(bool isNull)
        {
            // Only this constructor can set the flag; the parameterless one leaves it false.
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

        private int m_LetterId;
        /// <summary>
        /// LetterID
        /// </summary>
        public int LetterId
        {
            get { return m_LetterId; }
            set { m_LetterId = value; }
        }

        private int m_LetterTypeId;
        /// <summary>
        /// LetterTypeID
        /// </summary>
        public int LetterTypeId
        {
            get { return m_LetterTypeId; }
            set { m_LetterTypeId = value; }
        }

        private int m_DepartmentId;
        /// <summary>
        /// 部门ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
        }

        private string m_Name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Sex is a bool, so an instance created without setting it reports false; this class does
        /// not define which sex each value denotes.
        /// </summary>
        private bool m_Sex;
        /// <summary>
        /// 性别
        /// </summary>
        public bool Sex
        {
            get { return m_Sex; }
            set { m_Sex = value; }
        }

        /// <summary>
        /// Age accepts any int, including 0 and negative numbers, without checks.
        /// </summary>
        private int m_Age;
        /// <summary>
        /// 年龄
        /// </summary>
        public int Age
        {
            get { return m_Age; }
            set { m_Age = value; }
        }

        private string m_Profession;
        /// <summary>
        /// Profession
        /// </summary>
        public string Profession
        {
            get { return m_Profession; }
            set { m_Profession = value; }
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

        private string m_Email;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        private string m_Telphone;
        /// <summary>
        /// Telphone
        /// </summary>
        public string Telphone
        {
            get { return m_Telphone; }
            set { m_Telphone = value; }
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
        /// IdentityNumber is held as a string, so leading zeros or letters in the number are kept
        /// as entered.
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

        private string m_Title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        private string m_Content;
        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>
        /// InputTime is not stamped automatically; if never set it stays DateTime.MinValue.
        /// </summary>
        private DateTime m_InputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        /// <summary>
        /// The same GVLetterStatus enum types the Status of LetterHistoryInfo, so a letter and its
        /// processing steps share one set of status values.
        /// </summary>
        private GVLetterStatus m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public GVLetterStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// IndexNumber is free text; nothing here derives it or checks it for uniqueness.
        /// </summary>
        private string m_IndexNumber;
        /// <summary>
        /// IndexNumber
        /// </summary>
        public string IndexNumber
        {
            get { return m_IndexNumber; }
            set { m_IndexNumber = value; }
        }

        /// <summary>
        /// IsPublic defaults to false, so a letter built without setting it is not marked public.
        /// </summary>
        private bool m_IsPublic;
        /// <summary>
        /// 是否公开
        /// </summary>
        public bool IsPublic
        {
            get { return m_IsPublic; }
            set { m_IsPublic = value; }
        }

        #endregion
    }
}
