/*
 * Holds one applicant's resume as a flat record of private fields behind get/set properties, with
 * no validation, computation or side effects. Personal, contact, education and language data sit
 * together, mostly as strings; besides ResumeID, only Age, Sex, Marriage, Education,
 * ForeignLanguage and ForeignLanguageLevel are ints. Several of these values also appear in
 * ApplyJobInfo, where they are held as separate copies rather than references. The bool
 * constructor only sets IsNull, so an empty lookup result can be told apart from a real one.
 */
namespace DradeZo.SiteFactory.Model.Recruitment
{
    /// <summary>
    /// 简历
    /// </summary>
    public class ResumeInfo
    {
        /// <summary>
        /// 初始化 ResumeInfo 类的新实例。
        /// </summary>
        public ResumeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ResumeInfo(bool isNull)
        {
            // Nothing else is assigned, so ResumeID is 0 and every string is null in an
            // empty-record instance.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// The flag is exposed through a getter only, so it is fixed once the constructor returns.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ResumeID;
        /// <summary>
        /// ID
        /// </summary>
        public int ResumeID
        {
            get { return m_ResumeID; }
            set { m_ResumeID = value; }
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

        private string m_TrueName;
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string TrueName
        {
            get { return m_TrueName; }
            set { m_TrueName = value; }
        }

        private string m_Nationality;
        /// <summary>
        /// Nationality
        /// </summary>
        public string Nationality
        {
            get { return m_Nationality; }
            set { m_Nationality = value; }
        }

        private string m_PoliticalFeature;
        /// <summary>
        /// PoliticalFeature
        /// </summary>
        public string PoliticalFeature
        {
            get { return m_PoliticalFeature; }
            set { m_PoliticalFeature = value; }
        }

        /// <summary>
        /// Age is stored as a number and nothing here derives it from another field, so it changes
        /// only when reassigned.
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

        /// <summary>
        /// Height and Weight are strings, so they carry no unit or numeric check and cannot be
        /// compared numerically without parsing.
        /// </summary>
        private string m_Height;
        /// <summary>
        /// Height
        /// </summary>
        public string Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        private string m_Weight;
        /// <summary>
        /// Weight
        /// </summary>
        public string Weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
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

        /// <summary>
        /// The property holds whatever string is assigned, with no check of its content.
        /// </summary>
        private string m_Photo;
        /// <summary>
        /// 照片
        /// </summary>
        public string Photo
        {
            get { return m_Photo; }
            set { m_Photo = value; }
        }

        private int m_Marriage;
        /// <summary>
        /// Marriage
        /// </summary>
        public int Marriage
        {
            get { return m_Marriage; }
            set { m_Marriage = value; }
        }

        private string m_Health;
        /// <summary>
        /// Health
        /// </summary>
        public string Health
        {
            get { return m_Health; }
            set { m_Health = value; }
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

        private string m_CurrentAddress;
        /// <summary>
        /// CurrentAddress
        /// </summary>
        public string CurrentAddress
        {
            get { return m_CurrentAddress; }
            set { m_CurrentAddress = value; }
        }

        /// <summary>
        /// QQ and MSN are kept as strings, so long digit sequences cannot overflow a numeric type
        /// and leading zeros are preserved.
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

        private string m_MSN;
        /// <summary>
        /// MSN
        /// </summary>
        public string MSN
        {
            get { return m_MSN; }
            set { m_MSN = value; }
        }

        /// <summary>
        /// Telephone and Mobile are separate strings; neither is required here and no format is
        /// checked.
        /// </summary>
        private string m_Telephone;
        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone
        {
            get { return m_Telephone; }
            set { m_Telephone = value; }
        }

        private string m_Mobile;
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }

        /// <summary>
        /// Address is separate from CurrentAddress; the two are stored independently and nothing
        /// keeps them in sync.
        /// </summary>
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

        private string m_GraduateFrom;
        /// <summary>
        /// GraduateFrom
        /// </summary>
        public string GraduateFrom
        {
            get { return m_GraduateFrom; }
            set { m_GraduateFrom = value; }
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

        private string m_Profession;
        /// <summary>
        /// Profession
        /// </summary>
        public string Profession
        {
            get { return m_Profession; }
            set { m_Profession = value; }
        }

        /// <summary>
        /// AvailableDate is a string, not a DateTime, so any text can be stored and a date
        /// comparison needs a parse that may fail.
        /// </summary>
        private string m_AvailableDate;
        /// <summary>
        /// AvailableDate
        /// </summary>
        public string AvailableDate
        {
            get { return m_AvailableDate; }
            set { m_AvailableDate = value; }
        }

        /// <summary>
        /// WorkExperience is a string here but an int in JobInfo, so comparing against a job's
        /// requirement needs a conversion, and parsing free text may fail.
        /// </summary>
        private string m_WorkExperience;
        /// <summary>
        /// WorkExperience
        /// </summary>
        public string WorkExperience
        {
            get { return m_WorkExperience; }
            set { m_WorkExperience = value; }
        }

        private string m_EduExperience;
        /// <summary>
        /// EduExperience
        /// </summary>
        public string EduExperience
        {
            get { return m_EduExperience; }
            set { m_EduExperience = value; }
        }

        private string m_ProfessionalAbility;
        /// <summary>
        /// ProfessionalAbility
        /// </summary>
        public string ProfessionalAbility
        {
            get { return m_ProfessionalAbility; }
            set { m_ProfessionalAbility = value; }
        }

        /// <summary>
        /// The field has the same int type as JobInfo's ForeignLanguage and ForeignLanguageLevel,
        /// so a resume's codes can be compared with a job's directly.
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

        /// <summary>
        /// MotherLanguageLevel and OtherLanguageLevel are strings, unlike the int
        /// ForeignLanguageLevel above, so they cannot be compared with that field without
        /// conversion.
        /// </summary>
        private string m_MotherLanguageLevel;
        /// <summary>
        /// MotherLanguageLevel
        /// </summary>
        public string MotherLanguageLevel
        {
            get { return m_MotherLanguageLevel; }
            set { m_MotherLanguageLevel = value; }
        }

        private string m_OtherLanguageLevel;
        /// <summary>
        /// OtherLanguageLevel
        /// </summary>
        public string OtherLanguageLevel
        {
            get { return m_OtherLanguageLevel; }
            set { m_OtherLanguageLevel = value; }
        }

        /// <summary>
        /// This is free text with no length limit in this class.
        /// </summary>
        private string m_SelfAssessment;
        /// <summary>
        /// SelfAssessment
        /// </summary>
        public string SelfAssessment
        {
            get { return m_SelfAssessment; }
            set { m_SelfAssessment = value; }
        }

        #endregion
    }
}
