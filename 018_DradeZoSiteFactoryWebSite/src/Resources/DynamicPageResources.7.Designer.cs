namespace Resources {
    internal partial class DynamicPageResources {
        internal static string Shop_FastRegister_PresentMoney_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_PresentMoney_Message", resourceCulture);
            }
        }
        internal static string Shop_FastRegister_PresentPoint_Message {
            get {
                return ResourceManager.GetString("Shop_FastRegister_PresentPoint_Message", resourceCulture);
            }
        }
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
        internal static string Shop_OrderForm_Page {
            get {
                return ResourceManager.GetString("Shop_OrderForm_Page", resourceCulture);
            }
        }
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
        internal static string Shop_ShoppingCart_WrongParameter {
            get {
                return ResourceManager.GetString("Shop_ShoppingCart_WrongParameter", resourceCulture);
            }
        }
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
    }
}
