/*
 * Maps each data-access interface to its SQL Server class, so business classes ask this factory
 * for an interface and never name a concrete class. Every method builds a new object on each call
 * and keeps no reference to it, so the class holds no state and needs no call order. Callers
 * decide lifetime. UserRole, Users, UserPointLog and UserValidLog store one object in a static
 * readonly field. Users.Add and Users.UpdateUserExp instead request a new contacter or
 * experience-log object on every call. Changing the data back end means changing the class named
 * in each method here.
 */
using DradeZo.SiteFactory.IDal.AccessManage;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.IDal.Analytics;
using DradeZo.SiteFactory.IDal.Blog;
using DradeZo.SiteFactory.IDal.Collection;
using DradeZo.SiteFactory.IDal.CommonModel;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.IDal.Official;
using DradeZo.SiteFactory.IDal.Promotion;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.IDal.Recruitment;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.IDal.SiteGroup;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.IDal.Survey;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.IDal.Work;
using DradeZo.SiteFactory.IDal.WorkFlow;
using DradeZo.TemplateEngine.Factory;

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
            // Each Ssms factory returns a class from SqlServerDal.Ssms, built with no arguments,
            // so nothing here ties the object to a particular connection or site.
            return new SqlServerDal.Ssms.Examination();
        }

        /// <summary>
        /// 生成考试科目数据层的实例化对象
        /// </summary>
        public static IExaminationSubject CreateExaminationSubject()
        {
            // Returns a class separate from the one CreateSubject builds; the two have different
            // interfaces.
            return new SqlServerDal.Ssms.ExaminationSubject();
        }

        /// <summary>
        /// 生成年级数据层的实例化对象
        /// </summary>
        public static IGrade CreateGrade()
        {
            // A new Grade object per call, so two callers never share one through this method.
            return new SqlServerDal.Ssms.Grade();
        }

        /// <summary>
        /// 生成节点与学校关系数据层的实例化对象
        /// </summary>
        public static INodeOfSchool CreateNodeOfSchool()
        {
            // Node-to-school links have their own interface rather than being handled by
            // CreateNodes or CreateSchool.
            return new SqlServerDal.Ssms.NodeOfSchool();
        }

        /// <summary>
        /// 生成学校管理权限数据层的实例化对象
        /// </summary>
        public static IPurview CreatePurview()
        {
            // This Ssms Purview class is distinct from the AccessManage and Government permission
            // classes built further down.
            return new SqlServerDal.Ssms.Purview();
        }

        /// <summary>
        /// 生成课程表数据层的实例化对象
        /// </summary>
        public static ISchedule CreateSchedule()
        {
            // CreateSchedule and CreateSchedulePart return separate objects, so a caller needing
            // both holds two unrelated instances.
            return new SqlServerDal.Ssms.Schedule();
        }

        /// <summary>
        /// 生成课时数据层的实例化对象
        /// </summary>
        public static ISchedulePart CreateSchedulePart()
        {
            // Constructed without arguments like every other factory here.
            return new SqlServerDal.Ssms.SchedulePart();
        }

        /// <summary>
        /// 生成学校数据层的实例化对象
        /// </summary>
        public static ISchool CreateSchool()
        {
            // Returns the Ssms School class as ISchool; no caching, so each call yields a fresh
            // object.
            return new SqlServerDal.Ssms.School();
        }

        /// <summary>
        /// 生成成绩数据层的实例化对象
        /// </summary>
        public static IScore CreateScore()
        {
            // Separate from CreateTargeScore; each returns its own class.
            return new SqlServerDal.Ssms.Score();
        }

        /// <summary>
        /// 生成学生数据层的实例化对象
        /// </summary>
        public static IStudent CreateStudent()
        {
            // Student and StudentClass come from different factories and share no instance.
            return new SqlServerDal.Ssms.Student();
        }

        /// <summary>
        /// 生成班级数据层的实例化对象
        /// </summary>
        public static IStudentClass CreateStudentClass()
        {
            // The Ssms class for class groups, returned as IStudentClass.
            return new SqlServerDal.Ssms.StudentClass();
        }

        /// <summary>
        /// 生成科目数据层的实例化对象
        /// </summary>
        public static ISubject CreateSubject()
        {
            // The general subject class, distinct from ExaminationSubject and TeacherSubject.
            return new SqlServerDal.Ssms.Subject();
        }

        /// <summary>
        /// 生成目标成绩数据层的实例化对象
        /// </summary>
        public static ITargeScore CreateTargeScore()
        {
            // Returns SqlServerDal.Ssms.TargeScore, named exactly as the interface and class
            // declare it.
            return new SqlServerDal.Ssms.TargeScore();
        }

        /// <summary>
        /// 生成教师数据层的实例化对象
        /// </summary>
        public static ITeacher CreateTeacher()
        {
            // Teacher, TeacherClassSubject and TeacherSubject each get a distinct class; none
            // shares state through this factory.
            return new SqlServerDal.Ssms.Teacher();
        }

        /// <summary>
        /// 生成教师任课数据层的实例化对象
        /// </summary>
        public static ITeacherClassSubject CreateTeacherClassSubject()
        {
            // Returns the Ssms TeacherClassSubject class as ITeacherClassSubject.
            return new SqlServerDal.Ssms.TeacherClassSubject();
        }

        /// <summary>
        /// 生成教师科目数据层的实例化对象
        /// </summary>
        public static ITeacherSubject CreateTeacherSubject()
        {
            // Returns the Ssms TeacherSubject class as ITeacherSubject.
            return new SqlServerDal.Ssms.TeacherSubject();
        }

        /// <summary>
        /// 生成学期数据层的实例化对象
        /// </summary>
        public static ITerm CreateTerm()
        {
            // Last of the Ssms factories; like the rest, it keeps no reference to what it returns.
            return new SqlServerDal.Ssms.Term();
        }

        #endregion

        #region UserManage

        /// <summary>
        /// 生成管理员数据层的实例化对象
        /// </summary>
        public static IAdministrators CreateAdministrators()
        {
            // UserManage factories return classes from SqlServerDal.UserManage, named with that
            // full prefix so they stay apart from the same-named business classes.
            return new SqlServerDal.UserManage.Administrators();
        }

        /// <summary>
        /// 生成管理员个人设置数据层的实例化对象
        /// </summary>
        public static IAdminProfile CreateAdminProfile()
        {
            // Returns the UserManage AdminProfile class; a new object on every call.
            return new SqlServerDal.UserManage.AdminProfile();
        }

        /// <summary>
        /// 生成角色成员数据层的实例化对象
        /// </summary>
        public static IRoleMembers CreateRoleMembers()
        {
            // UserRole reads role membership through RoleMembers.GetRoleIdListByAdminId rather
            // than calling this factory itself.
            return new SqlServerDal.UserManage.RoleMembers();
        }

        /// <summary>
        /// 生成管理员角色数据层的实例化对象
        /// </summary>
        public static IUserRole CreateUserRole()
        {
            // Called once by UserRole's static field initializer, so that business class uses one
            // instance for all its calls.
            return new SqlServerDal.UserManage.UserRole();
        }

        /// <summary>
        /// 生成会员数据层的实例化对象
        /// </summary>
        public static IUsers CreateUsers()
        {
            // Called once for the static field dal in Users; Users methods that reach the member
            // table go through that single object.
            return new SqlServerDal.UserManage.Users();
        }

        /// <summary>
        /// 生成会员经验值日志数据层的实例化对象
        /// </summary>
        public static IUserExpLog CreateUserExpLog()
        {
            // Users.UpdateUserExp calls this on every score change, so each log write and its
            // GetMaxId read use a freshly built object.
            return new SqlServerDal.UserManage.UserExpLog();
        }

        /// <summary>
        /// 生成会员点券记录数据层的实例化对象
        /// </summary>
        public static IUserPointLog CreateUserPointLog()
        {
            // Stored once in UserPointLog's static field, which serves both its GetList and
            // GetTotal.
            return new SqlServerDal.UserManage.UserPointLog();
        }

        /// <summary>
        /// 生成会员有效期记录数据层的实例化对象
        /// </summary>
        public static IUserValidLog CreateUserValidLog()
        {
            // Stored once in UserValidLog's static field, shared by its Add, GetList, GetTotal and
            // Delete.
            return new SqlServerDal.UserManage.UserValidLog();
        }

        /// <summary>
        /// 生成会员组数据层的实例化对象
        /// </summary>
        public static IUserGroups CreateUserGroups()
        {
            // Returns the UserManage UserGroups data class as IUserGroups.
            return new SqlServerDal.UserManage.UserGroups();
        }

        #endregion

        #region Crm

        /// <summary>
        /// 生成客户数据层的实例化对象
        /// </summary>
        public static IClient CreateClient()
        {
            // Crm factories return classes from SqlServerDal.Crm; CreateAddress in the Orders
            // region also builds a Crm class.
            return new SqlServerDal.Crm.Client();
        }

        /// <summary>
        /// 生成客户联系记录数据层的实例化对象
        /// </summary>
        public static IClientAnnal CreateClientAnnal()
        {
            // Returns the Crm ClientAnnal class as IClientAnnal.
            return new SqlServerDal.Crm.ClientAnnal();
        }

        /// <summary>
        /// 生成客户删除数据层的实例化对象
        /// </summary>
        public static IClientDelete CreateClientDelete()
        {
            // Returns the Crm ClientDelete class; it is built separately from the Client object
            // above.
            return new SqlServerDal.Crm.ClientDelete();
        }

        /// <summary>
        /// 生成客户合并历史数据层的实例化对象
        /// </summary>
        public static IClientHitory CreateClientHistory()
        {
            // The return type is IClientHitory, named as declared, while the method and class use
            // ClientHistory.
            return new SqlServerDal.Crm.ClientHistory();
        }

        /// <summary>
        /// 生成企业资料数据层的实例化对象
        /// </summary>
        public static ICompany CreateCompany()
        {
            // Returns the Crm Company class as ICompany.
            return new SqlServerDal.Crm.Company();
        }

        /// <summary>
        /// 生成客户投诉数据层的实例化对象
        /// </summary>
        public static IComplain CreateComplain()
        {
            // This Crm Complain class is distinct from the Government Complaints class built by
            // CreateComplaints.
            return new SqlServerDal.Crm.Complain();
        }

        /// <summary>
        /// 生成联系人数据层的实例化对象
        /// </summary>
        public static IContacter CreateContacter()
        {
            // Users.Add calls this once per registration and writes the contacter only after the
            // member row, under the member's user name.
            return new SqlServerDal.Crm.Contacter();
        }

        /// <summary>
        /// 生成服务中心问题数据层的实例化对象
        /// </summary>
        public static IQuestion CreateQuestion()
        {
            // The Crm Question class, separate from the QA question classes made by
            // CreateQuestionManage and CreateQuestionCategory.
            return new SqlServerDal.Crm.Question();
        }

        /// <summary>
        /// 生成问题分配数据层的实例化对象
        /// </summary>
        public static IQuestionAllot CreateQuestionAllot()
        {
            // Returns the Crm QuestionAllot class as IQuestionAllot.
            return new SqlServerDal.Crm.QuestionAllot();
        }

        /// <summary>
        /// 生成问题类型数据层的实例化对象
        /// </summary>
        public static IQuestionType CreateQuestionType()
        {
            // Returns the Crm QuestionType class, unrelated to the QA QuestionCategory class.
            return new SqlServerDal.Crm.QuestionType();
        }

        /// <summary>
        /// 生成预约提醒数据层的实例化对象
        /// </summary>
        public static IRemindItem CreateRemindItem()
        {
            // Returns the Crm RemindItem class as IRemindItem.
            return new SqlServerDal.Crm.RemindItem();
        }

        /// <summary>
        /// 生成问题回复数据层的实例化对象
        /// </summary>
        public static IReply CreateReply()
        {
            // This Crm Reply class is distinct from the QA ReplyManage and Government ReplyLetter
            // classes.
            return new SqlServerDal.Crm.Reply();
        }

        /// <summary>
        /// 生成客户服务数据层的实例化对象
        /// </summary>
        public static IService CreateService()
        {
            // Last Crm factory in its region; Address is built further down.
            return new SqlServerDal.Crm.Service();
        }

        #endregion

        #region AccessManage

        /// <summary>
        /// 生成会员权限数据层的实例化对象
        /// </summary>
        public static IUserPermissions CreatePermissionAccess()
        {
            // The method is named CreatePermissionAccess, but the object built is
            // SqlServerDal.AccessManage.UserPermissions, returned as IUserPermissions.
            return new SqlServerDal.AccessManage.UserPermissions();
        }

        #endregion

        #region Accessories

        /// <summary>
        /// 生成作者数据层的实例化对象
        /// </summary>
        public static IAuthor CreateAuthor()
        {
            // Accessories factories return SqlServerDal.Accessories classes, each a new object per
            // call.
            return new SqlServerDal.Accessories.Author();
        }

        /// <summary>
        /// 生成数据字典（选项集）数据层的实例化对象
        /// </summary>
        public static IChoiceset CreateChoiceset()
        {
            // Returns the Accessories Choiceset class as IChoiceset.
            return new SqlServerDal.Accessories.Choiceset();
        }

        /// <summary>
        /// 生成上传文件数据层的实例化对象
        /// </summary>
        public static IFiles CreateFiles()
        {
            // Returns the Accessories Files class as IFiles.
            return new SqlServerDal.Accessories.Files();
        }

        /// <summary>
        /// 生成关键字数据层的实例化对象
        /// </summary>
        public static IKeywords CreateKeywords()
        {
            // Returns the Accessories Keywords class as IKeywords.
            return new SqlServerDal.Accessories.Keywords();
        }

        /// <summary>
        /// 生成邮件订阅数据层的实例化对象
        /// </summary>
        public static IMailSubscribes CreateMailSubscribes()
        {
            // MailSubscribes and MailSubscriptionItem come from two factories and two classes.
            return new SqlServerDal.Accessories.MailSubscribes();
        }

        /// <summary>
        /// 生成邮件订阅项目数据层的实例化对象
        /// </summary>
        public static IMailSubscriptionItem CreateMailSubscriptionItem()
        {
            // Returns the Accessories MailSubscriptionItem class.
            return new SqlServerDal.Accessories.MailSubscriptionItem();
        }

        /// <summary>
        /// 生成短消息数据层的实例化对象
        /// </summary>
        public static IMessage CreateMessage()
        {
            // Returns the Accessories Message class as IMessage.
            return new SqlServerDal.Accessories.Message();
        }

        /// <summary>
        /// 生成在线支付平台数据层的实例化对象
        /// </summary>
        public static IPayPlatform CreatePayPlatform()
        {
            // PayPlatform and PaymentLog are Accessories classes, separate from the Shop
            // PaymentType class.
            return new SqlServerDal.Accessories.PayPlatform();
        }

        /// <summary>
        /// 生成地区数据层的实例化对象
        /// </summary>
        public static IRegion CreateRegion()
        {
            // Returns the Accessories Region class as IRegion.
            return new SqlServerDal.Accessories.Region();
        }

        /// <summary>
        /// 生成来源数据层的实例化对象
        /// </summary>
        public static ISource CreateSource()
        {
            // Returns the Accessories Source class as ISource.
            return new SqlServerDal.Accessories.Source();
        }

        /// <summary>
        /// 生成银行账户数据层的实例化对象
        /// </summary>
        public static IBank CreateBank()
        {
            // Returns the Accessories Bank class as IBank.
            return new SqlServerDal.Accessories.Bank();
        }

        /// <summary>
        /// 生成资金明细数据层的实例化对象
        /// </summary>
        public static IBankrollItem CreateBankrollItem()
        {
            // Returns the Accessories BankrollItem class; Users.AddBalance changes the balance
            // through the Users data object instead.
            return new SqlServerDal.Accessories.BankrollItem();
        }

        /// <summary>
        /// 生成充值卡数据层的实例化对象
        /// </summary>
        public static ICards CreateCards()
        {
            // Returns the Accessories Cards class as ICards.
            return new SqlServerDal.Accessories.Cards();
        }

        /// <summary>
        /// 生成收藏夹数据层的实例化对象
        /// </summary>
        public static IFavorite CreateFavorite()
        {
            // Returns the Accessories Favorite class as IFavorite.
            return new SqlServerDal.Accessories.Favorite();
        }

        /// <summary>
        /// 生成在线支付记录数据层的实例化对象
        /// </summary>
        public static IPaymentLog CreatePaymentLog()
        {
            // Returns the Accessories PaymentLog class as IPaymentLog.
            return new SqlServerDal.Accessories.PaymentLog();
        }

        /// <summary>
        /// 生成字符过滤数据层的实例化对象
        /// </summary>
        public static IWordReplace CreateWordReplace()
        {
            // Last Accessories factory; returns the WordReplace class.
            return new SqlServerDal.Accessories.WordReplace();
        }

        #endregion

        #region SiteGroup

        /// <summary>
        /// 生成站群数据层的实例化对象
        /// </summary>
        public static ISiteGroup GetSiteGroup()
        {
            // The only factory here with a Get prefix, yet like the others it builds a new
            // SiteGroup object on every call.
            return new SqlServerDal.SiteGroup.SiteGroup();
        }

        #endregion

        #region QA

        /// <summary>
        /// 生成问答头衔数据层的实例化对象
        /// </summary>
        public static IHonor CreateHonor()
        {
            // QA factories return SqlServerDal.QA classes.
            return new SqlServerDal.QA.Honor();
        }

        /// <summary>
        /// 生成问答头衔类别数据层的实例化对象
        /// </summary>
        public static IHonorType CreateHonorType()
        {
            // Returns the QA HonorType class, separate from the Honor class above.
            return new SqlServerDal.QA.HonorType();
        }

        /// <summary>
        /// 生成问答积分记录数据层的实例化对象
        /// </summary>
        public static IPointLog CreatePointLog()
        {
            // This QA point log is a different class from the member point log built by
            // CreateUserPointLog.
            return new SqlServerDal.QA.PointLog();
        }

        /// <summary>
        /// 生成问题分类数据层的实例化对象
        /// </summary>
        public static IQuestionCategory CreateQuestionCategory()
        {
            // Returns the QA QuestionCategory class as IQuestionCategory.
            return new SqlServerDal.QA.QuestionCategory();
        }

        /// <summary>
        /// 生成问题数据层的实例化对象
        /// </summary>
        public static IQuestionManage CreateQuestionManage()
        {
            // Returns the QA QuestionManage class as IQuestionManage.
            return new SqlServerDal.QA.QuestionManage();
        }

        /// <summary>
        /// 生成回复点评数据层的实例化对象
        /// </summary>
        public static IReplyComment CreateReplyComment()
        {
            // Returns the QA ReplyComment class as IReplyComment.
            return new SqlServerDal.QA.ReplyComment();
        }

        /// <summary>
        /// 生成回复数据层的实例化对象
        /// </summary>
        public static IReplyManage CreateReplyManage()
        {
            // Returns the QA ReplyManage class as IReplyManage.
            return new SqlServerDal.QA.ReplyManage();
        }

        /// <summary>
        /// 生成会员问答积分数据层的实例化对象
        /// </summary>
        public static IUserQAPoint CreateUserQAPointCreate()
        {
            // The method name ends in Create as declared and returns SqlServerDal.QA.UserQAPoint.
            // Users.AddQAPoint and MinusQAPoint change QA points through the Users data object,
            // not this one.
            return new SqlServerDal.QA.UserQAPoint();
        }

        #endregion

        #region Blog

        /// <summary>
        /// 生成博客数据层的实例化对象
        /// </summary>
        public static IBlog CreateBlog()
        {
            // Blog factories return SqlServerDal.Blog classes.
            return new SqlServerDal.Blog.Blog();
        }

        /// <summary>
        /// 生成博文评论数据层的实例化对象
        /// </summary>
        public static IBlogComment CreateBlogComment()
        {
            // Returns the Blog BlogComment class, distinct from the Contents Comment class.
            return new SqlServerDal.Blog.BlogComment();
        }

        /// <summary>
        /// 生成博文数据层的实例化对象
        /// </summary>
        public static IBlogContentManage CreateBlogContentManage()
        {
            // Returns the Blog BlogContentManage class as IBlogContentManage.
            return new SqlServerDal.Blog.BlogContentManage();
        }

        /// <summary>
        /// 生成博客标签数据层的实例化对象
        /// </summary>
        public static IBlogTag CreateBlogTag()
        {
            // BlogTag and TagRelationship are separate classes from separate factories.
            return new SqlServerDal.Blog.BlogTag();
        }

        /// <summary>
        /// 生成博客模板数据层的实例化对象
        /// </summary>
        public static IBlogTemplate CreateBlogTemplate()
        {
            // Returns the Blog BlogTemplate class; TemplateCategory is built by its own factory.
            return new SqlServerDal.Blog.BlogTemplate();
        }

        /// <summary>
        /// 生成博客文摘分类数据层的实例化对象
        /// </summary>
        public static ICategory CreateCategoryManage()
        {
            // Returned as ICategory, while the method and class carry the Manage suffix.
            return new SqlServerDal.Blog.CategoryManage();
        }

        /// <summary>
        /// 生成博文标签关系数据层的实例化对象
        /// </summary>
        public static ITagRelationship CreateTagRelationship()
        {
            // Returns the Blog TagRelationship class as ITagRelationship.
            return new SqlServerDal.Blog.TagRelationship();
        }

        /// <summary>
        /// 生成博客模板分类数据层的实例化对象
        /// </summary>
        public static ITemplateCategory CreateTemplateCategory()
        {
            // Returns the Blog TemplateCategory class as ITemplateCategory.
            return new SqlServerDal.Blog.TemplateCategory();
        }

        /// <summary>
        /// 生成博主自定义分类数据层的实例化对象
        /// </summary>
        public static IUserCategory CreateUserCategory()
        {
            // Returns the Blog UserCategory class as IUserCategory.
            return new SqlServerDal.Blog.UserCategory();
        }

        /// <summary>
        /// 生成博客访客数据层的实例化对象
        /// </summary>
        public static IVisitor CreateVisitors()
        {
            // The interface is the singular IVisitor, while the method and class use the plural
            // Visitors.
            return new SqlServerDal.Blog.Visitors();
        }

        #endregion

        #region Recruitment

        /// <summary>
        /// 生成职位申请数据层的实例化对象
        /// </summary>
        public static IApplyJob CreateApplyJob()
        {
            // Recruitment factories return SqlServerDal.Recruitment classes.
            return new SqlServerDal.Recruitment.ApplyJob();
        }

        /// <summary>
        /// 生成招聘职位数据层的实例化对象
        /// </summary>
        public static IJobManage CreateJobManage()
        {
            // Returns the Recruitment JobManage class as IJobManage.
            return new SqlServerDal.Recruitment.JobManage();
        }

        /// <summary>
        /// 生成职位类别数据层的实例化对象
        /// </summary>
        public static IJobTypeManage CreateJobTypeManage()
        {
            // Returns the Recruitment JobTypeManage class as IJobTypeManage.
            return new SqlServerDal.Recruitment.JobTypeManage();
        }

        /// <summary>
        /// 生成招聘单位数据层的实例化对象
        /// </summary>
        public static IOrganization CreateOrganization()
        {
            // Returns the Recruitment Organization class as IOrganization.
            return new SqlServerDal.Recruitment.Organization();
        }

        /// <summary>
        /// 生成简历数据层的实例化对象
        /// </summary>
        public static IResumeManage CreateResumeManage()
        {
            // Last Recruitment factory; returns the ResumeManage class.
            return new SqlServerDal.Recruitment.ResumeManage();
        }

        #endregion

        #region Government

        /// <summary>
        /// 生成依申请公开申请表数据层的实例化对象
        /// </summary>
        public static IApplicationForm CreateApplicationForm()
        {
            // Government factories return SqlServerDal.Government classes; this region has the
            // most factories in the class.
            return new SqlServerDal.Government.ApplicationForm();
        }

        /// <summary>
        /// 生成申请表处理记录数据层的实例化对象
        /// </summary>
        public static IApplicationFormHistory CreateApplicationFormHistory()
        {
            // Returns the Government ApplicationFormHistory class.
            return new SqlServerDal.Government.ApplicationFormHistory();
        }

        /// <summary>
        /// 生成申请表合作单位数据层的实例化对象
        /// </summary>
        public static IApplicationPartner CreateApplicationPartner()
        {
            // Returns the Government ApplicationPartner class.
            return new SqlServerDal.Government.ApplicationPartner();
        }

        /// <summary>
        /// 生成提案交办数据层的实例化对象
        /// </summary>
        public static IAssignProposal CreateAssignProposal()
        {
            // Returns the Government AssignProposal class.
            return new SqlServerDal.Government.AssignProposal();
        }

        /// <summary>
        /// 生成委员会数据层的实例化对象
        /// </summary>
        public static ICommittee CreateCommittee()
        {
            // Returns the Government Committee class.
            return new SqlServerDal.Government.Committee();
        }

        /// <summary>
        /// 生成投诉数据层的实例化对象
        /// </summary>
        public static IComplaints CreateComplaints()
        {
            // Returns the Government Complaints class, separate from the Crm Complain class.
            return new SqlServerDal.Government.Complaints();
        }

        /// <summary>
        /// 生成部门数据层的实例化对象
        /// </summary>
        public static IDepartment CreateDepartment()
        {
            // Returns the Government Department class as IDepartment.
            return new SqlServerDal.Government.Department();
        }

        /// <summary>
        /// 生成部门权限数据层的实例化对象
        /// </summary>
        public static IDepartmentPermissions CreateDepartmentPermissions()
        {
            // Returns the Government DepartmentPermissions class, separate from the AccessManage
            // and Ssms permission classes.
            return new SqlServerDal.Government.DepartmentPermissions();
        }

        /// <summary>
        /// 生成任务分派数据层的实例化对象
        /// </summary>
        public static IDistributeTasks CreateDistributeTasks()
        {
            // Returns the Government DistributeTasks class.
            return new SqlServerDal.Government.DistributeTasks();
        }

        /// <summary>
        /// 生成在线访谈数据层的实例化对象
        /// </summary>
        public static IInterview CreateInterview()
        {
            // Interview, InterviewDetail, InterviewRelation and InterviewTopic each get their own
            // class and factory.
            return new SqlServerDal.Government.Interview();
        }

        /// <summary>
        /// 生成访谈内容数据层的实例化对象
        /// </summary>
        public static IInterviewDetail CreateInterviewDetail()
        {
            // Returns the Government InterviewDetail class.
            return new SqlServerDal.Government.InterviewDetail();
        }

        /// <summary>
        /// 生成访谈关联信息数据层的实例化对象
        /// </summary>
        public static IInterviewRelation CreateInterviewRelation()
        {
            // Returns the Government InterviewRelation class.
            return new SqlServerDal.Government.InterviewRelation();
        }

        /// <summary>
        /// 生成访谈话题数据层的实例化对象
        /// </summary>
        public static IInterviewTopic CreateInterviewTopic()
        {
            // Returns the Government InterviewTopic class.
            return new SqlServerDal.Government.InterviewTopic();
        }

        /// <summary>
        /// 生成信件处理记录数据层的实例化对象
        /// </summary>
        public static ILetterHistory CreateLetterHistory()
        {
            // Letters, LetterType and LetterHistory each have their own factory.
            return new SqlServerDal.Government.LetterHistory();
        }

        /// <summary>
        /// 生成信件类别数据层的实例化对象
        /// </summary>
        public static ILetterType CreateLetterType()
        {
            // Returns the Government LetterType class.
            return new SqlServerDal.Government.LetterType();
        }

        /// <summary>
        /// 生成信件数据层的实例化对象
        /// </summary>
        public static ILetters CreateLetters()
        {
            // Returns the Government Letters class as ILetters.
            return new SqlServerDal.Government.Letters();
        }

        /// <summary>
        /// 生成会议数据层的实例化对象
        /// </summary>
        public static IMeeting CreateMeeting()
        {
            // Returns the Government Meeting class.
            return new SqlServerDal.Government.Meeting();
        }

        /// <summary>
        /// 生成提案数据层的实例化对象
        /// </summary>
        public static IProposal CreateProposal()
        {
            // Proposal, ProposalCategory, ProposalEvaluation and Proposer each have their own
            // factory.
            return new SqlServerDal.Government.Proposal();
        }

        /// <summary>
        /// 生成提案类别数据层的实例化对象
        /// </summary>
        public static IProposalCategory CreateProposalCategory()
        {
            // Returns the Government ProposalCategory class.
            return new SqlServerDal.Government.ProposalCategory();
        }

        /// <summary>
        /// 生成提案评价数据层的实例化对象
        /// </summary>
        public static IProposalEvaluation CreateProposalEvaluation()
        {
            // Returns the Government ProposalEvaluation class.
            return new SqlServerDal.Government.ProposalEvaluation();
        }

        /// <summary>
        /// 生成提案人数据层的实例化对象
        /// </summary>
        public static IProposer CreateProposer()
        {
            // Returns the Government Proposer class.
            return new SqlServerDal.Government.Proposer();
        }

        /// <summary>
        /// 生成政务公开目录数据层的实例化对象
        /// </summary>
        public static IPublicCatalog CreatePublicCatalog()
        {
            // PublicCatalog, PublicInfoTheme and PublicInformation are separate classes from
            // separate factories.
            return new SqlServerDal.Government.PublicCatalog();
        }

        /// <summary>
        /// 生成政务公开主题数据层的实例化对象
        /// </summary>
        public static IPublicInfoTheme CreatePublicInfoTheme()
        {
            // Returns the Government PublicInfoTheme class.
            return new SqlServerDal.Government.PublicInfoTheme();
        }

        /// <summary>
        /// 生成政务公开信息数据层的实例化对象
        /// </summary>
        public static IPublicInformation CreatePublicInformation()
        {
            // Returns the Government PublicInformation class.
            return new SqlServerDal.Government.PublicInformation();
        }

        /// <summary>
        /// 生成答复函数据层的实例化对象
        /// </summary>
        public static IReplyLetter CreateReplyLetter()
        {
            // Returns the Government ReplyLetter class as IReplyLetter.
            return new SqlServerDal.Government.ReplyLetter();
        }

        /// <summary>
        /// 生成任务进度数据层的实例化对象
        /// </summary>
        public static ITaskProgress CreateTaskProgress()
        {
            // Last Government factory; returns the TaskProgress class.
            return new SqlServerDal.Government.TaskProgress();
        }

        #endregion

        #region Official

        /// <summary>
        /// 生成系统帮助分类数据层的实例化对象
        /// </summary>
        public static IHelpCategory CreateHelpCategory()
        {
            // This class comes from SqlServerDal.Admin.Official, not from a namespace matching the
            // region name as most other regions do.
            return new SqlServerDal.Admin.Official.HelpCategory();
        }

        #endregion

        #region Survey

        /// <summary>
        /// 生成问卷调查问题数据层的实例化对象
        /// </summary>
        public static ISurveyField CreateSurveyField()
        {
            // Survey factories return SqlServerDal.Survey classes; fields and records come from
            // separate factories.
            return new SqlServerDal.Survey.SurveyField();
        }

        /// <summary>
        /// 生成问卷调查答卷数据层的实例化对象
        /// </summary>
        public static ISurveyRecord CreateSurveyRecord()
        {
            // Returns the Survey SurveyRecord class as ISurveyRecord.
            return new SqlServerDal.Survey.SurveyRecord();
        }

        #endregion

        #region Collection

        /// <summary>
        /// 生成采集项目数据层的实例化对象
        /// </summary>
        public static ICollectionItem CreateCollectionItem()
        {
            // The only Collection factory; returns the CollectionItem class.
            return new SqlServerDal.Collection.CollectionItem();
        }

        #endregion
    

        #region Shop

        /// <summary>
        /// 生成厂商数据层的实例化对象
        /// </summary>
        public static IProducer CreateProducer()
        {
            // Shop factories return SqlServerDal.Shop classes; the Orders and ShoppingCart regions
            // below also draw on that namespace.
            return new SqlServerDal.Shop.Producer();
        }

        /// <summary>
        /// 生成品牌数据层的实例化对象
        /// </summary>
        public static ITrademark CreateTrademark()
        {
            // Returns the Shop Trademark class as ITrademark.
            return new SqlServerDal.Shop.Trademark();
        }

        /// <summary>
        /// 生成付款方式数据层的实例化对象
        /// </summary>
        public static IPaymentType CreatePaymentType()
        {
            // Returns the Shop PaymentType class, unrelated to the Accessories payment classes.
            return new SqlServerDal.Shop.PaymentType();
        }

        /// <summary>
        /// 生成送货方式数据层的实例化对象
        /// </summary>
        public static IDeliverType CreateDeliverType()
        {
            // DeliverType and DeliverCharge are separate classes from separate factories.
            return new SqlServerDal.Shop.DeliverType();
        }

        /// <summary>
        /// 生成送货方式地区运费数据层的实例化对象
        /// </summary>
        public static IDeliverCharge CreateDeliverCharge()
        {
            // Returns the Shop DeliverCharge class as IDeliverCharge.
            return new SqlServerDal.Shop.DeliverCharge();
        }

        /// <summary>
        /// 生成快递公司数据层的实例化对象
        /// </summary>
        public static ICourier CreateCourier()
        {
            // Returns the Shop Courier class as ICourier.
            return new SqlServerDal.Shop.Courier();
        }

        /// <summary>
        /// 生成包装数据层的实例化对象
        /// </summary>
        public static IPackage CreatePackage()
        {
            // Returns the Shop Package class as IPackage.
            return new SqlServerDal.Shop.Package();
        }

        /// <summary>
        /// 生成促销方案数据层的实例化对象
        /// </summary>
        public static IPresentProject CreatePresentProject()
        {
            // PresentProject and Present come from two factories and two classes.
            return new SqlServerDal.Shop.PresentProject();
        }

        /// <summary>
        /// 生成出入库单数据层的实例化对象
        /// </summary>
        public static IStockManage CreateStockManage()
        {
            // StockManage and StockItem are separate classes; a caller needing both gets two
            // unrelated objects.
            return new SqlServerDal.Shop.StockManage();
        }

        /// <summary>
        /// 生成出入库单商品数据层的实例化对象
        /// </summary>
        public static IStockItem CreateStockItem()
        {
            // Returns the Shop StockItem class as IStockItem.
            return new SqlServerDal.Shop.StockItem();
        }

        /// <summary>
        /// 生成缺货登记数据层的实例化对象
        /// </summary>
        public static IOutOfStockLog CreateOutOfStockLog()
        {
            // Returns the Shop OutOfStockLog class.
            return new SqlServerDal.Shop.OutOfStockLog();
        }

        /// <summary>
        /// 生成商品关联数据层的实例化对象
        /// </summary>
        public static ICorrelativeItem CreateCorrelativeItem()
        {
            // Returns the Shop CorrelativeItem class.
            return new SqlServerDal.Shop.CorrelativeItem();
        }

        /// <summary>
        /// 生成促销商品数据层的实例化对象
        /// </summary>
        public static IPresent CreatePresent()
        {
            // Returns the Shop Present class as IPresent.
            return new SqlServerDal.Shop.Present();
        }

        /// <summary>
        /// 生成商品数据层的实例化对象
        /// </summary>
        public static IProduct CreateProduct()
        {
            // Product and ProductCommon are separate classes from separate factories.
            return new SqlServerDal.Shop.Product();
        }

        /// <summary>
        /// 生成商品公共查询数据层的实例化对象
        /// </summary>
        public static IProductCommon CreateProductCommon()
        {
            // Returns the Shop ProductCommon class as IProductCommon.
            return new SqlServerDal.Shop.ProductCommon();
        }

        /// <summary>
        /// 生成订单商品数据层的实例化对象
        /// </summary>
        public static IOrderItem CreateOrderItem()
        {
            // Returns the Shop OrderItem class, though Order itself is built in the Orders region.
            return new SqlServerDal.Shop.OrderItem();
        }

        /// <summary>
        /// 生成优惠券规则数据层的实例化对象
        /// </summary>
        public static ICoupon CreateCoupon()
        {
            // Coupon and CouponItem are separate classes from separate factories.
            return new SqlServerDal.Shop.Coupon();
        }

        /// <summary>
        /// 生成优惠券数据层的实例化对象
        /// </summary>
        public static ICouponItem CreateCouponItem()
        {
            // Returns the Shop CouponItem class as ICouponItem.
            return new SqlServerDal.Shop.CouponItem();
        }

        #endregion

        #region Templates

        /// <summary>
        /// 生成模板引擎数据层的实例化对象
        /// </summary>
        public static IEngineTemplateDataAccess CreateTemplateEngineDataAccess()
        {
            // The return type is IEngineTemplateDataAccess while the class is
            // TemplateEngineDataAccess; the two names order their words differently.
            return new SqlServerDal.Templates.TemplateEngineDataAccess();
        }

        #endregion

        #region Analytics

        /// <summary>
        /// 生成访问统计数据层的实例化对象
        /// </summary>
        public static ICounter CreateCounter()
        {
            // The only Analytics factory; returns the Counter class.
            return new SqlServerDal.Analytics.Counter();
        }

        #endregion
    

        #region Promotion

        /// <summary>
        /// 生成会员提取佣金申请数据层的实例化对象
        /// </summary>
        public static IApplyGathering CreateApplyGathering()
        {
            // Promotion factories return SqlServerDal.Promotion classes.
            return new SqlServerDal.Promotion.ApplyGathering();
        }

        /// <summary>
        /// 生成订单佣金数据层的实例化对象
        /// </summary>
        public static ICommissionDetail CreateCommissionDetail()
        {
            // Returns the class CommissionDetailManage for the interface ICommissionDetail.
            return new SqlServerDal.Promotion.CommissionDetailManage();
        }

        /// <summary>
        /// 生成推广商品数据层的实例化对象
        /// </summary>
        public static IPromotion CreatePromotion()
        {
            // Returns the Promotion class as IPromotion.
            return new SqlServerDal.Promotion.Promotion();
        }

        /// <summary>
        /// 生成推广订单数据层的实例化对象
        /// </summary>
        public static IPromotionOrder CreatePromotionOrder()
        {
            // Returns the Promotion PromotionOrder class.
            return new SqlServerDal.Promotion.PromotionOrder();
        }

        /// <summary>
        /// 生成推广注册数据层的实例化对象
        /// </summary>
        public static IRegisterPromotion CreateRegisterPromotionManage()
        {
            // The method and class end in Manage, while the interface is IRegisterPromotion.
            return new SqlServerDal.Promotion.RegisterPromotionManage();
        }

        /// <summary>
        /// 生成推广会员收款帐户数据层的实例化对象
        /// </summary>
        public static IUserAccount CreateUserAccount()
        {
            // Returns the Promotion UserAccount class as IUserAccount.
            return new SqlServerDal.Promotion.UserAccount();
        }

        #endregion

        #region Contents

        /// <summary>
        /// 生成栏目数据层的实例化对象
        /// </summary>
        public static INodes CreateNodes()
        {
            // Contents factories return SqlServerDal.Contents classes, apart from the two mood
            // classes below.
            return new SqlServerDal.Contents.Nodes();
        }

        /// <summary>
        /// 生成内容数据层的实例化对象
        /// </summary>
        public static IContentManage CreateContentManage()
        {
            // Returns the Contents ContentManage class as IContentManage.
            return new SqlServerDal.Contents.ContentManage();
        }

        /// <summary>
        /// 生成专题数据层的实例化对象
        /// </summary>
        public static ISpecial CreateSpecial()
        {
            // Returns the Contents Special class as ISpecial.
            return new SqlServerDal.Contents.Special();
        }

        /// <summary>
        /// 生成评论数据层的实例化对象
        /// </summary>
        public static IComment CreateComment()
        {
            // Returns the Contents Comment class, distinct from BlogComment and ReplyComment.
            return new SqlServerDal.Contents.Comment();
        }

        /// <summary>
        /// 生成内容阅读权限数据层的实例化对象
        /// </summary>
        public static IPermissionContent CreateContentPermission()
        {
            // The method name CreateContentPermission maps to the class PermissionContent,
            // returned as IPermissionContent.
            return new SqlServerDal.Contents.PermissionContent();
        }

        /// <summary>
        /// 生成心情指数计数数据层的实例化对象
        /// </summary>
        public static IMood CreateMood()
        {
            // Mood comes from SqlServerDal.Admin.Contents, unlike the other content classes.
            return new SqlServerDal.Admin.Contents.Mood();
        }

        /// <summary>
        /// 生成心情指数方案数据层的实例化对象
        /// </summary>
        public static IMoodScheme CreateMoodScheme()
        {
            // MoodScheme also comes from SqlServerDal.Admin.Contents.
            return new SqlServerDal.Admin.Contents.MoodScheme();
        }

        #endregion

        #region CommonModel

        /// <summary>
        /// 生成内容模型数据层的实例化对象
        /// </summary>
        public static IModel CreateModel()
        {
            // The interface IModel is served by a class named ModelDal.
            return new SqlServerDal.CommonModel.ModelDal();
        }

        /// <summary>
        /// 生成模型模板数据层的实例化对象
        /// </summary>
        public static IModelTemplate CreateModelTemplate()
        {
            // Returns the CommonModel ModelTemplate class as IModelTemplate.
            return new SqlServerDal.CommonModel.ModelTemplate();
        }

        #endregion

        #region WorkFlow

        /// <summary>
        /// 生成审核流程数据层的实例化对象
        /// </summary>
        public static IWorkFlows CreateWorkFlows()
        {
            // The class comes from SqlServerDal.WorkFlows and is named WorkFlow, while the
            // interface is IWorkFlows.
            return new SqlServerDal.WorkFlows.WorkFlow();
        }

        /// <summary>
        /// 生成流程步骤数据层的实例化对象
        /// </summary>
        public static IFlowProcess CreateFlowProcess()
        {
            // Returns the WorkFlows FlowProcess class as IFlowProcess.
            return new SqlServerDal.WorkFlows.FlowProcess();
        }

        /// <summary>
        /// 生成内容状态数据层的实例化对象
        /// </summary>
        public static IStatus CreateStatus()
        {
            // Returns the WorkFlows Status class as IStatus.
            return new SqlServerDal.WorkFlows.Status();
        }

        #endregion
    

        #region Work

        /// <summary>
        /// 生成工作分类数据层的实例化对象
        /// </summary>
        public static IWorkCategory CreateWorkCategory()
        {
            // Work factories return SqlServerDal.Work classes.
            return new SqlServerDal.Work.WorkCategory();
        }

        /// <summary>
        /// 生成工作数据层的实例化对象
        /// </summary>
        public static IWorkManage CreateWorkManage()
        {
            // Returns the Work WorkManage class as IWorkManage.
            return new SqlServerDal.Work.WorkManage();
        }

        #endregion

        #region Orders

        /// <summary>
        /// 生成订单数据层的实例化对象
        /// </summary>
        public static IOrder CreateOrder()
        {
            // The Orders region mixes namespaces: Order and most order classes come from
            // SqlServerDal.Shop, while CreateAddress builds a Crm class.
            return new SqlServerDal.Shop.Order();
        }

        /// <summary>
        /// 生成订单操作历史数据层的实例化对象
        /// </summary>
        public static IOrderHistory CreateOrderHistory()
        {
            // Returns the Shop OrderHistory class as IOrderHistory.
            return new SqlServerDal.Shop.OrderHistory();
        }

        /// <summary>
        /// 生成收货地址数据层的实例化对象
        /// </summary>
        public static IAddress CreateAddress()
        {
            // Address is a Crm class even though it sits among the order factories.
            return new SqlServerDal.Crm.Address();
        }

        /// <summary>
        /// 生成发货退货记录数据层的实例化对象
        /// </summary>
        public static IDeliverItem CreateDeliverItem()
        {
            // Returns the Shop DeliverItem class as IDeliverItem.
            return new SqlServerDal.Shop.DeliverItem();
        }

        /// <summary>
        /// 生成发票数据层的实例化对象
        /// </summary>
        public static IInvoice CreateInvoice()
        {
            // Returns the Shop Invoice class as IInvoice.
            return new SqlServerDal.Shop.Invoice();
        }

        /// <summary>
        /// 生成订单过户记录数据层的实例化对象
        /// </summary>
        public static ITransferLog CreateTransferLog()
        {
            // Returns the Shop TransferLog class as ITransferLog.
            return new SqlServerDal.Shop.TransferLog();
        }

        /// <summary>
        /// 生成订单留言数据层的实例化对象
        /// </summary>
        public static IOrderFeedback CreateOrderFeedback()
        {
            // Returns the Shop OrderFeedback class as IOrderFeedback.
            return new SqlServerDal.Shop.OrderFeedback();
        }

        /// <summary>
        /// 生成销售统计数据层的实例化对象
        /// </summary>
        public static ISaleStatistics CreateSaleStatistics()
        {
            // Returns the Shop SaleStatistics class as ISaleStatistics.
            return new SqlServerDal.Shop.SaleStatistics();
        }

        #endregion

        #region ShoppingCart
        /// <summary>
        /// 生成购物车数据层的实例化对象
        /// </summary>
        public static IShoppingCart CreateShoppingCart()
        {
            // Kept in a region of its own but built from SqlServerDal.Shop like the order classes,
            // and new on every call like every factory here.
            return new SqlServerDal.Shop.ShoppingCart();
        }
        #endregion
    }
}
