using DradeZo.SiteFactory.IDal.AccessManage;
using DradeZo.SiteFactory.IDal.Crm;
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

        public static ICourse CreateCourse()
        {
            return new SqlServerDal.Ssms.Course();
        }

        public static IExamination CreateExamination()
        {
            return new SqlServerDal.Ssms.Examination();
        }

        public static IExaminationSubject CreateExaminationSubject()
        {
            return new SqlServerDal.Ssms.ExaminationSubject();
        }

        public static IGrade CreateGrade()
        {
            return new SqlServerDal.Ssms.Grade();
        }

        public static INodeOfSchool CreateNodeOfSchool()
        {
            return new SqlServerDal.Ssms.NodeOfSchool();
        }

        public static IPurview CreatePurview()
        {
            return new SqlServerDal.Ssms.Purview();
        }

        public static ISchedule CreateSchedule()
        {
            return new SqlServerDal.Ssms.Schedule();
        }

        public static ISchedulePart CreateSchedulePart()
        {
            return new SqlServerDal.Ssms.SchedulePart();
        }

        public static ISchool CreateSchool()
        {
            return new SqlServerDal.Ssms.School();
        }

        public static IScore CreateScore()
        {
            return new SqlServerDal.Ssms.Score();
        }

        public static IScoreSelect CreateScoreSelect()
        {
            return new SqlServerDal.Ssms.ScoreSelect();
        }

        public static ISignUp CreateSignUp()
        {
            return new SqlServerDal.Ssms.SignUp();
        }

        public static IStudent CreateStudent()
        {
            return new SqlServerDal.Ssms.Student();
        }

        public static IStudentClass CreateStudentClass()
        {
            return new SqlServerDal.Ssms.StudentClass();
        }

        public static ISubject CreateSubject()
        {
            return new SqlServerDal.Ssms.Subject();
        }

        public static ITargeScore CreateTargeScore()
        {
            return new SqlServerDal.Ssms.TargeScore();
        }

        public static ITeacher CreateTeacher()
        {
            return new SqlServerDal.Ssms.Teacher();
        }

        public static ITeacherClassSubject CreateTeacherClassSubject()
        {
            return new SqlServerDal.Ssms.TeacherClassSubject();
        }

        public static ITeacherSubject CreateTeacherSubject()
        {
            return new SqlServerDal.Ssms.TeacherSubject();
        }

        public static ITerm CreateTerm()
        {
            return new SqlServerDal.Ssms.Term();
        }

        #endregion

        #region UserManage

        public static IAdministrators CreateAdministrators()
        {
            return new SqlServerDal.UserManage.Administrators();
        }

        public static IRoleMembers CreateRoleMembers()
        {
            return new SqlServerDal.UserManage.RoleMembers();
        }

        public static IUsers CreateUsers()
        {
            return new SqlServerDal.UserManage.Users();
        }

        public static IUserExpLog CreateUserExpLog()
        {
            return new SqlServerDal.UserManage.UserExpLog();
        }

        public static IUserGroups CreateUserGroups()
        {
            return new SqlServerDal.UserManage.UserGroups();
        }

        #endregion

        #region Crm

        public static IClient CreateClient()
        {
            return new SqlServerDal.Crm.Client();
        }

        public static IClientAnnal CreateClientAnnal()
        {
            return new SqlServerDal.Crm.ClientAnnal();
        }

        public static IClientDelete CreateClientDelete()
        {
            return new SqlServerDal.Crm.ClientDelete();
        }

        public static IClientHitory CreateClientHistory()
        {
            return new SqlServerDal.Crm.ClientHistory();
        }

        public static ICompany CreateCompany()
        {
            return new SqlServerDal.Crm.Company();
        }

        public static IComplain CreateComplain()
        {
            return new SqlServerDal.Crm.Complain();
        }

        public static IContacter CreateContacter()
        {
            return new SqlServerDal.Crm.Contacter();
        }

        public static IQuestion CreateQuestion()
        {
            return new SqlServerDal.Crm.Question();
        }

        public static IQuestionAllot CreateQuestionAllot()
        {
            return new SqlServerDal.Crm.QuestionAllot();
        }

        public static IQuestionType CreateQuestionType()
        {
            return new SqlServerDal.Crm.QuestionType();
        }

        public static IRemindItem CreateRemindItem()
        {
            return new SqlServerDal.Crm.RemindItem();
        }

        public static IReply CreateReply()
        {
            return new SqlServerDal.Crm.Reply();
        }

        public static IService CreateService()
        {
            return new SqlServerDal.Crm.Service();
        }

        #endregion

        #region AccessManage

        public static IUserPermissions CreatePermissionAccess()
        {
            return new SqlServerDal.AccessManage.UserPermissions();
        }

        #endregion
    }
}
