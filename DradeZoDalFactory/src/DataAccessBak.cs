/*
 * Turns the WebDAL application setting into data-access objects. Each static Create method appends
 * a fixed sub-namespace and class name to that setting, loads the assembly named by the same
 * setting, and creates an instance of the resulting type by reflection. The result is cast to the
 * matching interface from DradeZo.IDal, so callers see only interfaces while configuration decides
 * which concrete assembly supplies them. The only shared state is the read-only path string, read
 * once when the class is initialized; the methods keep nothing else, so they can be called in any
 * order, and each call returns a new object. Two report methods take the class name from their
 * argument instead of a fixed string.
 */
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using DradeZo.IDal;



namespace DradeZo.DalFactory {
    /// <summary>
    /// 抽象工厂模式 DradeZo
    /// </summary>
    public sealed class DataAccessBak
    {


        //数据层保存类文件的程序集名称及路径
        private static readonly string path = WebConfigurationManager.AppSettings["WebDAL"];
        
        //构造函数设置为private类型,表示不允许实例化此对象
        private DataAccessBak() { }

        #region 公共模型公共方法的反射构造方法
        /// <summary>
        /// 生成公共模型公共方法类ModelDal数据层的实例化对象
        /// </summary>
        public static IDal.CommonModel.IModel CreateCotentModel()
        {
            // With WebDAL set to X, the full type name becomes X.CommonModel.ModelDal. Because
            // path is used both here and as the assembly name on the next line, the configured
            // assembly's name must equal the root namespace of its classes, or every lookup
            // misses.
            string ClassNamespace = path + ".CommonModel.ModelDal";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // CreateInstance returns null when the assembly has no type with that exact,
            // case-sensitive name, and casting null to an interface succeeds, so a missing class
            // reaches the caller as null. A type that exists but does not implement IModel throws
            // InvalidCastException here instead.
            return (IDal.CommonModel.IModel)objType;
        }

        /// <summary>
        /// 生成公共模型模板数据层的实例化对象
        /// </summary>
        public static IDal.CommonModel.IModelTemplate CreateCotentModelTemplate()
        {
            // Same load, create and cast steps as the method above, with the class ModelTemplate.
            // The assembly is loaded by name on every call, and the runtime returns the copy
            // already loaded into the application domain rather than reading the file again.
            string ClassNamespace = path + ".CommonModel.ModelTemplate";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // CreateInstance uses the type's public parameterless constructor, so a ModelTemplate
            // class without one throws MissingMethodException before this cast is reached.
            return (IDal.CommonModel.IModelTemplate)objType;
        }

        #endregion

        #region 内容管理类的反射构造方法

        /// <summary>
        /// 生成节点管理类的实例化对象
        /// </summary>
        public static IDal.Contents.INodes CreateNodes()
        {
            // Content classes use the Contents segment, so with WebDAL = X this resolves to
            // X.Contents.Nodes. The interface lives under IDal.Contents, and renaming the class
            // means changing this string as well, since the compiler never checks it.
            string ClassNamespace = path + ".Contents.Nodes";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // The cast is the only check that the loaded class matches the contract. It runs at
            // call time, so a mismatch shows up on first use rather than at build time.
            return (IDal.Contents.INodes)objType;
        }

        /// <summary>
        /// 生成内容管理公共类的实例化对象
        /// </summary>
        public static IDal.Contents.IContentManage CreateContentManage()
        {
            // Resolves to X.Contents.ContentManage for WebDAL = X.
            string ClassNamespace = path + ".Contents.ContentManage";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // If the WebDAL key is absent, AppSettings yields null. The concatenation above then
            // gives just ".Contents.ContentManage", and Assembly.Load(null) throws
            // ArgumentNullException before any type is looked up.
            return (IDal.Contents.IContentManage)objType;
        }


        /// <summary>
        /// 生成内容评论管理类的实例化对象
        /// </summary>
        public static IDal.Contents.IComment CreateComment()
        {
            // Resolves to X.Contents.Comment. The name is matched exactly, so a class spelled with
            // different letter case is not found and the method returns null.
            string ClassNamespace = path + ".Contents.Comment";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Each call builds a separate Comment object. Nothing here caches or shares instances,
            // so any state a caller puts on the object stays with that caller.
            return (IDal.Contents.IComment)objType;
        }

        /// <summary>
        /// 生成内容评论管理类的实例化对象
        /// </summary>
        public static IDal.Contents.ICommentPKZone CreateCommentPKZone()
        {
            // Resolves to X.Contents.CommentPKZone, a class distinct from the one CreateComment
            // loads even though both summaries read alike.
            string ClassNamespace = path + ".Contents.CommentPKZone";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICommentPKZone, or null if the assembly has no CommentPKZone type.
            return (IDal.Contents.ICommentPKZone)objType;
        }



        /// <summary>
        /// 生成内容签到管理类的实例化对象
        /// </summary>
        public static IDal.Contents.ISigninContent CreateSigninContent()
        {
            // Resolves to X.Contents.SigninContent for WebDAL = X.
            string ClassNamespace = path + ".Contents.SigninContent";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // A SigninContent type that does not implement ISigninContent throws
            // InvalidCastException here.
            return (IDal.Contents.ISigninContent)objType;
        }

        /// <summary>
        /// 生成内容日志管理类的实例化对象
        /// </summary>
        public static IDal.Contents.ISigninLog CreateSigninLog()
        {
            // Resolves to X.Contents.SigninLog.
            string ClassNamespace = path + ".Contents.SigninLog";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ISigninLog. A missing class yields null, which the caller must expect.
            return (IDal.Contents.ISigninLog)objType;
        }

        /// <summary>
        /// 生成内容收费管理类的实例化对象
        /// </summary>
        public static IDal.Contents.IContentCharge CreateContentCharge()
        {
            // Resolves to X.Contents.ContentCharge.
            string ClassNamespace = path + ".Contents.ContentCharge";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IContentCharge, one new instance per call.
            return (IDal.Contents.IContentCharge)objType;
        }


        /// <summary>
        /// 生成内容权限管理类的实例化对象
        /// </summary>
        public static IDal.Contents.IPermissionContent CreateContentPermission()
        {
            // The class name is PermissionContent even though the method is called
            // CreateContentPermission. Only this string decides which type is loaded, so it must
            // follow the class and not the method name.
            string ClassNamespace = path + ".Contents.PermissionContent";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IPermissionContent, or null when no PermissionContent type exists in the
            // assembly.
            return (IDal.Contents.IPermissionContent)objType;
        }

        /// <summary>
        /// 生成投票管理类的实例化对象
        /// </summary>
        public static IDal.Contents.IVotes CreateVote()
        {
            // The method is CreateVote, but the class looked up is the plural Votes, giving
            // X.Contents.Votes.
            string ClassNamespace = path + ".Contents.Votes";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IVotes. The cast is checked only at run time.
            return (IDal.Contents.IVotes)objType;
        }

        /// <summary>
        /// 生成SpecialZone专题管理类的实例化对象
        /// </summary>
        public static IDal.Contents.ISpecial CreateSpecial()
        {
            // Resolves to X.Contents.Special.
            string ClassNamespace = path + ".Contents.Special";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ISpecial, a new object each call.
            return (IDal.Contents.ISpecial)objType;
        }

        #endregion

        #region 工作流类的反射构造方法

        /// <summary>
        /// 生成工作流管理类的实例化对象
        /// </summary>
        public static IDal.WorkFlow.IWorkFlows CreateWorkFlows()
        {
            // The concrete segment here is WorkFlows while the interface namespace is
            // IDal.WorkFlow. Lookup uses only this string, so the DAL namespace does not have to
            // mirror the interface namespace; with WebDAL = X the name is X.WorkFlows.WorkFlow.
            string ClassNamespace = path + ".WorkFlows.WorkFlow";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IWorkFlows, although the class itself is named WorkFlow in the singular.
            return (IDal.WorkFlow.IWorkFlows)objType;
        }

        /// <summary>
        /// 生成工作流流程管理类的实例化对象
        /// </summary>
        public static IDal.WorkFlow.IFlowProcess CreateFlowProcess()
        {
            // Resolves to X.WorkFlows.FlowProcess, using the same WorkFlows segment as the method
            // above.
            string ClassNamespace = path + ".WorkFlows.FlowProcess";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IFlowProcess, or null if no FlowProcess class is found.
            return (IDal.WorkFlow.IFlowProcess)objType;
        }

        /// <summary>
        /// 生成工作流状态类的实例化对象
        /// </summary>
        public static IDal.WorkFlow.IStatus CreateStatus()
        {
            // Resolves to X.WorkFlows.Status.
            string ClassNamespace = path + ".WorkFlows.Status";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IStatus. A Status class that implements a different interface fails this
            // cast.
            return (IDal.WorkFlow.IStatus)objType;
        }

        #endregion

        #region 权限管理类的反射构造方法

        /// <summary>
        /// 生成会员管理类的实例化对象
        /// </summary>
        public static IDal.UserManage.IUsers CreateUsers()
        {
            // User classes use the UserManage segment, matching IDal.UserManage, so WebDAL = X
            // gives X.UserManage.Users.
            string ClassNamespace = path + ".UserManage.Users";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IUsers, one new instance per call.
            return (IDal.UserManage.IUsers)objType;
        }

        /// <summary>
        /// 生成会员组管理类的实例化对象
        /// </summary>
        public static IDal.UserManage.IUserGroups CreateUserGroups()
        {
            // Resolves to X.UserManage.UserGroups.
            string ClassNamespace = path + ".UserManage.UserGroups";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IUserGroups.
            return (IDal.UserManage.IUserGroups)objType;
        }

        /// <summary>
        /// 生成会员角色管理类的实例化对象
        /// </summary>
        public static IDal.UserManage.IUserRole CreateRoles()
        {
            // CreateRoles loads the class UserRole, not a class called Roles, giving
            // X.UserManage.UserRole.
            string ClassNamespace = path + ".UserManage.UserRole";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IUserRole, or null when UserRole is missing from the configured
            // assembly.
            return (IDal.UserManage.IUserRole)objType;
        }

        /// <summary>
        /// 生成管理员管理类的实例化对象
        /// </summary>
        public static IDal.UserManage.IAdministrator CreateAdmin()
        {
            // The class is the plural Administrators, while both the method and the interface use
            // the singular form.
            string ClassNamespace = path + ".UserManage.Administrators";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IAdministrator. The Administrators class must implement that interface,
            // or this line throws.
            return (IDal.UserManage.IAdministrator)objType;
        }

        /// <summary>
        /// 生成管理员角色管理类的实例化对象
        /// </summary>
        public static IDal.UserManage.IRoleMembers CreateRoleMembers()
        {
            // Resolves to X.UserManage.RoleMembers.
            string ClassNamespace = path + ".UserManage.RoleMembers";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IRoleMembers.
            return (IDal.UserManage.IRoleMembers)objType;
        }

        /// <summary>
        /// 生成管理员资料管理类的实例化对象
        /// </summary>
        public static IDal.UserManage.IAdminProfile CreateAdminProfile()
        {
            // Resolves to X.UserManage.AdminProfile.
            string ClassNamespace = path + ".UserManage.AdminProfile";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IAdminProfile, a new object for each call.
            return (IDal.UserManage.IAdminProfile)objType;
        }

        /// <summary>
        /// 生成会员积分日志管理类的实例化对象
        /// </summary>
        public static IDal.UserManage.IUserPointLog CreateUserPointLog()
        {
            // Resolves to X.UserManage.UserPointLog.
            string ClassNamespace = path + ".UserManage.UserPointLog";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IUserPointLog, or null if that class is absent.
            return (IDal.UserManage.IUserPointLog)objType;
        }

        /// <summary>
        /// 生成会员账户日志管理类的实例化对象
        /// </summary>
        public static IDal.UserManage.IUserValidLog CreateUserValidLog()
        {
            // Resolves to X.UserManage.UserValidLog.
            string ClassNamespace = path + ".UserManage.UserValidLog";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IUserValidLog.
            return (IDal.UserManage.IUserValidLog)objType;
        }

        /// <summary>
        /// 生成朋友管理类的实例化对象            
        /// </summary>
        public static IDal.UserManage.IUserFriend CreateUserFriend()
        {
            // Resolves to X.UserManage.UserFriend.
            string ClassNamespace = path + ".UserManage.UserFriend";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IUserFriend, one new instance per call.
            return (IDal.UserManage.IUserFriend)objType;
        }
        #endregion

        #region 商品价格实例化对象
        /// <summary>
        /// Follows the same load, create and cast steps as the other methods, sitting under its own
        /// label. With WebDAL = X it returns a new X.Shop.ProductPrice as IProductPrice.
        /// </summary>
        public static IDal.Shop.IProductPrice CreateProductPrice()
        {
            // Shop classes use the Shop segment. Every shop method below depends on the configured
            // assembly containing a namespace X.Shop.
            string ClassNamespace = path + ".Shop.ProductPrice";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IProductPrice, or null when no ProductPrice type exists.
            return (IDal.Shop.IProductPrice)objType;
        }
        #endregion

        #region 用户权限标志类的反射构造方法
        /// <summary>
        /// 生成用户权限管理类的实例化对象
        /// </summary>
        public static IDal.AccessManage.IUserPermissions CreatePermissionAccess()
        {
            // CreatePermissionAccess loads the class UserPermissions under the AccessManage
            // segment, giving X.AccessManage.UserPermissions.
            string ClassNamespace = path + ".AccessManage.UserPermissions";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IUserPermissions. A type of that name that does not implement the
            // interface throws InvalidCastException.
            return (IDal.AccessManage.IUserPermissions)objType;
        }
        #endregion

        #region 发货方式类的反射构造方法
        /// <summary>
        /// 发货方式类的反射构造方法
        /// </summary>
        public static IDal.Shop.IDeliverType CreateDeliverType()
        {
            // Resolves to X.Shop.DeliverType.
            string ClassNamespace = path + ".Shop.DeliverType";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IDeliverType.
            return (IDal.Shop.IDeliverType)objType;
        }
        #endregion

        #region 发货计价方式类的反射构造方法
        /// <summary>
        /// 发货计价方式类的反射构造方法
        /// </summary>
        public static IDal.Shop.IDeliverCharge CreateDeliverCharge()
        {
            // Resolves to X.Shop.DeliverCharge.
            string ClassNamespace = path + ".Shop.DeliverCharge";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IDeliverCharge, one new object per call.
            return (IDal.Shop.IDeliverCharge)objType;
        }
        #endregion

        #region 付款方式类的反射构造方法
        /// <summary>
        /// 付款方式类的反射构造方法
        /// </summary>
        public static IDal.Shop.IPaymentType CreatePaymentType()
        {
            // Resolves to X.Shop.PaymentType.
            string ClassNamespace = path + ".Shop.PaymentType";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IPaymentType, or null if the class is absent.
            return (IDal.Shop.IPaymentType)objType;
        }
        #endregion

        #region 销售列表类的反射构造方法
        /// <summary>
        /// 销售列表类的反射构造方法
        /// </summary>
        public static IDal.Shop.ISaleList CreateSaleList()
        {
            // Resolves to X.Shop.SaleList.
            string ClassNamespace = path + ".Shop.SaleList";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ISaleList.
            return (IDal.Shop.ISaleList)objType;
        }
        #endregion

        #region 销售产品类的反射构造方法
        /// <summary>
        /// 销售类的反射构造方法
        /// </summary>
        public static IDal.Shop.IProduct CreateProduct()
        {
            // Resolves to X.Shop.Product. The match is exact, so it does not pick up ProductData
            // or ProductCommon, which have their own methods below.
            string ClassNamespace = path + ".Shop.Product";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IProduct.
            return (IDal.Shop.IProduct)objType;
        }
        #endregion

        #region 厂商类的反射构造方法
        /// <summary>
        /// 厂商类的反射构造方法
        /// </summary>
        public static IDal.Shop.IProducer CreateProducer()
        {
            // Resolves to X.Shop.Producer.
            string ClassNamespace = path + ".Shop.Producer";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IProducer, or null when missing.
            return (IDal.Shop.IProducer)objType;
        }
        #endregion

        #region 组合销售方案类的反射构造方法
        /// <summary>
        /// 组合销售方案类的反射构造方法
        /// </summary>
        public static IDal.Shop.IPresentProject CreatePresentProject()
        {
            // Resolves to X.Shop.PresentProject, separate from the Present class that
            // CreatePresent loads.
            string ClassNamespace = path + ".Shop.PresentProject";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IPresentProject.
            return (IDal.Shop.IPresentProject)objType;
        }
        #endregion

        #region 订单类的反射构造方法
        /// <summary>
        /// 订单类的反射构造方法
        /// </summary>
        public static IDal.Shop.IOrder CreateOrder()
        {
            // Resolves to X.Shop.Order.
            string ClassNamespace = path + ".Shop.Order";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IOrder. Each call creates a separate Order object, so two callers never
            // share one through this factory.
            return (IDal.Shop.IOrder)objType;
        }

        /// <summary>
        /// 购物车类的反射构造方法
        /// </summary>
        public static IDal.Shop.IShoppingCart CreateShoppingCart()
        {
            // Resolves to X.Shop.ShoppingCart.
            string ClassNamespace = path + ".Shop.ShoppingCart";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IShoppingCart.
            return (IDal.Shop.IShoppingCart)objType;
        }

        /// <summary>
        /// 订单明细类的反射构造方法
        /// </summary>
        public static IDal.Shop.IOrderItem CreateOrderItem()
        {
            // Resolves to X.Shop.OrderItem.
            string ClassNamespace = path + ".Shop.OrderItem";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IOrderItem, or null if the assembly lacks that class.
            return (IDal.Shop.IOrderItem)objType;
        }

        /// <summary>
        /// 订单日志类的反射构造方法
        /// </summary>
        public static IDal.Shop.ITransferLog CreateTransferLog()
        {
            // Resolves to X.Shop.TransferLog.
            string ClassNamespace = path + ".Shop.TransferLog";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ITransferLog.
            return (IDal.Shop.ITransferLog)objType;
        }

        /// <summary>
        /// 代理类的反射构造方法
        /// </summary>
        public static IDal.Shop.IAgent CreateAgentPayment()
        {
            // CreateAgentPayment loads the class Agent, not a class named AgentPayment, giving
            // X.Shop.Agent.
            string ClassNamespace = path + ".Shop.Agent";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IAgent. The cast fails if Agent does not implement it.
            return (IDal.Shop.IAgent)objType;
        }

        /// <summary>
        /// 汇款类的反射构造方法
        /// </summary>
        public static IDal.Shop.IRemittance CreateRemittance()
        {
            // Resolves to X.Shop.Remittance.
            string ClassNamespace = path + ".Shop.Remittance";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IRemittance.
            return (IDal.Shop.IRemittance)objType;
        }

        /// <summary>
        /// 退款类的反射构造方法
        /// </summary>
        public static IDal.Shop.IRefund CreateRefund()
        {
            // Resolves to X.Shop.Refund.
            string ClassNamespace = path + ".Shop.Refund";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IRefund, or null when not found.
            return (IDal.Shop.IRefund)objType;
        }

        /// <summary>
        /// 发票类的反射构造方法
        /// </summary>
        public static IDal.Shop.IInvoice CreateInvoice()
        {
            // Resolves to X.Shop.Invoice.
            string ClassNamespace = path + ".Shop.Invoice";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IInvoice, one new instance per call.
            return (IDal.Shop.IInvoice)objType;
        }
        #endregion

        #region 发货单类的反射构造方法
        /// <summary>
        /// 发货单类的反射构造方法
        /// </summary>
        public static IDal.Shop.IDeliverItem CreateDeliverItem()
        {
            // Resolves to X.Shop.DeliverItem.
            string ClassNamespace = path + ".Shop.DeliverItem";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IDeliverItem.
            return (IDal.Shop.IDeliverItem)objType;
        }
        #endregion

        #region 品牌类的反射构造方法
        /// <summary>
        /// 品牌类的反射构造方法
        /// </summary>
        public static IDal.Shop.ITrademark CreateTrademark()
        {
            // Resolves to X.Shop.Trademark.
            string ClassNamespace = path + ".Shop.Trademark";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ITrademark.
            return (IDal.Shop.ITrademark)objType;
        }
        #endregion

        #region 产品销量类的反射构造方法
        /// <summary>
        /// 产品销量类的反射构造方法
        /// </summary>
        public static IDal.Shop.ISaleCount CreateSaleCount()
        {
            // Resolves to X.Shop.SaleCount.
            string ClassNamespace = path + ".Shop.SaleCount";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ISaleCount, or null if that class is missing.
            return (IDal.Shop.ISaleCount)objType;
        }
        #endregion

        #region 产品打包类的反射构造方法
        /// <summary>
        /// 产品打包类的反射构造方法
        /// </summary>
        public static IDal.Shop.IPackage CreatePackage()
        {
            // Resolves to X.Shop.Package.
            string ClassNamespace = path + ".Shop.Package";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IPackage.
            return (IDal.Shop.IPackage)objType;
        }
        #endregion

        #region 产品赠品类的反射构造方法
        /// <summary>
        /// 产品赠品类的反射构造方法
        /// </summary>
        public static IDal.Shop.IPresent CreatePresent()
        {
            // Resolves to X.Shop.Present.
            string ClassNamespace = path + ".Shop.Present";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IPresent.
            return (IDal.Shop.IPresent)objType;
        }
        #endregion

        #region 产品常用操作的反射构造方法
        /// <summary>
        /// 产品常用操作的反射构造方法
        /// </summary>
        public static IDal.Shop.IProductCommon CreateProductCommon()
        {
            // Resolves to X.Shop.ProductCommon.
            string ClassNamespace = path + ".Shop.ProductCommon";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IProductCommon.
            return (IDal.Shop.IProductCommon)objType;
        }
        #endregion

        #region 产品资料操作的反射构造方法
        /// <summary>
        /// 产品资料操作的反射构造方法
        /// </summary>
        public static IDal.Shop.IProductData CreateProductData()
        {
            // Resolves to X.Shop.ProductData.
            string ClassNamespace = path + ".Shop.ProductData";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IProductData, or null when that class is absent.
            return (IDal.Shop.IProductData)objType;
        }
        #endregion

        #region 销售统计分析的反射构造方法
        /// <summary>
        /// 销售统计分析类的反射构造方法
        /// </summary>
        public static IDal.Shop.IStatistics CreateStatistics()
        {
            // Resolves to X.Shop.Statistics. It is distinct from the analytics report classes
            // further down, which live under the Analytics segment.
            string ClassNamespace = path + ".Shop.Statistics";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IStatistics.
            return (IDal.Shop.IStatistics)objType;
        }
        #endregion


        #region 优惠卷类的反射构造方法
        /// <summary>
        /// 优惠卷类的反射构造方法
        /// </summary>
        public static IDal.Shop.ICoupon CreateCoupon()
        {
            // Resolves to X.Shop.Coupon. The exact-name match keeps it apart from CouponItem.
            string ClassNamespace = path + ".Shop.Coupon";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICoupon.
            return (IDal.Shop.ICoupon)objType;
        }
        #endregion

        #region 库存盘点类的反射构造方法
        /// <summary>
        /// 库存盘点类的反射构造方法
        /// </summary>
        public static IDal.Shop.IStockManage CreateStockManage()
        {
            // Resolves to X.Shop.StockManage.
            string ClassNamespace = path + ".Shop.StockManage";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IStockManage.
            return (IDal.Shop.IStockManage)objType;
        }
        /// <summary>
        /// 库存盘点项类的反射构造方法
        /// </summary>
        public static IDal.Shop.IStockItem CreateStockItem()
        {
            // Resolves to X.Shop.StockItem.
            string ClassNamespace = path + ".Shop.StockItem";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IStockItem, or null if missing.
            return (IDal.Shop.IStockItem)objType;
        }
        #endregion
        #region 优惠券详情类的反射构造方法
        /// <summary>
        /// 优惠券详情类的反射构造方法
        /// </summary>
        public static IDal.Shop.ICouponItem CreateCouponItem()
        {
            // Resolves to X.Shop.CouponItem.
            string ClassNamespace = path + ".Shop.CouponItem";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICouponItem.
            return (IDal.Shop.ICouponItem)objType;
        }
        #endregion

        #region 订单留言类的反射构造方法
        /// <summary>
        /// 订单留言类的反射构造方法
        /// </summary>
        public static IDal.Shop.IOrderFeedback CreateOrderFeedback()
        {
            // Resolves to X.Shop.OrderFeedback.
            string ClassNamespace = path + ".Shop.OrderFeedback";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IOrderFeedback.
            return (IDal.Shop.IOrderFeedback)objType;
        }
        #endregion


        #region 客户资料管理类的反射构造方法

        /// <summary>
        /// 生成客户管理类的实例化对象
        /// </summary>
        public static IDal.Crm.IClient CreateClient()
        {
            // Customer classes use the Crm segment, matching IDal.Crm, so WebDAL = X gives
            // X.Crm.Client.
            string ClassNamespace = path + ".Crm.Client";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IClient, a new object each call.
            return (IDal.Crm.IClient)objType;
        }

        /// <summary>
        /// 生成联系人管理类的实例化对象
        /// </summary>
        public static IDal.Crm.IContacter CreateContacter()
        {
            // Resolves to X.Crm.Contacter.
            string ClassNamespace = path + ".Crm.Contacter";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IContacter.
            return (IDal.Crm.IContacter)objType;
        }

        /// <summary>
        /// 生成客户服务管理类的实例化对象
        /// </summary>
        public static IDal.Crm.IService CreateService()
        {
            // Resolves to X.Crm.Service.
            string ClassNamespace = path + ".Crm.Service";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IService, or null if no Service class exists under Crm.
            return (IDal.Crm.IService)objType;
        }

        /// <summary>
        /// 生成公司管理类的实例化对象
        /// </summary>
        public static IDal.Crm.ICompany CreateCompany()
        {
            // Resolves to X.Crm.Company.
            string ClassNamespace = path + ".Crm.Company";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICompany.
            return (IDal.Crm.ICompany)objType;
        }

        /// <summary>
        /// 生成客户投诉管理类的实例化对象
        /// </summary>
        public static IDal.Crm.IComplain CreateComplain()
        {
            // Resolves to X.Crm.Complain.
            string ClassNamespace = path + ".Crm.Complain";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IComplain.
            return (IDal.Crm.IComplain)objType;
        }

        /// <summary>
        ///地址库管理
        /// </summary>
        public static IDal.Crm.IAddress CreateAddress()
        {
            // Resolves to X.Crm.Address.
            string ClassNamespace = path + ".Crm.Address";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IAddress.
            return (IDal.Crm.IAddress)objType;
        }

        /// <summary>
        ///置于回收箱的客户
        /// </summary>
        public static IDal.Crm.IClientDelete CreateClientDelete()
        {
            // Resolves to X.Crm.ClientDelete, a separate class from Client with its own interface.
            string ClassNamespace = path + ".Crm.ClientDelete";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IClientDelete.
            return (IDal.Crm.IClientDelete)objType;
        }

        #endregion

        #region 问题管理

        /// <summary>
        /// 问题管理
        /// </summary>
        public static IDal.Crm.IQuestion CreateProblem()
        {
            // CreateProblem loads the class Question, giving X.Crm.Question. The string follows
            // the class name, not the method name.
            string ClassNamespace = path + ".Crm.Question";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IQuestion, or null if the class is absent.
            return (IDal.Crm.IQuestion)objType;
        }

        /// <summary>
        /// 问题类型
        /// </summary>
        public static IDal.Crm.IQuestionType CreateQuestionType()
        {
            // Resolves to X.Crm.QuestionType.
            string ClassNamespace = path + ".Crm.QuestionType";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IQuestionType.
            return (IDal.Crm.IQuestionType)objType;
        }

        /// <summary>
        /// 回复历史记录
        /// </summary>
        public static IDal.Crm.IReply CreateReply()
        {
            // Resolves to X.Crm.Reply.
            string ClassNamespace = path + ".Crm.Reply";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IReply.
            return (IDal.Crm.IReply)objType;
        }

        /// <summary>
        /// 委托记录
        /// </summary>
        public static IDal.Crm.IQuestionAllot CreateQuestionAllot()
        {
            // Resolves to X.Crm.QuestionAllot.
            string ClassNamespace = path + ".Crm.QuestionAllot";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IQuestionAllot.
            return (IDal.Crm.IQuestionAllot)objType;
        }
        #endregion

        #region 标签类的反射构造方法
        /// <summary>
        /// 标签类的反射构造方法
        /// </summary>
        public static IDal.TemplateProc.ILabelProc LabelCode()
        {
            // LabelCode loads the class LabelSql under the TemplateProc segment, giving
            // X.TemplateProc.LabelSql.
            string ClassNamespace = path + ".TemplateProc.LabelSql";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ILabelProc. LabelSql must implement it, or this line throws
            // InvalidCastException.
            return (IDal.TemplateProc.ILabelProc)objType;
        }
        #endregion

        #region 静态标签类的反射构造方法
        /// <summary>
        /// 静态标签类的反射构造方法
        /// </summary>
        public static IDal.TemplateProc.IStaticLabelProc StaticLabelCode()
        {
            // Resolves to X.TemplateProc.StaticLabelSql. Matching is exact, so this never returns
            // the LabelSql class above.
            string ClassNamespace = path + ".TemplateProc.StaticLabelSql";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IStaticLabelProc.
            return (IDal.TemplateProc.IStaticLabelProc)objType;
        }
        #endregion

        #region 标签管理类的反射构造方法
        /// <summary>
        /// 标签管理类的反射构造方法
        /// </summary>
        public static IDal.TemplateProc.ILabelManage CreateLabelManage()
        {
            // Resolves to X.TemplateProc.LabelManage.
            string ClassNamespace = path + ".TemplateProc.LabelManage";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ILabelManage, or null when missing.
            return (IDal.TemplateProc.ILabelManage)objType;
        }
        #endregion

        #region 包含文件管理类的反射构造方法
        /// <summary>
        /// 生成包含文件管理类的实例化对象
        /// </summary>
        public static DradeZo.IDal.Templates.IIncludeFile CreateIncludeFile()
        {
            // The return type is written with the full DradeZo.IDal prefix, but the cast uses
            // IDal. Both name the same interface, because the factory's namespace is
            // DradeZo.DalFactory.
            string ClassNamespace = path + ".Templates.IncludeFile";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // With WebDAL = X the looked-up name is X.Templates.IncludeFile, using the Templates
            // segment rather than TemplateProc.
            return (IDal.Templates.IIncludeFile)objType;
        }
        #endregion

        #region 附件类的反射构造方法
        /// <summary>
        /// 附件类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IFiles CreateFiles()
        {
            // Attachment and utility classes use the Accessories segment, so WebDAL = X gives
            // X.Accessories.Files.
            string ClassNamespace = path + ".Accessories.Files";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IFiles.
            return (IDal.Accessories.IFiles)objType;
        }

        /// <summary>
        /// 支付记录类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IPaymentLog CreatePaymentLog()
        {
            // Resolves to X.Accessories.PaymentLog.
            string ClassNamespace = path + ".Accessories.PaymentLog";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IPaymentLog, one new instance per call.
            return (IDal.Accessories.IPaymentLog)objType;
        }

        /// <summary>
        /// 下载镜像类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IDownServer CreateDownServer()
        {
            // Resolves to X.Accessories.DownServer.
            string ClassNamespace = path + ".Accessories.DownServer";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IDownServer.
            return (IDal.Accessories.IDownServer)objType;
        }


        /// <summary>
        /// 省市地区类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IRegion CreateRegion()
        {
            // Resolves to X.Accessories.Region.
            string ClassNamespace = path + ".Accessories.Region";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IRegion, or null if absent.
            return (IDal.Accessories.IRegion)objType;
        }
        #region 作者来源管理
        /// <summary>
        /// 作者类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IAuthor CreateAuthorInfo()
        {
            // CreateAuthorInfo loads the class Author, giving X.Accessories.Author.
            string ClassNamespace = path + ".Accessories.Author";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IAuthor.
            return (IDal.Accessories.IAuthor)objType;
        }
        /// <summary>
        /// 来源类的反射构造方法
        /// </summary>
        public static IDal.Accessories.ISource CreateSourceInfo()
        {
            // CreateSourceInfo loads the class Source, giving X.Accessories.Source.
            string ClassNamespace = path + ".Accessories.Source";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ISource.
            return (IDal.Accessories.ISource)objType;
        }
        #endregion

        /// <summary>
        /// 银行类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IBank CreateBank()
        {
            // Resolves to X.Accessories.Bank.
            string ClassNamespace = path + ".Accessories.Bank";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IBank.
            return (IDal.Accessories.IBank)objType;
        }



        /// <summary>
        /// 支付平台类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IPayPlatform CreatePayPlatform()
        {
            // Resolves to X.Accessories.PayPlatform.
            string ClassNamespace = path + ".Accessories.PayPlatform";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IPayPlatform, or null when that class is missing.
            return (IDal.Accessories.IPayPlatform)objType;
        }


        /// <summary>
        /// 生成下载错误管理类的实例化对象
        /// </summary>
        public static IDal.Accessories.IDownloadError CreateDownloadError()
        {
            // Resolves to X.Accessories.DownloadError.
            string ClassNamespace = path + ".Accessories.DownloadError";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IDownloadError.
            return (IDal.Accessories.IDownloadError)objType;
        }

        /// <summary>
        /// 生成短消息管理类的实例化对象
        /// </summary>
        public static IDal.Accessories.IMessage CreateMessage()
        {
            // Resolves to X.Accessories.Message.
            string ClassNamespace = path + ".Accessories.Message";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IMessage.
            return (IDal.Accessories.IMessage)objType;
        }

        /// <summary>
        /// 关键字替换类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IKeywords CreateKeywords()
        {
            // Resolves to X.Accessories.Keywords.
            string ClassNamespace = path + ".Accessories.Keywords";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IKeywords.
            return (IDal.Accessories.IKeywords)objType;
        }

        /// <summary>
        /// 关键字替换类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IWordReplace CreateWordReplace()
        {
            // Resolves to X.Accessories.WordReplace, a different class from Keywords although both
            // carry the same summary.
            string ClassNamespace = path + ".Accessories.WordReplace";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IWordReplace.
            return (IDal.Accessories.IWordReplace)objType;
        }

        /// <summary>
        /// 模版选项类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IChoiceset CreateChoiceset()
        {
            // Resolves to X.Accessories.Choiceset.
            string ClassNamespace = path + ".Accessories.Choiceset";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IChoiceset.
            return (IDal.Accessories.IChoiceset)objType;
        }

        /// <summary>
        /// 卡号密码管理类的反射构造方法
        /// </summary>
        public static IDal.Accessories.ICards CreateCards()
        {
            // Resolves to X.Accessories.Cards.
            string ClassNamespace = path + ".Accessories.Cards";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICards, a new object per call.
            return (IDal.Accessories.ICards)objType;
        }

        /// <summary>
        /// 收藏管理类的反射构造方法
        /// </summary>
        public static IDal.Accessories.IFavorite CreateFavorite()
        {
            // Resolves to X.Accessories.Favorite.
            string ClassNamespace = path + ".Accessories.Favorite";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IFavorite.
            return (IDal.Accessories.IFavorite)objType;
        }

        /// <summary>
        /// Follows the same steps as the methods around it. With WebDAL = X it returns a new
        /// X.Accessories.BankrollItem as IBankrollItem, or null when the assembly has no class of
        /// that name.
        /// </summary>
        public static IDal.Accessories.IBankrollItem CreateBankrollItem()
        {
            // The type name is the full X.Accessories.BankrollItem. A short name alone would not
            // be found by CreateInstance.
            string ClassNamespace = path + ".Accessories.BankrollItem";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Throws InvalidCastException if BankrollItem exists but does not implement
            // IBankrollItem.
            return (IDal.Accessories.IBankrollItem)objType;
        }
        #endregion

        #region 广告管理

        /// <summary>
        /// 生成广告位管理类的实例化对象
        /// </summary>
        public static IDal.AD.IADZone CreateAdZone()
        {
            // Advertising classes use the AD segment in upper case. Since the lookup is
            // case-sensitive, a namespace spelled Ad would not match; with WebDAL = X the name is
            // X.AD.ADZone.
            string ClassNamespace = path + ".AD.ADZone";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IADZone.
            return (IDal.AD.IADZone)objType;
        }

        /// <summary>
        /// 生成广告管理类的实例化对象
        /// </summary>
        public static IDal.AD.IAdvertisement CreateAdvertisement()
        {
            // Resolves to X.AD.Advertisement.
            string ClassNamespace = path + ".AD.Advertisement";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IAdvertisement, or null if not found.
            return (IDal.AD.IAdvertisement)objType;
        }

        #endregion

        #region 统计管理

        /// <summary>
        /// 生成统计管理类的实例化对象
        /// </summary>
        public static IDal.Analytics.ICounter CreateCounter()
        {
            // Statistics classes use the Analytics segment, giving X.Analytics.Counter.
            string ClassNamespace = path + ".Analytics.Counter";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICounter.
            return (IDal.Analytics.ICounter)objType;
        }

        /// <summary>
        /// 生成IP地址库类的实例化对象
        /// </summary>
        public static IDal.Analytics.IIPStorage CreateIPStorage()
        {
            // Resolves to X.Analytics.IPStorage.
            string ClassNamespace = path + ".Analytics.IPStorage";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IIPStorage.
            return (IDal.Analytics.IIPStorage)objType;
        }

        /// <summary>
        /// 生成统计报表管理类的实例化对象
        /// </summary>
        public static IDal.Analytics.ITimeReport CreateTimeReport(string statName)
        {
            // The caller's string completes the type name. With WebDAL = X and statName = Y it is
            // X.Analytics.Report.Y. A null statName concatenates as empty, giving
            // X.Analytics.Report., which names no type, so the method returns null. A statName
            // containing dots reaches classes in deeper namespaces under Report.
            string ClassNamespace = path + ".Analytics.Report." + statName;
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // CreateUserDataReport builds names from the same prefix, so the interface cast is
            // what separates the two: a class under Report that does not implement ITimeReport
            // throws InvalidCastException here.
            return (IDal.Analytics.ITimeReport)objType;
        }

        /// <summary>
        /// 生成统计报表管理类的实例化对象
        /// </summary>
        public static IDal.Analytics.IUserDataReport CreateUserDataReport(string statName)
        {
            // Same construction as CreateTimeReport: X.Analytics.Report. followed by statName,
            // with null or an unknown name leading to a null result.
            string ClassNamespace = path + ".Analytics.Report." + statName;
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // The named class must implement IUserDataReport. Passing a name meant for
            // CreateTimeReport fails this cast unless that class implements both interfaces.
            return (IDal.Analytics.IUserDataReport)objType;
        }
        /// <summary>
        /// 生成统计报表管理类的实例化对象
        /// </summary>
        public static IDal.Analytics.IOtherReport CreateOtherReport()
        {
            // Unlike the two methods above, the class name here is fixed, giving
            // X.Analytics.Report.OtherReport, so no argument is needed.
            string ClassNamespace = path + ".Analytics.Report.OtherReport";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IOtherReport.
            return (IDal.Analytics.IOtherReport)objType;
        }
        #endregion

        #region 调查管理

        /// <summary>
        /// 生成调查万能管理类的实例化对象
        /// </summary>
        public static IDal.Survey.ISurveyManager CreateSurvey()
        {
            // Survey classes use the Survey segment, giving X.Survey.SurveyManager.
            string ClassNamespace = path + ".Survey.SurveyManager";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ISurveyManager, a new object each call.
            return (IDal.Survey.ISurveyManager)objType;
        }
        /// <summary>
        /// 生成调查字段管理类的实例化对象
        /// </summary>
        public static IDal.Survey.ISurveyField CreateSurveyField()
        {
            // Resolves to X.Survey.SurveyField.
            string ClassNamespace = path + ".Survey.SurveyField";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ISurveyField.
            return (IDal.Survey.ISurveyField)objType;
        }
        /// <summary>
        /// 生成调查投票管理类的实例化对象
        /// </summary>
        public static IDal.Survey.ISurveyVote CreateSurveyVote()
        {
            // Resolves to X.Survey.SurveyVote, separate from the Votes class under Contents.
            string ClassNamespace = path + ".Survey.SurveyVote";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ISurveyVote.
            return (IDal.Survey.ISurveyVote)objType;
        }
        /// <summary>
        /// 生成调查记录管理类的实例化对象
        /// </summary>
        public static IDal.Survey.ISurveyRecord CreateSurveyRecord()
        {
            // Resolves to X.Survey.SurveyRecord.
            string ClassNamespace = path + ".Survey.SurveyRecord";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ISurveyRecord, or null if absent.
            return (IDal.Survey.ISurveyRecord)objType;
        }
        /// <summary>
        /// 生成调查创建管理类的实例化对象
        /// </summary>
        public static IDal.Survey.ISurveyCreate CreateSurveyCreate()
        {
            // Resolves to X.Survey.SurveyCreate.
            string ClassNamespace = path + ".Survey.SurveyCreate";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ISurveyCreate.
            return (IDal.Survey.ISurveyCreate)objType;
        }

        #endregion

        #region 会员流水帐

        /// <summary>
        /// 创建会员流水帐实例化对象
        /// </summary>
        public static IDal.UserManage.IUserMoney CreateUserMoneyCreate()
        {
            // The method name ends in Create, but the class is UserMoney, giving
            // X.UserManage.UserMoney.
            string ClassNamespace = path + ".UserManage.UserMoney";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IUserMoney.
            return (IDal.UserManage.IUserMoney)objType;
        }

        /// <summary>
        /// 创建会员积分流水帐实例化对象
        /// </summary>
        public static IDal.UserManage.IUserPoint CreateUserPointCreate()
        {
            // Resolves to X.UserManage.UserPoint, distinct from the UserPointLog class loaded
            // earlier.
            string ClassNamespace = path + ".UserManage.UserPoint";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IUserPoint.
            return (IDal.UserManage.IUserPoint)objType;
        }

        /// <summary>
        /// 创建会员天数流水帐实例化对象
        /// </summary>
        public static IDal.UserManage.IUserDate CreateUserDateCreate()
        {
            // Resolves to X.UserManage.UserDate.
            string ClassNamespace = path + ".UserManage.UserDate";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as IUserDate, or null if the class is missing.
            return (IDal.UserManage.IUserDate)objType;
        }

        #endregion

        #region 采集系统
        /// <summary>
        /// 生成采集历史管理类的实例化对象
        /// </summary>
        public static IDal.Collection.ICollectionHistory CreateCollectionHistory()
        {
            // Collection classes use the Collection segment, giving
            // X.Collection.CollectionHistory.
            string ClassNamespace = path + ".Collection.CollectionHistory";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICollectionHistory.
            return (IDal.Collection.ICollectionHistory)objType;
        }

        /// <summary>
        /// 生成采集项管理类的实例化对象
        /// </summary>
        public static IDal.Collection.ICollectionItem CreateCollectionItem()
        {
            // Resolves to X.Collection.CollectionItem.
            string ClassNamespace = path + ".Collection.CollectionItem";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICollectionItem.
            return (IDal.Collection.ICollectionItem)objType;
        }
        /// <summary>
        /// 生成采集字段规则管理类的实例化对象
        /// </summary>
        public static IDal.Collection.ICollectionFieldRules CreateCollectionFieldRules()
        {
            // Resolves to X.Collection.CollectionFieldRules.
            string ClassNamespace = path + ".Collection.CollectionFieldRules";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICollectionFieldRules.
            return (IDal.Collection.ICollectionFieldRules)objType;
        }
        /// <summary>
        /// 生成采集项规则管理类的实例化对象
        /// </summary>
        public static IDal.Collection.ICollectionFilterRules CreateCollectionFilterRules()
        {
            // Resolves to X.Collection.CollectionFilterRules.
            string ClassNamespace = path + ".Collection.CollectionFilterRules";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICollectionFilterRules, or null when missing.
            return (IDal.Collection.ICollectionFilterRules)objType;
        }
        /// <summary>
        /// 生成采集列表规则管理类的实例化对象
        /// </summary>
        public static IDal.Collection.ICollectionListRules CreateCollectionListRules()
        {
            // Resolves to X.Collection.CollectionListRules.
            string ClassNamespace = path + ".Collection.CollectionListRules";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICollectionListRules.
            return (IDal.Collection.ICollectionListRules)objType;
        }
        /// <summary>
        /// 生成采集列表翻页规则管理类的实例化对象
        /// </summary>
        public static IDal.Collection.ICollectionPagingRules CreateCollectionPagingRules()
        {
            // Resolves to X.Collection.CollectionPagingRules.
            string ClassNamespace = path + ".Collection.CollectionPagingRules";
            //把*.dll当作程序集装载到System.Reflection.Assembly
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            // Returned as ICollectionPagingRules. Like every method here, it creates a new object
            // per call and keeps no reference to it.
            return (IDal.Collection.ICollectionPagingRules)objType;
        }
        #endregion
    }
}
