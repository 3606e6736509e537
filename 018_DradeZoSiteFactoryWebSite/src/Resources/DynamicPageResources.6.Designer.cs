namespace Resources {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    internal partial class DynamicPageResources {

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
        
        internal static string Shop_FastRegister_Mail_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Mail_Message", resourceCulture);
            }
        }
        
        internal static string Shop_FastRegister_Page {
            get {
                return ResourceManager.GetString("Shop_FastRegister_Page", resourceCulture);
            }
        }
    }
}
