using DradeZo.SiteFactory.IDal.AccessManage;
using DradeZo.SiteFactory.IDal.Blog;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.IDal.Recruitment;
using DradeZo.SiteFactory.IDal.SiteGroup;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.IDal.UserManage;

namespace DradeZo.SiteFactory.DalFactory
{
    /// <summary>
    /// 数据访问层工厂：创建 SQL Server 数据访问类的实例
    /// </summary>
    public static class DataAccess
    {
        #region Ssms

        /// <summary>
        /// 生成考试数据层的实例化对象
        /// </summary>
        public static IExamination CreateExamination()
        {
            return new SqlServerDal.Ssms.Examination();
        }

        /// <summary>
        /// 生成考试科目数据层的实例化对象
        /// </summary>
        public static IExaminationSubject CreateExaminationSubject()
        {
            return new SqlServerDal.Ssms.ExaminationSubject();
        }

        /// <summary>
        /// 生成年级数据层的实例化对象
        /// </summary>
        public static IGrade CreateGrade()
        {
            return new SqlServerDal.Ssms.Grade();
        }

        /// <summary>
        /// 生成节点与学校关系数据层的实例化对象
        /// </summary>
        public static INodeOfSchool CreateNodeOfSchool()
        {
            return new SqlServerDal.Ssms.NodeOfSchool();
        }

        /// <summary>
        /// 生成学校管理权限数据层的实例化对象
        /// </summary>
        public static IPurview CreatePurview()
        {
            return new SqlServerDal.Ssms.Purview();
        }

        /// <summary>
        /// 生成课程表数据层的实例化对象
        /// </summary>
        public static ISchedule CreateSchedule()
        {
            return new SqlServerDal.Ssms.Schedule();
        }

        /// <summary>
        /// 生成课时数据层的实例化对象
        /// </summary>
        public static ISchedulePart CreateSchedulePart()
        {
            return new SqlServerDal.Ssms.SchedulePart();
        }

        /// <summary>
        /// 生成学校数据层的实例化对象
        /// </summary>
        public static ISchool CreateSchool()
        {
            return new SqlServerDal.Ssms.School();
        }

        /// <summary>
        /// 生成成绩数据层的实例化对象
        /// </summary>
        public static IScore CreateScore()
        {
            return new SqlServerDal.Ssms.Score();
        }

        /// <summary>
        /// 生成学生数据层的实例化对象
        /// </summary>
        public static IStudent CreateStudent()
        {
            return new SqlServerDal.Ssms.Student();
        }

        /// <summary>
        /// 生成班级数据层的实例化对象
        /// </summary>
        public static IStudentClass CreateStudentClass()
        {
            return new SqlServerDal.Ssms.StudentClass();
        }

        /// <summary>
        /// 生成科目数据层的实例化对象
        /// </summary>
        public static ISubject CreateSubject()
        {
            return new SqlServerDal.Ssms.Subject();
        }

        /// <summary>
        /// 生成目标成绩数据层的实例化对象
        /// </summary>
        public static ITargeScore CreateTargeScore()
        {
            return new SqlServerDal.Ssms.TargeScore();
        }

        /// <summary>
        /// 生成教师数据层的实例化对象
        /// </summary>
        public static ITeacher CreateTeacher()
        {
            return new SqlServerDal.Ssms.Teacher();
        }

        /// <summary>
        /// 生成教师任课数据层的实例化对象
        /// </summary>
        public static ITeacherClassSubject CreateTeacherClassSubject()
        {
            return new SqlServerDal.Ssms.TeacherClassSubject();
        }

        /// <summary>
        /// 生成教师科目数据层的实例化对象
        /// </summary>
        public static ITeacherSubject CreateTeacherSubject()
        {
            return new SqlServerDal.Ssms.TeacherSubject();
        }

        /// <summary>
        /// 生成学期数据层的实例化对象
        /// </summary>
        public static ITerm CreateTerm()
        {
            return new SqlServerDal.Ssms.Term();
        }

        #endregion

        #region UserManage

        /// <summary>
        /// 生成管理员数据层的实例化对象
        /// </summary>
        public static IAdministrators CreateAdministrators()
        {
            return new SqlServerDal.UserManage.Administrators();
        }

        /// <summary>
        /// 生成角色成员数据层的实例化对象
        /// </summary>
        public static IRoleMembers CreateRoleMembers()
        {
            return new SqlServerDal.UserManage.RoleMembers();
        }

        /// <summary>
        /// 生成会员数据层的实例化对象
        /// </summary>
        public static IUsers CreateUsers()
        {
            return new SqlServerDal.UserManage.Users();
        }

        /// <summary>
        /// 生成会员经验值日志数据层的实例化对象
        /// </summary>
        public static IUserExpLog CreateUserExpLog()
        {
            return new SqlServerDal.UserManage.UserExpLog();
        }

        /// <summary>
        /// 生成会员组数据层的实例化对象
        /// </summary>
        public static IUserGroups CreateUserGroups()
        {
            return new SqlServerDal.UserManage.UserGroups();
        }

        #endregion

        #region AccessManage

        /// <summary>
        /// 生成会员权限数据层的实例化对象
        /// </summary>
        public static IUserPermissions CreatePermissionAccess()
        {
            return new SqlServerDal.AccessManage.UserPermissions();
        }

        #endregion

        #region SiteGroup

        public static ISiteGroup GetSiteGroup()
        {
            return new SqlServerDal.SiteGroup.SiteGroup();
        }

        #endregion

        #region QA

        public static IHonor CreateHonor()
        {
            return new SqlServerDal.QA.Honor();
        }

        public static IHonorType CreateHonorType()
        {
            return new SqlServerDal.QA.HonorType();
        }

        public static IPointLog CreatePointLog()
        {
            return new SqlServerDal.QA.PointLog();
        }

        public static IQuestionCategory CreateQuestionCategory()
        {
            return new SqlServerDal.QA.QuestionCategory();
        }

        public static IQuestionManage CreateQuestionManage()
        {
            return new SqlServerDal.QA.QuestionManage();
        }

        public static IReplyComment CreateReplyComment()
        {
            return new SqlServerDal.QA.ReplyComment();
        }

        public static IReplyManage CreateReplyManage()
        {
            return new SqlServerDal.QA.ReplyManage();
        }

        public static IUserQAPoint CreateUserQAPointCreate()
        {
            return new SqlServerDal.QA.UserQAPoint();
        }

        #endregion

        #region Blog

        public static IBlog CreateBlog()
        {
            return new SqlServerDal.Blog.Blog();
        }

        public static IBlogComment CreateBlogComment()
        {
            return new SqlServerDal.Blog.BlogComment();
        }

        public static IBlogContentManage CreateBlogContentManage()
        {
            return new SqlServerDal.Blog.BlogContentManage();
        }

        public static IBlogTag CreateBlogTag()
        {
            return new SqlServerDal.Blog.BlogTag();
        }

        public static IBlogTemplate CreateBlogTemplate()
        {
            return new SqlServerDal.Blog.BlogTemplate();
        }

        public static ICategory CreateCategoryManage()
        {
            return new SqlServerDal.Blog.CategoryManage();
        }

        public static ITagRelationship CreateTagRelationship()
        {
            return new SqlServerDal.Blog.TagRelationship();
        }

        public static ITemplateCategory CreateTemplateCategory()
        {
            return new SqlServerDal.Blog.TemplateCategory();
        }

        public static IUserCategory CreateUserCategory()
        {
            return new SqlServerDal.Blog.UserCategory();
        }

        public static IVisitor CreateVisitors()
        {
            return new SqlServerDal.Blog.Visitors();
        }

        #endregion

        #region Recruitment

        public static IApplyJob CreateApplyJob()
        {
            return new SqlServerDal.Recruitment.ApplyJob();
        }

        public static IJobManage CreateJobManage()
        {
            return new SqlServerDal.Recruitment.JobManage();
        }

        public static IJobTypeManage CreateJobTypeManage()
        {
            return new SqlServerDal.Recruitment.JobTypeManage();
        }

        public static IOrganization CreateOrganization()
        {
            return new SqlServerDal.Recruitment.Organization();
        }

        public static IResumeManage CreateResumeManage()
        {
            return new SqlServerDal.Recruitment.ResumeManage();
        }

        #endregion

        #region Government

        public static IApplicationForm CreateApplicationForm()
        {
            return new SqlServerDal.Government.ApplicationForm();
        }

        public static IApplicationFormHistory CreateApplicationFormHistory()
        {
            return new SqlServerDal.Government.ApplicationFormHistory();
        }

        public static IApplicationPartner CreateApplicationPartner()
        {
            return new SqlServerDal.Government.ApplicationPartner();
        }

        public static IAssignProposal CreateAssignProposal()
        {
            return new SqlServerDal.Government.AssignProposal();
        }

        public static ICommittee CreateCommittee()
        {
            return new SqlServerDal.Government.Committee();
        }

        public static IComplaints CreateComplaints()
        {
            return new SqlServerDal.Government.Complaints();
        }

        public static IDepartment CreateDepartment()
        {
            return new SqlServerDal.Government.Department();
        }

        public static IDepartmentPermissions CreateDepartmentPermissions()
        {
            return new SqlServerDal.Government.DepartmentPermissions();
        }

        public static IDistributeTasks CreateDistributeTasks()
        {
            return new SqlServerDal.Government.DistributeTasks();
        }

        public static IInterview CreateInterview()
        {
            return new SqlServerDal.Government.Interview();
        }

        public static IInterviewDetail CreateInterviewDetail()
        {
            return new SqlServerDal.Government.InterviewDetail();
        }

        public static IInterviewRelation CreateInterviewRelation()
        {
            return new SqlServerDal.Government.InterviewRelation();
        }

        public static IInterviewTopic CreateInterviewTopic()
        {
            return new SqlServerDal.Government.InterviewTopic();
        }

        public static ILetterHistory CreateLetterHistory()
        {
            return new SqlServerDal.Government.LetterHistory();
        }

        public static ILetterType CreateLetterType()
        {
            return new SqlServerDal.Government.LetterType();
        }

        public static ILetters CreateLetters()
        {
            return new SqlServerDal.Government.Letters();
        }

        public static IMeeting CreateMeeting()
        {
            return new SqlServerDal.Government.Meeting();
        }

        public static IProposal CreateProposal()
        {
            return new SqlServerDal.Government.Proposal();
        }

        public static IProposalCategory CreateProposalCategory()
        {
            return new SqlServerDal.Government.ProposalCategory();
        }

        public static IProposalEvaluation CreateProposalEvaluation()
        {
            return new SqlServerDal.Government.ProposalEvaluation();
        }

        public static IProposer CreateProposer()
        {
            return new SqlServerDal.Government.Proposer();
        }

        public static IPublicCatalog CreatePublicCatalog()
        {
            return new SqlServerDal.Government.PublicCatalog();
        }

        public static IPublicInfoTheme CreatePublicInfoTheme()
        {
            return new SqlServerDal.Government.PublicInfoTheme();
        }

        public static IReplyLetter CreateReplyLetter()
        {
            return new SqlServerDal.Government.ReplyLetter();
        }

        public static ITaskProgress CreateTaskProgress()
        {
            return new SqlServerDal.Government.TaskProgress();
        }

        #endregion
    }
}
