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
        
        internal static string Comment_CommentExcerpt_llExRegisterTime {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExRegisterTime", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llExReleasedNum {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExReleasedNum", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llExTitle {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llExTitle", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llPosition {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llPosition", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llScore {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llScore", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_llUserName {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_llUserName", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_RadlPositionItem1 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_RadlPositionItem1", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_RadlPositionItem2 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_RadlPositionItem2", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_RadlPositionItem3 {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_RadlPositionItem3", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_SendMessage {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_SendMessage", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_SuccessAddComment {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_SuccessAddComment", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_ValrCommentRestore {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrCommentRestore", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_ValrCommentTitle {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrCommentTitle", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_ValrEmail {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrEmail", resourceCulture);
            }
        }
        
        internal static string Comment_CommentExcerpt_ValrUserName {
            get {
                return ResourceManager.GetString("Comment_CommentExcerpt_ValrUserName", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_AlarmNotExistComment {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_AlarmNotExistComment", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_BtnResetEx {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_BtnResetEx", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ELblpkasq {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ELblpkasq", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ELblpkbsq {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ELblpkbsq", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ELblpkcsq {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ELblpkcsq", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_FirstPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_FirstPageText", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ImgPKNeutral {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKNeutral", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ImgPKNeutralUrl {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKNeutralUrl", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ImgPKOpposition {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKOpposition", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ImgPKOppositionUrl {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKOppositionUrl", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ImgPKSupport {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKSupport", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ImgPKSupportUrl {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ImgPKSupportUrl", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_InvalidPageIndexErrorString {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_InvalidPageIndexErrorString", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_LastPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_LastPageText", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llCommentRestore {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llCommentRestore", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llCurrently {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llCurrently", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llExTitle {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llExTitle", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llHead {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llHead", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llNeutral {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llNeutral", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llOpposition {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llOpposition", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llPKFrom {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKFrom", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llPKPosition {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKPosition", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llPKStatement {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKStatement", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llPKTime {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKTime", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llPKValidCode {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKValidCode", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llPKView {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llPKView", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llQuote {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llQuote", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llSpeech {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llSpeech", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llSupport {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llSupport", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_llTheme {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_llTheme", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_NavigationToolTipTextFormatString {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_NavigationToolTipTextFormatString", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_NextPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_NextPageText", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_PageIndexOutOfRangeErrorString {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PageIndexOutOfRangeErrorString", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_PKLabel2 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PKLabel2", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_PKOkButton {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PKOkButton", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_PKTitle {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PKTitle", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_PrevPageText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_PrevPageText", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_RadlPositionItem1 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_RadlPositionItem1", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_RadlPositionItem2 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_RadlPositionItem2", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_RadlPositionItem3 {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_RadlPositionItem3", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_SubmitButtonText {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_SubmitButtonText", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_SuccessAddControvert {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_SuccessAddControvert", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ThanksForControvert {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ThanksForControvert", resourceCulture);
            }
        }
        
        internal static string Comment_CommentPKZoneManage_ValidCodeError {
            get {
                return ResourceManager.GetString("Comment_CommentPKZoneManage_ValidCodeError", resourceCulture);
            }
        }
        
        internal static string Common_Administrator {
            get {
                return ResourceManager.GetString("Common_Administrator", resourceCulture);
            }
        }
    }
}
