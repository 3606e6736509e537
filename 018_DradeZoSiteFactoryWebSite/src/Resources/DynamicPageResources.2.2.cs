namespace Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class DynamicPageResources {
        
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
        
        internal static string Shop_ShowCompare_ChooseNode {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ChooseNode", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_ChooseProduct {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ChooseProduct", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_DoBuy {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_DoBuy", resourceCulture);
            }
        }
    }
}
