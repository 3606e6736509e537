/*
 * Describes one recruitment job posting as a flat set of read/write properties over private
 * fields, with no validation or derived values. Status is typed as the JobStatus enum, which is
 * why the Enumerations namespace is imported. Most other coded attributes, such as JobKind,
 * DegreeDemand, Sex, CompanyKind and CompanySize, stay raw ints. OrganizationName sits beside
 * OrganizationID as a stored copy, and nothing here keeps the two in step. The bool constructor
 * only flags a missing record through IsNull.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Recruitment
{
    /// <summary>
    /// 招聘职位（PE_TR_Job）
    /// </summary>
    public class JobInfo
    {
        /// <summary>
        /// 初始化 JobInfo 类的新实例。
        /// </summary>
        public JobInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public JobInfo(bool isNull)
        {
            // Only IsNull changes here. Status keeps the value 0 of JobStatus, whether or not a
            // named member exists for it, and every date stays DateTime.MinValue.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// There is no setter, so the flag cannot be flipped after construction; turning an empty
        /// result into a found record means creating a new instance.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_JobId;
        /// <summary>
        /// ID
        /// </summary>
        public int JobId
        {
            get { return m_JobId; }
            set { m_JobId = value; }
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

        private string m_JobName;
        /// <summary>
        /// JobName
        /// </summary>
        public string JobName
        {
            get { return m_JobName; }
            set { m_JobName = value; }
        }

        /// <summary>
        /// JobType is a string here, while JobTypeInfo uses int ids, and nothing in this class
        /// converts between the two.
        /// </summary>
        private string m_JobType;
        /// <summary>
        /// JobType
        /// </summary>
        public string JobType
        {
            get { return m_JobType; }
            set { m_JobType = value; }
        }

        private string m_WorkPlace;
        /// <summary>
        /// WorkPlace
        /// </summary>
        public string WorkPlace
        {
            get { return m_WorkPlace; }
            set { m_WorkPlace = value; }
        }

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
        /// The count is stored as given; zero or negative values are not rejected.
        /// </summary>
        private int m_InceptCount;
        /// <summary>
        /// InceptCount
        /// </summary>
        public int InceptCount
        {
            get { return m_InceptCount; }
            set { m_InceptCount = value; }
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

        private bool m_IsInstancy;
        /// <summary>
        /// IsInstancy
        /// </summary>
        public bool IsInstancy
        {
            get { return m_IsInstancy; }
            set { m_IsInstancy = value; }
        }

        /// <summary>
        /// The property is non-nullable, so an unset release date reads as DateTime.MinValue; test
        /// for that value rather than for null.
        /// </summary>
        private DateTime m_ReleaseDate;
        /// <summary>
        /// ReleaseDate
        /// </summary>
        public DateTime ReleaseDate
        {
            get { return m_ReleaseDate; }
            set { m_ReleaseDate = value; }
        }

        /// <summary>
        /// Status is typed as JobStatus, so an int from storage must be cast. C# allows casting any
        /// int, including one with no named member, so out-of-range codes pass through unchecked.
        /// </summary>
        private JobStatus m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public JobStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private int m_OrganizationID;
        /// <summary>
        /// OrganizationID
        /// </summary>
        public int OrganizationID
        {
            get { return m_OrganizationID; }
            set { m_OrganizationID = value; }
        }

        private int m_JobKind;
        /// <summary>
        /// JobKind
        /// </summary>
        public int JobKind
        {
            get { return m_JobKind; }
            set { m_JobKind = value; }
        }

        private string m_JobNumber;
        /// <summary>
        /// JobNumber
        /// </summary>
        public string JobNumber
        {
            get { return m_JobNumber; }
            set { m_JobNumber = value; }
        }

        /// <summary>
        /// WorkExperience is an int here but a string in ResumeInfo, so matching a resume against
        /// this requirement needs an explicit parse or format step.
        /// </summary>
        private int m_WorkExperience;
        /// <summary>
        /// WorkExperience
        /// </summary>
        public int WorkExperience
        {
            get { return m_WorkExperience; }
            set { m_WorkExperience = value; }
        }

        private int m_DegreeDemand;
        /// <summary>
        /// DegreeDemand
        /// </summary>
        public int DegreeDemand
        {
            get { return m_DegreeDemand; }
            set { m_DegreeDemand = value; }
        }

        private DateTime m_EndDate;
        /// <summary>
        /// EndDate
        /// </summary>
        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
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

        private string m_Intro;
        /// <summary>
        /// 简介
        /// </summary>
        public string Intro
        {
            get { return m_Intro; }
            set { m_Intro = value; }
        }

        /// <summary>
        /// The value is stored as given, with no ordering or range rule applied in this class; any
        /// sorting by it happens in the caller.
        /// </summary>
        private int m_Priority;
        /// <summary>
        /// Priority
        /// </summary>
        public int Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        /// <summary>
        /// ForeignLanguage and ForeignLanguageLevel are separate ints with no rule tying them, so a
        /// level can be set while the language stays 0.
        /// </summary>
        private int m_ForeignLanguage;
        /// <summary>
        /// ForeignLanguage
        /// </summary>
        public int ForeignLanguage
        {
            get { return m_ForeignLanguage; }
            set { m_ForeignLanguage = value; }
        }

        private int m_ForeignLanguageLevel;
        /// <summary>
        /// ForeignLanguageLevel
        /// </summary>
        public int ForeignLanguageLevel
        {
            get { return m_ForeignLanguageLevel; }
            set { m_ForeignLanguageLevel = value; }
        }

        private int m_Sex;
        /// <summary>
        /// 性别
        /// </summary>
        public int Sex
        {
            get { return m_Sex; }
            set { m_Sex = value; }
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

        private int m_CompanySize;
        /// <summary>
        /// CompanySize
        /// </summary>
        public int CompanySize
        {
            get { return m_CompanySize; }
            set { m_CompanySize = value; }
        }

        /// <summary>
        /// This name is a stored copy kept beside OrganizationID; renaming an OrganizationInfo does
        /// not update a value already held here.
        /// </summary>
        private string m_OrganizationName;
        /// <summary>
        /// OrganizationName
        /// </summary>
        public string OrganizationName
        {
            get { return m_OrganizationName; }
            set { m_OrganizationName = value; }
        }

        #endregion
    }
}
