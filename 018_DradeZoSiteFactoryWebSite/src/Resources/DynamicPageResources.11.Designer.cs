namespace Resources {
    internal partial class DynamicPageResources {

		/// <summary>
		///   查找类似 请选择顺延的会员组类型： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_Localize12 {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize12", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 补充余额： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_Localize2 {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 会员组期限： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_Localize3 {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 剩余期限： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_Localize4 {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize4", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 补充天数： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_Localize5 {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize5", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 天。 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_Localize6 {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize6", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 约可兑换为： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_Localize7 {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize7", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 &lt;b&gt;注：&lt;/b&gt;{0} 账户余额折算为未成为当前会员组期间的等值会员组期限，以天为单位。 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_Localize8 {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize8", resourceCulture);
			}
		}
		
		internal static string User_Info_ExchangeValidDate_Localize9 {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize9", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 余额兑换会员组期限 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_Page {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 {0}： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_Remark {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_Remark", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 兑换会员组期限成功! 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_SuccessMsg {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_SuccessMsg", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 会员组期限必须是数字 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_ValgUserExp {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_ValgUserExp", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 兑换余额必须是数字 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_ValrMoney {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_ValrMoney", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 请选择顺延的会员组期限时间 的本地化字符串。
		/// </summary>
		internal static string User_Info_ExchangeValidDate_ValrUserExp {
			get {
				return ResourceManager.GetString("User_Info_ExchangeValidDate_ValrUserExp", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 提交 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_EBtnSubmit {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_EBtnSubmit", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您还没有登陆或者您没有足够权限浏览本页面！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_ErrorPurview {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_ErrorPurview", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 地理位置 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_LblCultureName {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_LblCultureName", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 男 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_ListItem {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_ListItem", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 女 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_ListItem2 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_ListItem2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 保密 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_ListItem3 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_ListItem3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 基本资料 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize1 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize1", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 个性签名： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize10 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize10", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 办公电话： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize11 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize11", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 昵称： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize12 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize12", resourceCulture);
			}
		}
        
        /// <summary>
        ///   查找类似 性别： 的本地化字符串。
        /// </summary>
        internal static string User_Info_ModifyInfo_Localize123 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize123", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 邮编： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize13 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize13", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 个人邮箱： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize14 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize14", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 单位邮箱： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize15 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize15", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 QQ： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize17 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize17", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 MSN： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize18 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize18", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 Skype： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize19 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize19", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 联系资料 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize2 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 阿里旺旺： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize20 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize20", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 博客地址： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize21 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize21", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 技能专长： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize22 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize22", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 工作经历： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize23 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize23", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 自我介绍： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize24 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize24", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 我的看法： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize25 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize25", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 更多资料 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize26 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize26", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 头像 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize27 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize27", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 婚姻状态： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize28 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize28", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 爱好兴趣： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize3 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 居住地址： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize4 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize4", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 身份证号码： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize5 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize5", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 工作单位： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize6 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize6", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 职务： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize7 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize7", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 公司地址： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize8 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize8", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 个人简介： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Localize9 {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Localize9", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您还没有登陆或者您没有足够权限修改资料！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_MsgErrModify {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_MsgErrModify", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 资料修改成功。 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_MsgModify {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_MsgModify", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 修改资料 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Page {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 目前只能上传格式为gif、jpg、jpeg、png或bmp格式的文件！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_RegMsg {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_RegMsg", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 点击查看大图 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_showphoto {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_showphoto", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 单位邮箱格式不正确 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_ValrEmail {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_ValrEmail", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您访问的页面出现未知错误！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_ValrQuestion {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_ValrQuestion", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 个人邮箱格式不正确 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyInfo_Vmail {
			get {
				return ResourceManager.GetString("User_Info_ModifyInfo_Vmail", resourceCulture);
			}
		}

		/// <summary>
		///   查找类似 您还没有登陆或者您没有足够权限浏览本页面！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_ModifyPassword_ErrorPurview {
			get {
				return ResourceManager.GetString("User_Info_ModifyPassword_ErrorPurview", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 提交 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_EBtnSubmit {
			get {
				return ResourceManager.GetString("User_Info_Password_EBtnSubmit", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 密码长度必须在6到20之间 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_ErrMsgOldPwd {
			get {
				return ResourceManager.GetString("User_Info_Password_ErrMsgOldPwd", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 确认密码长度必须在6到20之间 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_ErrMsgPwd {
			get {
				return ResourceManager.GetString("User_Info_Password_ErrMsgPwd", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 当前登录密码： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_Localize1 {
			get {
				return ResourceManager.GetString("User_Info_Password_Localize1", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 新登录密码： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_Localize2 {
			get {
				return ResourceManager.GetString("User_Info_Password_Localize2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 确认登录密码： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_Localize3 {
			get {
				return ResourceManager.GetString("User_Info_Password_Localize3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 申请原因： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_Localize4 {
			get {
				return ResourceManager.GetString("User_Info_Password_Localize4", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 请输入您的问题和要求，以便我们审核后及时为您处理。 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_Localize5 {
			get {
				return ResourceManager.GetString("User_Info_Password_Localize5", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 修改登录密码 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_Page {
			get {
				return ResourceManager.GetString("User_Info_Password_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 密码长度必须在6到20之间 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_RegularExpressionPassword {
			get {
				return ResourceManager.GetString("User_Info_Password_RegularExpressionPassword", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 请输入确认密码 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_RequiredFieldValidatorTxtConfirmPassword {
			get {
				return ResourceManager.GetString("User_Info_Password_RequiredFieldValidatorTxtConfirmPassword", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 修改登录密码成功！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_SuccessMsg {
			get {
				return ResourceManager.GetString("User_Info_Password_SuccessMsg", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 密码长度必须在6到20之间 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_ValrPassword {
			get {
				return ResourceManager.GetString("User_Info_Password_ValrPassword", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 请输入修改登录密码原因，以便管理员核实！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_Password_ValrReason {
			get {
				return ResourceManager.GetString("User_Info_Password_ValrReason", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 时间： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PaymentLog_BoundField1 {
			get {
				return ResourceManager.GetString("User_Info_PaymentLog_BoundField1", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 摘要： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PaymentLog_BoundField2 {
			get {
				return ResourceManager.GetString("User_Info_PaymentLog_BoundField2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 支出： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PaymentLog_BoundField3 {
			get {
				return ResourceManager.GetString("User_Info_PaymentLog_BoundField3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 收入： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PaymentLog_BoundField4 {
			get {
				return ResourceManager.GetString("User_Info_PaymentLog_BoundField4", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 余额： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PaymentLog_BoundField5 {
			get {
				return ResourceManager.GetString("User_Info_PaymentLog_BoundField5", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 备注： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PaymentLog_BoundField6 {
			get {
				return ResourceManager.GetString("User_Info_PaymentLog_BoundField6", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您还没有登陆或者您没有足够权限浏览本页面！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_PaymentLog_ErrorPurview {
			get {
				return ResourceManager.GetString("User_Info_PaymentLog_ErrorPurview", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 余额变动日志： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PaymentLog_Page {
			get {
				return ResourceManager.GetString("User_Info_PaymentLog_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 *{0} 详见日志中心 的本地化字符串。
		/// </summary>
		internal static string User_Info_PaymentLog_TemplateField1 {
			get {
				return ResourceManager.GetString("User_Info_PaymentLog_TemplateField1", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 ￥{0}元 的本地化字符串。
		/// </summary>
		internal static string User_Info_PaymentLog_TemplateField2 {
			get {
				return ResourceManager.GetString("User_Info_PaymentLog_TemplateField2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 保存修改 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_EBtnSubmit {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_EBtnSubmit", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 意见长度必须在6到100之间 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_ErrMsgClose {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_ErrMsgClose", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 密码长度必须在6到20之间 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_ErrMsgOldPwd {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_ErrMsgOldPwd", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 重复密码长度必须在6到20之间 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_ErrMsgPwd {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_ErrMsgPwd", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您还没有登陆或者您没有足够权限浏览本页面！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_ErrorPurview {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_ErrorPurview", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 原登录密码： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_Localize1 {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_Localize1", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 新登录密码： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_Localize2 {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_Localize2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 重复登录密码： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_Localize3 {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_Localize3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 关闭意见： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_Localize4 {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_Localize4", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 请输入您要关闭您的帐号的理由以便管理员处理。 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_Localize5 {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_Localize5", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 修改支付密码 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_Page {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 密码长度必须在6到20之间 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_RegularExpressionPassword {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_RegularExpressionPassword", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 请输入重复密码 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_RequiredFieldValidatorTxtConfirmPassword {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_RequiredFieldValidatorTxtConfirmPassword", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 成功修改支付密码 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_SuccessMsg {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_SuccessMsg", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 关闭会员操作申请已被提交您的要求将由管理员处理，请耐心等待！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_SuccessMsgs {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_SuccessMsgs", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 密码长度必须在6到20之间 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_ValrPassword {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_ValrPassword", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 请输入关闭会员操作的理由，以便管理员核实 的本地化字符串。
		/// </summary>
		internal static string User_Info_PayPassword_ValrReason {
			get {
				return ResourceManager.GetString("User_Info_PayPassword_ValrReason", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 返回 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Backto {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Backto", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您还没有登陆！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_ErrMsg {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_ErrMsg", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 变动类型：{0} 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Income {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Income", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 操作时间： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Localize1 {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Localize1", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 收入/支出： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Localize2 {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Localize2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 积分余额： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Localize3 {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Localize3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 操作备注： 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Localize4 {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Localize4", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 继续浏览 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Localize6 {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Localize6", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 打印本页 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Localize8 {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Localize8", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 返回 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Localize9 {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Localize9", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 积分记录详情 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Page {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 支出{0}分 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLogDetail_Payout {
			get {
				return ResourceManager.GetString("User_Info_PointLogDetail_Payout", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您还没有登陆或者您没有足够权限浏览本页面！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLog_ErrorPurview {
			get {
				return ResourceManager.GetString("User_Info_PointLog_ErrorPurview", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 积分变动日志 的本地化字符串。
		/// </summary>
		internal static string User_Info_PointLog_Page {
			get {
				return ResourceManager.GetString("User_Info_PointLog_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您还没有登陆或者您没有足够权限浏览本页面！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_Rechange_ErrorPurview {
			get {
				return ResourceManager.GetString("User_Info_Rechange_ErrorPurview", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户余额： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_Abs {
			get {
				return ResourceManager.GetString("User_Info_Recharge_Abs", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户余额： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_Balance {
			get {
				return ResourceManager.GetString("User_Info_Recharge_Balance", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户余额兑换期限约{0}天，账户积分兑换期限约{1}天 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_BalanceValidNum {
			get {
				return ResourceManager.GetString("User_Info_Recharge_BalanceValidNum", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充   值 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_BtnSave {
			get {
				return ResourceManager.GetString("User_Info_Recharge_BtnSave", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值卡号： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_CardNum {
			get {
				return ResourceManager.GetString("User_Info_Recharge_CardNum", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 卡号： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_CardNum2 {
			get {
				return ResourceManager.GetString("User_Info_Recharge_CardNum2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 失效日期： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_EndDate {
			get {
				return ResourceManager.GetString("User_Info_Recharge_EndDate", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值卡余额必须是数字 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_ErrAbate {
			get {
				return ResourceManager.GetString("User_Info_Recharge_ErrAbate", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值卡被使用 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_ErrAleadyused {
			get {
				return ResourceManager.GetString("User_Info_Recharge_ErrAleadyused", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值卡用来充点卡 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_ErrCard {
			get {
				return ResourceManager.GetString("User_Info_Recharge_ErrCard", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 操作失败！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_ErrMsg {
			get {
				return ResourceManager.GetString("User_Info_Recharge_ErrMsg", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户余额不足，充值额度必须在{0}元到{1}元之间 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_ErrMsgFund {
			get {
				return ResourceManager.GetString("User_Info_Recharge_ErrMsgFund", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值面额： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_Fund {
			get {
				return ResourceManager.GetString("User_Info_Recharge_Fund", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值卡用户组： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_GroupName {
			get {
				return ResourceManager.GetString("User_Info_Recharge_GroupName", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值管理 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_Localize1 {
			get {
				return ResourceManager.GetString("User_Info_Recharge_Localize1", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户充值 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_Localize2 {
			get {
				return ResourceManager.GetString("User_Info_Recharge_Localize2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值卡号： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_Localize3 {
			get {
				return ResourceManager.GetString("User_Info_Recharge_Localize3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 金额： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_Money {
			get {
				return ResourceManager.GetString("User_Info_Recharge_Money", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 余额充值 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_Page {
			get {
				return ResourceManager.GetString("User_Info_Recharge_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户期限： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_Period {
			get {
				return ResourceManager.GetString("User_Info_Recharge_Period", resourceCulture);
			}
		}

		/// <summary>
		///   查找类似 账户积分： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_PointNum {
			get {
				return ResourceManager.GetString("User_Info_Recharge_PointNum", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户优惠分： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_PrevenientPoint {
			get {
				return ResourceManager.GetString("User_Info_Recharge_PrevenientPoint", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户余额兑换优惠分期限约{0}天，账户积分兑换优惠分期限约{1}天 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_PrevenientValidNum {
			get {
				return ResourceManager.GetString("User_Info_Recharge_PrevenientValidNum", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值成功！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_SuccessMsg {
			get {
				return ResourceManager.GetString("User_Info_Recharge_SuccessMsg", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 升级资费： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_UpgradeMsg {
			get {
				return ResourceManager.GetString("User_Info_Recharge_UpgradeMsg", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户期限： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_ValidNum {
			get {
				return ResourceManager.GetString("User_Info_Recharge_ValidNum", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户期限日期： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_ValidNumDate {
			get {
				return ResourceManager.GetString("User_Info_Recharge_ValidNumDate", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 账户期限类型： 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_ValidNumType {
			get {
				return ResourceManager.GetString("User_Info_Recharge_ValidNumType", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值卡号不能为空 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_ValrCardNum {
			get {
				return ResourceManager.GetString("User_Info_Recharge_ValrCardNum", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 充值卡密码不能为空 的本地化字符串。
		/// </summary>
		internal static string User_Info_Recharge_ValrPwd {
			get {
				return ResourceManager.GetString("User_Info_Recharge_ValrPwd", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 返回 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLogDetail_Backto {
			get {
				return ResourceManager.GetString("User_Info_ValidLogDetail_Backto", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 变动类型：{0} 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLogDetail_IncomePayOut {
			get {
				return ResourceManager.GetString("User_Info_ValidLogDetail_IncomePayOut", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 操作时间： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLogDetail_Localize1 {
			get {
				return ResourceManager.GetString("User_Info_ValidLogDetail_Localize1", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 收入/支出： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLogDetail_Localize2 {
			get {
				return ResourceManager.GetString("User_Info_ValidLogDetail_Localize2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 剩余会员组期限： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLogDetail_Localize3 {
			get {
				return ResourceManager.GetString("User_Info_ValidLogDetail_Localize3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 操作备注： 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLogDetail_Localize4 {
			get {
				return ResourceManager.GetString("User_Info_ValidLogDetail_Localize4", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 继续浏览 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLogDetail_Localize5 {
			get {
				return ResourceManager.GetString("User_Info_ValidLogDetail_Localize5", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 无 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLogDetail_NoNote {
			get {
				return ResourceManager.GetString("User_Info_ValidLogDetail_NoNote", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 会员组期限变动详情 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLogDetail_Page {
			get {
				return ResourceManager.GetString("User_Info_ValidLogDetail_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您还没有登陆或者您没有足够权限浏览本页面！ 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLog_ErrorPurview {
			get {
				return ResourceManager.GetString("User_Info_ValidLog_ErrorPurview", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 会员组期限变动日志 的本地化字符串。
		/// </summary>
		internal static string User_Info_ValidLog_Page {
			get {
				return ResourceManager.GetString("User_Info_ValidLog_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 双重验证 的本地化字符串。
		/// </summary>
		internal static string User_Login_Authentication {
			get {
				return ResourceManager.GetString("User_Login_Authentication", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 版权64位 的本地化字符串。
		/// </summary>
		internal static string User_Login_Edition {
			get {
				return ResourceManager.GetString("User_Login_Edition", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 登录失败，服务器正在连接，请稍后再试 的本地化字符串。
		/// </summary>
		internal static string User_Login_ErrLogin {
			get {
				return ResourceManager.GetString("User_Login_ErrLogin", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 登录失败，验证码错误 的本地化字符串。
		/// </summary>
		internal static string User_Login_ErrValidate {
			get {
				return ResourceManager.GetString("User_Login_ErrValidate", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 请选择身份 的本地化字符串。
		/// </summary>
		internal static string User_Login_ListItem {
			get {
				return ResourceManager.GetString("User_Login_ListItem", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 我是会员 的本地化字符串。
		/// </summary>
		internal static string User_Login_ListItem2 {
			get {
				return ResourceManager.GetString("User_Login_ListItem2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 我是企业用户 的本地化字符串。
		/// </summary>
		internal static string User_Login_ListItem3 {
			get {
				return ResourceManager.GetString("User_Login_ListItem3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 我是管理员 的本地化字符串。
		/// </summary>
		internal static string User_Login_ListItem4 {
			get {
				return ResourceManager.GetString("User_Login_ListItem4", resourceCulture);
			}
		}

		/// <summary>
		///   查找类似 10天内系统将保留您填写的登录密码。 的本地化字符串。
		/// </summary>
		internal static string User_Login_Localize2 {
			get {
				return ResourceManager.GetString("User_Login_Localize2", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 登录密码： 的本地化字符串。
		/// </summary>
		internal static string User_Login_Localize3 {
			get {
				return ResourceManager.GetString("User_Login_Localize3", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 验证码： 的本地化字符串。
		/// </summary>
		internal static string User_Login_Localize4 {
			get {
				return ResourceManager.GetString("User_Login_Localize4", resourceCulture);
			}
		}
		
		internal static string User_Login_Localize5 {
			get {
				return ResourceManager.GetString("User_Login_Localize5", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 身份验证： 的本地化字符串。
		/// </summary>
		internal static string User_Login_Localize6 {
			get {
				return ResourceManager.GetString("User_Login_Localize6", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 请检查用户名或密码是否输入有误。 的本地化字符串。
		/// </summary>
		internal static string User_Login_Mistake {
			get {
				return ResourceManager.GetString("User_Login_Mistake", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 会员登录 的本地化字符串。
		/// </summary>
		internal static string User_Login_Page {
			get {
				return ResourceManager.GetString("User_Login_Page", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您的账户已被锁定请与管理人员联系！ 的本地化字符串。
		/// </summary>
		internal static string User_Login_UserLocked {
			get {
				return ResourceManager.GetString("User_Login_UserLocked", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您的账户正在等待管理员验证！ 的本地化字符串。
		/// </summary>
		internal static string User_Login_UserWaitValidateByAdmin {
			get {
				return ResourceManager.GetString("User_Login_UserWaitValidateByAdmin", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您的账户正在等待邮箱验证！ 的本地化字符串。
		/// </summary>
		internal static string User_Login_UserWaitValidateByEmail {
			get {
				return ResourceManager.GetString("User_Login_UserWaitValidateByEmail", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您的账户正在等待您的移动号码通过认证 的本地化字符串。
		/// </summary>
		internal static string User_Login_UserWaitValidateByMobile {
			get {
				return ResourceManager.GetString("User_Login_UserWaitValidateByMobile", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 登录密码长度必须在6到20之间 的本地化字符串。
		/// </summary>
		internal static string User_Login_ValrPassword {
			get {
				return ResourceManager.GetString("User_Login_ValrPassword", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 用户名长度不符合 的本地化字符串。
		/// </summary>
		internal static string User_Login_ValrUserName {
			get {
				return ResourceManager.GetString("User_Login_ValrUserName", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 验证码长度错误 的本地化字符串。
		/// </summary>
		internal static string User_Login_ValrValidateCode {
			get {
				return ResourceManager.GetString("User_Login_ValrValidateCode", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 使用账户验证 的本地化字符串。
		/// </summary>
		internal static string User_Login_VcodeLogOn {
			get {
				return ResourceManager.GetString("User_Login_VcodeLogOn", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 您还没有登陆或者您没有足够权限浏览本页面！ 的本地化字符串。
		/// </summary>
		internal static string User_Message_MessageDraft_ErrorPurview {
			get {
				return ResourceManager.GetString("User_Message_MessageDraft_ErrorPurview", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 查看 的本地化字符串。
		/// </summary>
		internal static string User_Message_MessageManager1 {
			get {
				return ResourceManager.GetString("User_Message_MessageManager1", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 收件人： 的本地化字符串。
		/// </summary>
		internal static string User_Message_MessageManagerAddressee {
			get {
				return ResourceManager.GetString("User_Message_MessageManagerAddressee", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 发件人： 的本地化字符串。
		/// </summary>
		internal static string User_Message_MessageManagerAddresser {
			get {
				return ResourceManager.GetString("User_Message_MessageManagerAddresser", resourceCulture);
			}
		}
		
		/// <summary>
		///   查找类似 全部短消息 的本地化字符串。
		/// </summary>
		internal static string User_Message_MessageManagerAll {
			get {
				return ResourceManager.GetString("User_Message_MessageManagerAll", resourceCulture);
			}
		}
    }
}
