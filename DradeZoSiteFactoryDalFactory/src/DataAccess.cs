using DradeZo.SiteFactory.IDal.AccessManage;
using DradeZo.SiteFactory.IDal.CommonModel;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.IDal.WorkFlow;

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

        #region Contents

        /// <summary>
        /// 生成栏目数据层的实例化对象
        /// </summary>
        public static INodes CreateNodes()
        {
            return new SqlServerDal.Contents.Nodes();
        }

        /// <summary>
        /// 生成内容数据层的实例化对象
        /// </summary>
        public static IContentManage CreateContentManage()
        {
            return new SqlServerDal.Contents.ContentManage();
        }

        /// <summary>
        /// 生成专题数据层的实例化对象
        /// </summary>
        public static ISpecial CreateSpecial()
        {
            return new SqlServerDal.Contents.Special();
        }

        /// <summary>
        /// 生成评论数据层的实例化对象
        /// </summary>
        public static IComment CreateComment()
        {
            return new SqlServerDal.Contents.Comment();
        }

        /// <summary>
        /// 生成内容阅读权限数据层的实例化对象
        /// </summary>
        public static IPermissionContent CreateContentPermission()
        {
            return new SqlServerDal.Contents.PermissionContent();
        }

        /// <summary>
        /// 生成心情指数计数数据层的实例化对象
        /// </summary>
        public static IMood CreateMood()
        {
            return new SqlServerDal.Admin.Contents.Mood();
        }

        /// <summary>
        /// 生成心情指数方案数据层的实例化对象
        /// </summary>
        public static IMoodScheme CreateMoodScheme()
        {
            return new SqlServerDal.Admin.Contents.MoodScheme();
        }

        #endregion

        #region CommonModel

        /// <summary>
        /// 生成内容模型数据层的实例化对象
        /// </summary>
        public static IModel CreateModel()
        {
            return new SqlServerDal.CommonModel.ModelDal();
        }

        #endregion

        #region WorkFlow

        /// <summary>
        /// 生成审核流程数据层的实例化对象
        /// </summary>
        public static IWorkFlows CreateWorkFlows()
        {
            return new SqlServerDal.WorkFlows.WorkFlow();
        }

        /// <summary>
        /// 生成流程步骤数据层的实例化对象
        /// </summary>
        public static IFlowProcess CreateFlowProcess()
        {
            return new SqlServerDal.WorkFlows.FlowProcess();
        }

        /// <summary>
        /// 生成内容状态数据层的实例化对象
        /// </summary>
        public static IStatus CreateStatus()
        {
            return new SqlServerDal.WorkFlows.Status();
        }

        #endregion
    }
}
