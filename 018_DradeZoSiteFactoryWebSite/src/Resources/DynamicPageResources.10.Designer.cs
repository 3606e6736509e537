namespace Resources {
    internal partial class DynamicPageResources {
        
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
        
        internal static string User_Default_User_Default_ExchangePoint {
            get {
                return ResourceManager.GetString("User_Default_User_Default_ExchangePoint", resourceCulture);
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
    }
}
