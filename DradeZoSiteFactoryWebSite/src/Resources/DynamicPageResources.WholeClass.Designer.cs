namespace Resources {
    /// <summary>
    ///   Represents a strongly typed resource class designed for use with dynamic pages. 
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder"
        , "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class DynamicPageResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance"
            , "CA1811:AvoidUncalledPrivateCode")]
        internal DynamicPageResources() 
        {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager 
        {
            get 
            {
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.DynamicPageResources", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture 
        {
            get 
            {
                return resourceCulture;
            }
            set 
            {
                resourceCulture = value;
            }
        }
        
        internal static string Ajax_ErrorCheckcode 
        {
            get 
            {
                return ResourceManager.GetString("Ajax_ErrorCheckcode", resourceCulture);
            }
        }
        
        internal static string Ajax_ErrorGetLabel 
        {
            get 
            {
                return ResourceManager.GetString("Ajax_ErrorGetLabel", resourceCulture);
            }
        }
        
        internal static string Ajax_ErrorUserPassWord 
        {
            get 
            {
                return ResourceManager.GetString("Ajax_ErrorUserPassWord", resourceCulture);
            }
        }
        
        internal static string Ajax_FailLogin 
        {
            get 
            {
                return ResourceManager.GetString("Ajax_FailLogin", resourceCulture);
            }
        }
        
        internal static string Ajax_IsNullOrEmpty 
        {
            get 
            {
                return ResourceManager.GetString("Ajax_IsNullOrEmpty", resourceCulture);
            }
        }
        
        internal static string Ajax_NullCheckcode 
        {
            get 
            {
                return ResourceManager.GetString("Ajax_NullCheckcode", resourceCulture);
            }
        }
        
        internal static string Ajax_NullName 
        {
            get 
            {
                return ResourceManager.GetString("Ajax_NullName", resourceCulture);
            }
        }
        
        internal static string Ajax_NullPageLabel 
        {
            get 
            {
                return ResourceManager.GetString("Ajax_NullPageLabel", resourceCulture);
            }
        }
        
        internal static string Ajax_NullPassword 
        {
            get 
            {
                return ResourceManager.GetString("Ajax_NullPassword", resourceCulture);
            }
        }
        
        internal static string Aliapy_UserShare_FaildSign {
            get {
                return ResourceManager.GetString("Aliapy_UserShare_FaildSign", resourceCulture);
            }
        }
        
        internal static string Alipay_UserShare_UnOpen {
            get {
                return ResourceManager.GetString("Alipay_UserShare_UnOpen", resourceCulture);
            }
        }
        
        internal static string Analytics_Counter_AllClickCount 
        {
            get {
                return ResourceManager.GetString("Analytics_Counter_AllClickCount", resourceCulture);
            }
        }
        
        internal static string Analytics_Counter_AllLookCount {
            get {
                return ResourceManager.GetString("Analytics_Counter_AllLookCount", resourceCulture);
            }
        }
        
        internal static string Analytics_Counter_AverageClick {
            get {
                return ResourceManager.GetString("Analytics_Counter_AverageClick", resourceCulture);
            }
        }
        
        internal static string Analytics_Counter_Count {
            get {
                return ResourceManager.GetString("Analytics_Counter_Count", resourceCulture);
            }
        }
        
        internal static string Analytics_Counter_OnCurrently {
            get {
                return ResourceManager.GetString("Analytics_Counter_OnCurrently", resourceCulture);
            }
        }
        
        internal static string Analytics_Counter_Other {
            get {
                return ResourceManager.GetString("Analytics_Counter_Other", resourceCulture);
            }
        }
        
        internal static string Analytics_Counter_TodayClick {
            get {
                return ResourceManager.GetString("Analytics_Counter_TodayClick", resourceCulture);
            }
        }
        
        internal static string Analytics_Counter_WriteORImport {
            get {
                return ResourceManager.GetString("Analytics_Counter_WriteORImport", resourceCulture);
            }
        }
        
        internal static string Analytics_Counter_YestClick {
            get {
                return ResourceManager.GetString("Analytics_Counter_YestClick", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_BoundField1 {
            get {
                return ResourceManager.GetString("Analytics_ShowOnline_BoundField1", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_BoundField2 {
            get {
                return ResourceManager.GetString("Analytics_ShowOnline_BoundField2", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_BoundField3 {
            get {
                return ResourceManager.GetString("Analytics_ShowOnline_BoundField3", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_EgvOnLine_ItemName 
        {
            get
            {
                return ResourceManager.GetString("Analytics_ShowOnline_EgvOnLine_ItemName", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_EgvOnLine_ItemUnit 
        {
            get
            {
                return ResourceManager.GetString("Analytics_ShowOnline_EgvOnLine_ItemUnit", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_Localize1 
        {
            get
            {
                return ResourceManager.GetString("Analytics_ShowOnline_Localize1", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_Localize2 
        {
            get
            {
                return ResourceManager.GetString("Analytics_ShowOnline_Localize2", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_Localize3 {
            get {
                return ResourceManager.GetString("Analytics_ShowOnline_Localize3", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_Page {
            get {
                return ResourceManager.GetString("Analytics_ShowOnline_Page", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_TemplateField1 {
            get {
                return ResourceManager.GetString("Analytics_ShowOnline_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_TemplateField2 {
            get {
                return ResourceManager.GetString("Analytics_ShowOnline_TemplateField2", resourceCulture);
            }
        }
        
        internal static string Analytics_ShowOnline_TemplateField3 {
            get {
                return ResourceManager.GetString("Analytics_ShowOnline_TemplateField3", resourceCulture);
            }
        }
        
        internal static string Analytics_StatOnline_Page 
        {
            get
            {
                return ResourceManager.GetString("Analytics_StatOnline_Page", resourceCulture);
            }
        }
        
        internal static string API_API_Response_CloseInterface {
            get {
                return ResourceManager.GetString("API_API_Response_CloseInterface", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorEmail {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorEmail", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorExistEmail {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorExistEmail", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorExistSameUser {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorExistSameUser", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorFailAmendAssociator {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorFailAmendAssociator", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorForbidRegist {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorForbidRegist", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorForbidUser {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorForbidUser", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorIsMatch {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorIsMatch", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorLogin {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorLogin", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorNoNote {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorNoNote", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorNoSafe {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorNoSafe", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorUserFail {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorUserFail", resourceCulture);
            }
        }
        
        internal static string API_API_Response_ErrorXML {
            get {
                return ResourceManager.GetString("API_API_Response_ErrorXML", resourceCulture);
            }
        }
        
        internal static string API_API_Response_FailRegister {
            get {
                return ResourceManager.GetString("API_API_Response_FailRegister", resourceCulture);
            }
        }
        
        internal static string API_API_Response_NotExistUser {
            get {
                return ResourceManager.GetString("API_API_Response_NotExistUser", resourceCulture);
            }
        }
        
        internal static string API_API_Response_RegisterCount {
            get {
                return ResourceManager.GetString("API_API_Response_RegisterCount", resourceCulture);
            }
        }
        
        internal static string API_API_Response_RegisterMoney {
            get {
                return ResourceManager.GetString("API_API_Response_RegisterMoney", resourceCulture);
            }
        }
        
        internal static string API_API_Response_RegisterTime {
            get {
                return ResourceManager.GetString("API_API_Response_RegisterTime", resourceCulture);
            }
        }
        
        internal static string API_API_Response_RegisterVerify {
            get {
                return ResourceManager.GetString("API_API_Response_RegisterVerify", resourceCulture);
            }
        }
        
        internal static string Category_ErrorPopedom {
            get {
                return ResourceManager.GetString("Category_ErrorPopedom", resourceCulture);
            }
        }
        
        internal static string Category_NoLogin {
            get {
                return ResourceManager.GetString("Category_NoLogin", resourceCulture);
            }
        }
        
        internal static string Category_NoSetTemplate {
            get {
                return ResourceManager.GetString("Category_NoSetTemplate", resourceCulture);
            }
        }
        
        internal static string Category_NotExistNode {
            get {
                return ResourceManager.GetString("Category_NotExistNode", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_AddTitle {
            get {
                return ResourceManager.GetString("Comment_AddComment_AddTitle", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_BtnSubmit {
            get {
                return ResourceManager.GetString("Comment_AddComment_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_ErrorCannotComment {
            get {
                return ResourceManager.GetString("Comment_AddComment_ErrorCannotComment", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_ErrorChooseCote {
            get {
                return ResourceManager.GetString("Comment_AddComment_ErrorChooseCote", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_ErrorGuestConnotComment {
            get {
                return ResourceManager.GetString("Comment_AddComment_ErrorGuestConnotComment", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_ErrorNotExistComment {
            get {
                return ResourceManager.GetString("Comment_AddComment_ErrorNotExistComment", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_ErrorNotExistCote {
            get {
                return ResourceManager.GetString("Comment_AddComment_ErrorNotExistCote", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_FallComment {
            get {
                return ResourceManager.GetString("Comment_AddComment_FallComment", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_ForbidComment {
            get {
                return ResourceManager.GetString("Comment_AddComment_ForbidComment", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_LblCommentTitle {
            get {
                return ResourceManager.GetString("Comment_AddComment_LblCommentTitle", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llComment {
            get {
                return ResourceManager.GetString("Comment_AddComment_llComment", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llCommentHide {
            get {
                return ResourceManager.GetString("Comment_AddComment_llCommentHide", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llCommentHide2 {
            get {
                return ResourceManager.GetString("Comment_AddComment_llCommentHide2", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llCommentHide3 {
            get {
                return ResourceManager.GetString("Comment_AddComment_llCommentHide3", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llCommentTitle {
            get {
                return ResourceManager.GetString("Comment_AddComment_llCommentTitle", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llPosition {
            get {
                return ResourceManager.GetString("Comment_AddComment_llPosition", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llScore {
            get {
                return ResourceManager.GetString("Comment_AddComment_llScore", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llStatement {
            get {
                return ResourceManager.GetString("Comment_AddComment_llStatement", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llStatement2 {
            get {
                return ResourceManager.GetString("Comment_AddComment_llStatement2", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llStatement3 {
            get {
                return ResourceManager.GetString("Comment_AddComment_llStatement3", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llStatement4 {
            get {
                return ResourceManager.GetString("Comment_AddComment_llStatement4", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llStatement5 {
            get {
                return ResourceManager.GetString("Comment_AddComment_llStatement5", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llStatement6 {
            get {
                return ResourceManager.GetString("Comment_AddComment_llStatement6", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_llStatement7 {
            get {
                return ResourceManager.GetString("Comment_AddComment_llStatement7", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_RadlPositionItem1 {
            get {
                return ResourceManager.GetString("Comment_AddComment_RadlPositionItem1", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_RadlPositionItem2 {
            get {
                return ResourceManager.GetString("Comment_AddComment_RadlPositionItem2", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_RadlPositionItem3 {
            get {
                return ResourceManager.GetString("Comment_AddComment_RadlPositionItem3", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_RadlScoreItem1 {
            get {
                return ResourceManager.GetString("Comment_AddComment_RadlScoreItem1", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_RadlScoreItem2 {
            get {
                return ResourceManager.GetString("Comment_AddComment_RadlScoreItem2", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_RadlScoreItem3 {
            get {
                return ResourceManager.GetString("Comment_AddComment_RadlScoreItem3", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_RadlScoreItem4 {
            get {
                return ResourceManager.GetString("Comment_AddComment_RadlScoreItem4", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_RadlScoreItem5 {
            get {
                return ResourceManager.GetString("Comment_AddComment_RadlScoreItem5", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_SuccessAddComment {
            get {
                return ResourceManager.GetString("Comment_AddComment_SuccessAddComment", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_SuccessAddCommentWitePass {
            get {
                return ResourceManager.GetString("Comment_AddComment_SuccessAddCommentWitePass", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_ValrCommentRestore {
            get {
                return ResourceManager.GetString("Comment_AddComment_ValrCommentRestore", resourceCulture);
            }
        }
        
        internal static string Comment_AddComment_ValrCommentTitle {
            get {
                return ResourceManager.GetString("Comment_AddComment_ValrCommentTitle", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_AlarmNotExistComment {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_AlarmNotExistComment", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_BtnResetEx {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_BtnResetEx", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_BtnSubmitEx {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_BtnSubmitEx", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_CollectionPage {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_CollectionPage", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_Email {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_Email", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_ExTitle {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ExTitle", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_FallComment {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_FallComment", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_ImgExTime {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ImgExTime", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_LblEmail {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_LblEmail", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_LblExCommentTitle {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_LblExCommentTitle", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_LblMessage {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_LblMessage", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llCommentRestore {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llCommentRestore", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llCommentTitle {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llCommentTitle", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llDebateHide {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llDebateHide", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llDebateHide2 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llDebateHide2", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llDebateHide3 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llDebateHide3", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llEmail {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llEmail", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llExCollection {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExCollection", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llExIntegral {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExIntegral", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llExPrint {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册时间： {0} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llExRegisterTime {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExRegisterTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 本站已发表评论 {0} 条 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llExReleasedNum {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExReleasedNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您正在对【{0}】发表评论，共 {1} 条评论 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llExTitle {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 所属分类：{0} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llPosition {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您可以 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llScore {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llScore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 尊敬的 {0}，您好！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_llUserName {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [1级]鉴定员 [升级说明] 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_RadlPositionItem1 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_RadlPositionItem1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [2级]评论员 [升级说明] 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_RadlPositionItem2 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_RadlPositionItem2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [3级]评论家 [升级说明] 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_RadlPositionItem3 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_RadlPositionItem3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 · 我要发表 · 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_SendMessage {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_SendMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 添加评论成功！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_SuccessAddComment {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_SuccessAddComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论必须在1-6位之间！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_ValrCommentRestore {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrCommentRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论标题必须在1-30位之间！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_ValrCommentTitle {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrCommentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮箱必须在1-50位之间！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_ValrEmail {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 用户名必须在1-25位之间！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentExcerpt_ValrUserName {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，您要访问的评论不存在 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_AlarmNotExistComment {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_AlarmNotExistComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重 置 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_BtnResetEx {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_BtnResetEx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您目前申请的是正方观点： 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ELblpkasq {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ELblpkasq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您目前申请的是反方观点： 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ELblpkbsq {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ELblpkbsq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您目前申请的是中立观点： 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ELblpkcsq {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ELblpkcsq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt; 首页 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_FirstPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_FirstPageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/NeutralL.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKNeutral {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKNeutral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/NeutralH.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKNeutralUrl {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKNeutralUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/OppositionL.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKOpposition {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKOpposition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/OppositionH.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKOppositionUrl {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKOppositionUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/SupportL.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKSupport {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0}/PkMeasurement/SupportH.gif 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ImgPKSupportUrl {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKSupportUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，访问的地址不存在！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_InvalidPageIndexErrorString {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_InvalidPageIndexErrorString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 末页 &gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_LastPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_LastPageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论观点请在1-300字之间 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llCommentRestore {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llCommentRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 【目前PK结果】： 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llCurrently {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llCurrently", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 【PK主题】：{0} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llExTitle {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llExTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;li&gt;欢迎参加PK，你会在这里显示你的观点和别人的评论支持！&lt;/li&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llHead {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llHead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;span id=&quot;centerPk&quot; style=&quot;color:#FF0000&quot;&gt;中立POINT：&lt;/span&gt;{0}&lt;font color=&quot;gray&quot;&gt;({1} PK值)&lt;/font&gt; &lt;script type=&quot;text/javascript&quot;&gt;var allPk=parseInt(document.getElementById(&apos;objCenterPk&apos;).value); var hidepk=allPk/2;var iocn=parseInt({1}); document.getElementById(&apos;neutralpk&apos;).style.width=(({1}+hidepk)*100/allPk)+&apos;%&apos;;&lt;/script&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llNeutral {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llNeutral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;span id=&quot;oppPk&quot; style=&quot;color:#FF0000&quot;&gt;反方POINT：&lt;/span&gt;{0}&lt;font color=&quot;gray&quot;&gt;({1} PK值)&lt;/font&gt; &lt;script type=&quot;text/javascript&quot;&gt;var allPk=parseInt(document.getElementById(&apos;objCenterPk&apos;).value); document.getElementById(&apos;oppositionpk&apos;).style.width=(({1})*100/allPk)+&apos;%&apos;;&lt;/script&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llOpposition {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llOpposition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发起人：{0} &lt;br&gt;浏览量：{1} &lt;br&gt;开始时间：{2} &lt;br&gt;结束时间：{3} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKFrom {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;img class=&quot;position&quot; alt=&quot;CurrentPosition&quot; &lt;img class=&quot;position&quot; alt=&quot;CurrentPosition&quot; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKPosition {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 声明：{0} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKStatement {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKStatement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0} &lt;br&gt;{1} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKTime {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 验证码：&lt;img src=&quot;{0}&quot; alt=&quot;验证码&quot;&gt;&lt;input id=&quot;vcode&quot; type=&quot;text&quot; maxlength=&quot;4&quot; style=&quot;width:60px;height:20px&quot; name=&quot;vcode&quot; onmouseover=&quot;this.focus()&quot;/&gt; &lt;small&gt;&lt;font color=&quot;red&quot;&gt;*&lt;/font&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKValidCode {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKValidCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llPKView {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 来自 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llQuote {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llQuote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;strong&gt;PK内容：&lt;/strong&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llSpeech {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llSpeech", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;span id=&quot;rightPk&quot; style=&quot;color:#FF0000&quot;&gt;正方POINT：&lt;/span&gt;{0}&lt;font color=&quot;gray&quot;&gt;({1} PK值)&lt;/font&gt; &lt;script type=&quot;text/javascript&quot;&gt;var allPk=parseInt(document.getElementById(&apos;objCenterPk&apos;).value); document.getElementById(&apos;supportpk&apos;).style.width=(({1})*100/allPk)+&apos;%&apos;;&lt;/script&gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llSupport {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 【PK主题】：{0} 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_llTheme {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llTheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0} / {1} 页 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_NavigationToolTipTextFormatString {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_NavigationToolTipTextFormatString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 下一页 &gt; 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_NextPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_NextPageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，不存在此页码的资源！ 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_PageIndexOutOfRangeErrorString {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PageIndexOutOfRangeErrorString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 新增PK主题 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_PKLabel2 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PKLabel2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 好 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_PKOkButton {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PKOkButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 PK主题 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_PKTitle {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PKTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt; 上一页 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_PrevPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PrevPageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 我赞同正方观点,支持正方。 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_RadlPositionItem1 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_RadlPositionItem1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 我反对正方观点,支持反方。 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_RadlPositionItem2 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_RadlPositionItem2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 我中立，支持中立观点。 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_RadlPositionItem3 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_RadlPositionItem3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发表评论 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_SubmitButtonText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_SubmitButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 新增PK主题成功，请等待管理员审核! 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_SuccessAddControvert {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_SuccessAddControvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 谢谢发言! 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ThanksForControvert {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ThanksForControvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 验证码错误 的本地化字符串。
        /// </summary>
        internal static string Comment_CommentPKZoneManage_ValidCodeError {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ValidCodeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 管理员 的本地化字符串。
        /// </summary>
        internal static string Common_Administrator {
            get {
                return ResourceManager.GetString("Common_Administrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 匿名者 的本地化字符串。
        /// </summary>
        internal static string Common_Anonymity {
            get {
                return ResourceManager.GetString("Common_Anonymity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未验证会员 的本地化字符串。
        /// </summary>
        internal static string Common_AuditingLeaguer {
            get {
                return ResourceManager.GetString("Common_AuditingLeaguer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 中国 的本地化字符串。
        /// </summary>
        internal static string Common_China {
            get {
                return ResourceManager.GetString("Common_China", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关闭 的本地化字符串。
        /// </summary>
        internal static string Common_Close {
            get {
                return ResourceManager.GetString("Common_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 普通会员 的本地化字符串。
        /// </summary>
        internal static string Common_CommonLeaguer {
            get {
                return ResourceManager.GetString("Common_CommonLeaguer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 创建者 的本地化字符串。
        /// </summary>
        internal static string Common_Creator {
            get {
                return ResourceManager.GetString("Common_Creator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮件 的本地化字符串。
        /// </summary>
        internal static string Common_Email {
            get {
                return ResourceManager.GetString("Common_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 游客 的本地化字符串。
        /// </summary>
        internal static string Common_Guest {
            get {
                return ResourceManager.GetString("Common_Guest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 返 回 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_BtnCancel {
            get {
                return ResourceManager.GetString("Common_GuestWrite_BtnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误的留言信息参数 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_CheckModel {
            get {
                return ResourceManager.GetString("Common_GuestWrite_CheckModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 提 交 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_EBtnSubmit {
            get {
                return ResourceManager.GetString("Common_GuestWrite_EBtnSubmit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网络繁忙，留言发表失败！ 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_FailMesage {
            get {
                return ResourceManager.GetString("Common_GuestWrite_FailMesage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;br /&gt; 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_Localize1 {
            get {
                return ResourceManager.GetString("Common_GuestWrite_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，文章发表失败请重新发表文章！！！ details：参数文章不存在，请按要求传入参数文章 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_NoCote {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoCote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 节点不允许发表内容 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_NodeCanNotAddContent {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NodeCanNotAddContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，文章发表失败请重新发表文章！！！ details：参数文章编号不存在，请按要求传入参数文章编号 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_NoID {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 论坛未开放权限，无法发表文章 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_NoNoteID {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoNoteID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，文章发表失败请重新发表文章！！！ details：参数会员不存在 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_NoUser {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 页 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_Page {
            get {
                return ResourceManager.GetString("Common_GuestWrite_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 留言发表成功 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_SuccessAddCommentWitePass {
            get {
                return ResourceManager.GetString("Common_GuestWrite_SuccessAddCommentWitePass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 留言发表成功 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_SuccessSent {
            get {
                return ResourceManager.GetString("Common_GuestWrite_SuccessSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 验证码不正确 的本地化字符串。
        /// </summary>
        internal static string Common_GuestWrite_ValidateCode_ErrMsg {
            get {
                return ResourceManager.GetString("Common_GuestWrite_ValidateCode_ErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似  发送短信 的本地化字符串。
        /// </summary>
        internal static string Common_SentSMS {
            get {
                return ResourceManager.GetString("Common_SentSMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，访问的作者不存在！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowAuthor_NoExistAuthor {
            get {
                return ResourceManager.GetString("Common_ShowAuthor_NoExistAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {R=NoSetTemplate.Description} 的本地化字符串。
        /// </summary>
        internal static string Common_ShowAuthor_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowAuthor_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {R=NoSetTemplate.Description} 的本地化字符串。
        /// </summary>
        internal static string Common_ShowAuthorList_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowAuthorList_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {R=NoSetTemplate.Description} 的本地化字符串。
        /// </summary>
        internal static string Common_ShowCopyFrom_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowCopyFrom_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，访问的来源不存在！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowCopyFrom_NotExist {
            get {
                return ResourceManager.GetString("Common_ShowCopyFrom_NotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {R=NoSetTemplate.Description} 的本地化字符串。
        /// </summary>
        internal static string Common_ShowCopyFromList_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowCopyFromList_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误邮箱： 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_BoundField2 {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_BoundField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关闭 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_EBtnCancle {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EBtnCancle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发 送 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_EBtnSubmit {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EBtnSubmit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文字内容 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_EgvDownloadError_ItemName {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EgvDownloadError_ItemName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容错误位置 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_EgvDownloadError_ItemUnit {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EgvDownloadError_ItemUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请填写错误信息！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_ErrorNoMessage {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_ErrorNoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误的参数 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_ErrorParameter {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_ErrorParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误的参数 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_FailSent {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_FailSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;br /&gt; 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_Localize1 {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 页 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_Page {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发送成功 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadError_SuccessSent {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_SuccessSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，您要下载的文件含有非法字符，请联系网站管理员解决 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadUrl_ErrorFileFormats {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_ErrorFileFormats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，访问的文件不存在！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadUrl_NoExistResource {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_NoExistResource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，没有符合的下载地址！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadUrl_NotCriterion {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_NotCriterion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，没有合适的解压软件，请更换下载地址！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadUrl_NotExistPlayers {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_NotExistPlayers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 系统检测到您使用了错误的下载参数，您的本次操作已被记录，严禁使用错误的参数试探下载功能,否则后果自负！ 的本地化字符串。
        /// </summary>
        internal static string Common_ShowDownloadUrl_WrongDownParameter {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_WrongDownParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 缺少 moodId 参数 的本地化字符串。
        /// </summary>
        internal static string Content_Mood_RequireMoodId {
            get {
                return ResourceManager.GetString("Content_Mood_RequireMoodId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单行内容 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem1 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 多行内容 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem2 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单选列表 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem3 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 多选列表 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem4 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 图片 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem5 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文件 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem6 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 字段的内容类型： 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_Literal1 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选项: 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_Literal2 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 一行一个选项，都为空时则无选项，格式为： 的本地化字符串。
        /// </summary>
        internal static string Controls_AttachFieldControl_Literal3 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除全部 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_DelectAll {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_DelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 @outSql@ 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_DelectFinal {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_DelectFinal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;B&gt;&lt;font color=#C42500&gt;添加作者: &lt;/font&gt;&lt;/B&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_inputSelect {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_inputSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;script language=&quot;javascript &quot;type=&quot;text/javascript&quot;&gt;alert(&apos;@outSql&apos;)&lt;/script&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_JSAlert {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_JSAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;script language=&quot;javascript &quot;type=&quot;text/javascript&quot;&gt;loadFoot();&lt;/script&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_JSLoad {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_JSLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 , 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize1 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 , 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize2 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 姓名： 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize3 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 身份： 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize4 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 性别： 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize5 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 国籍： 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize6 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮件： 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Localize7 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 男 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_Man {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Man", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 女 的本地化字符串。
        /// </summary>
        internal static string Controls_AuthorListControl_WoMan {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_WoMan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 浏览次数 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 使用时间 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_Literal2 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 免费 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType0 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 付费 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType1 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 积分兑换 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType2 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 包月制 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType3 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 包年制 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType4 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 时段免费 的本地化字符串。
        /// </summary>
        internal static string Controls_ChargeTypeSetting_RadChargeType5 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 管理员回复 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_AdminReply {
            get {
                return ResourceManager.GetString("Controls_CommentManage_AdminReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 通过 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Agree {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Agree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 审 核 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Audite {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Audite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论时间：{0} 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_CommTime {
            get {
                return ResourceManager.GetString("Controls_CommentManage_CommTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删 除 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Delete {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确定删除：{0} 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_DoDel {
            get {
                return ResourceManager.GetString("Controls_CommentManage_DoDel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择你要删除的评论！！！ 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_ErrorDelMessage {
            get {
                return ResourceManager.GetString("Controls_CommentManage_ErrorDelMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 摘要： 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Excerpt {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Excerpt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置用户评论状态失败！ 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_FailToSetStatusComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_FailToSetStatusComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 {0} 楼 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_FloorNum {
            get {
                return ResourceManager.GetString("Controls_CommentManage_FloorNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 回复&lt;font color=&quot;#C42400&quot;&gt;{0}&lt;/font&gt;  的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_JS1 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_JS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 评论 &lt;font class=&quot;comment-positon&quot;&gt;{0}&lt;/font&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_JS2 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_JS2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 , 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal1 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复..1楼 于 2008-07-26 17:50:31 发表] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal10 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复..1楼  &lt;strong&gt;&lt;/strong&gt; 于 2008-07-26 17:50:31 发表] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal10Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal10Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复..1楼 于 2008-07-26 17:50:31 发表 管理员回复] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal11 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复..1楼  &lt;strong&gt;&lt;/strong&gt; 于 2008-07-26 17:50:31 发表 管理员回复] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal11Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal11Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [管理员内部操作 admin1次操作 2008-07-28 14:2501 发表管理员回复] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal12 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [管理员内部操作 admin1次操作 &lt;strong&gt;admin&lt;/strong&gt;于&lt;strong&gt;2008-07-28 14:25:01&lt;/strong&gt; 发表管理员回复] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal12Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal12Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [管理员内部操作 2008-07-28 14:2501 于 通过 [admin1]] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal13 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [管理员内部操作 &lt;strong&gt;2008-07-28 14:2501&lt;/strong&gt;于 通过 [admin1]] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal13Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal13Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal14 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关闭回复 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal14Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal14Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 允许回复 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal15 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 &lt;br /&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal2 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 第一楼 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal3 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看隐藏内容 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal4 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 , 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal5 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 / 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal6 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 回复 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal7 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复.. &lt;a href=&quot;javascript:void(0)&quot; class=&quot;comment-louAnchor&quot; title=&quot;点击查看该评论&quot;&gt;1&lt;/a&gt;楼 &lt;a href=&quot;javascript:void(0)&quot; class=&quot;comment-authorName&quot; title=&quot;{0}&quot;&gt;&lt;/a&gt; 于 &lt;a href=&quot;javascript:void(0)&quot; title=&quot;{1}&quot;&gt;2008-07-26 17:50:31&lt;/a&gt; 发表] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal8 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复.. &lt;a href=&quot;javascript:void(0)&quot; class=&quot;comment-louAnchor&quot; title=&quot;点击查看该评论&quot;&gt;1&lt;/a&gt;楼 &lt;a href=&quot;javascript:void(0)&quot; class=&quot;comment-authorName&quot; title=&quot;{0}&quot;&gt; &lt;strong&gt;&lt;/strong&gt; &lt;/a&gt; 于 &lt;a href=&quot;javascript:void(0)&quot; title=&quot;{1}&quot;&gt;&lt;strong&gt;2008-07-26 17:50:31&lt;/strong&gt; &lt;/a&gt;发表] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal8Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal8Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复..1楼 admin admin1次操作 2008-07-28 14:25:01发表管理员回复 于2008-07-28 14:28:18感谢支持] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal9 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 [回复.. &lt;a href=&quot;javascript:void(0)&quot; class=&quot;comment-louAnchor&quot; title=&quot;点击查看该评论&quot;&gt;1&lt;/a&gt;楼 admin admin1次操作 &lt;strong&gt;2008-07-28 14:25:01&lt;/strong&gt;发表管理员回复 于&lt;strong&gt;2008-07-28 14:28:18&lt;/strong&gt;感谢支持] 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Literal9Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal9Encode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮件： 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Mail {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Mail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 对不起，没有任何的评论！ 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_Message {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 3.4.3 回复&lt;font color=&quot;#C42400&quot;&gt;&lt;/font&gt; 的本地化字符串。
        /// </summary>
        internal static string Controls_CommentManage_NoComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_NoComment", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Oppose {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Oppose", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Premier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Premier", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Reply {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Reply", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SendMess {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SendMess", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Cancle" is part of this key, so it must match the resource entry exactly.
        /// </summary>
        internal static string Controls_CommentManage_SuccessCancleStatusComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessCancleStatusComment", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessComment", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessDelMessage {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessDelMessage", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessPremier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessPremier", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessSetStatusComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessSetStatusComment", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessUnPremier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessUnPremier", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Time {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Time", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_UnAudite {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UnAudite", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_UnPremier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UnPremier", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_UserExp {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UserExp", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_UserInfo {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UserInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Company_Localize keys follow the same ordinal ordering, so Localize10 through
        /// Localize12 sort right after Localize1.
        /// </summary>
        internal static string Controls_Company_Company_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Company_Company_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize10", resourceCulture);
            }
        }
        
        internal static string Controls_Company_Company_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize11", resourceCulture);
            }
        }
        
        internal static string Controls_Company_Company_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 来源名称： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章类型： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自动获取文章上线时间： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章允许查看权限： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize16 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义导航路径标题： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize17 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 区域范围： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize18 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 行业分类： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize19 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 公司名称： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 经营模式： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize20 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 公司中文简写： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册号码： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册地址： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册资金： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 年销售额： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (※、单位万元)年销售额应为0到999999之间的正整数 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValcAnnualSales {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValcAnnualSales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (※、单位万元)注册资金应为0到999999之间的正整数 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValcRegisteredCapital {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValcRegisteredCapital", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入地址。 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValeAddress {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValeAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入公司中文名称。 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValeCompanyName {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValeCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择所在城市地址地址无效 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValrAddress {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValrAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 公司中文名称格式无效（含有非法字符） 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValrCompanyName {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValrCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮政编码格式无效 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_Company_ValrZipCode {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValrZipCode", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CompanyInfo Localize keys also sort ordinally, with 1, then 10 through 22, before 3
        /// through 9. Search for them by full name.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize10", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize11", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize12", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize13", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize14", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize15", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize16 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize16", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize17 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize17", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize18 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize18", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize19 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize19", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize20 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize20", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize21 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize21", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize22 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize22", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CompanyMemberManage texts are grouped only by their key prefix, and each one is
        /// looked up on its own.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_AddFromCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_AddFromCompany", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_AgreeJoinCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_AgreeJoinCompany", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField1", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_BoundField3 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField3", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_BoundField4 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField4", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_EgvCompanyMember_ItemName {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_EgvCompanyMember_ItemName", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_FailDo {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_FailDo", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnAddToAdmin {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAddToAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each OnClientClick key is a separate entry from its button-label key, for example
        /// LbtnAddToAdmin beside LbtnAddToAdmin_OnClientClick. The text is returned unchanged, so
        /// any quoting the page's client script needs has to come from the caller or from the
        /// stored text.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnAddToAdmin_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAddToAdmin_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnAgree {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAgree", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same pattern as above: the label and the client-click text are two independent entries.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnAgree_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAgree_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnReject {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnReject", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same pattern as above: the label and the client-click text are two independent entries.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnReject_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnReject_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same pattern as above: the label and the client-click text are two independent entries.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same pattern as above: the label and the client-click text are two independent entries.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_Reject {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_Reject", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_RemoveFromAdmin {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_RemoveFromAdmin", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_RemoveFromCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_RemoveFromCompany", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_TemplateField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择所在城市 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_ErrMeg1 {
            get {
                return ResourceManager.GetString("Controls_Company_ErrMeg1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入公司中文名称 的本地化字符串。
        /// </summary>
        internal static string Controls_Company_ErrMeg2 {
            get {
                return ResourceManager.GetString("Controls_Company_ErrMeg2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收费方式： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_LblChargeType {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_LblChargeType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收费方式名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收费方式 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_Literal2 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 价格设置 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_Literal3 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收费方式价格 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_Literal4 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 权限设置 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_LitInfoPurview {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_LitInfoPurview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您无权进入此节点！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentCharge_NotExustGeneral {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_NotExustGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 添加内容 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_Add {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容存档 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkArchiving {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkArchiving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容列表 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkContentList {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkContentList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容回收站 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkContentRecycle {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkContentRecycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 静态管理 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkHtmlManage {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkHtmlManage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 批量替换 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkReplace {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 签收管理 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkSiginManage {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkSiginManage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发布 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_LblAddContent {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_LblAddContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容管理 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您无权进入此节点！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentManageNavigation_NotExistNodes {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_NotExistNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 签收管理 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出签收信息 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal2 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 搜索 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal3 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 公司： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal4 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 ID： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal5 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal6 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 签收内容： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal7 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 签收状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal8 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 签收备注： 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_Literal9 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发生错误的原因可能是参数丢失或丢失参数不正确！返回重试。 的本地化字符串。
        /// </summary>
        internal static string Controls_ContentSigin_WrongParameter {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_WrongParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 返回 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_back {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消任务 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_BtnStopCreate {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_BtnStopCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 ... 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS1 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 */... 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS2 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 #|*... 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS3 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 http://{0}:{1}/SystemPage/CreateHtml.aspx 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS4 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 http://{0}:{1}/SystemPage/CancelCreate.aspx 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS5 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在生成静态文件 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_Literal1 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在发布文件... 的本地化字符串。
        /// </summary>
        internal static string Controls_CreateHtmlProgress_Literal2 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 来源名称 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章类型： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自动获取文章上线时间： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章允许查看权限： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义导航路径标题： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编码： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 职位： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize16 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 负责部门： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize17 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 负责地区： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize18 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 电子邮箱： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize19 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户姓名： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 办公电话： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize20 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 移动电话： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize21 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他联系方式： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize22 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 QQ： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize23 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize23", resourceCulture);
            }
        }
        
        internal static string Controls_Crm_LiaisonInformation_Localize24 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 简要介绍： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户级别： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户来源： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 所在城市： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 详细地址： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 邮政编码： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请填写 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem1 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 男 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem2 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 女 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem3 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 1942 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem4 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 1949 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem5 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 1954 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem6 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 1964 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem7 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 姓名： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章类型： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自动获取文章上线时间： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文章允许查看权限： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义导航路径标题： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编码： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 性别： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 生日 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 年 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 月 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 日 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 生肖： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 兴趣： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 推广渠道： 的本地化字符串。
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点击此处打开窗口来选择用户 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_AuthorType_FloatingDialog_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_AuthorType_FloatingDialog_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 作者 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_AuthorType_FloatingDialog_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_AuthorType_FloatingDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择作者 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_AuthorType_ReqAuthor {
            get {
                return ResourceManager.GetString("Controls_FieldControl_AuthorType_ReqAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 颜色格式不正确! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ColorType_RegularExpressionValidator1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ColorType_RegularExpressionValidator1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择颜色! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ColorType_ReqPickColor {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ColorType_ReqPickColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 超过 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ContentType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 个字时分页 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ContentType_Literal2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当头 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ContentType_Literal3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容无效 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ContentType_ValrContent {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_ValrContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_DateTimeType_Rad1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DateTimeType_Rad1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 格式 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_DateTimeType_Rad2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DateTimeType_Rad2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请被选择一个日期! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_DateTimeType_ReqPickDate {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DateTimeType_ReqPickDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 先填写下载地址才能添加! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_DownServerType_ReqTxtDownServer {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DownServerType_ReqTxtDownServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_ChoosUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_ChoosUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 是否要删除这个文件吗？ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_DelUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_DelUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 没有选择要,上传的文件... 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_input1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 没有输入任何URL地址! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_input2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择文件！ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_input3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入文件网址! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_input4 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 另存为 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_InputUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_InputUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 如果是以次方式发送则需要输入FTP地址,格式一般如:ftp://127.0.0.1 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_JS_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_JS_Url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 输入下载网址 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_JS_Url2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_JS_Url2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 上传 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_Literal2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文件地址 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_FileType_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_Url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点击此处打开窗口来选择关键字 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_KeywordType_FloatingDialog_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_FloatingDialog_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关键字 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_KeywordType_FloatingDialog_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_FloatingDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请填写关键字! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_KeywordType_JSAlert {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_JSAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请填写关键字 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_KeywordType_ReqTxtKeyWord {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_ReqTxtKeyWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请填写选项后才能选择！ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ListBoxType_IsSecltCustom {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ListBoxType_IsSecltCustom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择一个选项 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_ListBoxType_RadSelectTxt {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ListBoxType_RadSelectTxt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 金额(单位元)应在{0}到{1}之间 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MoneyType_RangeTxtMoney {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MoneyType_RangeTxtMoney", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入金额(单位元)! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MoneyType_ReqTxtMoney {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MoneyType_ReqTxtMoney", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入编辑器内容! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultipleHtmlTextType_FckEditVal {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultipleHtmlTextType_FckEditVal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_ChooseUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_ChooseUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 是否要删除这个文件吗？ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_DelUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_DelUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 没有选择要,上传的文件... 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_input1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 没有输入任何URL地址! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_input2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择文件！ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_input3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入文件网址! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_input4 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input4", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_input5 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input5", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_input6 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 另存为 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_InputUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_InputUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 如果是以次方式发送则需要输入FTP地址,格式一般如:ftp://127.0.0.1 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_JS_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_JS_Url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 输入图片网址 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_JS_Url2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_JS_Url2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 上传 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_SelectFiles {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_SelectFiles", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_UploadFilesButton {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_UploadFilesButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文件地址 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultiplePhotoType_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_Url", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入字段内容！ 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_MultipleTextType_ReqTxtMultiple {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultipleTextType_ReqTxtMultiple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 添加节点.. 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NodeType_AddNode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_AddNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点击此处打开窗口来选择节点 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NodeType_AddNode2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_AddNode2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NodeType_DelNode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_DelNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择节点! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NodeType_ReqDrpNodeList {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_ReqDrpNodeList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 修改节点.. 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NodeType_UpdateNode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_UpdateNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 不能填写任何字符串 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_CheckNum {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_CheckNum", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_CheckNum_LessThan {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_CheckNum_LessThan", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_CheckNum_MoreThan {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_CheckNum_MoreThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (5位小数) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_FivePoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_FivePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (4位小数) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_FourPoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_FourPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 必须是数字(0到9)或( -)构成的数 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_NotNum {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_NotNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 纯数字(0到9) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_NumOnly {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_NumOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (1位小数) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_OnePoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_OnePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入数字! 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_ReqTxtNumber {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_ReqTxtNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (3位小数) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_ThreePoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_ThreePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (2位小数) 的本地化字符串。
        /// </summary>
        internal static string Controls_FieldControl_NumberType_TwoPoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_TwoPoint", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_OperatingType_ReqOscTxtOperat {
            get {
                return ResourceManager.GetString("Controls_FieldControl_OperatingType_ReqOscTxtOperat", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_FromSelected {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_FromSelected", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_JS1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_JS1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_JS2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_JS2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_JS3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_JS3", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_JS4 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_JS4", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_JS5 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_JS5", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_ListItem1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_ListItem1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_ReqTxtImageText {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_ReqTxtImageText", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_UploadPic {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_UploadPic", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Producer_FloatingDialog_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Producer_FloatingDialog_Name", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Producer_FloatingDialog_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Producer_FloatingDialog_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Producer_ReqPrcTxtProducer {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Producer_ReqPrcTxtProducer", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductCorrelativeItems_BoundField {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductCorrelativeItems_BoundField", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductCorrelativeItems_FdAddCorrelativeItemsProduct {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductCorrelativeItems_FdAddCorrelativeItemsProduct", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductCorrelativeItems_FdAddCorrelativeItemsProduct_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductCorrelativeItems_FdAddCorrelativeItemsProduct_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductCorrelativeItems_TemplateField {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductCorrelativeItems_TemplateField", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductStyle_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductStyle_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductStyle_Literal2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductStyle_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductStyle_TxtStyle {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductStyle_TxtStyle", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductStyle_TxtStyle_onblur {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductStyle_TxtStyle_onblur", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductStyle_TxtStyle_ToolTip {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductStyle_TxtStyle_ToolTip", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Property_TxtProperty {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Property_TxtProperty", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Property_TxtProperty_onblur {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Property_TxtProperty_onblur", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Property_TxtProperty_ToolTip {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Property_TxtProperty_ToolTip", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SelectUser_FdSelectUser_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SelectUser_FdSelectUser_Name", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SelectUser_FdSelectUser_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SelectUser_FdSelectUser_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SelectUser_ReqTxtKeyWord {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SelectUser_ReqTxtKeyWord", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SourceType_ELtrSource_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SourceType_ELtrSource_Name", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SourceType_ELtrSource_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SourceType_ELtrSource_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SourceType_ReqSocTxtSource {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SourceType_ReqSocTxtSource", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SpecialType_AddSpecial {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SpecialType_AddSpecial", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SpecialType_DelSpecial {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SpecialType_DelSpecial", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SpecialType_JS {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SpecialType_JS", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SpecialType_NoSpecial {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SpecialType_NoSpecial", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_Contribution {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_Contribution", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_Draft {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_Draft", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_NoChange {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_NoChange", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_PassAuditing {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_PassAuditing", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_Rejection {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_Rejection", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_WaitAuditing {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_WaitAuditing", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TemplateType_FscTemplate {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TemplateType_FscTemplate", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TextType_RegularSingleLine {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TextType_RegularSingleLine", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TextType_ReqTextSingleLine {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TextType_ReqTextSingleLine", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TitleType_CheckTitle {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TitleType_CheckTitle", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TitleType_Localize2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TitleType_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TitleType_ReqTxtTitle {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TitleType_ReqTxtTitle", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Trademark_FloatingDialog_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Trademark_FloatingDialog_Name", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Trademark_FloatingDialog_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Trademark_FloatingDialog_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Trademark_ReqTmcTrademark {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Trademark_ReqTmcTrademark", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ValidateCodeType_ReqValidateCode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ValidateCodeType_ReqValidateCode", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ValidateCodeType_ReqValidateCodeError {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ValidateCodeType_ReqValidateCodeError", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ValidateCodeType_VdcValidateCode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ValidateCodeType_VdcValidateCode", resourceCulture);
            }
        }
        
        internal static string Controls_FloatingDialog_Localize1 {
            get {
                return ResourceManager.GetString("Controls_FloatingDialog_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_Add {
            get {
                return ResourceManager.GetString("Controls_IPLock_Add", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_IPLock_BoundField1", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_IPLock_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_BtnSave_Click {
            get {
                return ResourceManager.GetString("Controls_IPLock_BtnSave_Click", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_LbtnDelete {
            get {
                return ResourceManager.GetString("Controls_IPLock_LbtnDelete", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_LbtnEdit {
            get {
                return ResourceManager.GetString("Controls_IPLock_LbtnEdit", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_Literal1 {
            get {
                return ResourceManager.GetString("Controls_IPLock_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_Literal2 {
            get {
                return ResourceManager.GetString("Controls_IPLock_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_Save {
            get {
                return ResourceManager.GetString("Controls_IPLock_Save", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_IPLock_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_ValeIPFrom {
            get {
                return ResourceManager.GetString("Controls_IPLock_ValeIPFrom", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_ValeIPTo {
            get {
                return ResourceManager.GetString("Controls_IPLock_ValeIPTo", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_ValrIPFrom {
            get {
                return ResourceManager.GetString("Controls_IPLock_ValrIPFrom", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_ValrIPTo {
            get {
                return ResourceManager.GetString("Controls_IPLock_ValrIPTo", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Balance {
            get {
                return ResourceManager.GetString("Controls_PointLog_Balance", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_PointLog_BoundField1", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_PointLog_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_BoundField3 {
            get {
                return ResourceManager.GetString("Controls_PointLog_BoundField3", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_BoundField4 {
            get {
                return ResourceManager.GetString("Controls_PointLog_BoundField4", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Count {
            get {
                return ResourceManager.GetString("Controls_PointLog_Count", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_EgvUserPoint_ItemName {
            get {
                return ResourceManager.GetString("Controls_PointLog_EgvUserPoint_ItemName", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_EgvUserPoint_ItemUnit {
            get {
                return ResourceManager.GetString("Controls_PointLog_EgvUserPoint_ItemUnit", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Income {
            get {
                return ResourceManager.GetString("Controls_PointLog_Income", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Localize1 {
            get {
                return ResourceManager.GetString("Controls_PointLog_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_PageIncome {
            get {
                return ResourceManager.GetString("Controls_PointLog_PageIncome", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_PageTotal {
            get {
                return ResourceManager.GetString("Controls_PointLog_PageTotal", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Payout {
            get {
                return ResourceManager.GetString("Controls_PointLog_Payout", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_PointLog_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_PointLog_TemplateField2", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_PointLog_TemplateField3", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_PointLog_TemplateField4", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Total {
            get {
                return ResourceManager.GetString("Controls_PointLog_Total", resourceCulture);
            }
        }
        
        internal static string Controls_PresentPic_Literal1 {
            get {
                return ResourceManager.GetString("Controls_PresentPic_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_PresentPic_Literal2 {
            get {
                return ResourceManager.GetString("Controls_PresentPic_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_PresentPic_Literal3 {
            get {
                return ResourceManager.GetString("Controls_PresentPic_Literal3", resourceCulture);
            }
        }
        
        internal static string Controls_PresentPic_Literal4 {
            get {
                return ResourceManager.GetString("Controls_PresentPic_Literal4", resourceCulture);
            }
        }
        
        internal static string Controls_PresentPic_Literal5 {
            get {
                return ResourceManager.GetString("Controls_PresentPic_Literal5", resourceCulture);
            }
        }
        
        internal static string Controls_ProductManageNavigation_Add {
            get {
                return ResourceManager.GetString("Controls_ProductManageNavigation_Add", resourceCulture);
            }
        }
        
        internal static string Controls_ProductManageNavigation_NotExistNode {
            get {
                return ResourceManager.GetString("Controls_ProductManageNavigation_NotExistNode", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_ActualStock {
            get {
                return ResourceManager.GetString("Controls_ProductView_ActualStock", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_BuyPromotionOther {
            get {
                return ResourceManager.GetString("Controls_ProductView_BuyPromotionOther", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_BuyPromotionSame {
            get {
                return ResourceManager.GetString("Controls_ProductView_BuyPromotionSame", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_MinToPresentOther {
            get {
                return ResourceManager.GetString("Controls_ProductView_MinToPresentOther", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_MinToPresentSame {
            get {
                return ResourceManager.GetString("Controls_ProductView_MinToPresentSame", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_NotSalePromotion {
            get {
                return ResourceManager.GetString("Controls_ProductView_NotSalePromotion", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_PriceByAgent {
            get {
                return ResourceManager.GetString("Controls_ProductView_PriceByAgent", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_PriceByAgentAgio {
            get {
                return ResourceManager.GetString("Controls_ProductView_PriceByAgentAgio", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_PriceByMember {
            get {
                return ResourceManager.GetString("Controls_ProductView_PriceByMember", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_PriceByMemberAgio {
            get {
                return ResourceManager.GetString("Controls_ProductView_PriceByMemberAgio", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_SaleAtOnce {
            get {
                return ResourceManager.GetString("Controls_ProductView_SaleAtOnce", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_SaleStop {
            get {
                return ResourceManager.GetString("Controls_ProductView_SaleStop", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_VirtualStock {
            get {
                return ResourceManager.GetString("Controls_ProductView_VirtualStock", resourceCulture);
            }
        }
        
        internal static string Controls_Purview_ErrorAdd {
            get {
                return ResourceManager.GetString("Controls_Purview_ErrorAdd", resourceCulture);
            }
        }
        
        internal static string Controls_Purview_ErrorModify {
            get {
                return ResourceManager.GetString("Controls_Purview_ErrorModify", resourceCulture);
            }
        }
        
        internal static string Controls_Purview_ErrorXMLMenu {
            get {
                return ResourceManager.GetString("Controls_Purview_ErrorXMLMenu", resourceCulture);
            }
        }
        
        internal static string Controls_Purview_ErrorXMLriterion {
            get {
                return ResourceManager.GetString("Controls_Purview_ErrorXMLriterion", resourceCulture);
            }
        }
        
        internal static string Controls_Purview_SetInfo {
            get {
                return ResourceManager.GetString("Controls_Purview_SetInfo", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Choose {
            get {
                return ResourceManager.GetString("Controls_Region_Choose", resourceCulture);
            }
        }
        
        internal static string Controls_Region_ChooseCity {
            get {
                return ResourceManager.GetString("Controls_Region_ChooseCity", resourceCulture);
            }
        }
        
        internal static string Controls_Region_ChooseCountry {
            get {
                return ResourceManager.GetString("Controls_Region_ChooseCountry", resourceCulture);
            }
        }
        
        internal static string Controls_Region_ChooseProvince {
            get {
                return ResourceManager.GetString("Controls_Region_ChooseProvince", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Loading {
            get {
                return ResourceManager.GetString("Controls_Region_Loading", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Region_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Region_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Region_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Region_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal1 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal10 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal10", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal11 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal11", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal2 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal3 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal3", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal4 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal4", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal5 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal5", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal6 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal6", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal7 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal7", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal8 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal8", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal9 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal9", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_ValxPresent1 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_ValxPresent1", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_ValxPresent2 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_ValxPresent2", resourceCulture);
            }
        }
        
        internal static string Controls_SelectAgent_FDialog1_Name {
            get {
                return ResourceManager.GetString("Controls_SelectAgent_FDialog1_Name", resourceCulture);
            }
        }
        
        internal static string Controls_SelectAgent_FDialog1_Title {
            get {
                return ResourceManager.GetString("Controls_SelectAgent_FDialog1_Title", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize9", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_Address
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_Address", resourceCulture); }
        }
        
        internal static string Controls_Shop_AddressList_BtnManager {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_BtnManager", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_ButtonText
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_ButtonText", resourceCulture); }
        }
        
        internal static string Controls_Shop_AddressList_EgvAddress_HeaderText1 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_EgvAddress_HeaderText1", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_EgvAddress_HeaderText2 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_EgvAddress_HeaderText2", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_EgvAddress_HeaderText3 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_EgvAddress_HeaderText3", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_EgvAddress_HeaderText4 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_EgvAddress_HeaderText4", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_EgvAddress_HeaderText5 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_EgvAddress_HeaderText5", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_EgvAddress_HeaderText6 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_EgvAddress_HeaderText6", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_EgvAddress_HeaderText7 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_EgvAddress_HeaderText7", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_EgvAddress_HeaderText8 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_EgvAddress_HeaderText8", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_HypModify {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_HypModify", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_LblAddress {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_LblAddress", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressList_Mail
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_Mail", resourceCulture); }
        }
        
        internal static string Controls_Shop_AddressList_Phone
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_Phone", resourceCulture); }
        }
        
        internal static string Controls_Shop_AddressList_UserName
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_UserName", resourceCulture); }
        }
        
        internal static string Controls_Shop_AddressList_ZipCode
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_ZipCode", resourceCulture); }
        }
        
        internal static string Controls_Shop_AddressPicker_ChooseContury {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressPicker_ChooseContury", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressPicker_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressPicker_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressPicker_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressPicker_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressPicker_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressPicker_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressPicker_RequiredFieldValidator1 {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressPicker_RequiredFieldValidator1", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressPicker_ValrAddress_ErrorMessage {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressPicker_ValrAddress_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AddressPicker_ValrAddress_RequiredText {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressPicker_ValrAddress_RequiredText", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AgentList_BtnSearch {
            get {
                return ResourceManager.GetString("Controls_Shop_AgentList_BtnSearch", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AgentList_LbtnDelAgent {
            get {
                return ResourceManager.GetString("Controls_Shop_AgentList_LbtnDelAgent", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_AgentList_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Shop_AgentList_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_BtnSubmit {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_CancelInput {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_CancelInput", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_Choose {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_Choose", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_ListItem1 {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_ListItem1", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_ListItem2 {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_ListItem2", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_ListItem3 {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_ListItem3", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_NotBeyondToyou {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_NotBeyondToyou", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_NotExistFOrder {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_NotExistFOrder", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_NotExistMainOrder {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_NotExistMainOrder", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_SameCantUnit {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_SameCantUnit", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_SuccessUnit {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_SuccessUnit", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_UnitMainOrderMustNotValidate {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_UnitMainOrderMustNotValidate", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_UnitOrderMustBeyondSameUser {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_UnitOrderMustBeyondSameUser", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_UnitOrderMustNotValidate {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_UnitOrderMustNotValidate", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_UnitOrderMustProductOrder
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_UnitOrderMustProductOrder", resourceCulture); }
        }
        
        internal static string Controls_Shop_MergeOrder_ValrPrincipalOrder {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_ValrPrincipalOrder", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MergeOrder_ValrSubordinateOrder {
            get {
                return ResourceManager.GetString("Controls_Shop_MergeOrder_ValrSubordinateOrder", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MultiplePhoto_JSCaoZuo {
            get {
                return ResourceManager.GetString("Controls_Shop_MultiplePhoto_JSCaoZuo", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MultiplePhoto_JSMes {
            get {
                return ResourceManager.GetString("Controls_Shop_MultiplePhoto_JSMes", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MultiplePhoto_JSTuPian {
            get {
                return ResourceManager.GetString("Controls_Shop_MultiplePhoto_JSTuPian", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MultiplePhoto_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Shop_MultiplePhoto_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_MultiplePhoto_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Shop_MultiplePhoto_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_PresentPic_UnlawfulUrl {
            get {
                return ResourceManager.GetString("Controls_Shop_PresentPic_UnlawfulUrl", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductNumBuilder_AvailabyID {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductNumBuilder_AvailabyID", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductNumBuilder_BtnCheckProductNum {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductNumBuilder_BtnCheckProductNum", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductNumBuilder_ErrorExistID {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductNumBuilder_ErrorExistID", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductNumBuilder_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductNumBuilder_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductPic_UnlawfulUrl {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductPic_UnlawfulUrl", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductPicn_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductPicn_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductPicn_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductPicn_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductPicn_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductPicn_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductPicn_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductPicn_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductPicn_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductPicn_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductUnitPicker_ListItem1 {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductUnitPicker_ListItem1", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_ProductUnitPicker_ValrUnit {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductUnitPicker_ValrUnit", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_SalePromotion_NotSetID {
            get {
                return ResourceManager.GetString("Controls_Shop_SalePromotion_NotSetID", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_SendMessageOfOrder_SendEmailToContacter {
            get {
                return ResourceManager.GetString("Controls_Shop_SendMessageOfOrder_SendEmailToContacter", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_SendMessageOfOrder_SendEmailToUser {
            get {
                return ResourceManager.GetString("Controls_Shop_SendMessageOfOrder_SendEmailToUser", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_SendMessageOfOrder_SendMessageToUser {
            get {
                return ResourceManager.GetString("Controls_Shop_SendMessageOfOrder_SendMessageToUser", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_SendMessageOfOrder_SendSMSToContacter {
            get {
                return ResourceManager.GetString("Controls_Shop_SendMessageOfOrder_SendSMSToContacter", resourceCulture);
            }
        }
        
        internal static string Controls_Shop_SendMessageOfOrder_SendSMSToUser {
            get {
                return ResourceManager.GetString("Controls_Shop_SendMessageOfOrder_SendSMSToUser", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_And {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_And", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_AndGet {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_AndGet", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Cash {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Cash", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Change {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Change", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_ChangePresent {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_ChangePresent", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Exp {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Exp", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Give {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Give", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_GivePresent {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_GivePresent", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_GivePresents {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_GivePresents", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_LitChangePresentAmount {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_LitChangePresentAmount", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_LitChangePresentSaleType {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_LitChangePresentSaleType", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_LitChangePresentType {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_LitChangePresentType", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize10 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize10", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize11 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize11", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize12 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize12", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize13 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize13", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize14 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize14", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize15 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize15", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize16 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize16", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize18 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize18", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize19 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize19", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize20 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize20", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize21 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize21", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize22 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize22", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize23 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize23", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize24 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize24", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize25 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize25", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize26 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize26", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize27 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize27", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize28 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize28", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize29 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize29", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize30 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize30", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize31 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize31", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize32 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize32", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize9", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_No {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_No", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Present {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Present", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_RMB {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_RMB", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_SellPresent {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_SellPresent", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_shoppingCartInfo {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_shoppingCartInfo", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_UseCoupon {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_UseCoupon", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Yes {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Yes", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_BoundField1", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_BtnDelete {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_BtnDelete", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_BtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_BtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_BtnDeleteAll_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_BtnDeleteAll_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (已删除) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_Depose {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Depose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (草稿) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_Draft {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Draft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除短信是出错啦! (可能是权限不够) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_ErrDeleteMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_ErrDeleteMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 彻底删除短信出错啦! (可能是权限不够) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_ErrDelMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_ErrDelMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标题 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_GdvMessageList_ItemName {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_GdvMessageList_ItemName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (未读) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_Inbox {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Inbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_LbtnDelete {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_LbtnDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 if(confirm(&apos;确定要删除选择项吗&apos;)==false) return false; 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_LbtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_LbtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (已发) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_SendBox {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_SendBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 彻底删除短信成功! 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_SuccessDeMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_SuccessDeMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除短信成功! 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_SuccessMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_SuccessMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编辑 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 日期 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 操作 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_TemplateField5 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField5", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageListAdmin_ErrChooseMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageListAdmin_ErrChooseMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 管理员恢复 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_AdminRevert {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_AdminRevert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 非常感谢您在本网站订购商品！订单编号为：{0}。 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未交货 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已交货 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField11 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未开票 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField12 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已开票 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField13 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未装机 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField14 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已装机 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField15 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未验收 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField16 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已验收 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField17 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 档次： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField18 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 职位： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField19 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 感谢您在本站购物！期待您的再度光临！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未审核 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField20 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已审核 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField21 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未发货 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField22 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已发货 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField23 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 原由： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField24 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField25 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单保险信息： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField26 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保险编号： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField27 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保险金额： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField28 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField29 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未付款 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 备注： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField30 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投保时间： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField32 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保险标题： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField33 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 所属城市： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField34 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保险类型： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField35 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发票金额： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField36 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 开票日期： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField37 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发票说明： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField38 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未确认 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已确认 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未结算 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已结算 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未分拆 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已分拆 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您在我站预约该机的订单编号: 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundFieldR1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundFieldR1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Cancel {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Consignment {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Consignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您的账户目前还没有交易记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvBankroll_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvBankroll_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 目前没有订单投诉记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvComplain_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvComplain_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无送货记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvDeliverItem_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvDeliverItem_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 目前没有订单评论记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvFeedback_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvFeedback_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂无开票记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvInvoice_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvInvoice_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 目前没有服务保修申请记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvService_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvService_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Sorry, 没有交易记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvTransferLog_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvTransferLog_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除失败： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_ErrDeleteBackMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_ErrDeleteBackMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除失败： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_ErrDeleteRevertMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_ErrDeleteRevertMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_HyperLinkField1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_HyperLinkField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 id={0}&amp;action={1} 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_HyperLinkField2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_HyperLinkField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_HyperLinkField2_Text {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_HyperLinkField2_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收入 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Income {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Income", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 开票日期: 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_InvoiceDate {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_InvoiceDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_LbtnDelFeedback {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LbtnDelFeedback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 回复 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_LbtnReply {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LbtnReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 恢复 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_LinkButton1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LinkButton1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 if(confirm(&apos;确定将订单恢复吗?&apos;)==false) return false; 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_LinkButton1_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LinkButton1_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 if(confirm(&apos;确定删除吗？&apos;)==false) return false; 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 时间 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 价格 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 操作 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Look {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Look", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 付款人： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Payer {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Payer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支出 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Payout {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Payout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 恢复成功！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_SuccessDeleteBackMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_SuccessDeleteBackMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 恢复成功！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_SuccessDeleteRevertMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_SuccessDeleteRevertMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单编号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 配送状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 需付金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField11 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已付金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField12 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 结算状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField13 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 拆分状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField14 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资者 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField15 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField16 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资气泡 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField17 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资时间 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField18 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户姓名 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField19 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发布方 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField191 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField191", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发布金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField192 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField192", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资处境 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField193 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField193", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发布时间 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField194 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField194", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 交易记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField195 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField195", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投保人 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField196 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField196", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 受保人 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField197 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField197", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资日期 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField198 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField198", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单时间 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单类型 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员名 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付方式 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 配送方式 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收货人姓名 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 合计： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Total {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 欠款金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Arrearage {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Arrearage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 运费 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Carriage {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Carriage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 优惠券信息 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_CouponInfo {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_CouponInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 优惠券已领取！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_CouponTrue {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_CouponTrue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 积分商品状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_CreditProductStatus {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_CreditProductStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 赠品 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Give {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Give", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 团购赠品 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_HitGive {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_HitGive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 序号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单修改日志 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单状态修改日志 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize11 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单信息 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize12 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize13 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户信息 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize14 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品清单 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize15 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize16 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize17 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单价 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize18 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 次数 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize19 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 就是这里 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 操作 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize20 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 数量 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize21 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单总金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize22 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 库存 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize23 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单金额明细 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize24 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品总金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize25 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 折扣减 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize26 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 首选支付方式 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize27 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单查询密码 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize28 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 不使用 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize29 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付方式名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 配送方式 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize30 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单是否同意分拆 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize31 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付提供商商户号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize32 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付提供商订单号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize33 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投保金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize34 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 所属订单编号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize35 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单发票 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize36 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单交易记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize37 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 店铺赠品 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全场赠品 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 预约赠品 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 促销优惠 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 折扣加 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 折扣金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Look {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Look", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 管理员备注: 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_LtrMemoTitle {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_LtrMemoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 返回 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Return {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Return", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 元 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_RMB {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_RMB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 合计 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_TotalMoney {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_TotalMoney", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单位名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 联系ＱＱ(ＭＳＮ) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize10 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单位人数 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize11 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单位性质 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 所属行业 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 部门名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单位区域 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_ShowUserInfo_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_ShowUserInfo_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_ShowUserInfo_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_ShowUserInfo_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize9", resourceCulture);
            }
        }
        
        internal static string Controls_ShowUserInfo_NotFoundUser {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_NotFoundUser", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_BtnSearch {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_BtnSearch", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_JSLoad {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_JSLoad", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_Localize1 {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_Localize2 {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_Localize3 {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_Localize4 {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_Localize5 {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_Admin {
            get {
                return ResourceManager.GetString("Controls_Statistics_Admin", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_AllAdmin {
            get {
                return ResourceManager.GetString("Controls_Statistics_AllAdmin", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_AllNode {
            get {
                return ResourceManager.GetString("Controls_Statistics_AllNode", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_AllUser {
            get {
                return ResourceManager.GetString("Controls_Statistics_AllUser", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_NodeName {
            get {
                return ResourceManager.GetString("Controls_Statistics_NodeName", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_Total {
            get {
                return ResourceManager.GetString("Controls_Statistics_Total", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_User {
            get {
                return ResourceManager.GetString("Controls_Statistics_User", resourceCulture);
            }
        }
        
        internal static string Controls_UserNavigation_Point {
            get {
                return ResourceManager.GetString("Controls_UserNavigation_Point", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_FailNodeContentInput {
            get {
                return ResourceManager.GetString("Controls_UserPurview_FailNodeContentInput", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_FailNodeContentPreview {
            get {
                return ResourceManager.GetString("Controls_UserPurview_FailNodeContentPreview", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_FailNodeContentSkim {
            get {
                return ResourceManager.GetString("Controls_UserPurview_FailNodeContentSkim", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_FieldPermissions {
            get {
                return ResourceManager.GetString("Controls_UserPurview_FieldPermissions", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_FielSpecialPermissions {
            get {
                return ResourceManager.GetString("Controls_UserPurview_FielSpecialPermissions", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize1 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize10 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize10", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize11 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize11", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize12 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize12", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize13 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize13", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize14 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize14", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize15 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize15", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize16 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize16", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize2 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize3 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize4 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize5 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize6 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize7 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize8 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize9 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize9", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_System {
            get {
                return ResourceManager.GetString("Controls_UserPurview_System", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField2", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField3", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField4", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField5 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField5", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField6 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField6", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_User {
            get {
                return ResourceManager.GetString("Controls_UserPurview_User", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_BoundField1", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_BoundField4 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_BoundField4", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_Day {
            get {
                return ResourceManager.GetString("Controls_ValidLog_Day", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_EgvUserPoint_ItemName {
            get {
                return ResourceManager.GetString("Controls_ValidLog_EgvUserPoint_ItemName", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_EgvUserPoint_ItemUnit {
            get {
                return ResourceManager.GetString("Controls_ValidLog_EgvUserPoint_ItemUnit", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_Other {
            get {
                return ResourceManager.GetString("Controls_ValidLog_Other", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_TemplateField2", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_TemplateField3", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_TemplateField4", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_AjaxNote_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_AjaxNote_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_ChangeTheme_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_ChangeTheme_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_Content_Modify {
            get {
                return ResourceManager.GetString("Controls_WebPart_Content_Modify", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_Content_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_Content_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_Count {
            get {
                return ResourceManager.GetString("Controls_WebPart_Count", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_MyMessage_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_MyMessage_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_Orders_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_Orders_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_SigninContent_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_SigninContent_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_StockAlarm_Alarm {
            get {
                return ResourceManager.GetString("Controls_WebPart_StockAlarm_Alarm", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_StockAlarm_Book {
            get {
                return ResourceManager.GetString("Controls_WebPart_StockAlarm_Book", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_StockAlarm_Fact {
            get {
                return ResourceManager.GetString("Controls_WebPart_StockAlarm_Fact", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_StockAlarm_Selled {
            get {
                return ResourceManager.GetString("Controls_WebPart_StockAlarm_Selled", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_StockAlarm_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_StockAlarm_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_Welcome_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_Welcome_Title", resourceCulture);
            }
        }
        
        internal static string Default_NoNode {
            get {
                return ResourceManager.GetString("Default_NoNode", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_BtnSearch {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_BtnSearch", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_List {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_List", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Literal10 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Literal10", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Literal12 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Literal12", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Literal13 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Literal13", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Literal14 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Literal14", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Literal15 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Literal15", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Localize1 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Localize1", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Localize2 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Localize2", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Localize3 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Localize3", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Page {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Page", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Thumbnails {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Thumbnails", resourceCulture);
            }
        }
        
        internal static string Install_Default_AllPass {
            get {
                return ResourceManager.GetString("Install_Default_AllPass", resourceCulture);
            }
        }
        
        internal static string Install_Default_CreateData {
            get {
                return ResourceManager.GetString("Install_Default_CreateData", resourceCulture);
            }
        }
        
        internal static string Install_Default_CreateDataFail {
            get {
                return ResourceManager.GetString("Install_Default_CreateDataFail", resourceCulture);
            }
        }
        
        internal static string Install_Default_CreateDataSuccess {
            get {
                return ResourceManager.GetString("Install_Default_CreateDataSuccess", resourceCulture);
            }
        }
        
        internal static string Install_Default_ErrorMessage {
            get {
                return ResourceManager.GetString("Install_Default_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Install_Default_ExistDataFile {
            get {
                return ResourceManager.GetString("Install_Default_ExistDataFile", resourceCulture);
            }
        }
        
        internal static string Install_Default_HasNotRight {
            get {
                return ResourceManager.GetString("Install_Default_HasNotRight", resourceCulture);
            }
        }
        
        internal static string Install_Default_LackDll {
            get {
                return ResourceManager.GetString("Install_Default_LackDll", resourceCulture);
            }
        }
        
        internal static string Install_Default_NotExistDataFile {
            get {
                return ResourceManager.GetString("Install_Default_NotExistDataFile", resourceCulture);
            }
        }
        
        internal static string Install_Default_Pass {
            get {
                return ResourceManager.GetString("Install_Default_Pass", resourceCulture);
            }
        }
        
        internal static string Install_Default_PCopyDll {
            get {
                return ResourceManager.GetString("Install_Default_PCopyDll", resourceCulture);
            }
        }
        
        internal static string Item_NotCheckYet {
            get {
                return ResourceManager.GetString("Item_NotCheckYet", resourceCulture);
            }
        }
        
        internal static string Item_NotInfo {
            get {
                return ResourceManager.GetString("Item_NotInfo", resourceCulture);
            }
        }
        
        internal static string Item_SignInPrivate {
            get {
                return ResourceManager.GetString("Item_SignInPrivate", resourceCulture);
            }
        }
        
        internal static string Login_Balance {
            get {
                return ResourceManager.GetString("Login_Balance", resourceCulture);
            }
        }
        
        internal static string Login_BtnLogOn {
            get {
                return ResourceManager.GetString("Login_BtnLogOn", resourceCulture);
            }
        }
        
        internal static string Login_BtnReturn {
            get {
                return ResourceManager.GetString("Login_BtnReturn", resourceCulture);
            }
        }
        
        internal static string Login_ErrorChechcode {
            get {
                return ResourceManager.GetString("Login_ErrorChechcode", resourceCulture);
            }
        }
        
        internal static string Login_FailLogin {
            get {
                return ResourceManager.GetString("Login_FailLogin", resourceCulture);
            }
        }
        
        internal static string Login_ListItem1 {
            get {
                return ResourceManager.GetString("Login_ListItem1", resourceCulture);
            }
        }
        
        internal static string Login_ListItem2 {
            get {
                return ResourceManager.GetString("Login_ListItem2", resourceCulture);
            }
        }
        
        internal static string Login_ListItem3 {
            get {
                return ResourceManager.GetString("Login_ListItem3", resourceCulture);
            }
        }
        
        internal static string Login_ListItem4 {
            get {
                return ResourceManager.GetString("Login_ListItem4", resourceCulture);
            }
        }
        
        internal static string Login_Literal10 {
            get {
                return ResourceManager.GetString("Login_Literal10", resourceCulture);
            }
        }
        
        internal static string Login_Literal11 {
            get {
                return ResourceManager.GetString("Login_Literal11", resourceCulture);
            }
        }
        
        internal static string Login_Literal2 {
            get {
                return ResourceManager.GetString("Login_Literal2", resourceCulture);
            }
        }
        
        internal static string Login_Literal3 {
            get {
                return ResourceManager.GetString("Login_Literal3", resourceCulture);
            }
        }
        
        internal static string Login_Literal4 {
            get {
                return ResourceManager.GetString("Login_Literal4", resourceCulture);
            }
        }
        
        internal static string Login_Literal5 {
            get {
                return ResourceManager.GetString("Login_Literal5", resourceCulture);
            }
        }
        
        internal static string Login_Literal6 {
            get {
                return ResourceManager.GetString("Login_Literal6", resourceCulture);
            }
        }
        
        internal static string Login_Literal7 {
            get {
                return ResourceManager.GetString("Login_Literal7", resourceCulture);
            }
        }
        
        internal static string Login_Literal8 {
            get {
                return ResourceManager.GetString("Login_Literal8", resourceCulture);
            }
        }
        
        internal static string Login_Literal9 {
            get {
                return ResourceManager.GetString("Login_Literal9", resourceCulture);
            }
        }
        
        internal static string Login_LogOnTimes {
            get {
                return ResourceManager.GetString("Login_LogOnTimes", resourceCulture);
            }
        }
        
        internal static string Login_LossUser {
            get {
                return ResourceManager.GetString("Login_LossUser", resourceCulture);
            }
        }
        
        internal static string Login_Message {
            get {
                return ResourceManager.GetString("Login_Message", resourceCulture);
            }
        }
        
        internal static string Login_Page {
            get {
                return ResourceManager.GetString("Login_Page", resourceCulture);
            }
        }
        
        internal static string Login_Point {
            get {
                return ResourceManager.GetString("Login_Point", resourceCulture);
            }
        }
        
        internal static string Login_SignIn {
            get {
                return ResourceManager.GetString("Login_SignIn", resourceCulture);
            }
        }
        
        internal static string Login_UserExp {
            get {
                return ResourceManager.GetString("Login_UserExp", resourceCulture);
            }
        }
        
        internal static string Login_ValrPassword {
            get {
                return ResourceManager.GetString("Login_ValrPassword", resourceCulture);
            }
        }
        
        internal static string Login_ValrUserName {
            get {
                return ResourceManager.GetString("Login_ValrUserName", resourceCulture);
            }
        }
        
        internal static string Login_ValrValidateCode {
            get {
                return ResourceManager.GetString("Login_ValrValidateCode", resourceCulture);
            }
        }
        
        internal static string Login_VcodeLogOn {
            get {
                return ResourceManager.GetString("Login_VcodeLogOn", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_MailSubscribes_btnSubscribe {
            get {
                return ResourceManager.GetString("MailSubscribe_MailSubscribes_btnSubscribe", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_MailSubscribes_Localize1 {
            get {
                return ResourceManager.GetString("MailSubscribe_MailSubscribes_Localize1", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_MailSubscribes_Page {
            get {
                return ResourceManager.GetString("MailSubscribe_MailSubscribes_Page", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_MailSubscribes_RaEmail {
            get {
                return ResourceManager.GetString("MailSubscribe_MailSubscribes_RaEmail", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_MailSubscribes_RegEmail {
            get {
                return ResourceManager.GetString("MailSubscribe_MailSubscribes_RegEmail", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_UnsubscribeEmail_Page {
            get {
                return ResourceManager.GetString("MailSubscribe_UnsubscribeEmail_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Err {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Err", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_InUser {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_InUser", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize1 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize1", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize2 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize2", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize3 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize3", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize4 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize4", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize5 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize5", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize6 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize6", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize7 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize7", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize8 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize8", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize9 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize9", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_LookOrders {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_LookOrders", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_NoOrdersInfoErr {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_NoOrdersInfoErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_NoToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_NoToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_NoToPayInfo {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_NoToPayInfo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_OrdersSubmit {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_OrdersSubmit", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_OrdersYesToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_OrdersYesToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_RMBErr {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_RMBErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_SaveErr {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_SaveErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_YesToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_YesToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Yuan {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Yuan", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnlineStep_Localize1 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnlineStep_Localize1", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnlineStep_Localize2 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnlineStep_Localize2", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99bill_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99bill_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99bill_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99bill_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99bill_ToPayNo {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99bill_ToPayNo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99bill_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99bill_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99billSzx_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99billSzx_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99billSzx_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99billSzx_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99billSzx_ToPayNo {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99billSzx_ToPayNo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99billSzx_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99billSzx_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultAlipay_Err {
            get {
                return ResourceManager.GetString("PayOnline_PayResultAlipay_Err", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultAlipay_ZhiFuBao {
            get {
                return ResourceManager.GetString("PayOnline_PayResultAlipay_ZhiFuBao", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultAlipayGuarantee_ZhiFuBao {
            get {
                return ResourceManager.GetString("PayOnline_PayResultAlipayGuarantee_ZhiFuBao", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultAlipayInstant_Err {
            get {
                return ResourceManager.GetString("PayOnline_PayResultAlipayInstant_Err", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultAlipayInstant_ZhiFuBao {
            get {
                return ResourceManager.GetString("PayOnline_PayResultAlipayInstant_ZhiFuBao", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultChinabank_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabank_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultChinabank_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabank_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultChinabank_ToPayNo {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabank_ToPayNo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultChinabank_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabank_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultChinabankAutoRecieve_OnLineInterface {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabankAutoRecieve_OnLineInterface", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultCncard_BusinessIDErr {
            get {
                return ResourceManager.GetString("PayOnline_PayResultCncard_BusinessIDErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultCncard_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResultCncard_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultCncard_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResultCncard_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultCncard_ParametersErr {
            get {
                return ResourceManager.GetString("PayOnline_PayResultCncard_ParametersErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultCncard_SignedErr {
            get {
                return ResourceManager.GetString("PayOnline_PayResultCncard_SignedErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultCncard_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResultCncard_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultIpay_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResultIpay_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultIpay_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResultIpay_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultIpay_ToPayNo {
            get {
                return ResourceManager.GetString("PayOnline_PayResultIpay_ToPayNo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultIpay_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResultIpay_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultIps_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResultIps_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultIps_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResultIps_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultIps_SignedErr {
            get {
                return ResourceManager.GetString("PayOnline_PayResultIps_SignedErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultIps_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResultIps_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultTenpay_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResultTenpay_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultTenpay_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResultTenpay_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultTenpay_ToPayNo {
            get {
                return ResourceManager.GetString("PayOnline_PayResultTenpay_ToPayNo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultTenpay_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResultTenpay_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultTenpayMed_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResultTenpayMed_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultTenpayMed_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResultTenpayMed_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultTenpayMed_ToPayNo {
            get {
                return ResourceManager.GetString("PayOnline_PayResultTenpayMed_ToPayNo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultTenpayMed_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResultTenpayMed_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultXpay_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResultXpay_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultXpay_MD5Err {
            get {
                return ResourceManager.GetString("PayOnline_PayResultXpay_MD5Err", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultXpay_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResultXpay_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultXpay_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResultXpay_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultYeepay_Err {
            get {
                return ResourceManager.GetString("PayOnline_PayResultYeepay_Err", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultYeepay_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResultYeepay_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultYeepay_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResultYeepay_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultYeepay_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResultYeepay_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_BtnSubmit {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localiz5 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localiz5", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize1 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize1", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize10 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize10", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize11 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize11", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize12 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize12", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize13 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize13", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize14 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize14", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize2 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize2", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize3 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize3", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize4 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize4", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize6 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize6", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize7 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize7", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize8 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize8", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Localize9 {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Localize9", resourceCulture);
            }
        }
        
        internal static string PayOnline_SelectPayPlatform_Page {
            get {
                return ResourceManager.GetString("PayOnline_SelectPayPlatform_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_ShowResult_LblResult {
            get {
                return ResourceManager.GetString("PayOnline_ShowResult_LblResult", resourceCulture);
            }
        }
        
        internal static string PayOnline_ShowResult_LookOrdersInfo {
            get {
                return ResourceManager.GetString("PayOnline_ShowResult_LookOrdersInfo", resourceCulture);
            }
        }
        
        internal static string PayOnline_ShowResult_LookToPayRecord {
            get {
                return ResourceManager.GetString("PayOnline_ShowResult_LookToPayRecord", resourceCulture);
            }
        }
        
        internal static string PayOnline_ShowResult_MessageTitle_OrderSendCard {
            get {
                return ResourceManager.GetString("PayOnline_ShowResult_MessageTitle_OrderSendCard", resourceCulture);
            }
        }
        
        internal static string PayOnline_ShowResult_OrderSendCard {
            get {
                return ResourceManager.GetString("PayOnline_ShowResult_OrderSendCard", resourceCulture);
            }
        }
        
        internal static string PayOnline_ShowResult_Page {
            get {
                return ResourceManager.GetString("PayOnline_ShowResult_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_ShowResult_ToPayNo {
            get {
                return ResourceManager.GetString("PayOnline_ShowResult_ToPayNo", resourceCulture);
            }
        }
        
        internal static string PayOnline_ShowResult_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_ShowResult_ToPayYes", resourceCulture);
            }
        }
        
        internal static string Print_ErrorNoLogin {
            get {
                return ResourceManager.GetString("Print_ErrorNoLogin", resourceCulture);
            }
        }
        
        internal static string Print_ErrorPopedom {
            get {
                return ResourceManager.GetString("Print_ErrorPopedom", resourceCulture);
            }
        }
        
        internal static string Print_NoTemplate {
            get {
                return ResourceManager.GetString("Print_NoTemplate", resourceCulture);
            }
        }
        
        internal static string Print_NotexistInfo {
            get {
                return ResourceManager.GetString("Print_NotexistInfo", resourceCulture);
            }
        }
        
        internal static string Prompt_ShowError_Page {
            get {
                return ResourceManager.GetString("Prompt_ShowError_Page", resourceCulture);
            }
        }
        
        internal static string Prompt_ShowExceptionMessage_Page {
            get {
                return ResourceManager.GetString("Prompt_ShowExceptionMessage_Page", resourceCulture);
            }
        }
        
        internal static string Prompt_ShowSuccess_Page {
            get {
                return ResourceManager.GetString("Prompt_ShowSuccess_Page", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_BtnCancel {
            get {
                return ResourceManager.GetString("QA_ModifyComment_BtnCancel", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_BtnSave {
            get {
                return ResourceManager.GetString("QA_ModifyComment_BtnSave", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_BtnSave_Click {
            get {
                return ResourceManager.GetString("QA_ModifyComment_BtnSave_Click", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_BtnSave_Click_No {
            get {
                return ResourceManager.GetString("QA_ModifyComment_BtnSave_Click_No", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_BtnSave_Click_Yes {
            get {
                return ResourceManager.GetString("QA_ModifyComment_BtnSave_Click_Yes", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_HypDelete {
            get {
                return ResourceManager.GetString("QA_ModifyComment_HypDelete", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_HypDelete_onclick {
            get {
                return ResourceManager.GetString("QA_ModifyComment_HypDelete_onclick", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_HypModify {
            get {
                return ResourceManager.GetString("QA_ModifyComment_HypModify", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_Initial {
            get {
                return ResourceManager.GetString("QA_ModifyComment_Initial", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_LContentdetail {
            get {
                return ResourceManager.GetString("QA_ModifyComment_LContentdetail", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_LEditor {
            get {
                return ResourceManager.GetString("QA_ModifyComment_LEditor", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_LScore {
            get {
                return ResourceManager.GetString("QA_ModifyComment_LScore", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_LStatus {
            get {
                return ResourceManager.GetString("QA_ModifyComment_LStatus", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_LTime {
            get {
                return ResourceManager.GetString("QA_ModifyComment_LTime", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_LTit {
            get {
                return ResourceManager.GetString("QA_ModifyComment_LTit", resourceCulture);
            }
        }
        
        internal static string QA_ModifyComment_Page_Load {
            get {
                return ResourceManager.GetString("QA_ModifyComment_Page_Load", resourceCulture);
            }
        }
        
        internal static string QA_MyIntegral_GetTypeName_Answer {
            get {
                return ResourceManager.GetString("QA_MyIntegral_GetTypeName_Answer", resourceCulture);
            }
        }
        
        internal static string QA_MyIntegral_GetTypeName_Comment {
            get {
                return ResourceManager.GetString("QA_MyIntegral_GetTypeName_Comment", resourceCulture);
            }
        }
        
        internal static string QA_MyIntegral_GetTypeName_Question {
            get {
                return ResourceManager.GetString("QA_MyIntegral_GetTypeName_Question", resourceCulture);
            }
        }
        
        internal static string QA_MyIntegral_LContentdetail {
            get {
                return ResourceManager.GetString("QA_MyIntegral_LContentdetail", resourceCulture);
            }
        }
        
        internal static string QA_MyIntegral_LEditor {
            get {
                return ResourceManager.GetString("QA_MyIntegral_LEditor", resourceCulture);
            }
        }
        
        internal static string QA_MyIntegral_LIp {
            get {
                return ResourceManager.GetString("QA_MyIntegral_LIp", resourceCulture);
            }
        }
        
        internal static string QA_MyIntegral_LScore {
            get {
                return ResourceManager.GetString("QA_MyIntegral_LScore", resourceCulture);
            }
        }
        
        internal static string QA_MyIntegral_LTime {
            get {
                return ResourceManager.GetString("QA_MyIntegral_LTime", resourceCulture);
            }
        }
        
        internal static string QA_MyIntegral_LTit {
            get {
                return ResourceManager.GetString("QA_MyIntegral_LTit", resourceCulture);
            }
        }
        
        internal static string QA_MyIntegral_LType {
            get {
                return ResourceManager.GetString("QA_MyIntegral_LType", resourceCulture);
            }
        }
        
        internal static string QA_MyQuestion_GetStatusNameByStatus {
            get {
                return ResourceManager.GetString("QA_MyQuestion_GetStatusNameByStatus", resourceCulture);
            }
        }
        
        internal static string QA_MyQuestion_GetStatusNameByStatus_Answered {
            get {
                return ResourceManager.GetString("QA_MyQuestion_GetStatusNameByStatus_Answered", resourceCulture);
            }
        }
        
        internal static string QA_MyQuestion_GetStatusNameByStatus_Closed {
            get {
                return ResourceManager.GetString("QA_MyQuestion_GetStatusNameByStatus_Closed", resourceCulture);
            }
        }
        
        internal static string QA_MyQuestion_GetStatusNameByStatus_Unaudited {
            get {
                return ResourceManager.GetString("QA_MyQuestion_GetStatusNameByStatus_Unaudited", resourceCulture);
            }
        }
        
        internal static string QA_MyQuestion_GetStatusNameByStatus_Unreply {
            get {
                return ResourceManager.GetString("QA_MyQuestion_GetStatusNameByStatus_Unreply", resourceCulture);
            }
        }
        
        internal static string QA_MyQuestion_LContentdetail {
            get {
                return ResourceManager.GetString("QA_MyQuestion_LContentdetail", resourceCulture);
            }
        }
        
        internal static string QA_MyQuestion_LScore {
            get {
                return ResourceManager.GetString("QA_MyQuestion_LScore", resourceCulture);
            }
        }
        
        internal static string QA_MyQuestion_LStatus {
            get {
                return ResourceManager.GetString("QA_MyQuestion_LStatus", resourceCulture);
            }
        }
        
        internal static string QA_MyQuestion_LTime {
            get {
                return ResourceManager.GetString("QA_MyQuestion_LTime", resourceCulture);
            }
        }
        
        internal static string QA_MyQuestion_LTit {
            get {
                return ResourceManager.GetString("QA_MyQuestion_LTit", resourceCulture);
            }
        }
        
        internal static string QA_MyReply_GetStatusNameByStatus {
            get {
                return ResourceManager.GetString("QA_MyReply_GetStatusNameByStatus", resourceCulture);
            }
        }
        
        internal static string QA_MyReply_GetStatusNameByStatus_Unaudited {
            get {
                return ResourceManager.GetString("QA_MyReply_GetStatusNameByStatus_Unaudited", resourceCulture);
            }
        }
        
        internal static string QA_MyReply_GetStatusNameByStatus_Unreply {
            get {
                return ResourceManager.GetString("QA_MyReply_GetStatusNameByStatus_Unreply", resourceCulture);
            }
        }
        
        internal static string QA_MyReply_LContentdetail {
            get {
                return ResourceManager.GetString("QA_MyReply_LContentdetail", resourceCulture);
            }
        }
        
        internal static string QA_MyReply_LIsBest {
            get {
                return ResourceManager.GetString("QA_MyReply_LIsBest", resourceCulture);
            }
        }
        
        internal static string QA_MyReply_LStatus {
            get {
                return ResourceManager.GetString("QA_MyReply_LStatus", resourceCulture);
            }
        }
        
        internal static string QA_MyReply_LTime {
            get {
                return ResourceManager.GetString("QA_MyReply_LTime", resourceCulture);
            }
        }
        
        internal static string QA_MyReply_LTit {
            get {
                return ResourceManager.GetString("QA_MyReply_LTit", resourceCulture);
            }
        }
        
        internal static string QA_Question_BtnCancel {
            get {
                return ResourceManager.GetString("QA_Question_BtnCancel", resourceCulture);
            }
        }
        
        internal static string QA_Question_BtnSubmit {
            get {
                return ResourceManager.GetString("QA_Question_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string QA_Question_CategoryLevel2 {
            get {
                return ResourceManager.GetString("QA_Question_CategoryLevel2", resourceCulture);
            }
        }
        
        internal static string QA_Question_InitAnonymity {
            get {
                return ResourceManager.GetString("QA_Question_InitAnonymity", resourceCulture);
            }
        }
        
        internal static string QA_Question_InitPoint {
            get {
                return ResourceManager.GetString("QA_Question_InitPoint", resourceCulture);
            }
        }
        
        internal static string QA_Question_JS_CheckIsValid_Content {
            get {
                return ResourceManager.GetString("QA_Question_JS_CheckIsValid_Content", resourceCulture);
            }
        }
        
        internal static string QA_Question_JS_CheckIsValid_Title {
            get {
                return ResourceManager.GetString("QA_Question_JS_CheckIsValid_Title", resourceCulture);
            }
        }
        
        internal static string QA_Question_JS_CheckIsValid_ValidateCode {
            get {
                return ResourceManager.GetString("QA_Question_JS_CheckIsValid_ValidateCode", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize1 {
            get {
                return ResourceManager.GetString("QA_Question_Localize1", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize10 {
            get {
                return ResourceManager.GetString("QA_Question_Localize10", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize12 {
            get {
                return ResourceManager.GetString("QA_Question_Localize12", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize13 {
            get {
                return ResourceManager.GetString("QA_Question_Localize13", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize14 {
            get {
                return ResourceManager.GetString("QA_Question_Localize14", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize15 {
            get {
                return ResourceManager.GetString("QA_Question_Localize15", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize16 {
            get {
                return ResourceManager.GetString("QA_Question_Localize16", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize17 {
            get {
                return ResourceManager.GetString("QA_Question_Localize17", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize18 {
            get {
                return ResourceManager.GetString("QA_Question_Localize18", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize2 {
            get {
                return ResourceManager.GetString("QA_Question_Localize2", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize3 {
            get {
                return ResourceManager.GetString("QA_Question_Localize3", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize4 {
            get {
                return ResourceManager.GetString("QA_Question_Localize4", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize5 {
            get {
                return ResourceManager.GetString("QA_Question_Localize5", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize6 {
            get {
                return ResourceManager.GetString("QA_Question_Localize6", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize7 {
            get {
                return ResourceManager.GetString("QA_Question_Localize7", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize8 {
            get {
                return ResourceManager.GetString("QA_Question_Localize8", resourceCulture);
            }
        }
        
        internal static string QA_Question_Localize9 {
            get {
                return ResourceManager.GetString("QA_Question_Localize9", resourceCulture);
            }
        }
        
        internal static string QA_Question_LTitle {
            get {
                return ResourceManager.GetString("QA_Question_LTitle", resourceCulture);
            }
        }
        
        internal static string QA_Question_Page_Load {
            get {
                return ResourceManager.GetString("QA_Question_Page_Load", resourceCulture);
            }
        }
        
        internal static string QA_Question_PointError {
            get {
                return ResourceManager.GetString("QA_Question_PointError", resourceCulture);
            }
        }
        
        internal static string QA_Question_PointError2 {
            get {
                return ResourceManager.GetString("QA_Question_PointError2", resourceCulture);
            }
        }
        
        internal static string QA_Question_PointError3 {
            get {
                return ResourceManager.GetString("QA_Question_PointError3", resourceCulture);
            }
        }
        
        internal static string QA_Question_PointError4 {
            get {
                return ResourceManager.GetString("QA_Question_PointError4", resourceCulture);
            }
        }
        
        internal static string QA_Question_ValidateCodeError {
            get {
                return ResourceManager.GetString("QA_Question_ValidateCodeError", resourceCulture);
            }
        }
        
        internal static string QA_Question_VcodeSubmit {
            get {
                return ResourceManager.GetString("QA_Question_VcodeSubmit", resourceCulture);
            }
        }
        
        internal static string QA_ShowMessage_LIndex {
            get {
                return ResourceManager.GetString("QA_ShowMessage_LIndex", resourceCulture);
            }
        }
        
        internal static string QA_ShowMessage_LMyQuestion {
            get {
                return ResourceManager.GetString("QA_ShowMessage_LMyQuestion", resourceCulture);
            }
        }
        
        internal static string QA_ShowMessage_Localize2 {
            get {
                return ResourceManager.GetString("QA_ShowMessage_Localize2", resourceCulture);
            }
        }
        
        internal static string QA_ShowMessage_LQuestion {
            get {
                return ResourceManager.GetString("QA_ShowMessage_LQuestion", resourceCulture);
            }
        }
        
        internal static string QA_ShowMessage_LTitle {
            get {
                return ResourceManager.GetString("QA_ShowMessage_LTitle", resourceCulture);
            }
        }
        
        internal static string Search_ErrorNoModel {
            get {
                return ResourceManager.GetString("Search_ErrorNoModel", resourceCulture);
            }
        }
        
        internal static string Search_ErrorNoTemplate {
            get {
                return ResourceManager.GetString("Search_ErrorNoTemplate", resourceCulture);
            }
        }
        
        internal static string Search_ErrorNoTemplateAll {
            get {
                return ResourceManager.GetString("Search_ErrorNoTemplateAll", resourceCulture);
            }
        }
        
        internal static string Search_NoSetSubject {
            get {
                return ResourceManager.GetString("Search_NoSetSubject", resourceCulture);
            }
        }
        
        internal static string Search_NoSetSubjectModel {
            get {
                return ResourceManager.GetString("Search_NoSetSubjectModel", resourceCulture);
            }
        }
        
        internal static string Search_NoSetSubjectModelAll {
            get {
                return ResourceManager.GetString("Search_NoSetSubjectModelAll", resourceCulture);
            }
        }
        
        internal static string Search_NoSetSubjectTemplate {
            get {
                return ResourceManager.GetString("Search_NoSetSubjectTemplate", resourceCulture);
            }
        }
        
        internal static string Search_NotExistSubject {
            get {
                return ResourceManager.GetString("Search_NotExistSubject", resourceCulture);
            }
        }
        
        internal static string Shop_AddressList_Localize1 {
            get {
                return ResourceManager.GetString("Shop_AddressList_Localize1", resourceCulture);
            }
        }
        
        internal static string Shop_AgentList_Localize1 {
            get {
                return ResourceManager.GetString("Shop_AgentList_Localize1", resourceCulture);
            }
        }
        
        internal static string Shop_AnonymousConfirmRemittance_Page {
            get {
                return ResourceManager.GetString("Shop_AnonymousConfirmRemittance_Page", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_AbsMiddle {
            get {
                return ResourceManager.GetString("Shop_FastRegister_AbsMiddle", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_BtnLogOn {
            get {
                return ResourceManager.GetString("Shop_FastRegister_BtnLogOn", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_BtnRegister {
            get {
                return ResourceManager.GetString("Shop_FastRegister_BtnRegister", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_btnUnRegisterBuy {
            get {
                return ResourceManager.GetString("Shop_FastRegister_btnUnRegisterBuy", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_CheckEmail_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_CheckEmail_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_CheckUserName {
            get {
                return ResourceManager.GetString("Shop_FastRegister_CheckUserName", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_EnableGuestBuy_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_EnableGuestBuy_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_EnableRegCompany_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_EnableRegCompany_Message", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ErrorExistSameEmail {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ErrorExistSameEmail", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ErrorExistSameUser {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ErrorExistSameUser", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ErrorForbidUser {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ErrorForbidUser", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ErrorGuestNotDo {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ErrorGuestNotDo", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ErrorLogin {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ErrorLogin", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ErrorValidate {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ErrorValidate", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Exists_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Exists_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_FoundCharInArr_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_FoundCharInArr_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_LblRegTitle1 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_LblRegTitle1", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_LblRegTitle2 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_LblRegTitle2", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_LblRegTitle3 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_LblRegTitle3", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Localize1 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Localize1", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Localize2 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Localize2", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Localize3 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Localize3", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Localize4 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Localize4", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Localize5 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Localize5", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Localize6 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Localize6", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Localize7 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Localize7", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Localize8 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Localize8", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Localize9 {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Localize9", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Locked_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Locked_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Mail_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Mail_Message", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_MailSend_Failure_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_MailSend_Failure_Message", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_MailSend_OK_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_MailSend_OK_Message", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every property in this class follows the same shape: a read-only static getter that
        /// looks up one string by a fixed key through ResourceManager, passing resourceCulture. The
        /// key literal must match the entry name in the resource file exactly, including case.
        /// Renaming the property does not change the key, and changing the key without adding a
        /// matching entry makes the getter return null rather than fail at compile time.
        /// </summary>
        internal static string Shop_FastRegister_Page {
            get {
                // When resourceCulture is null, ResourceManager.GetString uses the current
                // thread's UI culture. Culture fallback applies, so a key missing from a specific
                // culture's file falls back to the parent culture and then to the neutral
                // resources. A key missing everywhere yields null, and callers that format or
                // concatenate the result must allow for that.
                return ResourceManager.GetString("Shop_FastRegister_Page", resourceCulture);
            }
        }
        
        /// <summary>
        /// Presumably shown after a quick registration grants money. If the stored text contains
        /// format placeholders, callers must pass matching arguments to string.Format, or a
        /// FormatException is raised at run time.
        /// </summary>
        internal static string Shop_FastRegister_PresentMoney_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_PresentMoney_Message", resourceCulture);
            }
        }
        
        /// <summary>
        /// The same placeholder rule applies here as for the money message above. The lookup itself
        /// does no formatting.
        /// </summary>
        internal static string Shop_FastRegister_PresentPoint_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_PresentPoint_Message", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup result is re-read on each access and is never cached in this class. Changing
        /// the culture between calls can therefore return different text for the same property.
        /// </summary>
        internal static string Shop_FastRegister_RegFailure_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegFailure_Message", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegisterContinue {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegisterContinue", resourceCulture);
            }
        }
        
        /// <summary>
        /// The count, money and time entries in this group are separate keys. Each must exist in
        /// every shipped culture to avoid a null at the point of use.
        /// </summary>
        internal static string Shop_FastRegister_RegisterCount {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegisterCount", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegisterFail {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegisterFail", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegisterMoney {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegisterMoney", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegisterSentFail {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegisterSentFail", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegisterSentSuccess {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegisterSentSuccess", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegisterSuccess {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegisterSuccess", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegisterTime {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegisterTime", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegisterVerify {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegisterVerify", resourceCulture);
            }
        }
        
        /// <summary>
        /// The entries ending in ErrorMessage are typically assigned to Web Forms validator
        /// ErrorMessage properties. A null result there shows no message instead of raising an
        /// error.
        /// </summary>
        internal static string Shop_FastRegister_RegLogOnPassword_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegLogOnPassword_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegLogOnPassword_ErrorValidateCode {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegLogOnPassword_ErrorValidateCode", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegLogOnUserName_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegLogOnUserName_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegSuccess_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegSuccess_Message", resourceCulture);
            }
        }
        
        /// <summary>
        /// The validation pattern itself lives in the page, not here. This entry only supplies the
        /// text shown when that pattern fails, so changing one does not update the other.
        /// </summary>
        internal static string Shop_FastRegister_RegularExpressionValidatorPassword_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegularExpressionValidatorPassword_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_RegUser_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_RegUser_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ReqTxtEmail_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ReqTxtEmail_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ReqTxtPassword_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ReqTxtPassword_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ReqTxtPwdConfirm_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ReqTxtPwdConfirm_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ReqTxtUserName_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ReqTxtUserName_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys in this class mirror control IDs from the pages, such as ValCompPassword or
        /// ReqTxtEmail. Renaming a control does not require renaming the key, but keeping them
        /// aligned eases lookup.
        /// </summary>
        internal static string Shop_FastRegister_ValCompPassword_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ValCompPassword_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ValeTxtEmail_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ValeTxtEmail_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ValidateCode_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ValidateCode_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_ValidateUser_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_ValidateUser_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three WaitValidateBy entries are distinct keys. Which one is shown is decided by the
        /// caller, not by this class.
        /// </summary>
        internal static string Shop_FastRegister_WaitValidateByAdmin_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_WaitValidateByAdmin_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_WaitValidateByEmail_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_WaitValidateByEmail_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_WaitValidateByMobile_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_FastRegister_WaitValidateByMobile_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// This begins the OrderForm group. As elsewhere, the property name prefix groups entries
        /// by page, and the lookup does not depend on that prefix.
        /// </summary>
        internal static string Shop_OrderForm_btnSubmit {
            get {
                return ResourceManager.GetString("Shop_OrderForm_btnSubmit", resourceCulture);
            }
        }
        
        internal static string Shop_OrderForm_InputID {
            get {
                return ResourceManager.GetString("Shop_OrderForm_InputID", resourceCulture);
            }
        }
        
        internal static string Shop_OrderForm_InputName {
            get {
                return ResourceManager.GetString("Shop_OrderForm_InputName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The numbered Localize entries are independent keys. Their numbering implies no order,
        /// and a gap in numbers does not affect lookup.
        /// </summary>
        internal static string Shop_OrderForm_Localize1 {
            get {
                return ResourceManager.GetString("Shop_OrderForm_Localize1", resourceCulture);
            }
        }
        
        internal static string Shop_OrderForm_Localize2 {
            get {
                return ResourceManager.GetString("Shop_OrderForm_Localize2", resourceCulture);
            }
        }
        
        internal static string Shop_OrderForm_Localize3 {
            get {
                return ResourceManager.GetString("Shop_OrderForm_Localize3", resourceCulture);
            }
        }
        
        internal static string Shop_OrderForm_Localize4 {
            get {
                return ResourceManager.GetString("Shop_OrderForm_Localize4", resourceCulture);
            }
        }
        
        internal static string Shop_OrderForm_Localize5 {
            get {
                return ResourceManager.GetString("Shop_OrderForm_Localize5", resourceCulture);
            }
        }
        
        internal static string Shop_OrderForm_Localize6 {
            get {
                return ResourceManager.GetString("Shop_OrderForm_Localize6", resourceCulture);
            }
        }
        
        internal static string Shop_OrderForm_NotExistList {
            get {
                return ResourceManager.GetString("Shop_OrderForm_NotExistList", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Page entries in each group are separate keys from the other entries in that group,
        /// and they follow the same null-on-missing rule.
        /// </summary>
        internal static string Shop_OrderForm_Page {
            get {
                return ResourceManager.GetString("Shop_OrderForm_Page", resourceCulture);
            }
        }
        
        /// <summary>
        /// The reg entries are looked up like all others. Any matching of a pattern to this text
        /// happens in the caller.
        /// </summary>
        internal static string Shop_OrderForm_regContactName {
            get {
                return ResourceManager.GetString("Shop_OrderForm_regContactName", resourceCulture);
            }
        }
        
        internal static string Shop_OrderForm_regOrderId {
            get {
                return ResourceManager.GetString("Shop_OrderForm_regOrderId", resourceCulture);
            }
        }
        
        /// <summary>
        /// This begins the OrderSuccess group, following the same lookup rule.
        /// </summary>
        internal static string Shop_OrderSuccess_BtnGotoUserCenter {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_BtnGotoUserCenter", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_BtnPayByBalance {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_BtnPayByBalance", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_BtnPayByOnline {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_BtnPayByOnline", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_BtnReturn {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_BtnReturn", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_BtnShowOrder {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_BtnShowOrder", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_Localize1 {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_Localize1", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_Localize2 {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_Localize2", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_Localize3 {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_Localize3", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_Localize4 {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_Localize4", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_Localize5 {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_Localize5", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_Localize6 {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_Localize6", resourceCulture);
            }
        }
        
        internal static string Shop_OrderSuccess_Page {
            get {
                return ResourceManager.GetString("Shop_OrderSuccess_Page", resourceCulture);
            }
        }
        
        /// <summary>
        /// This begins the OutOfStockLogs group. Here, as in the other groups, property names keep
        /// the key's original casing, as in rangNum and reqEmail.
        /// </summary>
        internal static string Shop_OutOfStockLogs_btnOutOfStockLog {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_btnOutOfStockLog", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_Localize1 {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_Localize1", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_Localize2 {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_Localize2", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_Localize3 {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_Localize3", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_Localize4 {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_Localize4", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_Localize5 {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_Localize5", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_Localize6 {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_Localize6", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_Page {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_Page", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key spelling must stay exactly as written for the lookup to find its entry, even
        /// where it looks irregular.
        /// </summary>
        internal static string Shop_OutOfStockLogs_rangNum {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_rangNum", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_RegEmail {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_RegEmail", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_RegMobile {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_RegMobile", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_reqEmail {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_reqEmail", resourceCulture);
            }
        }
        
        internal static string Shop_OutOfStockLogs_VcodeLogin {
            get {
                return ResourceManager.GetString("Shop_OutOfStockLogs_VcodeLogin", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two PackageShoppingCart entries are independent of the ShoppingCart group's keys,
        /// despite their similar names.
        /// </summary>
        internal static string Shop_PackageShoppingCart_ShoppingCart {
            get {
                return ResourceManager.GetString("Shop_PackageShoppingCart_ShoppingCart", resourceCulture);
            }
        }
        
        internal static string Shop_PackageShoppingCart_ShoppingCart_Detail {
            get {
                return ResourceManager.GetString("Shop_PackageShoppingCart_ShoppingCart_Detail", resourceCulture);
            }
        }
        
        /// <summary>
        /// This begins the Payment group, which runs from Localize1 to Localize14. The property
        /// order follows ordinal sorting of the names, so Localize10 to Localize14 appear before
        /// Localize2.
        /// </summary>
        internal static string Shop_Payment_BtnGotoPreview {
            get {
                return ResourceManager.GetString("Shop_Payment_BtnGotoPreview", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_BtnReturn {
            get {
                return ResourceManager.GetString("Shop_Payment_BtnReturn", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_ChkNeedInvoice {
            get {
                return ResourceManager.GetString("Shop_Payment_ChkNeedInvoice", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_FdAddress_Name {
            get {
                return ResourceManager.GetString("Shop_Payment_FdAddress_Name", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_FdAddress_Title {
            get {
                return ResourceManager.GetString("Shop_Payment_FdAddress_Title", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize1 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize1", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize10 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize10", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize11 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize11", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize12 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize12", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize13 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize13", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize14 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize14", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize2 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize2", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize3 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize3", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize4 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize4", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize5 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize5", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize6 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize6", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize7 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize7", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize8 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize8", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Localize9 {
            get {
                return ResourceManager.GetString("Shop_Payment_Localize9", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_Page {
            get {
                return ResourceManager.GetString("Shop_Payment_Page", resourceCulture);
            }
        }
        
        /// <summary>
        /// The two RadlOutOfStockProject entries are separate keys numbered 0 and 1. A caller that
        /// maps these to list items must keep that pairing itself.
        /// </summary>
        internal static string Shop_Payment_RadlOutOfStockProject0 {
            get {
                return ResourceManager.GetString("Shop_Payment_RadlOutOfStockProject0", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_RadlOutOfStockProject1 {
            get {
                return ResourceManager.GetString("Shop_Payment_RadlOutOfStockProject1", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_TxtInvoiceContent {
            get {
                return ResourceManager.GetString("Shop_Payment_TxtInvoiceContent", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ValfEmail, ValrContacterName and similar prefixes are part of the key text, and the
        /// lookup treats them as plain characters.
        /// </summary>
        internal static string Shop_Payment_ValfEmail_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_Payment_ValfEmail_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_ValfPaymentType_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_Payment_ValfPaymentType_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_ValrContacterName_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_Payment_ValrContacterName_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_ValrZipCode_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_Payment_ValrZipCode_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_ValxPhone_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_Payment_ValxPhone_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_VmblMobile_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_Payment_VmblMobile_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Shop_Payment_VtelPhone_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_Payment_VtelPhone_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// This begins the Preview group, with the same ordinal ordering of the numbered Localize
        /// entries as in Payment.
        /// </summary>
        internal static string Shop_Preview_BtnCoupon {
            get {
                return ResourceManager.GetString("Shop_Preview_BtnCoupon", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_BtnModifyInfo {
            get {
                return ResourceManager.GetString("Shop_Preview_BtnModifyInfo", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_BtnSubmitOrder {
            get {
                return ResourceManager.GetString("Shop_Preview_BtnSubmitOrder", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ticket-related messages here may carry placeholders for limits or times. Any
        /// placeholder count must agree with the caller's arguments in every culture.
        /// </summary>
        internal static string Shop_Preview_EarlyTicketTime {
            get {
                return ResourceManager.GetString("Shop_Preview_EarlyTicketTime", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize1 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize1", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize10 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize10", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize11 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize11", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize12 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize12", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize13 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize13", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize14 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize14", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize2 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize2", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize3 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize3", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize4 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize4", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize5 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize5", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize6 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize6", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize7 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize7", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize8 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize8", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Localize9 {
            get {
                return ResourceManager.GetString("Shop_Preview_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        /// These condition messages are plain lookups. The condition that triggers each one is
        /// decided outside this class.
        /// </summary>
        internal static string Shop_Preview_NoEnoughMoney {
            get {
                return ResourceManager.GetString("Shop_Preview_NoEnoughMoney", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_NoNameThing {
            get {
                return ResourceManager.GetString("Shop_Preview_NoNameThing", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_NoStartup {
            get {
                return ResourceManager.GetString("Shop_Preview_NoStartup", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_NothingBack {
            get {
                return ResourceManager.GetString("Shop_Preview_NothingBack", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_NoTicket {
            get {
                return ResourceManager.GetString("Shop_Preview_NoTicket", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_OrderAlreadyUsed {
            get {
                return ResourceManager.GetString("Shop_Preview_OrderAlreadyUsed", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_OverstepTicketNum {
            get {
                return ResourceManager.GetString("Shop_Preview_OverstepTicketNum", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_OverstepTicketTime {
            get {
                return ResourceManager.GetString("Shop_Preview_OverstepTicketTime", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_Page {
            get {
                return ResourceManager.GetString("Shop_Preview_Page", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_UseCouponMsg {
            get {
                return ResourceManager.GetString("Shop_Preview_UseCouponMsg", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_UserCoupon {
            get {
                return ResourceManager.GetString("Shop_Preview_UserCoupon", resourceCulture);
            }
        }
        
        internal static string Shop_Preview_ValrCoupon_ErrorMessage {
            get {
                return ResourceManager.GetString("Shop_Preview_ValrCoupon_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// This begins the ShoppingCart group. Its numbered Localize entries skip 26, so a caller
        /// asking for a Localize26 entry has no property here and would need a direct GetString
        /// call, which returns null if the key is absent.
        /// </summary>
        internal static string Shop_ShoppingCart_BtnClearCart {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_BtnClearCart", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_BtnModifyCart {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_BtnModifyCart", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_BtnPayment {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_BtnPayment", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_BtnShopping {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_BtnShopping", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Empty {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        /// FLargessGift, IsLargess, Largess, LargessGift and ToLargess are five distinct keys. Each
        /// one must be present in the resource file separately.
        /// </summary>
        internal static string Shop_ShoppingCart_FLargessGift {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_FLargessGift", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_IsLargess {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_IsLargess", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Largess {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Largess", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_LargessGift {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_LargessGift", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_LnkLogin {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_LnkLogin", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize1 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize1", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize10 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize10", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize11 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize11", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize12 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize12", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize13 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize13", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize14 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize14", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize15 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize15", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize16 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize16", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize17 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize17", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize18 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize18", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize19 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize19", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize2 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize2", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize20 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize20", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize21 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize21", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize22 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize22", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize23 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize23", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize24 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize24", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize25 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize25", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize27 follows Localize25 directly because no Localize26 property exists in this
        /// class.
        /// </summary>
        internal static string Shop_ShoppingCart_Localize27 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize27", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize3 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize3", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize4 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize4", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize5 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize5", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize6 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize6", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize7 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize7", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize8 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize8", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Localize9 {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        /// Limit-style messages such as Minimum and OverListNum may expect numeric arguments
        /// supplied through formatting by the caller.
        /// </summary>
        internal static string Shop_ShoppingCart_Minimum {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Minimum", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_NotExistThing {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_NotExistThing", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_OrderProductNumber {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_OrderProductNumber", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_OverListNum {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_OverListNum", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Page {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Page", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_SellGift {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_SellGift", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_ToLargess {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_ToLargess", resourceCulture);
            }
        }
        
        internal static string Shop_ShoppingCart_Trade {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_Trade", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every other entry, this text is returned as stored. No escaping is applied, so
        /// callers writing it into HTML handle encoding themselves.
        /// </summary>
        internal static string Shop_ShoppingCart_WrongParameter {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_WrongParameter", resourceCulture);
            }
        }
        
        /// <summary>
        /// This begins the ShowCompare group, the last in this class. It follows the same exact-key
        /// and null-on-missing rules as the groups above.
        /// </summary>
        internal static string Shop_ShowCompare_AllBrand {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_AllBrand", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_Attribute {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Attribute", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_BtnAddProduct {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_BtnAddProduct", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_CancelCompare {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_CancelCompare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 请选择你要对比的节点已净平台。
        /// </summary>
        internal static string Shop_ShowCompare_ChooseNode {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ChooseNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 请选择你要对比的产品。
        /// </summary>
        internal static string Shop_ShowCompare_ChooseProduct {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ChooseProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 马上购买。
        /// </summary>
        internal static string Shop_ShowCompare_DoBuy {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_DoBuy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 推荐。
        /// </summary>
        internal static string Shop_ShowCompare_IsBest {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_IsBest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 热卖。
        /// </summary>
        internal static string Shop_ShowCompare_IsHot {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_IsHot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 新品。
        /// </summary>
        internal static string Shop_ShowCompare_IsNew {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_IsNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 点击对应地三个箭头，设置首先进入的下级产品节点
        /// </summary>
        internal static string Shop_ShowCompare_ListItem1 {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ListItem1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 点击对应地设置，完善该产品节点属性
        /// </summary>
        internal static string Shop_ShowCompare_ListItem2 {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ListItem2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 当前已无子节点，系统找不到可对比产品
        /// </summary>
        internal static string Shop_ShowCompare_Localize1 {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 当前产品无法在此产品节点中对比
        /// </summary>
        internal static string Shop_ShowCompare_Localize2 {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 商品名称。
        /// </summary>
        internal static string Shop_ShowCompare_MerchandiseName {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_MerchandiseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 型号。
        /// </summary>
        internal static string Shop_ShowCompare_Model {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Model", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 节点。
        /// </summary>
        internal static string Shop_ShowCompare_Node {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Node", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 请先设置该产品对比的页面模板以及区域设置。
        /// </summary>
        internal static string Shop_ShowCompare_NoSetTemplate {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 你所访问的地产品生产商不存在。
        /// </summary>
        internal static string Shop_ShowCompare_NotExistdManufacturer {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_NotExistdManufacturer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 产品对比。
        /// </summary>
        internal static string Shop_ShowCompare_Page {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 产品基本参数。
        /// </summary>
        internal static string Shop_ShowCompare_ParameterBase {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ParameterBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 产品参数。
        /// </summary>
        internal static string Shop_ShowCompare_ParametInfo {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ParametInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 产品售价。
        /// </summary>
        internal static string Shop_ShowCompare_PriceInfo {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_PriceInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 市场价。
        /// </summary>
        internal static string Shop_ShowCompare_PriceMarket {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_PriceMarket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 生产商名称。
        /// </summary>
        internal static string Shop_ShowCompare_ProducerName {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ProducerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 简介。
        /// </summary>
        internal static string Shop_ShowCompare_ProductIntro {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ProductIntro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 图片。
        /// </summary>
        internal static string Shop_ShowCompare_ProductThumb {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ProductThumb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 去掉该产品。
        /// </summary>
        internal static string Shop_ShowCompare_RemoveProduct {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_RemoveProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 上市时间或服务期限。
        /// </summary>
        internal static string Shop_ShowCompare_ServiceTime {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ServiceTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 星级。
        /// </summary>
        internal static string Shop_ShowCompare_Stars {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Stars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 商品品牌名称。
        /// </summary>
        internal static string Shop_ShowCompare_TrademarkName {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_TrademarkName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 重量/净重。
        /// </summary>
        internal static string Shop_ShowCompare_Weight {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Weight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 请先设置该产品生产商列表页面模板以及区域设置。
        /// </summary>
        internal static string Shop_ShowProducerList_NoSetTemplate {
            get {
                return ResourceManager.GetString("Shop_ShowProducerList_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 你所访问的产品品牌不存在。
        /// </summary>
        internal static string Shop_ShowTrademark_NoBrand {
            get {
                return ResourceManager.GetString("Shop_ShowTrademark_NoBrand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 请先设置产品生产商列表或品牌列表页面模板以及区域设置。
        /// </summary>
        internal static string Shop_ShowTrademark_NoSetTemplates {
            get {
                return ResourceManager.GetString("Shop_ShowTrademark_NoSetTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 请先设置该产品品牌列表页面模板以及区域设置。
        /// </summary>
        internal static string Shop_ShowTrademarkList_NoSetTemplate {
            get {
                return ResourceManager.GetString("Shop_ShowTrademarkList_NoSetTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 您还没有登录！
        /// </summary>
        internal static string ShowComment_ErrorNoLogin {
            get {
                return ResourceManager.GetString("ShowComment_ErrorNoLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 您无权限查看线上产品购买成功后的线下打印评论页面！
        /// </summary>
        internal static string ShowComment_ErrorPopedom {
            get {
                return ResourceManager.GetString("ShowComment_ErrorPopedom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 不存在的信息。
        /// </summary>
        internal static string ShowComment_NotexistInfo {
            get {
                return ResourceManager.GetString("ShowComment_NotexistInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 请先在产品模型中设置线下打印评论页面模板！
        /// </summary>
        internal static string ShowComment_NotSetPrintTemplate {
            get {
                return ResourceManager.GetString("ShowComment_NotSetPrintTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 找不到专题
        /// </summary>
        internal static string Special_NoFindSubject {
            get {
                return ResourceManager.GetString("Special_NoFindSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 未找到该专题的专题分类。
        /// </summary>
        internal static string Special_NoFindSubjectSort {
            get {
                return ResourceManager.GetString("Special_NoFindSubjectSort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 未设置专题模型。
        /// </summary>
        internal static string Special_NoSetSubjectModel {
            get {
                return ResourceManager.GetString("Special_NoSetSubjectModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 这是本店的一件新品
        /// </summary>
        internal static string String1Controls_ShowOrderDetail_Localize39 {
            get {
                return ResourceManager.GetString("String1Controls_ShowOrderDetail_Localize39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 关闭
        /// </summary>
        internal static string Survey_AnswerList_BtnClose {
            get {
                return ResourceManager.GetString("Survey_AnswerList_BtnClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 返回
        /// </summary>
        internal static string Survey_AnswerList_BtnReturn {
            get {
                return ResourceManager.GetString("Survey_AnswerList_BtnReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 调查详细信息。
        /// </summary>
        internal static string Survey_AnswerList_Page {
            get {
                return ResourceManager.GetString("Survey_AnswerList_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 调查信息：
        /// </summary>
        internal static string Survey_AnswerList_SurveyInfo {
            get {
                return ResourceManager.GetString("Survey_AnswerList_SurveyInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 关闭
        /// </summary>
        internal static string Survey_ListReport_BtnClose {
            get {
                return ResourceManager.GetString("Survey_ListReport_BtnClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 返回
        /// </summary>
        internal static string Survey_ListReport_BtnReturn {
            get {
                return ResourceManager.GetString("Survey_ListReport_BtnReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 调查信息：
        /// </summary>
        internal static string Survey_ListReport_Info {
            get {
                return ResourceManager.GetString("Survey_ListReport_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 【服务器标识：
        /// </summary>
        internal static string Survey_ListReport_Localize1 {
            get {
                return ResourceManager.GetString("Survey_ListReport_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 】【服务器计算机名：
        /// </summary>
        internal static string Survey_ListReport_Localize2 {
            get {
                return ResourceManager.GetString("Survey_ListReport_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 【客户端：
        /// </summary>
        internal static string Survey_ListReport_Localize3 {
            get {
                return ResourceManager.GetString("Survey_ListReport_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 好
        /// </summary>
        internal static string Survey_ListReport_Localize4 {
            get {
                return ResourceManager.GetString("Survey_ListReport_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 锁定
        /// </summary>
        internal static string Survey_ListReport_Lock {
            get {
                return ResourceManager.GetString("Survey_ListReport_Lock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 填空
        /// </summary>
        internal static string Survey_ListReport_Option {
            get {
                return ResourceManager.GetString("Survey_ListReport_Option", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 调查报告。
        /// </summary>
        internal static string Survey_ListReport_Page {
            get {
                return ResourceManager.GetString("Survey_ListReport_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 投票数所占百分比：
        /// </summary>
        internal static string Survey_ListReport_Percent {
            get {
                return ResourceManager.GetString("Survey_ListReport_Percent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 图片
        /// </summary>
        internal static string Survey_ListReport_Picture {
            get {
                return ResourceManager.GetString("Survey_ListReport_Picture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 调查ID :
        /// </summary>
        internal static string Survey_ListReport_SetID {
            get {
                return ResourceManager.GetString("Survey_ListReport_SetID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 调查名称:
        /// </summary>
        internal static string Survey_ListReport_SurveyName {
            get {
                return ResourceManager.GetString("Survey_ListReport_SurveyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 得票：
        /// </summary>
        internal static string Survey_ListReport_TickNum {
            get {
                return ResourceManager.GetString("Survey_ListReport_TickNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 你没有选择任何选项
        /// </summary>
        internal static string Survey_SurveySave_Choose {
            get {
                return ResourceManager.GetString("Survey_SurveySave_Choose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 调查截止时间格式不正确
        /// </summary>
        internal static string Survey_SurveySave_ErrorDataTime {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorDataTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 你填写的电子邮件格式不正确
        /// </summary>
        internal static string Survey_SurveySave_ErrorEmail {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 参数调查ID不正确
        /// </summary>
        internal static string Survey_SurveySave_ErrorID {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 你填写的数字格式不正确
        /// </summary>
        internal static string Survey_SurveySave_ErrorInt {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorInt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 你的IP已被锁定
        /// </summary>
        internal static string Survey_SurveySave_ErrorIPLock {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorIPLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 已被锁定
        /// </summary>
        internal static string Survey_SurveySave_ErrorLock {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 非法URL，尝试修改URL引用参数的行为
        /// </summary>
        internal static string Survey_SurveySave_ErrorOutLink {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorOutLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 调查密码被修改
        /// </summary>
        internal static string Survey_SurveySave_ErrorPassWord {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorPassWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 调查时间已到
        /// </summary>
        internal static string Survey_SurveySave_ErrorTimeOut {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorTimeOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 投票异常失败
        /// </summary>
        internal static string Survey_SurveySave_FailPutIn {
            get {
                return ResourceManager.GetString("Survey_SurveySave_FailPutIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 你已经参加了本次调查
        /// </summary>
        internal static string Survey_SurveySave_IPRepeat {
            get {
                return ResourceManager.GetString("Survey_SurveySave_IPRepeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 你的答案不能为空
        /// </summary>
        internal static string Survey_SurveySave_Null {
            get {
                return ResourceManager.GetString("Survey_SurveySave_Null", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 备注 :
        /// </summary>
        internal static string Survey_SurveySave_Remark {
            get {
                return ResourceManager.GetString("Survey_SurveySave_Remark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 投票成功
        /// </summary>
        internal static string Survey_SurveySave_SuccessPutIn {
            get {
                return ResourceManager.GetString("Survey_SurveySave_SuccessPutIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 查询
        /// </summary>
        internal static string User_Accessories_DownServerList_BtnSearch {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_BtnSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 删除下载服务器将导致此服务器上的附件下载失效；
        /// </summary>
        internal static string User_Accessories_DownServerList_del1 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_del1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 确认要删除该下载服务器？
        /// </summary>
        internal static string User_Accessories_DownServerList_del2 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_del2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ({description:&quot;请确认输入的字段是否正确&quot;,status:&quot;n&quot;})。
        /// </summary>
        internal static string User_Accessories_DownServerList_JSErr {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_JSErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按 IP 查询
        /// </summary>
        internal static string User_Accessories_DownServerList_Localize1 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按 服务器名称 查询
        /// </summary>
        internal static string User_Accessories_DownServerList_Localize2 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按 服务器名称 排序
        /// </summary>
        internal static string User_Accessories_DownServerList_Localize3 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 共服务器：
        /// </summary>
        internal static string User_Accessories_DownServerList_Localize4 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 下载服务器列表。
        /// </summary>
        internal static string User_Accessories_DownServerList_Page {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to -------请选择下载服务器-------
        /// </summary>
        internal static string User_Accessories_DownServerList_TxtDownServer {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_TxtDownServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 上传
        /// </summary>
        internal static string User_Accessories_FileUpload_BtnUpload {
            get {
                return ResourceManager.GetString("User_Accessories_FileUpload_BtnUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 附件上传。
        /// </summary>
        internal static string User_Accessories_FileUpload_Page {
            get {
                return ResourceManager.GetString("User_Accessories_FileUpload_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 请选择文件。
        /// </summary>
        internal static string User_Accessories_FileUpload_ValFile {
            get {
                return ResourceManager.GetString("User_Accessories_FileUpload_ValFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 查询
        /// </summary>
        internal static string User_Accessories_KeyWordList_BtnSearch {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_BtnSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 删除关键字可能会影响文章的内容链接；
        /// </summary>
        internal static string User_Accessories_KeyWordList_del1 {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_del1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 确认要删除该关键字？
        /// </summary>
        internal static string User_Accessories_KeyWordList_del2 {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_del2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ({description:&quot;请确认输入的字段是否正确&quot;,status:&quot;n&quot;})。
        /// </summary>
        internal static string User_Accessories_KeyWordList_JSErr {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_JSErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按 关键字 查询
        /// </summary>
        internal static string User_Accessories_KeyWordList_Localize1 {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 共关键字：
        /// </summary>
        internal static string User_Accessories_KeyWordList_Localize2 {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按 关键字 排序
        /// </summary>
        internal static string User_Accessories_KeyWordList_Localize4 {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 关键字列表。
        /// </summary>
        internal static string User_Accessories_KeyWordList_Page {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 上传
        /// </summary>
        internal static string User_Accessories_MultiplePhotoUpload_BtnUpload {
            get {
                return ResourceManager.GetString("User_Accessories_MultiplePhotoUpload_BtnUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;!-- 在web.config同目录下建立UPLOAD文件夹-&gt;
        /// </summary>
        internal static string User_Accessories_MultiplePhotoUpload_Localize1 {
            get {
                return ResourceManager.GetString("User_Accessories_MultiplePhotoUpload_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 批量上传图片。
        /// </summary>
        internal static string User_Accessories_MultiplePhotoUpload_Page {
            get {
                return ResourceManager.GetString("User_Accessories_MultiplePhotoUpload_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 删除生产商可能将导致此生产商的产品数据受影响；
        /// </summary>
        internal static string User_Accessories_ProducerList_del1 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_del1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 确认要删除该生产商？
        /// </summary>
        internal static string User_Accessories_ProducerList_del2 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_del2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ({description:&quot;请确认输入的字段是否正确&quot;,status:&quot;n&quot;})。
        /// </summary>
        internal static string User_Accessories_ProducerList_JSShowAlert {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_JSShowAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ; //显示ajax正在处理数据效果
        /// </summary>
        internal static string User_Accessories_ProducerList_JSShowLoad {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_JSShowLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 序号
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize1 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 删除
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize10 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 推荐
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize11 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 取消推荐
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize12 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 取消锁定
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize13 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 锁定
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize14 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 选中的全部
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize15 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 生产商列表。
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize16 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 查询
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize2 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 推荐
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize3 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 锁定
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize5 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to logo
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize6 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 公司地址
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize7 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 操作
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize8 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 编辑
        /// </summary>
        internal static string User_Accessories_ProducerList_Localize9 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 生产商列表。
        /// </summary>
        internal static string User_Accessories_ProducerList_Page {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 全选
        /// </summary>
        internal static string User_Accessories_ProducerList_Select {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to jQuery(&quot;#downLeft&quot;).hide();
        ///         jQuery(&quot;#container,#MainMaxBox&quot;).css(&quot;width&quot;,&quot;100%&quot;);
        ///         jQuery(&quot;#btnOn&quot;).attr(&quot;value&quot;,&quot;开启文件显示&quot;).fadeOut(2000).fadeIn(2000);
        ///         jQuery(&quot;#btnOn&quot;).click(function() {
            ///             jQuery(&quot;#downLeft&quot;).show();
            ///             jQuery(&quot;#container,#MainMaxBox&quot;).css(&quot;width&quot;,&quot;1003px&quot;);
            ///             jQuery(&quot;#btnOn&quot;).attr(&quot;value&quot;,&quot;关闭文件显示&quot;);
            ///         });
        ///         jQuery(&quot;#btnOff&quot;).click(function() {
            ///             jQuery(&quot;#downLeft&quot;).hide();
            ///             jQuery(&quot;#container,#MainMaxBox&quot;).css(&quot;width&quot;,&quot;100%&quot;);
            ///             jQuery(&quot;#btnOn&quot;).attr(&quot;value&quot;,&quot;开启文件显示&quot;);
            ///         });.
        /// </summary>
        internal static string User_Accessories_ShowUploadFiles_JS {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_JS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;DownAddress&quot;。
        /// </summary>
        internal static string User_Accessories_ShowUploadFiles_JSAddress {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_JSAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Picture&quot;。
        /// </summary>
        internal static string User_Accessories_ShowUploadFiles_JSPicture {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_JSPicture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;DownSoftware&quot;。
        /// </summary>
        internal static string User_Accessories_ShowUploadFiles_JSSoftware {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_JSSoftware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 文件名
        /// </summary>
        internal static string User_Accessories_ShowUploadFiles_Localize11 {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 类型
        /// </summary>
        internal static string User_Accessories_ShowUploadFiles_Localize12 {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ShowUploadFiles_Localize13 {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 已经上传的文件。
        /// </summary>
        internal static string User_Accessories_ShowUploadFiles_Page {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 信息来源列表。
        /// </summary>
        internal static string User_Accessories_SourceList_Page {
            get {
                return ResourceManager.GetString("User_Accessories_SourceList_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 删除品牌可能将导致此品牌的产品数据受影响；
        /// </summary>
        internal static string User_Accessories_TrademarkList_del1 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_del1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 确认要删除该品牌？
        /// </summary>
        internal static string User_Accessories_TrademarkList_del2 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_del2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ({description:&quot;请确认输入的字段是否正确&quot;,status:&quot;n&quot;})。
        /// </summary>
        internal static string User_Accessories_TrademarkList_JSAlert {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_JSAlert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ; //显示ajax正在处理数据效果
        /// </summary>
        internal static string User_Accessories_TrademarkList_JSShowLoad {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_JSShowLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 查询
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize1 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 取消锁定
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize10 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 锁定
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize11 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 选中的全部
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize12 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 品牌列表。
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize13 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按 品牌名称 查询
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize14 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 按 品牌名称 排序
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize15 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 查询
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize2 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 品牌
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize3 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 推荐
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize4 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 锁定
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize5 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to logo
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize8 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 操作
        /// </summary>
        internal static string User_Accessories_TrademarkList_Localize9 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 品牌列表。
        /// </summary>
        internal static string User_Accessories_TrademarkList_Page {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 全选
        /// </summary>
        internal static string User_Accessories_TrademarkList_Select {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 浏览记录。
        /// </summary>
        internal static string User_BrowseList_PageTitle {
            get {
                return ResourceManager.GetString("User_BrowseList_PageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 购买记录。
        /// </summary>
        internal static string User_BuyList_PageTitle {
            get {
                return ResourceManager.GetString("User_BuyList_PageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 图片
        /// </summary>
        internal static string User_BuyList_ProductImage {
            get {
                return ResourceManager.GetString("User_BuyList_ProductImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 产品名称
        /// </summary>
        internal static string User_BuyList_ProductName {
            get {
                return ResourceManager.GetString("User_BuyList_ProductName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 价优
        /// </summary>
        internal static string User_BuyList_ProductPrice {
            get {
                return ResourceManager.GetString("User_BuyList_ProductPrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 计量
        /// </summary>
        internal static string User_BuyList_ProductUnit {
            get {
                return ResourceManager.GetString("User_BuyList_ProductUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 身份验证
        /// </summary>
        internal static string User_CommentModify_Authentication {
            get {
                return ResourceManager.GetString("User_CommentModify_Authentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to [返回上一步]
        /// </summary>
        internal static string User_CommentModify_ComeBack {
            get {
                return ResourceManager.GetString("User_CommentModify_ComeBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to [返回用户中心]
        /// </summary>
        internal static string User_CommentModify_ComeBackUser {
            get {
                return ResourceManager.GetString("User_CommentModify_ComeBackUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email 地址
        /// </summary>
        internal static string User_CommentModify_Email {
            get {
                return ResourceManager.GetString("User_CommentModify_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {description:&quot;修改评论失败&quot;,status:&quot;n&quot;}。
        /// </summary>
        internal static string User_CommentModify_ModifyCommentErr {
            get {
                return ResourceManager.GetString("User_CommentModify_ModifyCommentErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {description:&quot;修改评论成功&quot;,status:&quot;y&quot;,linkType:&quot;0&quot;}。
        /// </summary>
        internal static string User_CommentModify_ModifyCommentSuccess {
            get {
                return ResourceManager.GetString("User_CommentModify_ModifyCommentSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 你好，
        /// </summary>
        internal static string User_CommentModify_User {
            get {
                return ResourceManager.GetString("User_CommentModify_User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 提交
        /// </summary>
        internal static string User_CommentTree_Release {
            get {
                return ResourceManager.GetString("User_CommentTree_Release", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 修改
        /// </summary>
        internal static string User_CommentTree_Update {
            get {
                return ResourceManager.GetString("User_CommentTree_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 再次添加新公司
        /// </summary>
        internal static string User_Company_RegCompany2_BtnAppend {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_BtnAppend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 立即购买
        /// </summary>
        internal static string User_Company_RegCompany2_BtnRegister {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_BtnRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 友情提示：购买成功用户，可点击&quot;再次添加新公司&quot;重新跳转到此页面申请添加新公司，按正常流程操作购买即可。
        /// </summary>
        internal static string User_Company_RegCompany2_Label1 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Label1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 购买企业权限请按页面提示填写相关信息,立即购买开通！
        /// </summary>
        internal static string User_Company_RegCompany2_LblTitle {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_LblTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 温馨提示
        /// </summary>
        internal static string User_Company_RegCompany2_Localize1 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 注册手机
        /// </summary>
        internal static string User_Company_RegCompany2_Localize10 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 公司地址
        /// </summary>
        internal static string User_Company_RegCompany2_Localize11 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 年注册
        /// </summary>
        internal static string User_Company_RegCompany2_Localize2 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 年生效
        /// </summary>
        internal static string User_Company_RegCompany2_Localize3 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 年失效
        /// </summary>
        internal static string User_Company_RegCompany2_Localize4 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 上传图片支持的类型有
        /// </summary>
        internal static string User_Company_RegCompany2_Localize5 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 大小不能超过
        /// </summary>
        internal static string User_Company_RegCompany2_Localize6 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 公司名称
        /// </summary>
        internal static string User_Company_RegCompany2_Localize7 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 公司
        /// </summary>
        internal static string User_Company_RegCompany2_Localize8 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 手机类型
        /// </summary>
        internal static string User_Company_RegCompany2_Localize9 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 权限
        /// </summary>
        internal static string User_Company_RegCompany2_On {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 填写公司信息。
        /// </summary>
        internal static string User_Company_RegCompany2_Page {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 提交信息获得免费权限
        /// </summary>
        internal static string User_Company_RegCompany_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_BtnSubmit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 立即购买
        /// </summary>
        internal static string User_Company_RegCompany_Cancellation {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_Cancellation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 如你已经是本站的注册会员，请填写以下相关信息获得免费权限，立即购买开通！
        /// </summary>
        internal static string User_Company_RegCompany_LblTitle {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_LblTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2) 获得更多权限
        /// </summary>
        internal static string User_Company_RegCompany_Localize1 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany_Page {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_Page", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany_ValeCompanyName {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_ValeCompanyName", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany_ValrCompanyName {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_ValrCompanyName", resourceCulture);
            }
        }
        
        internal static string User_ContenManage_Cancel {
            get {
                return ResourceManager.GetString("User_ContenManage_Cancel", resourceCulture);
            }
        }
        
        internal static string User_ContenManage_Recycle {
            get {
                return ResourceManager.GetString("User_ContenManage_Recycle", resourceCulture);
            }
        }
        
        internal static string User_Content_CommentManage_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_CommentManage_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrContentModelMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrContentModelMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrModifyMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrModifyMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrNodeMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrNodeMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrNoexistMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrNoexistMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrParameterMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrParameterMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrSendMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrSendMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_ErrCancel {
            get {
                return ResourceManager.GetString("User_Content_Favorite_ErrCancel", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_ErrCollectionMsg {
            get {
                return ResourceManager.GetString("User_Content_Favorite_ErrCollectionMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_ErrCollectionPurviewMsg {
            get {
                return ResourceManager.GetString("User_Content_Favorite_ErrCollectionPurviewMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_Favorite_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_InexistenceCollection {
            get {
                return ResourceManager.GetString("User_Content_Favorite_InexistenceCollection", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_OverCollectionMsg {
            get {
                return ResourceManager.GetString("User_Content_Favorite_OverCollectionMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_SuccessCollection {
            get {
                return ResourceManager.GetString("User_Content_Favorite_SuccessCollection", resourceCulture);
            }
        }
        
        internal static string User_Content_InfoDraft_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_InfoDraft_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_InfoManage_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_InfoManage_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_InfoPassed_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_InfoPassed_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_InfoReject_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_InfoReject_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_InfoUnPassed_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_InfoUnPassed_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_ErrNodePurview {
            get {
                return ResourceManager.GetString("User_Content_NavContent_ErrNodePurview", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_NavContent_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_ErrPurviewMsg {
            get {
                return ResourceManager.GetString("User_Content_NavContent_ErrPurviewMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_NoSignIn {
            get {
                return ResourceManager.GetString("User_Content_NavContent_NoSignIn", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_SignIn {
            get {
                return ResourceManager.GetString("User_Content_NavContent_SignIn", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_SignInOutTime {
            get {
                return ResourceManager.GetString("User_Content_NavContent_SignInOutTime", resourceCulture);
            }
        }
        
        internal static string User_Content_Signin_ErrMsg {
            get {
                return ResourceManager.GetString("User_Content_Signin_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Signin_ErrMsg_OutTime {
            get {
                return ResourceManager.GetString("User_Content_Signin_ErrMsg_OutTime", resourceCulture);
            }
        }
        
        internal static string User_Content_Signin_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_Signin_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_Signin_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Content_Signin_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Signin_UserErrMsg {
            get {
                return ResourceManager.GetString("User_Content_Signin_UserErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_SpecialSelectTreeXml_Purview {
            get {
                return ResourceManager.GetString("User_Content_SpecialSelectTreeXml_Purview", resourceCulture);
            }
        }
        
        internal static string User_Content_SpecialSelectTreeXml_Sort {
            get {
                return ResourceManager.GetString("User_Content_SpecialSelectTreeXml_Sort", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_Auditing {
            get {
                return ResourceManager.GetString("User_ContentManage_Auditing", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_DeleteAll {
            get {
                return ResourceManager.GetString("User_ContentManage_DeleteAll", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_Draft {
            get {
                return ResourceManager.GetString("User_ContentManage_Draft", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_FinalJudgment {
            get {
                return ResourceManager.GetString("User_ContentManage_FinalJudgment", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_RootDirectory {
            get {
                return ResourceManager.GetString("User_ContentManage_RootDirectory", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_StayAuditing {
            get {
                return ResourceManager.GetString("User_ContentManage_StayAuditing", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent2_ErrAddMsg {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent2_ErrAddMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent2_ErrAnonmousNoUser {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent2_ErrAnonmousNoUser", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent2_ErrMsg {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent2_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent2_ErrPurview {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent2_ErrPurview", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent2_ValidateCode_ErrMsg {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent2_ValidateCode_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent_AddContent {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent_AddContent", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent_NoAnonmousContent {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent_NoAnonmousContent", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent_NoAnonmousCote {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent_NoAnonmousCote", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent_NoAnonmousModed {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent_NoAnonmousModed", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent2_BtnBack {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent2_BtnBack", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent2_BtnSave {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent2_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent2_LblTitle {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent2_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent2_Page {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent2_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_BtnBack {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_BtnBack", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_BtnSave {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_LblTitle {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_Localize2 {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_Page {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_ValeModelId {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_ValeModelId", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_ValeNodeId {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_ValeNodeId", resourceCulture);
            }
        }
        
        internal static string User_Contents_Browse_BtnBatchDelete {
            get {
                return ResourceManager.GetString("User_Contents_Browse_BtnBatchDelete", resourceCulture);
            }
        }
        
        internal static string User_Contents_Browse_EgvBrowse {
            get {
                return ResourceManager.GetString("User_Contents_Browse_EgvBrowse", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentManage_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_CommentManage_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentManage_Page {
            get {
                return ResourceManager.GetString("User_Contents_CommentManage_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_BtnReset {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_BtnReset", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_LblCommentTitle {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_LblCommentTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_LblUserInfo {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_LblUserInfo", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize2 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize3 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize4 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize5 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize6 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize7 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize9 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Page {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_ValrCommentContent {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_ValrCommentContent", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_ValrCommentTitle {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_ValrCommentTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentOperate {
            get {
                return ResourceManager.GetString("User_Contents_CommentOperate", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentTree_Page {
            get {
                return ResourceManager.GetString("User_Contents_CommentTree_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_Content {
            get {
                return ResourceManager.GetString("User_Contents_Content", resourceCulture);
            }
        }
        
        internal static string User_Contents_Content_BtnSave {
            get {
                return ResourceManager.GetString("User_Contents_Content_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Contents_Content_LblTitle {
            get {
                return ResourceManager.GetString("User_Contents_Content_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_Content_LblTitle_AlternateText {
            get {
                return ResourceManager.GetString("User_Contents_Content_LblTitle_AlternateText", resourceCulture);
            }
        }
        
        internal static string User_Contents_Content_ValidateCode_ErrMsg {
            get {
                return ResourceManager.GetString("User_Contents_Content_ValidateCode_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_BoundField2 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_BoundField3 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_BoundField4 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_BoundField4", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_BtnSearch {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_BtnSearch", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_ContentModify {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_ContentModify", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_EBtnBatchDelete {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_EBtnBatchDelete", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_EBtnBatchDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_EBtnBatchDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_Localize2 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_Localize4 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_Localize5 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_LtnDelete {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_LtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_LtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_LtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Contents_Date {
            get {
                return ResourceManager.GetString("User_Contents_Date", resourceCulture);
            }
        }
        
        internal static string User_Contents_Delete {
            get {
                return ResourceManager.GetString("User_Contents_Delete", resourceCulture);
            }
        }
        
        internal static string User_Contents_ErrDeleteComment {
            get {
                return ResourceManager.GetString("User_Contents_ErrDeleteComment", resourceCulture);
            }
        }
        
        internal static string User_Contents_ErrDeleteMsg {
            get {
                return ResourceManager.GetString("User_Contents_ErrDeleteMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_ErrorDeleteMsg {
            get {
                return ResourceManager.GetString("User_Contents_ErrorDeleteMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_BoundField2 {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_BtnAddToShoppingCart {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_BtnAddToShoppingCart", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_BtnBatchDelete {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_BtnBatchDelete", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_EgvFavorite {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_EgvFavorite", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_Localize2 {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_Localize3 {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_PageTitle {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_PageTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_GeneralComment {
            get {
                return ResourceManager.GetString("User_Contents_GeneralComment", resourceCulture);
            }
        }
        
        internal static string User_Contents_Grade {
            get {
                return ResourceManager.GetString("User_Contents_Grade", resourceCulture);
            }
        }
        
        internal static string User_Contents_Index_Page {
            get {
                return ResourceManager.GetString("User_Contents_Index_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_Modify {
            get {
                return ResourceManager.GetString("User_Contents_Modify", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_AlternateLiteral1 {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_AlternateLiteral1", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_BtnSelectNode {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_BtnSelectNode", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSAdd {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSAdd", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSGetModeErr {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSGetModeErr", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSLoadNodeErr {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSLoadNodeErr", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSNoAdd {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSNoAdd", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSNodeNoMode {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSNodeNoMode", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSPleaseSelect {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSPleaseSelect", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_Localize2 {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Contents_NodesList_Page {
            get {
                return ResourceManager.GetString("User_Contents_NodesList_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_NodesList_XLoadNodeTree {
            get {
                return ResourceManager.GetString("User_Contents_NodesList_XLoadNodeTree", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_BoundField2 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_BoundField3 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_BoundField4 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_BoundField4", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_BoundField5 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_BoundField5", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_EBtnSignIn {
            get {
                return ResourceManager.GetString("User_Contents_Signin_EBtnSignIn", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_ELbtnContentSignIn {
            get {
                return ResourceManager.GetString("User_Contents_Signin_ELbtnContentSignIn", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_Page {
            get {
                return ResourceManager.GetString("User_Contents_Signin_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Contents_SpecialList_JS {
            get {
                return ResourceManager.GetString("User_Contents_SpecialList_JS", resourceCulture);
            }
        }
        
        internal static string User_Contents_SpecialList_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_SpecialList_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_SpecialList_Page {
            get {
                return ResourceManager.GetString("User_Contents_SpecialList_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_SpecialList_XLoadNodeTree {
            get {
                return ResourceManager.GetString("User_Contents_SpecialList_XLoadNodeTree", resourceCulture);
            }
        }
        
        internal static string User_Contents_State {
            get {
                return ResourceManager.GetString("User_Contents_State", resourceCulture);
            }
        }
        
        internal static string User_Contents_SuccessDeleteComment {
            get {
                return ResourceManager.GetString("User_Contents_SuccessDeleteComment", resourceCulture);
            }
        }
        
        internal static string User_Contents_SuccessDeleteMsg {
            get {
                return ResourceManager.GetString("User_Contents_SuccessDeleteMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_WriteBack {
            get {
                return ResourceManager.GetString("User_Contents_WriteBack", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_BoundField1 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_BoundField2 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_BoundField3 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_BoundField4 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_BoundField4", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_Page {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_Page", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_BoundField1 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_BtnSearch {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_BtnSearch", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Choose {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Choose", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_HyperLinkField1 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_HyperLinkField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize1 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize2 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize3 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize4 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize6 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize7 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Page {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Page", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Purview {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Purview", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_TxtKeyword {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_TxtKeyword", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_TxtKeyword_onblur {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_TxtKeyword_onblur", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_ValrKeyword {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_ValrKeyword", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_ValrKeyword_InitialValue {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_ValrKeyword_InitialValue", resourceCulture);
            }
        }
        
        internal static string User_Crm_MyQuestions_BoundField1 {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_MyQuestions_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Crm_MyQuestions_HyperLinkField1 {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_HyperLinkField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_MyQuestions_LblAdminReplyCount {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_LblAdminReplyCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_LBtnAll {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_LBtnAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_LBtnIsReply {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_LBtnIsReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_LBtnIsSolved {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_LBtnIsSolved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_Localize1 {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_Page {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_TemplateField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_TemplateField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_TemplateField3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_TxtSearchContent {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_TxtSearchContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_ValrSearchContent {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_ValrSearchContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_ValrSearchContent_InitialValue {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_ValrSearchContent_InitialValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_BtnCancel {
            get {
                return ResourceManager.GetString("User_Crm_Question_BtnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ButSubmit {
            get {
                return ResourceManager.GetString("User_Crm_Question_ButSubmit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ChkIsPublic {
            get {
                return ResourceManager.GetString("User_Crm_Question_ChkIsPublic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ChkIsPublic_ToolTip {
            get {
                return ResourceManager.GetString("User_Crm_Question_ChkIsPublic_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ChooseMsg {
            get {
                return ResourceManager.GetString("User_Crm_Question_ChooseMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ErrAddMsg {
            get {
                return ResourceManager.GetString("User_Crm_Question_ErrAddMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ErrModifyMsg {
            get {
                return ResourceManager.GetString("User_Crm_Question_ErrModifyMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ErrMsg {
            get {
                return ResourceManager.GetString("User_Crm_Question_ErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ErrNoMoneyMsg {
            get {
                return ResourceManager.GetString("User_Crm_Question_ErrNoMoneyMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_FckEditorValidator1 {
            get {
                return ResourceManager.GetString("User_Crm_Question_FckEditorValidator1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize1 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize10 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize11 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize12 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize13 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize14 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize15 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize16 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize2 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize3 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize4 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize6 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize8 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Localize9 {
            get {
                return ResourceManager.GetString("User_Crm_Question_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_Page {
            get {
                return ResourceManager.GetString("User_Crm_Question_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_RequiredFieldValidator1 {
            get {
                return ResourceManager.GetString("User_Crm_Question_RequiredFieldValidator1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_RequiredFieldValidator2 {
            get {
                return ResourceManager.GetString("User_Crm_Question_RequiredFieldValidator2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_SuccessAddMsg {
            get {
                return ResourceManager.GetString("User_Crm_Question_SuccessAddMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Crm_Question_SuccessMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_TxtQuestionContent {
            get {
                return ResourceManager.GetString("User_Crm_Question_TxtQuestionContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ValeUrl2 {
            get {
                return ResourceManager.GetString("User_Crm_Question_ValeUrl2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ValrDb {
            get {
                return ResourceManager.GetString("User_Crm_Question_ValrDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ValrProductVersion {
            get {
                return ResourceManager.GetString("User_Crm_Question_ValrProductVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ValrQuestionDiff {
            get {
                return ResourceManager.GetString("User_Crm_Question_ValrQuestionDiff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ValrQuestionType {
            get {
                return ResourceManager.GetString("User_Crm_Question_ValrQuestionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ValrUrl {
            get {
                return ResourceManager.GetString("User_Crm_Question_ValrUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Question_ValrUrl2 {
            get {
                return ResourceManager.GetString("User_Crm_Question_ValrUrl2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_BtnCancle2 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_BtnCancle2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_BtnReply {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_BtnReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_BtnReturn {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_BtnReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_BtnSolved {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_BtnSolved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_BtnSolved_OnClientClick {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_BtnSolved_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_FevReplyContent {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_FevReplyContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_ImgReply {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_ImgReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_ImgReply2 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_ImgReply2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize1 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize10 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize11 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize12 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize13 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize14 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize15 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize16 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize18 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize2 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize3 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize4 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize5 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize6 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize7 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize8 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Localize9 {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_ReplyQuestion_Page {
            get {
                return ResourceManager.GetString("User_Crm_ReplyQuestion_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnBankroll {
            get {
                return ResourceManager.GetString("User_Default_BtnBankroll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnConsumeLog {
            get {
                return ResourceManager.GetString("User_Default_BtnConsumeLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnDelCompany {
            get {
                return ResourceManager.GetString("User_Default_BtnDelCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnDelCompany_OnClientClick {
            get {
                return ResourceManager.GetString("User_Default_BtnDelCompany_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnExchangePoint {
            get {
                return ResourceManager.GetString("User_Default_BtnExchangePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnExchangeValidDate {
            get {
                return ResourceManager.GetString("User_Default_BtnExchangeValidDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnExitCompany {
            get {
                return ResourceManager.GetString("User_Default_BtnExitCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnExitCompany_OnClientClick {
            get {
                return ResourceManager.GetString("User_Default_BtnExitCompany_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnMessage {
            get {
                return ResourceManager.GetString("User_Default_BtnMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnModifyPassword {
            get {
                return ResourceManager.GetString("User_Default_BtnModifyPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnModifyUser {
            get {
                return ResourceManager.GetString("User_Default_BtnModifyUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnOrder {
            get {
                return ResourceManager.GetString("User_Default_BtnOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnPayment {
            get {
                return ResourceManager.GetString("User_Default_BtnPayment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnPayOnline {
            get {
                return ResourceManager.GetString("User_Default_BtnPayOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnReceive {
            get {
                return ResourceManager.GetString("User_Default_BtnReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnRecharge {
            get {
                return ResourceManager.GetString("User_Default_BtnRecharge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnRechargeLog {
            get {
                return ResourceManager.GetString("User_Default_BtnRechargeLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnRegCompany {
            get {
                return ResourceManager.GetString("User_Default_BtnRegCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnRemitValidate {
            get {
                return ResourceManager.GetString("User_Default_BtnRemitValidate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_BtnShoppingCart {
            get {
                return ResourceManager.GetString("User_Default_BtnShoppingCart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_ExchangePoint {
            get {
                return ResourceManager.GetString("User_Default_ExchangePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LblAuditingCompanyMemberCountTitle {
            get {
                return ResourceManager.GetString("User_Default_LblAuditingCompanyMemberCountTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LblCultureNameText {
            get {
                return ResourceManager.GetString("User_Default_LblCultureNameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LblHomePage {
            get {
                return ResourceManager.GetString("User_Default_LblHomePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize10 {
            get {
                return ResourceManager.GetString("User_Default_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize11 {
            get {
                return ResourceManager.GetString("User_Default_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize12 {
            get {
                return ResourceManager.GetString("User_Default_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize13 {
            get {
                return ResourceManager.GetString("User_Default_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize14 {
            get {
                return ResourceManager.GetString("User_Default_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize15 {
            get {
                return ResourceManager.GetString("User_Default_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize16 {
            get {
                return ResourceManager.GetString("User_Default_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize17 {
            get {
                return ResourceManager.GetString("User_Default_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize18 {
            get {
                return ResourceManager.GetString("User_Default_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize19 {
            get {
                return ResourceManager.GetString("User_Default_Localize19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize2 {
            get {
                return ResourceManager.GetString("User_Default_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize20 {
            get {
                return ResourceManager.GetString("User_Default_Localize20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize21 {
            get {
                return ResourceManager.GetString("User_Default_Localize21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize22 {
            get {
                return ResourceManager.GetString("User_Default_Localize22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize23 {
            get {
                return ResourceManager.GetString("User_Default_Localize23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize24 {
            get {
                return ResourceManager.GetString("User_Default_Localize24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize25 {
            get {
                return ResourceManager.GetString("User_Default_Localize25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize26 {
            get {
                return ResourceManager.GetString("User_Default_Localize26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize27 {
            get {
                return ResourceManager.GetString("User_Default_Localize27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize28 {
            get {
                return ResourceManager.GetString("User_Default_Localize28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize29 {
            get {
                return ResourceManager.GetString("User_Default_Localize29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize3 {
            get {
                return ResourceManager.GetString("User_Default_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize30 {
            get {
                return ResourceManager.GetString("User_Default_Localize30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize31 {
            get {
                return ResourceManager.GetString("User_Default_Localize31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize32 {
            get {
                return ResourceManager.GetString("User_Default_Localize32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize33 {
            get {
                return ResourceManager.GetString("User_Default_Localize33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize34 {
            get {
                return ResourceManager.GetString("User_Default_Localize34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize35 {
            get {
                return ResourceManager.GetString("User_Default_Localize35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize36 {
            get {
                return ResourceManager.GetString("User_Default_Localize36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize37 {
            get {
                return ResourceManager.GetString("User_Default_Localize37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize38 {
            get {
                return ResourceManager.GetString("User_Default_Localize38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize39 {
            get {
                return ResourceManager.GetString("User_Default_Localize39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize4 {
            get {
                return ResourceManager.GetString("User_Default_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize40 {
            get {
                return ResourceManager.GetString("User_Default_Localize40", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize41 {
            get {
                return ResourceManager.GetString("User_Default_Localize41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize42 {
            get {
                return ResourceManager.GetString("User_Default_Localize42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize43 {
            get {
                return ResourceManager.GetString("User_Default_Localize43", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize44 {
            get {
                return ResourceManager.GetString("User_Default_Localize44", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize45 {
            get {
                return ResourceManager.GetString("User_Default_Localize45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize46 {
            get {
                return ResourceManager.GetString("User_Default_Localize46", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize47 {
            get {
                return ResourceManager.GetString("User_Default_Localize47", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize48 {
            get {
                return ResourceManager.GetString("User_Default_Localize48", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize49 {
            get {
                return ResourceManager.GetString("User_Default_Localize49", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize5 {
            get {
                return ResourceManager.GetString("User_Default_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize50 {
            get {
                return ResourceManager.GetString("User_Default_Localize50", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize51 {
            get {
                return ResourceManager.GetString("User_Default_Localize51", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize52 {
            get {
                return ResourceManager.GetString("User_Default_Localize52", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize53 {
            get {
                return ResourceManager.GetString("User_Default_Localize53", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize54 {
            get {
                return ResourceManager.GetString("User_Default_Localize54", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize55 {
            get {
                return ResourceManager.GetString("User_Default_Localize55", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize56 {
            get {
                return ResourceManager.GetString("User_Default_Localize56", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize57 {
            get {
                return ResourceManager.GetString("User_Default_Localize57", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize58 {
            get {
                return ResourceManager.GetString("User_Default_Localize58", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize59 {
            get {
                return ResourceManager.GetString("User_Default_Localize59", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize6 {
            get {
                return ResourceManager.GetString("User_Default_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize60 {
            get {
                return ResourceManager.GetString("User_Default_Localize60", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize61 {
            get {
                return ResourceManager.GetString("User_Default_Localize61", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize617 {
            get {
                return ResourceManager.GetString("User_Default_Localize617", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize62 {
            get {
                return ResourceManager.GetString("User_Default_Localize62", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize63 {
            get {
                return ResourceManager.GetString("User_Default_Localize63", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize64 {
            get {
                return ResourceManager.GetString("User_Default_Localize64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize65 {
            get {
                return ResourceManager.GetString("User_Default_Localize65", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize66 {
            get {
                return ResourceManager.GetString("User_Default_Localize66", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize67 {
            get {
                return ResourceManager.GetString("User_Default_Localize67", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize7 {
            get {
                return ResourceManager.GetString("User_Default_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize8 {
            get {
                return ResourceManager.GetString("User_Default_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Localize9 {
            get {
                return ResourceManager.GetString("User_Default_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LocalizeProductPic {
            get {
                return ResourceManager.GetString("User_Default_LocalizeProductPic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LocalizeProductPicThumb {
            get {
                return ResourceManager.GetString("User_Default_LocalizeProductPicThumb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LocalizeProductPicWatermark {
            get {
                return ResourceManager.GetString("User_Default_LocalizeProductPicWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LocalizeProductThumbWatermark {
            get {
                return ResourceManager.GetString("User_Default_LocalizeProductThumbWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LocalizeThumb {
            get {
                return ResourceManager.GetString("User_Default_LocalizeThumb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LogoutErr {
            get {
                return ResourceManager.GetString("User_Default_LogoutErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LogoutErrMsg {
            get {
                return ResourceManager.GetString("User_Default_LogoutErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LogoutErrNoUser {
            get {
                return ResourceManager.GetString("User_Default_LogoutErrNoUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LogoutErrUserMsg {
            get {
                return ResourceManager.GetString("User_Default_LogoutErrUserMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_LogoutSuccessMsg {
            get {
                return ResourceManager.GetString("User_Default_LogoutSuccessMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Name {
            get {
                return ResourceManager.GetString("User_Default_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_NoUserMsg {
            get {
                return ResourceManager.GetString("User_Default_NoUserMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Page {
            get {
                return ResourceManager.GetString("User_Default_Page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_PageR {
            get {
                return ResourceManager.GetString("User_Default_PageR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_Permission {
            get {
                return ResourceManager.GetString("User_Default_Permission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_SpecialPermission {
            get {
                return ResourceManager.GetString("User_Default_SpecialPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_UpgradeToUserGroup {
            get {
                return ResourceManager.GetString("User_Default_UpgradeToUserGroup", resourceCulture);
            }
        }
        
        internal static string User_Default_User_Default_ExchangePoint {
            get {
                return ResourceManager.GetString("User_Default_User_Default_ExchangePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_UserUpgradeAddExp {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeAddExp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_UserUpgradeAddMoney {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeAddMoney", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_UserUpgradeAddPoint {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeAddPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_UserUpgradeAddValidDate {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeAddValidDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_UserUpgradeConfirm {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_UserUpgradeConfirm_ExpUnitName {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeConfirm_ExpUnitName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Default_UserUpgradeConfirm_MoneyUnitName {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeConfirm_MoneyUnitName", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeConfirm_PointUnitName {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeConfirm_PointUnitName", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeConfirm_ValidDateUnitName {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeConfirm_ValidDateUnitName", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeConsumeMoney {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeConsumeMoney", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeConsumePoint {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeConsumePoint", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeErrMsg {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeExp {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeExp", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeMoney {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeMoney", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeNeedExp {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeNeedExp", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeNeedMoney {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeNeedMoney", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeNeedPoint {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeNeedPoint", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeNeedValidDate {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeNeedValidDate", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradePoint {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradePoint", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeSuccessMsg {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeSuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeToBalance {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeToBalance", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeToDays {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeToDays", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeToExp {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeToExp", resourceCulture);
            }
        }
        
        internal static string User_Default_UserUpgradeToPoint {
            get {
                return ResourceManager.GetString("User_Default_UserUpgradeToPoint", resourceCulture);
            }
        }
        
        internal static string User_Default_YourPositionResource {
            get {
                return ResourceManager.GetString("User_Default_YourPositionResource", resourceCulture);
            }
        }
        
        internal static string User_FileUpload_ErrAnonymityPurview {
            get {
                return ResourceManager.GetString("User_FileUpload_ErrAnonymityPurview", resourceCulture);
            }
        }
        
        internal static string User_FileUpload_ErrAnonymityUploadPurview {
            get {
                return ResourceManager.GetString("User_FileUpload_ErrAnonymityUploadPurview", resourceCulture);
            }
        }
        
        internal static string User_FileUpload_ErrMsgPurview {
            get {
                return ResourceManager.GetString("User_FileUpload_ErrMsgPurview", resourceCulture);
            }
        }
        
        internal static string User_FileUpload_ErrNoexistAnonymityUser {
            get {
                return ResourceManager.GetString("User_FileUpload_ErrNoexistAnonymityUser", resourceCulture);
            }
        }
        
        internal static string User_FileUpload_ErrUploadMsg {
            get {
                return ResourceManager.GetString("User_FileUpload_ErrUploadMsg", resourceCulture);
            }
        }
        
        internal static string User_FileUpload_ErrUploaPurview {
            get {
                return ResourceManager.GetString("User_FileUpload_ErrUploaPurview", resourceCulture);
            }
        }
        
        internal static string User_FileUpload_LimitUpload {
            get {
                return ResourceManager.GetString("User_FileUpload_LimitUpload", resourceCulture);
            }
        }
        
        internal static string User_FileUpload_ReturnManage {
            get {
                return ResourceManager.GetString("User_FileUpload_ReturnManage", resourceCulture);
            }
        }
        
        internal static string User_FileUpload_SuccessUpload {
            get {
                return ResourceManager.GetString("User_FileUpload_SuccessUpload", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_btnChangePayPassword {
            get {
                return ResourceManager.GetString("User_GetPassword_btnChangePayPassword", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_btnSendEmail {
            get {
                return ResourceManager.GetString("User_GetPassword_btnSendEmail", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_BtnStep1 {
            get {
                return ResourceManager.GetString("User_GetPassword_BtnStep1", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_BtnStep2 {
            get {
                return ResourceManager.GetString("User_GetPassword_BtnStep2", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_BtnStep3 {
            get {
                return ResourceManager.GetString("User_GetPassword_BtnStep3", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_CompareValTxtConfirmPass {
            get {
                return ResourceManager.GetString("User_GetPassword_CompareValTxtConfirmPass", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_CompareValTxtConfirmPassword {
            get {
                return ResourceManager.GetString("User_GetPassword_CompareValTxtConfirmPassword", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_CompNewPayPassword {
            get {
                return ResourceManager.GetString("User_GetPassword_CompNewPayPassword", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ErrAnwserMsg {
            get {
                return ResourceManager.GetString("User_GetPassword_ErrAnwserMsg", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ErrMsg {
            get {
                return ResourceManager.GetString("User_GetPassword_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ErrMsg2 {
            get {
                return ResourceManager.GetString("User_GetPassword_ErrMsg2", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ErrMsg3 {
            get {
                return ResourceManager.GetString("User_GetPassword_ErrMsg3", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ErrMsg4 {
            get {
                return ResourceManager.GetString("User_GetPassword_ErrMsg4", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ErrMsgPwd {
            get {
                return ResourceManager.GetString("User_GetPassword_ErrMsgPwd", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ErrvAlidate {
            get {
                return ResourceManager.GetString("User_GetPassword_ErrvAlidate", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ListItem1 {
            get {
                return ResourceManager.GetString("User_GetPassword_ListItem1", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ListItem2 {
            get {
                return ResourceManager.GetString("User_GetPassword_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ListItem3 {
            get {
                return ResourceManager.GetString("User_GetPassword_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ListItem4 {
            get {
                return ResourceManager.GetString("User_GetPassword_ListItem4", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_MailBody {
            get {
                return ResourceManager.GetString("User_GetPassword_MailBody", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_NewPwdMsg {
            get {
                return ResourceManager.GetString("User_GetPassword_NewPwdMsg", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_NoExistUser {
            get {
                return ResourceManager.GetString("User_GetPassword_NoExistUser", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_Page {
            get {
                return ResourceManager.GetString("User_GetPassword_Page", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_PwdMsg {
            get {
                return ResourceManager.GetString("User_GetPassword_PwdMsg", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_RegNewPayPassword {
            get {
                return ResourceManager.GetString("User_GetPassword_RegNewPayPassword", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_RegularExpressionValidatorPassword {
            get {
                return ResourceManager.GetString("User_GetPassword_RegularExpressionValidatorPassword", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_Subject {
            get {
                return ResourceManager.GetString("User_GetPassword_Subject", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_SuccessModifyPaymentPwdMsg {
            get {
                return ResourceManager.GetString("User_GetPassword_SuccessModifyPaymentPwdMsg", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_SuccessModifyPwdMsg {
            get {
                return ResourceManager.GetString("User_GetPassword_SuccessModifyPwdMsg", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_SuccessMsg {
            get {
                return ResourceManager.GetString("User_GetPassword_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_SuccessMsg2 {
            get {
                return ResourceManager.GetString("User_GetPassword_SuccessMsg2", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ValrTxtUserName {
            get {
                return ResourceManager.GetString("User_GetPassword_ValrTxtUserName", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_ValrValidateCode {
            get {
                return ResourceManager.GetString("User_GetPassword_ValrValidateCode", resourceCulture);
            }
        }
        
        internal static string User_GetPassword_VcodeLogOn {
            get {
                return ResourceManager.GetString("User_GetPassword_VcodeLogOn", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_Balance {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_Balance", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_BoundField1 {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_CoutMoney {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_CoutMoney", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_EgvBankroll {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_EgvBankroll", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_ErrParameter {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_ErrParameter", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_Notice {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_Notice", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_Page {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_ShowAll {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_ShowAll", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_ShowIncome {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_ShowIncome", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_ShowOutput {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_ShowOutput", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_TemplateField4 {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_TemplateField4", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_TemplateField5 {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_TemplateField5", resourceCulture);
            }
        }
        
        internal static string User_Info_Bankroll_TemplateField6 {
            get {
                return ResourceManager.GetString("User_Info_Bankroll_TemplateField6", resourceCulture);
            }
        }
        
        internal static string User_Info_BankRollAll_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_BankRollAll_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_BankRollIncome_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_BankRollIncome_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_BankRollPayOut_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_BankRollPayOut_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_Calculation {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_Calculation", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_ErrorPurview1 {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_ErrorPurview1", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_JSYuan {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_JSYuan", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_Localize2 {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_Localize3 {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_Localize6 {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_Localize7 {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_Localize8 {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_Page {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_ValeTxtPointAmount {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_ValeTxtPointAmount", resourceCulture);
            }
        }
        
        internal static string User_Info_BuyPoint_ValrTxtPointAmount {
            get {
                return ResourceManager.GetString("User_Info_BuyPoint_ValrTxtPointAmount", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_EndCostDate {
            get {
                return ResourceManager.GetString("User_Info_CardList_EndCostDate", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_ErrorCdPurview {
            get {
                return ResourceManager.GetString("User_Info_CardList_ErrorCdPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_ErrorCounts {
            get {
                return ResourceManager.GetString("User_Info_CardList_ErrorCounts", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_ErrorNoUser {
            get {
                return ResourceManager.GetString("User_Info_CardList_ErrorNoUser", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_ErrorPresent {
            get {
                return ResourceManager.GetString("User_Info_CardList_ErrorPresent", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_CardList_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_ErrorUserPurview {
            get {
                return ResourceManager.GetString("User_Info_CardList_ErrorUserPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_HavingUsedCard {
            get {
                return ResourceManager.GetString("User_Info_CardList_HavingUsedCard", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_CardList_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_Localize2 {
            get {
                return ResourceManager.GetString("User_Info_CardList_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_Localize3 {
            get {
                return ResourceManager.GetString("User_Info_CardList_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_Localize4 {
            get {
                return ResourceManager.GetString("User_Info_CardList_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_Localize5 {
            get {
                return ResourceManager.GetString("User_Info_CardList_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_MessagePresent {
            get {
                return ResourceManager.GetString("User_Info_CardList_MessagePresent", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_MessageSucceed {
            get {
                return ResourceManager.GetString("User_Info_CardList_MessageSucceed", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_NoBuyCard {
            get {
                return ResourceManager.GetString("User_Info_CardList_NoBuyCard", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_NoDeliverNum {
            get {
                return ResourceManager.GetString("User_Info_CardList_NoDeliverNum", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_Operation {
            get {
                return ResourceManager.GetString("User_Info_CardList_Operation", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_Page {
            get {
                return ResourceManager.GetString("User_Info_CardList_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_TradeName {
            get {
                return ResourceManager.GetString("User_Info_CardList_TradeName", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_Vochercount {
            get {
                return ResourceManager.GetString("User_Info_CardList_Vochercount", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_VocherValue {
            get {
                return ResourceManager.GetString("User_Info_CardList_VocherValue", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_VoucherNum {
            get {
                return ResourceManager.GetString("User_Info_CardList_VoucherNum", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_VoucherPassWord {
            get {
                return ResourceManager.GetString("User_Info_CardList_VoucherPassWord", resourceCulture);
            }
        }
        
        internal static string User_Info_CardList_Vouchertype {
            get {
                return ResourceManager.GetString("User_Info_CardList_Vouchertype", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_ErrMsg {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_ErrorMsg {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_ErrorMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_Localize2 {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_Localize3 {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_Localize5 {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_Page {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_ValgTxtPoint {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_ValgTxtPoint", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_ValrTxtDonateUserName {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_ValrTxtDonateUserName", resourceCulture);
            }
        }
        
        internal static string User_Info_DonatePoint_ValrTxtPoint {
            get {
                return ResourceManager.GetString("User_Info_DonatePoint_ValrTxtPoint", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_BtnSubmitExp {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_BtnSubmitExp", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_BtnSubmitMoney {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_BtnSubmitMoney", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ErrBigZero {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ErrBigZero", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ErrChange {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ErrChange", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ErrFunction {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ErrFunction", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ErrFund {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ErrFund", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ErrFundChaange {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ErrFundChaange", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ErrIntegral {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ErrIntegral", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ErrMsg {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ErrMsgClose {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ErrMsgClose", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ErrZero {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ErrZero", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_LitExUserExp {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_LitExUserExp", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Localize10 {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Localize10", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Localize11 {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Localize2 {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Localize3 {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Localize4 {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Localize5 {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Localize6 {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Localize7 {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Localize9 {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Page {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Reason {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Reason", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_Remark {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_Remark", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_SuccessChange {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_SuccessChange", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_UserExp {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_UserExp", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ValrExp {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ValrExp", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangePoint_ValrMoney {
            get {
                return ResourceManager.GetString("User_Info_ExchangePoint_ValrMoney", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_BtnSubmitExp {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_BtnSubmitExp", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_BtnSubmitMoney {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_BtnSubmitMoney", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_Change {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_Change", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ChangeIntegral {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ChangeIntegral", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ErrChangeClose {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ErrChangeClose", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ErrChangeMsg {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ErrChangeMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ErrClose {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ErrClose", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ErrFund {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ErrFund", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ErrIntegralChange {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ErrIntegralChange", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ErrMsg {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ErrRate {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ErrRate", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_LblValid {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_LblValid", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_Localize10 {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_Localize10", resourceCulture);
            }
        }
        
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
        
        internal static string User_Message_Message_11 {
            get {
                return ResourceManager.GetString("User_Message_Message_11", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_AllMessage {
            get {
                return ResourceManager.GetString("User_Message_Message_AllMessage", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_BlackFriends {
            get {
                return ResourceManager.GetString("User_Message_Message_BlackFriends", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Br {
            get {
                return ResourceManager.GetString("User_Message_Message_Br", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_BriefNews {
            get {
                return ResourceManager.GetString("User_Message_Message_BriefNews", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_BtnReset {
            get {
                return ResourceManager.GetString("User_Message_Message_BtnReset", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_BtnSave {
            get {
                return ResourceManager.GetString("User_Message_Message_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_BtnSend {
            get {
                return ResourceManager.GetString("User_Message_Message_BtnSend", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Choose {
            get {
                return ResourceManager.GetString("User_Message_Message_Choose", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Content {
            get {
                return ResourceManager.GetString("User_Message_Message_Content", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Depose {
            get {
                return ResourceManager.GetString("User_Message_Message_Depose", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Draft {
            get {
                return ResourceManager.GetString("User_Message_Message_Draft", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrId {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrId", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrMsg {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrMsgMessage {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrMsgMessage", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrMsgNoUser {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrMsgNoUser", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrParameter {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrParameter", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrUsers {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrUsers", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_HavedSend {
            get {
                return ResourceManager.GetString("User_Message_Message_HavedSend", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_In {
            get {
                return ResourceManager.GetString("User_Message_Message_In", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_InBox {
            get {
                return ResourceManager.GetString("User_Message_Message_InBox", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_InBox2 {
            get {
                return ResourceManager.GetString("User_Message_Message_InBox2", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_InWrite {
            get {
                return ResourceManager.GetString("User_Message_Message_InWrite", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize1 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize2 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize3 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize4 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize5 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize6 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize7 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize8 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize9 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Msg {
            get {
                return ResourceManager.GetString("User_Message_Message_Msg", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_NoExistUsers {
            get {
                return ResourceManager.GetString("User_Message_Message_NoExistUsers", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Page {
            get {
                return ResourceManager.GetString("User_Message_Message_Page", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ProductName {
            get {
                return ResourceManager.GetString("User_Message_Message_ProductName", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ProductNum {
            get {
                return ResourceManager.GetString("User_Message_Message_ProductNum", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Referrer {
            get {
                return ResourceManager.GetString("User_Message_Message_Referrer", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Report {
            get {
                return ResourceManager.GetString("User_Message_Message_Report", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_RestoreNews {
            get {
                return ResourceManager.GetString("User_Message_Message_RestoreNews", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_SaveErr {
            get {
                return ResourceManager.GetString("User_Message_Message_SaveErr", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Sender {
            get {
                return ResourceManager.GetString("User_Message_Message_Sender", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Message_Message_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_successUsers {
            get {
                return ResourceManager.GetString("User_Message_Message_successUsers", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_TradeName {
            get {
                return ResourceManager.GetString("User_Message_Message_TradeName", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_TransmitNews {
            get {
                return ResourceManager.GetString("User_Message_Message_TransmitNews", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_TxtTitle {
            get {
                return ResourceManager.GetString("User_Message_Message_TxtTitle", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ValrContent {
            get {
                return ResourceManager.GetString("User_Message_Message_ValrContent", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ValrInceptUser {
            get {
                return ResourceManager.GetString("User_Message_Message_ValrInceptUser", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ValrTitle {
            get {
                return ResourceManager.GetString("User_Message_Message_ValrTitle", resourceCulture);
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
        
        internal static string User_Message_MessageManager_AllMessage {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_AllMessage", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_IsRead {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_IsRead", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_ListItem1 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_ListItem1", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_ListItem2 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_ListItem3 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_ListItem4 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_ListItem4", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_ListItem5 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_ListItem5", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_ListItem6 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_ListItem6", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_ListItem7 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_ListItem7", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_Localize1 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_Localize3 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_NoRead {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_NoRead", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_Page {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_Page", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_TxtKeyword {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_TxtKeyword", resourceCulture);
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
        
        internal static string User_Message_MessageManagerContent {
            get {
                return ResourceManager.GetString("User_Message_MessageManagerContent", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnDelete {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnForward {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnForward", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnReply {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnReply", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnReturn {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnReturn", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnWrite {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnWrite", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_ErrDeleteMsg {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_ErrDeleteMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_ErrMsg {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize1 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize2 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize3 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize4 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize51 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize51", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize6 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_MsgId {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_MsgId", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_NoFindMsg {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_NoFindMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Page {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Page", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_SuccessDeleteMsg {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_SuccessDeleteMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageReception_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Message_MessageReception_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageSend_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Message_MessageSend_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageWaste_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Message_MessageWaste_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnClose {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnClose", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnDelete {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnForward {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnForward", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnReply {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnReply", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnWrite {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnWrite", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize1 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize2 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize3 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize4 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize5 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize6 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_MsgFind {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_MsgFind", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_MsgId {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_MsgId", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Next {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Next", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Page {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Page", resourceCulture);
            }
        }
        
        internal static string User_MultiplePhotoUpload_ErrFileType {
            get {
                return ResourceManager.GetString("User_MultiplePhotoUpload_ErrFileType", resourceCulture);
            }
        }
        
        internal static string User_MultiplePhotoUpload_ErrPurview {
            get {
                return ResourceManager.GetString("User_MultiplePhotoUpload_ErrPurview", resourceCulture);
            }
        }
        
        internal static string User_MultiplePhotoUpload_SuccessMsg {
            get {
                return ResourceManager.GetString("User_MultiplePhotoUpload_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_MultiplePhotoUpload_UploadPurview {
            get {
                return ResourceManager.GetString("User_MultiplePhotoUpload_UploadPurview", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition1 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition1", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition10 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition10", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition2 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition2", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition3 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition3", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition4 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition4", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition5 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition5", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition6 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition6", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition7 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition7", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition8 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition8", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition9 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition9", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_BoundField1 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_BoundField2 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_BoundField3 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DatabaseTypeAccess {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DatabaseTypeAccess", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DatabaseTypeSQL {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DatabaseTypeSQL", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_All {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_All", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_Enterprises {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_Enterprises", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_Government {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_Government", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_Personal {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_Personal", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_School {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_School", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_Standard {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_Standard", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2006 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2006", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo403 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo403", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo403_Enterprises {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo403_Enterprises", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo403_Personal {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo403_Personal", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_Page_Title {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_Page_Title", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_PayOnline_SelectPayPlatform_ErrorPurview {
            get {
                return ResourceManager.GetString("User_PayOnline_SelectPayPlatform_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_ProductManage_RootDirectory {
            get {
                return ResourceManager.GetString("User_ProductManage_RootDirectory", resourceCulture);
            }
        }
        
        internal static string User_ProductManage_TitleSaleProduct {
            get {
                return ResourceManager.GetString("User_ProductManage_TitleSaleProduct", resourceCulture);
            }
        }
        
        internal static string User_Promotion__CommissionDetail_ListItem11 {
            get {
                return ResourceManager.GetString("User_Promotion__CommissionDetail_ListItem11", resourceCulture);
            }
        }
        
        internal static string User_Promotion__CommissionDetail_ListItem21 {
            get {
                return ResourceManager.GetString("User_Promotion__CommissionDetail_ListItem21", resourceCulture);
            }
        }
        
        internal static string User_Promotion__CommissionDetail_ListItem22 {
            get {
                return ResourceManager.GetString("User_Promotion__CommissionDetail_ListItem22", resourceCulture);
            }
        }
        
        internal static string User_Promotion__CommissionDetail_ListItem23 {
            get {
                return ResourceManager.GetString("User_Promotion__CommissionDetail_ListItem23", resourceCulture);
            }
        }
        
        internal static string User_Promotion__CommissionDetail_ListItem24 {
            get {
                return ResourceManager.GetString("User_Promotion__CommissionDetail_ListItem24", resourceCulture);
            }
        }
        
        internal static string User_Promotion__CommissionDetail_ListItem25 {
            get {
                return ResourceManager.GetString("User_Promotion__CommissionDetail_ListItem25", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem1 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem1", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem10 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem10", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem11 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem11", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem2 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem3 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem4 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem4", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem5 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem5", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem6 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem6", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem7 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem7", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem8 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem8", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Accoun_ListItem9 {
            get {
                return ResourceManager.GetString("User_Promotion_Accoun_ListItem9", resourceCulture);
            }
        }
        
        internal static string User_Promotion_Account_Title {
            get {
                return ResourceManager.GetString("User_Promotion_Account_Title", resourceCulture);
            }
        }
        
        internal static string User_Promotion_CommissionDetail_Title {
            get {
                return ResourceManager.GetString("User_Promotion_CommissionDetail_Title", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ActuallyPaid {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ActuallyPaid", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ApplicationAmount {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ApplicationAmount", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_apply {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_apply", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ApplyDetails {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ApplyDetails", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_applyID {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_applyID", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_applyTime {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_applyTime", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_AvailableBalance {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_AvailableBalance", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_CurrentBalance {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_CurrentBalance", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_Endtime {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_Endtime", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_enteryouramount {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_enteryouramount", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ListItem1 {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ListItem1", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ListItem2 {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ListItem3 {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ListItem4 {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ListItem4", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ListItem5 {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ListItem5", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ListItem6 {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ListItem6", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ListItem7 {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ListItem7", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_ListItem8 {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_ListItem8", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_OperatingTime {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_OperatingTime", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_Query {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_Query", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_Remark {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_Remark", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_RMBYuan {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_RMBYuan", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_Starttime {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_Starttime", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_State {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_State", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_Submit {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_Submit", resourceCulture);
            }
        }
        
        internal static string User_Promotion_GatheringDetail_Title {
            get {
                return ResourceManager.GetString("User_Promotion_GatheringDetail_Title", resourceCulture);
            }
        }
        
        internal static string User_Promotion_ListItem1 {
            get {
                return ResourceManager.GetString("User_Promotion_ListItem1", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionOrder_1 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionOrder_1", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionOrder_10 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionOrder_10", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionOrder_11 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionOrder_11", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionOrder_12 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionOrder_12", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionOrder_2 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionOrder_2", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionOrder_7 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionOrder_7", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionOrder_8 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionOrder_8", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionOrder_9 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionOrder_9", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionOrder_Title {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionOrder_Title", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_1 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_1", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_10 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_10", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_11 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_11", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_2 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_2", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_27 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_27", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_29 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_29", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_3 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_3", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_4 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_4", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_5 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_5", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_6 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_6", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_7 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_7", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_8 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_8", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_9 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_9", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_Search {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_Search", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionProduct_Title {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionProduct_Title", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionShow_1 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionShow_1", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionShow_12 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionShow_12", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionShow_13 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionShow_13", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionShow_2 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionShow_2", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionShow_3 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionShow_3", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionShow_4 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionShow_4", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionShow_5 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionShow_5", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionShow_7 {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionShow_7", resourceCulture);
            }
        }
        
        internal static string User_Promotion_PromotionShow_Title {
            get {
                return ResourceManager.GetString("User_Promotion_PromotionShow_Title", resourceCulture);
            }
        }
        
        internal static string User_Promotion_RegisterCommissionDetail_PageCount {
            get {
                return ResourceManager.GetString("User_Promotion_RegisterCommissionDetail_PageCount", resourceCulture);
            }
        }
        
        internal static string User_Promotion_RegisterCommissionDetail_StateOFF {
            get {
                return ResourceManager.GetString("User_Promotion_RegisterCommissionDetail_StateOFF", resourceCulture);
            }
        }
        
        internal static string User_Promotion_RegisterCommissionDetail_StateOn {
            get {
                return ResourceManager.GetString("User_Promotion_RegisterCommissionDetail_StateOn", resourceCulture);
            }
        }
        
        internal static string User_Promotion_RegisterCommissionDetail_Sum {
            get {
                return ResourceManager.GetString("User_Promotion_RegisterCommissionDetail_Sum", resourceCulture);
            }
        }
        
        internal static string User_Promotion_RegisterCommissionDetail_Title {
            get {
                return ResourceManager.GetString("User_Promotion_RegisterCommissionDetail_Title", resourceCulture);
            }
        }
        
        internal static string User_Promotion_RegisterPromotionQuery_StateOFF {
            get {
                return ResourceManager.GetString("User_Promotion_RegisterPromotionQuery_StateOFF", resourceCulture);
            }
        }
        
        internal static string User_Promotion_RegisterPromotionQuery_StateON {
            get {
                return ResourceManager.GetString("User_Promotion_RegisterPromotionQuery_StateON", resourceCulture);
            }
        }
        
        internal static string User_Promotion_RegisterPromotionQuery_Title {
            get {
                return ResourceManager.GetString("User_Promotion_RegisterPromotionQuery_Title", resourceCulture);
            }
        }
        
        internal static string User_Promotion_UserPromotion_Title {
            get {
                return ResourceManager.GetString("User_Promotion_UserPromotion_Title", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_EnableRegCompany {
            get {
                return ResourceManager.GetString("User_RegCompany2_EnableRegCompany", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_ErrAddMsg {
            get {
                return ResourceManager.GetString("User_RegCompany2_ErrAddMsg", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_ErrMemberInformation {
            get {
                return ResourceManager.GetString("User_RegCompany2_ErrMemberInformation", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_ErrMemberReg {
            get {
                return ResourceManager.GetString("User_RegCompany2_ErrMemberReg", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_ErrMsgCompanyName {
            get {
                return ResourceManager.GetString("User_RegCompany2_ErrMsgCompanyName", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_ErrMsgCompanyNoexsit {
            get {
                return ResourceManager.GetString("User_RegCompany2_ErrMsgCompanyNoexsit", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_RegErrMsg {
            get {
                return ResourceManager.GetString("User_RegCompany2_RegErrMsg", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_RegMemberInfo {
            get {
                return ResourceManager.GetString("User_RegCompany2_RegMemberInfo", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_RegSuccessMsg {
            get {
                return ResourceManager.GetString("User_RegCompany2_RegSuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_SuccessMsg {
            get {
                return ResourceManager.GetString("User_RegCompany2_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_RegCompany_EnableRegCompany {
            get {
                return ResourceManager.GetString("User_RegCompany_EnableRegCompany", resourceCulture);
            }
        }
        
        internal static string User_Register_BtnRegStep1 {
            get {
                return ResourceManager.GetString("User_Register_BtnRegStep1", resourceCulture);
            }
        }
        
        internal static string User_Register_BtnRegStep1NotApprove {
            get {
                return ResourceManager.GetString("User_Register_BtnRegStep1NotApprove", resourceCulture);
            }
        }
        
        internal static string User_Register_BtnRegStep2 {
            get {
                return ResourceManager.GetString("User_Register_BtnRegStep2", resourceCulture);
            }
        }
        
        internal static string User_Register_CheckForm {
            get {
                return ResourceManager.GetString("User_Register_CheckForm", resourceCulture);
            }
        }
        
        internal static string User_Register_CheckUserName {
            get {
                return ResourceManager.GetString("User_Register_CheckUserName", resourceCulture);
            }
        }
        
        internal static string User_Register_DateValTxtBirthday {
            get {
                return ResourceManager.GetString("User_Register_DateValTxtBirthday", resourceCulture);
            }
        }
        
        internal static string User_Register_DropMarriageListItem1 {
            get {
                return ResourceManager.GetString("User_Register_DropMarriageListItem1", resourceCulture);
            }
        }
        
        internal static string User_Register_DropMarriageListItem2 {
            get {
                return ResourceManager.GetString("User_Register_DropMarriageListItem2", resourceCulture);
            }
        }
        
        internal static string User_Register_DropMarriageListItem3 {
            get {
                return ResourceManager.GetString("User_Register_DropMarriageListItem3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every property in this class hands a fixed key and resourceCulture to
        /// ResourceManager.GetString and returns the result. Nothing is cached, so each read does a
        /// fresh lookup. When resourceCulture is null, ResourceManager uses the thread's current UI
        /// culture at the moment of the read, so the same property can return different text in
        /// different requests. The key literal has to match the resource entry, but the property
        /// name does not. Renaming a property is harmless; editing the quoted key makes the lookup
        /// miss.
        /// </summary>
        internal static string User_Register_DropMarriageListItem4 {
            get {
                // GetString throws no exception when no culture in the fallback chain holds the
                // key. It returns null, so a typo in a key shows up at run time as null text. It
                // throws MissingManifestResourceException only when no usable resource set can be
                // found at all.
                return ResourceManager.GetString("User_Register_DropMarriageListItem4", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing 4 and 5 belong to the key text alone. Nothing in this accessor ties the
        /// number to a position in a drop-down list.
        /// </summary>
        internal static string User_Register_DropMarriageListItem5 {
            get {
                // If the entry under this key is not a string, GetString throws
                // InvalidOperationException rather than returning null. Entries read through these
                // accessors must be stored as plain strings.
                return ResourceManager.GetString("User_Register_DropMarriageListItem5", resourceCulture);
            }
        }
        
        /// <summary>
        /// The privacy choices are numbered from 1 to 3. Adding a choice needs a new accessor and
        /// an entry in the neutral resource file. Without the entry, the new property returns null
        /// for every culture.
        /// </summary>
        internal static string User_Register_DropPrivacyListItem1 {
            get {
                return ResourceManager.GetString("User_Register_DropPrivacyListItem1", resourceCulture);
            }
        }
        
        internal static string User_Register_DropPrivacyListItem2 {
            get {
                return ResourceManager.GetString("User_Register_DropPrivacyListItem2", resourceCulture);
            }
        }
        
        internal static string User_Register_DropPrivacyListItem3 {
            get {
                return ResourceManager.GetString("User_Register_DropPrivacyListItem3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each choice is resolved on its own. A culture file that translates only some of the
        /// three items falls back, key by key, to the parent culture for the rest. One list can
        /// therefore show text from two cultures.
        /// </summary>
        internal static string User_Register_DropSexListItem1 {
            get {
                return ResourceManager.GetString("User_Register_DropSexListItem1", resourceCulture);
            }
        }
        
        internal static string User_Register_DropSexListItem2 {
            get {
                return ResourceManager.GetString("User_Register_DropSexListItem2", resourceCulture);
            }
        }
        
        internal static string User_Register_DropSexListItem3 {
            get {
                return ResourceManager.GetString("User_Register_DropSexListItem3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing 1 is part of the stored key. Dropping it here breaks the match even if a
        /// similarly named entry exists.
        /// </summary>
        internal static string User_Register_EmailValidator1 {
            get {
                return ResourceManager.GetString("User_Register_EmailValidator1", resourceCulture);
            }
        }
        
        /// <summary>
        /// ErrAnswerOne, ErrAnswerTwo and ErrAnswerthree are three independent keys. A change to
        /// one does not carry over to the others.
        /// </summary>
        internal static string User_Register_ErrAnswerOne {
            get {
                return ResourceManager.GetString("User_Register_ErrAnswerOne", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lowercase "three" is part of the key. By default ResourceManager matches names
        /// case-sensitively, so changing the case here to match the neighbouring keys would make
        /// the lookup miss.
        /// </summary>
        internal static string User_Register_ErrAnswerthree {
            get {
                return ResourceManager.GetString("User_Register_ErrAnswerthree", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrAnswerTwo {
            get {
                return ResourceManager.GetString("User_Register_ErrAnswerTwo", resourceCulture);
            }
        }
        
        /// <summary>
        /// ErrEmail, EmailValidator1 and ReqTxtEmail are separate entries. Editing one message in
        /// the resource file leaves the other two unchanged.
        /// </summary>
        internal static string User_Register_ErrEmail {
            get {
                return ResourceManager.GetString("User_Register_ErrEmail", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrForbidReg {
            get {
                return ResourceManager.GetString("User_Register_ErrForbidReg", resourceCulture);
            }
        }
        
        /// <summary>
        /// ErrMsg and ErrorMessage are different keys with their own entries. Merging them means
        /// updating every resource file as well as this accessor.
        /// </summary>
        internal static string User_Register_ErrMsg {
            get {
                return ResourceManager.GetString("User_Register_ErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lowercase "purview" is part of the stored key and must stay as written.
        /// </summary>
        internal static string User_Register_ErrMsgpurview {
            get {
                return ResourceManager.GetString("User_Register_ErrMsgpurview", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrorMessage {
            get {
                return ResourceManager.GetString("User_Register_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrRegionNull {
            get {
                return ResourceManager.GetString("User_Register_ErrRegionNull", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrUserName {
            get {
                return ResourceManager.GetString("User_Register_ErrUserName", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrUserNameFilter {
            get {
                return ResourceManager.GetString("User_Register_ErrUserNameFilter", resourceCulture);
            }
        }
        
        /// <summary>
        /// ErrValidate and ErrValidate2 are looked up independently. Neither falls back to the
        /// other when one is absent.
        /// </summary>
        internal static string User_Register_ErrValidate {
            get {
                return ResourceManager.GetString("User_Register_ErrValidate", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrValidate2 {
            get {
                return ResourceManager.GetString("User_Register_ErrValidate2", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key carries no field name, unlike the InteractiveMessagerTxt keys below it.
        /// </summary>
        internal static string User_Register_InteractiveMessager1 {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessager1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each InteractiveMessager key has a companion key that appends "_ValidatorOkMessage" to
        /// the full base key. The two halves are separate lookups, so translating one does not
        /// translate the other. A culture can end up showing a localized hint next to a fallback
        /// confirmation.
        /// </summary>
        internal static string User_Register_InteractiveMessager1_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessager1_ValidatorOkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The marriage field's hint pair sits under "DropMarriage", not "TxtMarriage". Keys for
        /// list fields do not follow the naming used for text boxes.
        /// </summary>
        internal static string User_Register_InteractiveMessagerDropMarriage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerDropMarriage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerDropMarriage_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerDropMarriage_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAddress {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAddress", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAddress_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAddress_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAim {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAim", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAim_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAim_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAnswer {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAnswer", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAnswer_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAnswer_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtBirthday {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtBirthday", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtBirthday_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtBirthday_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtCompany {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtCompany", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtCompany_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtCompany_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtDepartment {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtDepartment", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtDepartment_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtDepartment_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtEmail {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtEmail", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtEmail_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtEmail_ValidatorOkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The face height and face width fields each have their own hint, confirmation and
        /// required-field keys. In total that makes six entries to keep in step across cultures.
        /// </summary>
        internal static string User_Register_InteractiveMessagerTxtFaceHeight {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFaceHeight", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFaceHeight_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFaceHeight_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFaceWidth {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFaceWidth", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFaceWidth_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFaceWidth_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFax {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFax", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFax_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFax_ValidatorOkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// "TxtHomepage" and "TxtHomePhone" differ in spelling and in the case of the P.
        /// Case-sensitive matching keeps them apart, so neither can stand in for the other.
        /// </summary>
        internal static string User_Register_InteractiveMessagerTxtHomepage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtHomepage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtHomepage_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtHomepage_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtHomePhone {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtHomePhone", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtHomePhone_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtHomePhone_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtICQ {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtICQ", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtICQ_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtICQ_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtIDCard {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtIDCard", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtIDCard_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtIDCard_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtMobile {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtMobile", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtMobile_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtMobile_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtMSN {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtMSN", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtMSN_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtMSN_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtOfficePhone {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtOfficePhone", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtOfficePhone_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtOfficePhone_ValidatorOkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The password and confirmation fields use different stems: "TxtPassword" and
        /// "TxtPwdConfirm". A search for one stem will not find the other's keys.
        /// </summary>
        internal static string User_Register_InteractiveMessagerTxtPassword {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPassword", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPassword_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPassword_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPHS {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPHS", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPHS_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPHS_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPosTitle {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPosTitle", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPosTitle_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPosTitle_ValidatorOkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The confirmation hint is independent of the password hint. Both pairs need entries in
        /// each culture.
        /// </summary>
        internal static string User_Register_InteractiveMessagerTxtPwdConfirm {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPwdConfirm", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPwdConfirm_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPwdConfirm_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtQQ {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtQQ", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtQQ_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtQQ_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtSign {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtSign", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtSign_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtSign_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtSpareEmail {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtSpareEmail", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtSpareEmail_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtSpareEmail_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtTrueName {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtTrueName", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtTrueName_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtTrueName_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtUC {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtUC", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtUC_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtUC_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtUserFace {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtUserFace", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtUserFace_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtUserFace_ValidatorOkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The validation-code field has hint and confirmation keys but no matching "ReqTxt" key
        /// among these accessors. Its required-field text, if any, is not read from here.
        /// </summary>
        internal static string User_Register_InteractiveMessagerTxtValidateCode {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtValidateCode", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtValidateCode_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtValidateCode_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtVocation {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtVocation", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtVocation_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtVocation_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtYahoo {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtYahoo", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtYahoo_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtYahoo_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtZipCode {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtZipCode", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtZipCode_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtZipCode_ValidatorOkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// This pair uses the prefix "InterMessage" rather than "InteractiveMessager". A bulk
        /// search or rename on the longer prefix will miss it.
        /// </summary>
        internal static string User_Register_InterMessageUserName {
            get {
                return ResourceManager.GetString("User_Register_InterMessageUserName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The companion key keeps the shorter "InterMessage" prefix, so both halves of the pair
        /// share the same spelling.
        /// </summary>
        internal static string User_Register_InterMessageUserName_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InterMessageUserName_ValidatorOkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// "User_Register_Literal" without a number is its own key. It is not a base that the
        /// numbered keys fall back to.
        /// </summary>
        internal static string User_Register_Literal {
            get {
                return ResourceManager.GetString("User_Register_Literal", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Literal suffixes carry no meaning beyond the key text. The same number in another
        /// resource file does not refer to the same string.
        /// </summary>
        internal static string User_Register_Literal2 {
            get {
                return ResourceManager.GetString("User_Register_Literal2", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal20 {
            get {
                return ResourceManager.GetString("User_Register_Literal20", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal21 {
            get {
                return ResourceManager.GetString("User_Register_Literal21", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal22 {
            get {
                return ResourceManager.GetString("User_Register_Literal22", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal23 {
            get {
                return ResourceManager.GetString("User_Register_Literal23", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal24 {
            get {
                return ResourceManager.GetString("User_Register_Literal24", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal25 {
            get {
                return ResourceManager.GetString("User_Register_Literal25", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal26 {
            get {
                return ResourceManager.GetString("User_Register_Literal26", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal27 {
            get {
                return ResourceManager.GetString("User_Register_Literal27", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal28 {
            get {
                return ResourceManager.GetString("User_Register_Literal28", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal29 {
            get {
                return ResourceManager.GetString("User_Register_Literal29", resourceCulture);
            }
        }
        
        /// <summary>
        /// The accessors are listed in ordinal text order of their keys, which is why Literal3
        /// follows Literal29 and Literal5 follows Literal49. Keeping that order lets the list be
        /// compared line by line with a sorted resource file.
        /// </summary>
        internal static string User_Register_Literal3 {
            get {
                return ResourceManager.GetString("User_Register_Literal3", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal30 {
            get {
                return ResourceManager.GetString("User_Register_Literal30", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal31 {
            get {
                return ResourceManager.GetString("User_Register_Literal31", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal32 {
            get {
                return ResourceManager.GetString("User_Register_Literal32", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal33 {
            get {
                return ResourceManager.GetString("User_Register_Literal33", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal34 {
            get {
                return ResourceManager.GetString("User_Register_Literal34", resourceCulture);
            }
        }
        
        /// <summary>
        /// The suffixes jump from 34 to 36 here, as they do in other places. Each accessor maps
        /// only to its own key, and a skipped number implies no lookup.
        /// </summary>
        internal static string User_Register_Literal36 {
            get {
                return ResourceManager.GetString("User_Register_Literal36", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal37 {
            get {
                return ResourceManager.GetString("User_Register_Literal37", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal38 {
            get {
                return ResourceManager.GetString("User_Register_Literal38", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal39 {
            get {
                return ResourceManager.GetString("User_Register_Literal39", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal40 {
            get {
                return ResourceManager.GetString("User_Register_Literal40", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal41 {
            get {
                return ResourceManager.GetString("User_Register_Literal41", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal42 {
            get {
                return ResourceManager.GetString("User_Register_Literal42", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal43 {
            get {
                return ResourceManager.GetString("User_Register_Literal43", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal44 {
            get {
                return ResourceManager.GetString("User_Register_Literal44", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal45 {
            get {
                return ResourceManager.GetString("User_Register_Literal45", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal46 {
            get {
                return ResourceManager.GetString("User_Register_Literal46", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal47 {
            get {
                return ResourceManager.GetString("User_Register_Literal47", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal48 {
            get {
                return ResourceManager.GetString("User_Register_Literal48", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal49 {
            get {
                return ResourceManager.GetString("User_Register_Literal49", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal5 sits after Literal49 because "49" sorts before "5" as text. The same rule
        /// places Literal6, Literal8 and Literal9 after the fifties and sixties.
        /// </summary>
        internal static string User_Register_Literal5 {
            get {
                return ResourceManager.GetString("User_Register_Literal5", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal50 {
            get {
                return ResourceManager.GetString("User_Register_Literal50", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal52 {
            get {
                return ResourceManager.GetString("User_Register_Literal52", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal53 {
            get {
                return ResourceManager.GetString("User_Register_Literal53", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal54 {
            get {
                return ResourceManager.GetString("User_Register_Literal54", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal56 {
            get {
                return ResourceManager.GetString("User_Register_Literal56", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal561 is a separate key, not a variant of Literal56. It sorts between 56 and 57
        /// only because of text ordering. An edit to Literal56 does not reach it.
        /// </summary>
        internal static string User_Register_Literal561 {
            get {
                return ResourceManager.GetString("User_Register_Literal561", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal57 {
            get {
                return ResourceManager.GetString("User_Register_Literal57", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal58 {
            get {
                return ResourceManager.GetString("User_Register_Literal58", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal59 {
            get {
                return ResourceManager.GetString("User_Register_Literal59", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal6 {
            get {
                return ResourceManager.GetString("User_Register_Literal6", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal60 {
            get {
                return ResourceManager.GetString("User_Register_Literal60", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal61 {
            get {
                return ResourceManager.GetString("User_Register_Literal61", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal8 {
            get {
                return ResourceManager.GetString("User_Register_Literal8", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal9 {
            get {
                return ResourceManager.GetString("User_Register_Literal9", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has no Literal or message prefix. Every culture that should localize it needs
        /// its own entry.
        /// </summary>
        internal static string User_Register_Page {
            get {
                return ResourceManager.GetString("User_Register_Page", resourceCulture);
            }
        }
        
        /// <summary>
        /// PresentDot and PresentValidity are independent keys, each resolved through the same
        /// per-key fallback.
        /// </summary>
        internal static string User_Register_PresentDot {
            get {
                return ResourceManager.GetString("User_Register_PresentDot", resourceCulture);
            }
        }
        
        internal static string User_Register_PresentValidity {
            get {
                return ResourceManager.GetString("User_Register_PresentValidity", resourceCulture);
            }
        }
        
        internal static string User_Register_RegAuthentication {
            get {
                return ResourceManager.GetString("User_Register_RegAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lowercase "reg" is part of the key, unlike "RegErr" and "RegSuccess" next to it.
        /// Changing the case to match them makes the lookup return null.
        /// </summary>
        internal static string User_Register_regCompanyMsg {
            get {
                return ResourceManager.GetString("User_Register_regCompanyMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// RegErr and RegSuccess are looked up on their own. A culture that translates one still
        /// shows the other from its fallback.
        /// </summary>
        internal static string User_Register_RegErr {
            get {
                return ResourceManager.GetString("User_Register_RegErr", resourceCulture);
            }
        }
        
        internal static string User_Register_RegSuccess {
            get {
                return ResourceManager.GetString("User_Register_RegSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the message text comes from this key. A resource lookup returns a string and
        /// applies no pattern to any input.
        /// </summary>
        internal static string User_Register_RegularExpressionValidatorPassword {
            get {
                return ResourceManager.GetString("User_Register_RegularExpressionValidatorPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// The required-field key for the answer is "ReqAnswer", without "Txt". The matching hint
        /// key is "InteractiveMessagerTxtAnswer". Keys here cannot be built from a field name by a
        /// single rule.
        /// </summary>
        internal static string User_Register_ReqAnswer {
            get {
                return ResourceManager.GetString("User_Register_ReqAnswer", resourceCulture);
            }
        }
        
        /// <summary>
        /// The marriage list's required-field key follows its hint key in using "DropMarriage".
        /// </summary>
        internal static string User_Register_ReqDropMarriage {
            get {
                return ResourceManager.GetString("User_Register_ReqDropMarriage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Most "ReqTxt" keys share a field stem with an "InteractiveMessagerTxt" pair. Each is
        /// still a separate entry, and one can be missing while the other is present.
        /// </summary>
        internal static string User_Register_ReqTxtAddress {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtAddress", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtAim {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtAim", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtBirthday {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtBirthday", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtCompany {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtCompany", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtDepartment {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtDepartment", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtEmail {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtEmail", resourceCulture);
            }
        }
        
        /// <summary>
        /// FaceHeight and FaceWidth each have their own required-field key. One message is not
        /// reused for both.
        /// </summary>
        internal static string User_Register_ReqTxtFaceHeight {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtFaceHeight", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtFaceWidth {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtFaceWidth", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtFax {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtFax", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtHomepage {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtHomepage", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtHomePhone {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtHomePhone", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtICQ {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtICQ", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtIDCard {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtIDCard", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtMobile {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtMobile", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtMSN {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtMSN", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtOfficePhone {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtOfficePhone", resourceCulture);
            }
        }
        
        /// <summary>
        /// The password and confirmation required-field keys use the same two stems as their hints:
        /// "TxtPassword" and "TxtPwdConfirm".
        /// </summary>
        internal static string User_Register_ReqTxtPassword {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtPassword", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtPHS {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtPHS", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtPosTitle {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtPosTitle", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtPwdConfirm {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtPwdConfirm", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtQQ {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtQQ", resourceCulture);
            }
        }
        
        /// <summary>
        /// "ReqTxtQuestion" has no "InteractiveMessagerTxtQuestion" pair among these accessors.
        /// Only the required-field text for that field is read here.
        /// </summary>
        internal static string User_Register_ReqTxtQuestion {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtQuestion", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtSign {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtSign", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtSpareEmail {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtSpareEmail", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtTrueName {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtTrueName", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtUC {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtUC", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtUserFace {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtUserFace", resourceCulture);
            }
        }
        
        /// <summary>
        /// The user name's required-field key uses "TxtUserName". Its hint pair uses
        /// "InterMessageUserName". Renaming the field means touching keys with two different
        /// spellings.
        /// </summary>
        internal static string User_Register_ReqTxtUserName {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtUserName", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtVocation {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtVocation", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtYahoo {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtYahoo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Adding a field follows the same steps as the accessors above. Add the accessor in key
        /// order, then add an entry under the exact same key to the neutral resource file, so that
        /// every culture has something to fall back to instead of null.
        /// </summary>
        internal static string User_Register_ReqTxtZipCode {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtZipCode", resourceCulture);
            }
        }
        
        internal static string User_Register_Reset {
            get {
                return ResourceManager.GetString("User_Register_Reset", resourceCulture);
            }
        }
        
        internal static string User_Register_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Register_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Register_TxtValidateCode {
            get {
                return ResourceManager.GetString("User_Register_TxtValidateCode", resourceCulture);
            }
        }
        
        internal static string User_Register_UserNameIsdisabled {
            get {
                return ResourceManager.GetString("User_Register_UserNameIsdisabled", resourceCulture);
            }
        }
        
        internal static string User_Register_UserNameIsNull {
            get {
                return ResourceManager.GetString("User_Register_UserNameIsNull", resourceCulture);
            }
        }
        
        internal static string User_Register_UserNameIsRegister {
            get {
                return ResourceManager.GetString("User_Register_UserNameIsRegister", resourceCulture);
            }
        }
        
        internal static string User_Register_UserNameYes {
            get {
                return ResourceManager.GetString("User_Register_UserNameYes", resourceCulture);
            }
        }
        
        internal static string User_Register_ValcCheckSameMsn {
            get {
                return ResourceManager.GetString("User_Register_ValcCheckSameMsn", resourceCulture);
            }
        }
        
        internal static string User_Register_ValcCheckSameQQ {
            get {
                return ResourceManager.GetString("User_Register_ValcCheckSameQQ", resourceCulture);
            }
        }
        
        internal static string User_Register_ValcHomepage {
            get {
                return ResourceManager.GetString("User_Register_ValcHomepage", resourceCulture);
            }
        }
        
        internal static string User_Register_ValCompPassword {
            get {
                return ResourceManager.GetString("User_Register_ValCompPassword", resourceCulture);
            }
        }
        
        internal static string User_Register_ValcSameHomePhone {
            get {
                return ResourceManager.GetString("User_Register_ValcSameHomePhone", resourceCulture);
            }
        }
        
        internal static string User_Register_ValcSameMobile {
            get {
                return ResourceManager.GetString("User_Register_ValcSameMobile", resourceCulture);
            }
        }
        
        internal static string User_Register_ValcSameOfficePhone {
            get {
                return ResourceManager.GetString("User_Register_ValcSameOfficePhone", resourceCulture);
            }
        }
        
        internal static string User_Register_ValeTxtEmail {
            get {
                return ResourceManager.GetString("User_Register_ValeTxtEmail", resourceCulture);
            }
        }
        
        internal static string User_Register_ValgTextMaxLength {
            get {
                return ResourceManager.GetString("User_Register_ValgTextMaxLength", resourceCulture);
            }
        }
        
        internal static string User_Register_Validate {
            get {
                return ResourceManager.GetString("User_Register_Validate", resourceCulture);
            }
        }
        
        internal static string User_Register_ValrValidateCode {
            get {
                return ResourceManager.GetString("User_Register_ValrValidateCode", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_BtnRegCheck {
            get {
                return ResourceManager.GetString("User_RegisterCheck_BtnRegCheck", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_EmailValidateMsg {
            get {
                return ResourceManager.GetString("User_RegisterCheck_EmailValidateMsg", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_ErrNoUsersMsg {
            get {
                return ResourceManager.GetString("User_RegisterCheck_ErrNoUsersMsg", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_ErrPassword {
            get {
                return ResourceManager.GetString("User_RegisterCheck_ErrPassword", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_ErrValidate {
            get {
                return ResourceManager.GetString("User_RegisterCheck_ErrValidate", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Localize2 {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Localize2", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Localize3 {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Localize3", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Localize4 {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Localize4", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Localize5 {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Localize5", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Localize6 {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Localize6", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_OkMsg {
            get {
                return ResourceManager.GetString("User_RegisterCheck_OkMsg", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Page {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Page", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_SuccessValidate {
            get {
                return ResourceManager.GetString("User_RegisterCheck_SuccessValidate", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_BtnSetPayPassword {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_BtnSetPayPassword", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_Label1 {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_Label1", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_Literal11 {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_Literal11", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_Literal111 {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_Literal111", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_Page {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_Page", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_RegCompany {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_RegCompany", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_RegLogOnPassword {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_RegLogOnPassword", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_RegularExpressionValidatorPassword {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_RegularExpressionValidatorPassword", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_ReqTxtPwdConfirm {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_ReqTxtPwdConfirm", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_SetUpPayPwd {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_SetUpPayPwd", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_ValCompPassword {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_ValCompPassword", resourceCulture);
            }
        }
        
        internal static string User_RepliyQuestion_ErrInexistence {
            get {
                return ResourceManager.GetString("User_RepliyQuestion_ErrInexistence", resourceCulture);
            }
        }
        
        internal static string User_RepliyQuestion_ErrMsg {
            get {
                return ResourceManager.GetString("User_RepliyQuestion_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_RepliyQuestion_ErrOtherQuestion {
            get {
                return ResourceManager.GetString("User_RepliyQuestion_ErrOtherQuestion", resourceCulture);
            }
        }
        
        internal static string User_RepliyQuestion_ErrReplyMsg {
            get {
                return ResourceManager.GetString("User_RepliyQuestion_ErrReplyMsg", resourceCulture);
            }
        }
        
        internal static string User_RepliyQuestion_NoResolve {
            get {
                return ResourceManager.GetString("User_RepliyQuestion_NoResolve", resourceCulture);
            }
        }
        
        internal static string User_RepliyQuestion_ReplyAdmin {
            get {
                return ResourceManager.GetString("User_RepliyQuestion_ReplyAdmin", resourceCulture);
            }
        }
        
        internal static string User_RepliyQuestion_ReplyContent {
            get {
                return ResourceManager.GetString("User_RepliyQuestion_ReplyContent", resourceCulture);
            }
        }
        
        internal static string User_RepliyQuestion_ReplyUser {
            get {
                return ResourceManager.GetString("User_RepliyQuestion_ReplyUser", resourceCulture);
            }
        }
        
        internal static string User_RepliyQuestion_Resolve {
            get {
                return ResourceManager.GetString("User_RepliyQuestion_Resolve", resourceCulture);
            }
        }
        
        internal static string User_RepliyQuestion_SuccessMsg {
            get {
                return ResourceManager.GetString("User_RepliyQuestion_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_ReplyQuestion_ErrNoPublic {
            get {
                return ResourceManager.GetString("User_ReplyQuestion_ErrNoPublic", resourceCulture);
            }
        }
        
        internal static string User_ReplyQuestion_ErrPurview {
            get {
                return ResourceManager.GetString("User_ReplyQuestion_ErrPurview", resourceCulture);
            }
        }
        
        internal static string User_ReplyQuestion_ErrQuestion {
            get {
                return ResourceManager.GetString("User_ReplyQuestion_ErrQuestion", resourceCulture);
            }
        }
        
        internal static string User_SalePromotion_Buy {
            get {
                return ResourceManager.GetString("User_SalePromotion_Buy", resourceCulture);
            }
        }
        
        internal static string User_SalePromotion_BuySend {
            get {
                return ResourceManager.GetString("User_SalePromotion_BuySend", resourceCulture);
            }
        }
        
        internal static string User_SalePromotion_OtherProduct {
            get {
                return ResourceManager.GetString("User_SalePromotion_OtherProduct", resourceCulture);
            }
        }
        
        internal static string User_SalePromotion_SameProduct {
            get {
                return ResourceManager.GetString("User_SalePromotion_SameProduct", resourceCulture);
            }
        }
        
        internal static string User_SalePromotion_Send {
            get {
                return ResourceManager.GetString("User_SalePromotion_Send", resourceCulture);
            }
        }
        
        internal static string User_SalePromotion_UnSend {
            get {
                return ResourceManager.GetString("User_SalePromotion_UnSend", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_BtnSave {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_ErrClose {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_ErrClose", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_ErrFoundMsg {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_ErrFoundMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_ErrNoFindOrder {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_ErrNoFindOrder", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_ErrPayMsg {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_ErrPayMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_ErrPwd {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_ErrPwd", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize10 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize10", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize11 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize12 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize14 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize14", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize15 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize15", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize4 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize5 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize6 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize7 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize8 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Localize9 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Login {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Login", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_MsgPayoff {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_MsgPayoff", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_OverMoney {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_OverMoney", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Page {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_PartPayAge {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_PartPayAge", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Password {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Password", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_PayMoney {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_PayMoney", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_PayPwd {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_PayPwd", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_PointOrder {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_PointOrder", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Remark {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Remark", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_StockInfoRemark {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_StockInfoRemark", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_StockInfoRemark2 {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_StockInfoRemark2", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Subscription {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Subscription", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddPayment_Vmoney {
            get {
                return ResourceManager.GetString("User_Shop_AddPayment_Vmoney", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_BoundField2 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_BoundField3 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_BoundField4 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_BoundField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_BtnCancel {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_BtnCancel", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_BtnSave {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_Cn {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_Cn", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_ErrAddress {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_ErrAddress", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_LbtnDefault {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_LbtnDefault", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_LbtnDelete {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_LbtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_LbtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_LbtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_LbtnModify {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_LbtnModify", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_Localize4 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_Localize5 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_Localize7 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_Page {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_TemplateField4 {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_TemplateField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_ValrContacterName {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_ValrContacterName", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_ValrZipCode {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_ValrZipCode", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_ValxPhone {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_ValxPhone", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_VmblMobile {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_VmblMobile", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManager_VtelPhone {
            get {
                return ResourceManager.GetString("User_Shop_AddressManager_VtelPhone", resourceCulture);
            }
        }
        
        internal static string User_Shop_AddressManeger_ErrUpdate {
            get {
                return ResourceManager.GetString("User_Shop_AddressManeger_ErrUpdate", resourceCulture);
            }
        }
        
        internal static string User_Shop_AgentOrderList_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_AgentOrderList_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_Bill_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_Bill_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Bill_BoundField2 {
            get {
                return ResourceManager.GetString("User_Shop_Bill_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Bill_BoundField3 {
            get {
                return ResourceManager.GetString("User_Shop_Bill_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Bill_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_Bill_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_Bill_moneyPayout {
            get {
                return ResourceManager.GetString("User_Shop_Bill_moneyPayout", resourceCulture);
            }
        }
        
        internal static string User_Shop_Bill_Page {
            get {
                return ResourceManager.GetString("User_Shop_Bill_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_Bill_PageAspx {
            get {
                return ResourceManager.GetString("User_Shop_Bill_PageAspx", resourceCulture);
            }
        }
        
        internal static string User_Shop_Bill_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_Bill_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Bill_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_Bill_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_BrowseList_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_BrowseList_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_BuyList_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_BuyList_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_BtnConfirmRemittance {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_BtnConfirmRemittance", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_BtnConfirmRemittance_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_BtnConfirmRemittance_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_BtnReturn {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_BtnReturn", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_ChkSendMessageToMaster {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_ChkSendMessageToMaster", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_ErrMsg {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_LblMoneyReceipt {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_LblMoneyReceipt", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_LblMoneyTotal {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_LblMoneyTotal", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_LblMsg {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_LblMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize10 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize10", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize11 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize12 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize14 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize14", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize15 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize15", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize4 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize5 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize6 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize7 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize8 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Localize9 {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Msg {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Msg", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_MsgAffirm {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_MsgAffirm", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_NoFindOrderMsg {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_NoFindOrderMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_OrderRemit {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_OrderRemit", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_Page {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_RemitMsg {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_RemitMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_TxtRemark {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_TxtRemark", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_ValcMoney {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_ValcMoney", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_ValeDateAndTime {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_ValeDateAndTime", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_ValgBank {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_ValgBank", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_ValrMoney {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_ValrMoney", resourceCulture);
            }
        }
        
        internal static string User_Shop_ConfirmRemittance_ValrRemittanceDate {
            get {
                return ResourceManager.GetString("User_Shop_ConfirmRemittance_ValrRemittanceDate", resourceCulture);
            }
        }
        
        internal static string User_Shop_CouponList_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_CouponList_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_CouponList_BoundField2 {
            get {
                return ResourceManager.GetString("User_Shop_CouponList_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_CouponList_BoundField3 {
            get {
                return ResourceManager.GetString("User_Shop_CouponList_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_CouponList_BoundField4 {
            get {
                return ResourceManager.GetString("User_Shop_CouponList_BoundField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_CouponList_BoundField5 {
            get {
                return ResourceManager.GetString("User_Shop_CouponList_BoundField5", resourceCulture);
            }
        }
        
        internal static string User_Shop_CouponList_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_CouponList_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_CouponList_Page {
            get {
                return ResourceManager.GetString("User_Shop_CouponList_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_EgvDownList {
            get {
                return ResourceManager.GetString("User_Shop_DownList_EgvDownList", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_DownList_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_HasExpired {
            get {
                return ResourceManager.GetString("User_Shop_DownList_HasExpired", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_DownList_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_DownList_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_Localize4 {
            get {
                return ResourceManager.GetString("User_Shop_DownList_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_Localize5 {
            get {
                return ResourceManager.GetString("User_Shop_DownList_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_Localize6 {
            get {
                return ResourceManager.GetString("User_Shop_DownList_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_Localize7 {
            get {
                return ResourceManager.GetString("User_Shop_DownList_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_Localize8 {
            get {
                return ResourceManager.GetString("User_Shop_DownList_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_No {
            get {
                return ResourceManager.GetString("User_Shop_DownList_No", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownList_Page {
            get {
                return ResourceManager.GetString("User_Shop_DownList_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownUrl_NotallowDwon {
            get {
                return ResourceManager.GetString("User_Shop_DownUrl_NotallowDwon", resourceCulture);
            }
        }
        
        internal static string User_Shop_DownUrl_NotExists {
            get {
                return ResourceManager.GetString("User_Shop_DownUrl_NotExists", resourceCulture);
            }
        }
        
        internal static string User_Shop_Favorite_Title {
            get {
                return ResourceManager.GetString("User_Shop_Favorite_Title", resourceCulture);
            }
        }
        
        internal static string User_Shop_FavoriteProduct_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_FavoriteProduct_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_FavoriteProduct_PageTitle {
            get {
                return ResourceManager.GetString("User_Shop_FavoriteProduct_PageTitle", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Shop_Friend_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_Cancellation {
            get {
                return ResourceManager.GetString("User_Shop_Friend_Cancellation", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_LblTitle {
            get {
                return ResourceManager.GetString("User_Shop_Friend_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_Friend_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_Friend_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_Page {
            get {
                return ResourceManager.GetString("User_Shop_Friend_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_ValrFriendName {
            get {
                return ResourceManager.GetString("User_Shop_Friend_ValrFriendName", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_Cancellation {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_Cancellation", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_LblTitle {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_Localize11 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_Page {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_ValeGroupName {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_ValeGroupName", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_ValrGroupName {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_ValrGroupName", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroupManage_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroupManage_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroupManage_BoundField2 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroupManage_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroupManage_HyperLink1 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroupManage_HyperLink1", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroupManage_LinkButton1 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroupManage_LinkButton1", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroupManage_LinkButton1_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroupManage_LinkButton1_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroupManage_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroupManage_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroupManage_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroupManage_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroupManage_Page {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroupManage_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroupManage_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroupManage_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BoundField2 {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BoundField3 {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BtnDelete {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BtnMoveFriend {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BtnMoveFriend", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_EgvFriend_ItemName {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_EgvFriend_ItemName", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_EgvFriend_ItemUnit {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_EgvFriend_ItemUnit", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_LinkButton {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_LinkButton", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_LinkButton_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_LinkButton_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_LnkSend {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_LnkSend", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_Page {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Index_Page {
            get {
                return ResourceManager.GetString("User_Shop_Index_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_MergeOrder_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_MergeOrder_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_MergeOrder_Page {
            get {
                return ResourceManager.GetString("User_Shop_MergeOrder_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_NavProduct_AlternateLiteral1 {
            get {
                return ResourceManager.GetString("User_Shop_NavProduct_AlternateLiteral1", resourceCulture);
            }
        }
        
        internal static string User_Shop_NavProduct_BtnSelectNode {
            get {
                return ResourceManager.GetString("User_Shop_NavProduct_BtnSelectNode", resourceCulture);
            }
        }
        
        internal static string User_Shop_NavProduct_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_NavProduct_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_NavProduct_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_NavProduct_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_NavProduct_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_NavProduct_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeeBack_ErrAddFeeBack {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeeBack_ErrAddFeeBack", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeeBack_NullOrderId {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeeBack_NullOrderId", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeeBack_SuccessAddFeedBack {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeeBack_SuccessAddFeedBack", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_BtnCancel {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_BtnCancel", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_Localize11 {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_Localize111 {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_Localize111", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_LtrTitle {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_LtrTitle", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_Page {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_ValfContent {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_ValfContent", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_AllOrder {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_AllOrder", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_BoundField2 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_BoundField3 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_ErrParameter {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_ErrParameter", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_Finish {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_Finish", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_Page {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_Send {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_Send", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_Sum {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_Sum", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField4 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField5 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField5", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField6 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField6", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_UnPayOrder {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_UnPayOrder", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_UnSend {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_UnSend", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_UnSureOrder {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_UnSureOrder", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_Zf {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_Zf", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderModify_NoID {
            get {
                return ResourceManager.GetString("User_Shop_OrderModify_NoID", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderModify_NotFind {
            get {
                return ResourceManager.GetString("User_Shop_OrderModify_NotFind", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderModify_Success {
            get {
                return ResourceManager.GetString("User_Shop_OrderModify_Success", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddFailure {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddFailure", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddSuccess {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddSuccess", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField10 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField10", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField11 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField12 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField13 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField13", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField3 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField4 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField5 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField6 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField7 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField8 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField9 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField9", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_BtnSave {
            get {
                return ResourceManager.GetString("User_Shop_Product_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ChkIsBest {
            get {
                return ResourceManager.GetString("User_Shop_Product_ChkIsBest", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ChkIsHot {
            get {
                return ResourceManager.GetString("User_Shop_Product_ChkIsHot", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ChkIsNew {
            get {
                return ResourceManager.GetString("User_Shop_Product_ChkIsNew", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns10 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns10", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns11 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns12 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns13 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns13", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns14 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns14", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns15 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns15", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns16 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns16", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns17 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns17", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns18 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns18", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns3 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns4 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns5 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns6 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns7 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns8 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns9 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns9", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ErrId {
            get {
                return ResourceManager.GetString("User_Shop_Product_ErrId", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ErrMsg {
            get {
                return ResourceManager.GetString("User_Shop_Product_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ErrMsgModelId {
            get {
                return ResourceManager.GetString("User_Shop_Product_ErrMsgModelId", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ErrParameter {
            get {
                return ResourceManager.GetString("User_Shop_Product_ErrParameter", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_HdnPresentID {
            get {
                return ResourceManager.GetString("User_Shop_Product_HdnPresentID", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_HdnPresentID2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_HdnPresentID2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_inputAdd {
            get {
                return ResourceManager.GetString("User_Shop_Product_inputAdd", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_inputDelect {
            get {
                return ResourceManager.GetString("User_Shop_Product_inputDelect", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_KeywordType {
            get {
                return ResourceManager.GetString("User_Shop_Product_KeywordType", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_LblChildProductsMsg {
            get {
                return ResourceManager.GetString("User_Shop_Product_LblChildProductsMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_LblTitle {
            get {
                return ResourceManager.GetString("User_Shop_Product_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_LblTitle_AlternateText {
            get {
                return ResourceManager.GetString("User_Shop_Product_LblTitle_AlternateText", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem10 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem10", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem11 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem12 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem13 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem13", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem3 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem4 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem5 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem6 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem7 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem8 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem9 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem9", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize02 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize02", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every property in this class is a read-only view of a single resource entry. The string
        /// passed to GetString must match the resource name exactly, and by default ResourceManager
        /// compares names case-sensitively. If only the property is renamed, lookups keep working.
        /// If only the string is renamed, the property starts returning null.
        /// </summary>
        internal static string User_Shop_Product_Localize1 {
            get {
                // The lookup runs again on every read, and nothing is cached in this class. When
                // resourceCulture is null, ResourceManager uses the calling thread's
                // CurrentUICulture. In ASP.NET that culture belongs to the current request, so two
                // requests can get different texts from the same property.
                return ResourceManager.GetString("User_Shop_Product_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Members are listed in ordinal key order, so Localize10 and Localize100 come before
        /// Localize2. New keys should go in at their ordinal position so the class and the resource
        /// file stay easy to compare.
        /// </summary>
        internal static string User_Shop_Product_Localize10 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        /// If a key is absent from the requested culture, ResourceManager walks up to the parent
        /// culture and then to the neutral resources. It returns null only when every level lacks
        /// the key, and callers are not protected from that null.
        /// </summary>
        internal static string User_Shop_Product_Localize100 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize100", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize101 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize101", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize102 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize102", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize103 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize103", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize104 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize104", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize105 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize105", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize106 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize106", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize107 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize107", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize108 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize108", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize11 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize110 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize110", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize111 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize111", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize112 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize112", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize12 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize13 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize13", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize14 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize14", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize15 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize15", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize16 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize16", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize17 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is named by a number, like the rest of the group. Its number says nothing about
        /// the text or about where it appears on the page, so it should be traced through its
        /// callers before it is reused.
        /// </summary>
        internal static string User_Shop_Product_Localize179 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize179", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize18 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize18", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize19 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize19", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize20 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize20", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize21 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize21", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize22 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize22", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize23 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize23", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize24 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize24", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize25 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize25", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize26 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize26", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize27 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize27", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize28 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize28", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize29 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize29", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize30 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize30", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize31 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize31", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize32 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize32", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize33 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize33", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize34 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize34", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize35 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize35", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize36 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize36", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize37 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize37", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize38 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize38", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize4 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys in this group are independent lookups. If a translation is missing for one number,
        /// it falls back through the culture chain on its own and never borrows the text of a
        /// neighbouring number.
        /// </summary>
        internal static string User_Shop_Product_Localize41 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize41", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize42 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize42", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize43 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize43", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize44 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize44", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize45 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize45", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize46 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize46", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize47 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize47", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize48 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize48", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize49 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize49", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize5 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize50 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize50", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize51 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize51", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize52 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize52", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize54 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize54", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize55 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize55", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize56 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize56", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize57 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize57", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize58 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize58", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize59 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize59", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize6 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize60 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize60", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize61 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize61", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize62 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize62", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize63 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize63", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize64 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize64", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize65 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize65", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize66 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize66", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize67 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize67", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize68 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize68", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize69 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize69", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize7 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize70 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize70", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize71 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize71", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize72 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize72", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize73 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize73", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize74 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize74", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize75 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize75", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize76 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize76", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize77 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize77", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize78 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize78", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize79 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize79", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize8 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize80 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize80", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize81 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize81", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize82 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize82", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize83 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize83", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize84 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize84", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize85 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize85", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize86 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize86", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize87 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize87", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize88 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize88", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize89 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize89", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize9 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize90 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize90", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize91 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize91", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize92 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize92", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize93 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize93", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize94 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize94", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize95 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize95", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize96 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize96", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize97 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize97", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize98 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize98", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize99 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize99", resourceCulture);
            }
        }
        
        /// <summary>
        /// ModifyFailure and ModifySuccess are separate entries. A culture file that translates
        /// only one of them shows one outcome localized and the other in the fallback language.
        /// </summary>
        internal static string User_Shop_Product_ModifyFailure {
            get {
                return ResourceManager.GetString("User_Shop_Product_ModifyFailure", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the success counterpart of ModifyFailure. Any change to the key name has to be
        /// repeated in every culture's resource file, or that culture silently falls back to the
        /// neutral text.
        /// </summary>
        internal static string User_Shop_Product_ModifySuccess {
            get {
                return ResourceManager.GetString("User_Shop_Product_ModifySuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing digit is part of the key itself, not an index. No code here picks NodeType
        /// or SpecialType entries by number.
        /// </summary>
        internal static string User_Shop_Product_NodeType1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_NodeType1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Producer {
            get {
                return ResourceManager.GetString("User_Shop_Product_Producer", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a lookup like the others. Whatever wording it returns, nothing in this class
        /// validates product numbers.
        /// </summary>
        internal static string User_Shop_Product_ProductNumErr {
            get {
                return ResourceManager.GetString("User_Shop_Product_ProductNumErr", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is named after a validator control. This property only supplies the text, and
        /// whether the field is actually required is decided wherever the validator is declared.
        /// </summary>
        internal static string User_Shop_Product_RequiredFieldValidator1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_RequiredFieldValidator1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_SpecialType1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_SpecialType1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Trademark {
            get {
                return ResourceManager.GetString("User_Shop_Product_Trademark", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as spelled. Correcting the spelling in the property or the
        /// string alone breaks the match with the resource file.
        /// </summary>
        internal static string User_Shop_Product_ValrProductName {
            get {
                return ResourceManager.GetString("User_Shop_Product_ValrProductName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The base VpnumPrice key has three sibling keys, one each for Agent, Market and Member.
        /// Each one is fetched on its own. A missing tier text does not fall back to this base key;
        /// it falls back only through the culture chain.
        /// </summary>
        internal static string User_Shop_Product_VpnumPrice {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry covers the Agent tier. It must exist under this exact name in each culture
        /// file for that tier to show localized text.
        /// </summary>
        internal static string User_Shop_Product_VpnumPrice_Agent {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice_Agent", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry covers the Market tier and follows the same rule as the other tier keys:
        /// there is no fallback to VpnumPrice.
        /// </summary>
        internal static string User_Shop_Product_VpnumPrice_Market {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice_Market", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry covers the Member tier. Removing it from a culture file makes the property
        /// fall back to the parent culture's text, or return null if no level defines it.
        /// </summary>
        internal static string User_Shop_Product_VpnumPrice_Member {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice_Member", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_BtnDelete {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_BtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_BtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_BtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_GdvProductList {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_GdvProductList", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_LbtnDelete {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_LbtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_LbtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_LbtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize10 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize10", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize11 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize112 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize112", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize12 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize4 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize5 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize6 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize7 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize8 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize9 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_MartPrice {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_MartPrice", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Nomal {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Nomal", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price1 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price2 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price2", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price3 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price3", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price4 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price4", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price5 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price5", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price6 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price6", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_RetailPrice {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_RetailPrice", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField4 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField5 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField5", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField6 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField6", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField7 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField7", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField8 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField8", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField9 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField9", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_Err {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_Err", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_ErrDelete {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_ErrDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_ErrDeleteId {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_ErrDeleteId", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_ErrNullCommodity {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_ErrNullCommodity", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_Extract {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_Extract", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_Hot {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_Hot", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_New {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_New", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_Picture {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_Picture", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_SpecialOffer {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_SpecialOffer", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_SuccessDelete {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_SuccessDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_SuccessWork {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_SuccessWork", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ShowDownload keys form their own group within the class. They share nothing with the
        /// ShowOrder download button text below.
        /// </summary>
        internal static string User_Shop_ShowDownload_DropDownload {
            get {
                return ResourceManager.GetString("User_Shop_ShowDownload_DropDownload", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowDownload_MsgDownload {
            get {
                return ResourceManager.GetString("User_Shop_ShowDownload_MsgDownload", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_AllModel {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_AllModel", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ShowOrder Btn keys supply button captions only. Which buttons are visible for an
        /// order is not decided here.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnAddPayment {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnAddPayment", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnAgentPayment {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnAgentPayment", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is named for a button's OnClientClick property. Web Forms renders that property
        /// as client-side script, so a translation placed there must remain valid script. Quotes or
        /// line breaks in the text can break the click handler.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnAgentPayment_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnAgentPayment_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        /// The caption and the OnClientClick text for this button are two separate keys.
        /// Translating one does not translate the other.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnCancelOrder {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnCancelOrder", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the script text for the cancel button. The script-validity rule from the agent
        /// payment entry applies here too.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnCancelOrder_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnCancelOrder_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnDownLoad {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnDownLoad", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as spelled. The string and the resource entry have to change
        /// together.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnFeedball {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnFeedball", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnGetCard {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnGetCard", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnPayOnline {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnPayOnline", resourceCulture);
            }
        }
        
        /// <summary>
        /// The caption and the script text for the Received button are separate entries and are
        /// translated separately.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnReceived {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnReceived", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is script text for the Received button. Translations must stay valid client script
        /// when assigned to OnClientClick.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnReceived_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnReceived_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnRemitted {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnRemitted", resourceCulture);
            }
        }
        
        /// <summary>
        /// ShowOrder Localize1 through Localize9 are independent entries. The numbers carry no
        /// order that this class depends on.
        /// </summary>
        internal static string User_Shop_ShowOrder_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize4 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize5 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize6 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize7 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize8 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize9 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a plain text lookup. Any selection check that shows this message lives in the
        /// calling page.
        /// </summary>
        internal static string User_Shop_ShowOrder_MsgChoose {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_MsgChoose", resourceCulture);
            }
        }
        
        /// <summary>
        /// A null return here means the key is missing in every culture level, not that an order
        /// lookup failed.
        /// </summary>
        internal static string User_Shop_ShowOrder_NofindOrder {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_NofindOrder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Several page groups have their own Page key. Each is a separate entry, so changing one
        /// does not change the others.
        /// </summary>
        internal static string User_Shop_ShowOrder_Page {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_ShowOrder {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_ShowOrder", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_SuccessCancelOrder {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_SuccessCancelOrder", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as spelled, matching its resource entry. It is unrelated to
        /// SuccessCancelOrder except by name.
        /// </summary>
        internal static string User_Shop_ShowOrder_SucessPay {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_SucessPay", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unlike its neighbours, this key has no page segment in its name. A search for ShowOrder
        /// or Product keys does not find it.
        /// </summary>
        internal static string User_Shop_SumMoney {
            get {
                return ResourceManager.GetString("User_Shop_SumMoney", resourceCulture);
            }
        }
        
        internal static string User_Shop_UpdateVirtualProduct {
            get {
                return ResourceManager.GetString("User_Shop_UpdateVirtualProduct", resourceCulture);
            }
        }
        
        /// <summary>
        /// BoundField and TemplateField keys are named after grid column kinds. They supply text
        /// only and do not bind any data.
        /// </summary>
        internal static string User_Shop_Wholesale_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_BoundField2 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_BtnBuy {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_BtnBuy", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_BtnSearch {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_BtnSearch", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the FriendGroupManage ErrorPurview key share a suffix but are different
        /// entries. Each culture file needs both.
        /// </summary>
        internal static string User_Shop_Wholesale_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ErrorPurview", resourceCulture);
            }
        }
        
        /// <summary>
        /// Wholesale ListItem keys run from 1 to 12 and are listed in ordinal order, so 10, 11 and
        /// 12 come before 2. The list control's item order comes from wherever the items are
        /// declared, not from this class.
        /// </summary>
        internal static string User_Shop_Wholesale_ListItem1 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each ListItem number is a separate lookup. A missing translation for one item does not
        /// affect the others.
        /// </summary>
        internal static string User_Shop_Wholesale_ListItem10 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem10", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem11 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem12 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem2 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem3 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem4 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem5 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem6 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem7 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem8 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem9 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem9", resourceCulture);
            }
        }
        
        /// <summary>
        /// These two Localize keys are specific to the Wholesale page. They are independent of the
        /// Product and ShowOrder Localize keys with the same numbers.
        /// </summary>
        internal static string User_Shop_Wholesale_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_Page {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_Page", resourceCulture);
            }
        }
        
        /// <summary>
        /// TemplateField1 through TemplateField7 are separate entries. Adding a grid column needs a
        /// new key both here and in every culture file.
        /// </summary>
        internal static string User_Shop_Wholesale_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField4 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField5 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField6 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField7 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField7", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_AddSuccess
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_AddSuccess", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_AddSuccessMsg
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_AddSuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_DataBaseErr
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_DataBaseErr", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_ErrMsgId
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_ErrMsgId", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_ErrMsgName
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_ErrMsgName", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_ErrorPurview
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_LI
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_LI", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_Msg
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_Msg", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_MsgUser
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_MsgUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_Users
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_Users", resourceCulture);
            }
        }
        
        /// <summary>
        /// ErrDataBase and ErrMsgDataBase are distinct keys with similar names. Swapping the
        /// strings swaps the texts shown without any error.
        /// </summary>
        internal static string User_UserFriend_FriendGroup_ErrDataBase {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_ErrDataBase", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last entry in the group. New keys that sort after it in ordinal order belong
        /// below this line.
        /// </summary>
        internal static string User_UserFriend_FriendGroup_ErrMsgDataBase {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_ErrMsgDataBase", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_ErrorPurview
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_ErrUser
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_ErrUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_MaxPerUser {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_MaxPerUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_Modify
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_Modify", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_ModifyUser
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_ModifyUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_SuccessMsg
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_UpdateErr
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_UpdateErr", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_UpdateIDErr
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_UpdateIDErr", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_UpdateSuccess
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_UpdateSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// The friend group keys come in two groups: FriendGroupManage and FriendGroup, which has
        /// no Manage segment. A rename has to keep each prefix as it is.
        /// </summary>
        internal static string User_UserFriend_FriendGroupManage_Err {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroupManage_Err", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroupManage_ErrorPurview {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroupManage_ErrorPurview", resourceCulture);
            }
        }
        
        /// <summary>
        /// Deletion messages come in two entries, NoDeleteFriendUser and SuccessDeleteFriendUser.
        /// Each needs a translation in every culture, or that outcome falls back on its own.
        /// </summary>
        internal static string User_UserFriend_FriendGroupManage_NoDeleteFriendUser {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroupManage_NoDeleteFriendUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroupManage_SuccessDeleteFriendUser {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroupManage_SuccessDeleteFriendUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendManage_BatchMoveErr
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_BatchMoveErr", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendManage_BatchMoveSuccess
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_BatchMoveSuccess", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendManage_ChooseGroup
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_ChooseGroup", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendManage_ChooseGroup1
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_ChooseGroup1", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendManage_ErrorPurview
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendManage_ErrUser
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_ErrUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendManage_SuccessBatchDelete
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_SuccessBatchDelete", resourceCulture);
            }
        }
        
        internal static string User_UserInfo_CompanyOption
        {
            get
            {
                return ResourceManager.GetString("User_UserInfo_CompanyOption", resourceCulture);
            }
        }
        
        internal static string User_UserInfo_UserOption
        {
            get
            {
                return ResourceManager.GetString("User_UserInfo_UserOption", resourceCulture);
            }
        }
        
        internal static string User_UsersList_ErrMsg
        {
            get
            {
                return ResourceManager.GetString("User_UsersList_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_UsersList_LoginPurview
        {
            get
            {
                return ResourceManager.GetString("User_UsersList_LoginPurview", resourceCulture);
            }
        }
    }
}
