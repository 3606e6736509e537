namespace Resources {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    internal partial class DynamicPageResources {
        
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
        
        internal static string PayOnline_PayResultChinabankAutoRecieve_OnLineInterface {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabankAutoRecieve_OnLineInterface", resourceCulture);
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
    }
}
