/*
 * Carries one job application together with copies of fields from the job applied for and from the
 * applicant's resume, as a flat set of get/set properties over private fields with no logic. The
 * job-side and person-side values are separate copies, not live links, so a later change to a
 * JobInfo or ResumeInfo does not show up here. JobId, ResumeId and OrganizationId are the ids that
 * tie the record back. The bool constructor only marks an empty result through IsNull.
 */
using System;

namespace DradeZo.SiteFactory.Model.Recruitment
{
    /// <summary>
    /// 职位申请（PE_TR_ApplyJob）及所申请的职位和简历
    /// </summary>
    public class ApplyJobInfo
    {
        /// <summary>
        /// 初始化 ApplyJobInfo 类的新实例。
        /// </summary>
        public ApplyJobInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ApplyJobInfo(bool isNull)
        {
            // Nothing but the flag is set, so ApplyJobId, JobId and ResumeId remain 0 and EndDate
            // remains DateTime.MinValue on an empty result.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// The flag is read-only after construction, and the default constructor yields false, so
        /// only the bool constructor can mark an empty record.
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
        /// JobID
        /// </summary>
        public int JobId
        {
            get { return m_JobId; }
            set { m_JobId = value; }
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

        private int m_ResumeId;
        /// <summary>
        /// ResumeID
        /// </summary>
        public int ResumeId
        {
            get { return m_ResumeId; }
            set { m_ResumeId = value; }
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

        private int m_Auditing;
        /// <summary>
        /// Auditing
        /// </summary>
        public int Auditing
        {
            get { return m_Auditing; }
            set { m_Auditing = value; }
        }

        /// <summary>
        /// This is the application's own id, although it is declared after JobId and ResumeId;
        /// those two identify the linked job and resume.
        /// </summary>
        private int m_ApplyJobId;
        /// <summary>
        /// ID
        /// </summary>
        public int ApplyJobId
        {
            get { return m_ApplyJobId; }
            set { m_ApplyJobId = value; }
        }

        /// <summary>
        /// Sex, Age and Education are raw ints stored without range checks. They have the same int
        /// type as the matching ResumeInfo fields, so values can be assigned across directly.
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

        private int m_Age;
        /// <summary>
        /// 年龄
        /// </summary>
        public int Age
        {
            get { return m_Age; }
            set { m_Age = value; }
        }

        private int m_Education;
        /// <summary>
        /// 学历
        /// </summary>
        public int Education
        {
            get { return m_Education; }
            set { m_Education = value; }
        }

        private string m_GraduateFrom;
        /// <summary>
        /// GraduateFrom
        /// </summary>
        public string GraduateFrom
        {
            get { return m_GraduateFrom; }
            set { m_GraduateFrom = value; }
        }

        private string m_NativePlace;
        /// <summary>
        /// NativePlace
        /// </summary>
        public string NativePlace
        {
            get { return m_NativePlace; }
            set { m_NativePlace = value; }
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
        /// The property is non-nullable, so an unset application time reads as DateTime.MinValue
        /// rather than null.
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

        private bool m_IsAdmin;
        /// <summary>
        /// IsAdmin
        /// </summary>
        public bool IsAdmin
        {
            get { return m_IsAdmin; }
            set { m_IsAdmin = value; }
        }

        private int m_OrganizationId;
        /// <summary>
        /// OrganizationID
        /// </summary>
        public int OrganizationId
        {
            get { return m_OrganizationId; }
            set { m_OrganizationId = value; }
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

        private int m_InceptCount;
        /// <summary>
        /// InceptCount
        /// </summary>
        public int InceptCount
        {
            get { return m_InceptCount; }
            set { m_InceptCount = value; }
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
        /// ReleaseDate is nullable here but a plain DateTime in JobInfo. Copying a JobInfo value
        /// into this property always compiles and succeeds, but copying back needs a null check,
        /// because .Value throws when it holds null.
        /// </summary>
        private DateTime? m_ReleaseDate;
        /// <summary>
        /// ReleaseDate
        /// </summary>
        public DateTime? ReleaseDate
        {
            get { return m_ReleaseDate; }
            set { m_ReleaseDate = value; }
        }

        /// <summary>
        /// Unlike ReleaseDate, this property cannot be null; an unset end date reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime m_EndDate;
        /// <summary>
        /// EndDate
        /// </summary>
        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }

        #endregion
    }
}
