namespace Resources
{
    
    
    /// <summary>
    ///   一强类型资源类，用于查找本地化字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceProxyBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    internal partial class DynamicPageResources {
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_Knowledge_ValrKeyword_InitialValue {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_ValrKeyword_InitialValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_BoundField1 {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_BoundField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_BtnSubmit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
        internal static string User_Crm_MyQuestions_HyperLinkField1 {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_HyperLinkField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类型 System.String 的本地化字符串。
        /// </summary>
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
    }
}
