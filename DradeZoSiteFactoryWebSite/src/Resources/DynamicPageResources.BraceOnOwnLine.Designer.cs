namespace Resources {
    internal partial class DynamicPageResources {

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
        
        internal static string User_Info_ExchangeValidDate_Page {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_Remark {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_Remark", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ValgUserExp {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ValgUserExp", resourceCulture);
            }
        }

        internal static string User_Info_ExchangeValidDate_ValrMoney
        {
            get
            {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ValrMoney", resourceCulture);
            }
        }
        
        internal static string User_Info_ExchangeValidDate_ValrUserExp {
            get {
                return ResourceManager.GetString("User_Info_ExchangeValidDate_ValrUserExp", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_EBtnSubmit {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_EBtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_LblCultureName {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_LblCultureName", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_ListItem {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_ListItem", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_ListItem2 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_ListItem3 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize10 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize10", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize11 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize12 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize123 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize123", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize13 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize13", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize14 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize14", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize15 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize15", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize17 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize17", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize18 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize18", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize19 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize19", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize2 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize20 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize20", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize21 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize21", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize22 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize22", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize23 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize23", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize24 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize24", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize25 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize25", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize26 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize26", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize27 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize27", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize28 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize28", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize3 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize4 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize5 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize6 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize7 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize8 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Localize9 {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_MsgErrModify {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_MsgErrModify", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_MsgModify {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_MsgModify", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Page {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_RegMsg {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_RegMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_showphoto {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_showphoto", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_ValrEmail {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_ValrEmail", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_ValrQuestion {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_ValrQuestion", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyInfo_Vmail {
            get {
                return ResourceManager.GetString("User_Info_ModifyInfo_Vmail", resourceCulture);
            }
        }
        
        internal static string User_Info_ModifyPassword_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_ModifyPassword_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_EBtnSubmit {
            get {
                return ResourceManager.GetString("User_Info_Password_EBtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_ErrMsgOldPwd {
            get {
                return ResourceManager.GetString("User_Info_Password_ErrMsgOldPwd", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_ErrMsgPwd {
            get {
                return ResourceManager.GetString("User_Info_Password_ErrMsgPwd", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_Password_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_Localize2 {
            get {
                return ResourceManager.GetString("User_Info_Password_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_Localize3 {
            get {
                return ResourceManager.GetString("User_Info_Password_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_Localize4 {
            get {
                return ResourceManager.GetString("User_Info_Password_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_Localize5 {
            get {
                return ResourceManager.GetString("User_Info_Password_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_Page {
            get {
                return ResourceManager.GetString("User_Info_Password_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_RegularExpressionPassword {
            get {
                return ResourceManager.GetString("User_Info_Password_RegularExpressionPassword", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_RequiredFieldValidatorTxtConfirmPassword {
            get {
                return ResourceManager.GetString("User_Info_Password_RequiredFieldValidatorTxtConfirmPassword", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Info_Password_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_ValrPassword {
            get {
                return ResourceManager.GetString("User_Info_Password_ValrPassword", resourceCulture);
            }
        }
        
        internal static string User_Info_Password_ValrReason {
            get {
                return ResourceManager.GetString("User_Info_Password_ValrReason", resourceCulture);
            }
        }
        
        internal static string User_Info_PaymentLog_BoundField1 {
            get {
                return ResourceManager.GetString("User_Info_PaymentLog_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Info_PaymentLog_BoundField2 {
            get {
                return ResourceManager.GetString("User_Info_PaymentLog_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Info_PaymentLog_BoundField3 {
            get {
                return ResourceManager.GetString("User_Info_PaymentLog_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Info_PaymentLog_BoundField4 {
            get {
                return ResourceManager.GetString("User_Info_PaymentLog_BoundField4", resourceCulture);
            }
        }
        
        internal static string User_Info_PaymentLog_BoundField5 {
            get {
                return ResourceManager.GetString("User_Info_PaymentLog_BoundField5", resourceCulture);
            }
        }
        
        internal static string User_Info_PaymentLog_BoundField6 {
            get {
                return ResourceManager.GetString("User_Info_PaymentLog_BoundField6", resourceCulture);
            }
        }
        
        internal static string User_Info_PaymentLog_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_PaymentLog_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_PaymentLog_Page {
            get {
                return ResourceManager.GetString("User_Info_PaymentLog_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_PaymentLog_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Info_PaymentLog_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Info_PaymentLog_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Info_PaymentLog_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_EBtnSubmit {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_EBtnSubmit", resourceCulture);
            }
        }

        internal static string User_Info_PayPassword_ErrMsgClose {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_ErrMsgClose", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_ErrMsgOldPwd {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_ErrMsgOldPwd", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_ErrMsgPwd {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_ErrMsgPwd", resourceCulture);
            }
        }

        internal static string User_Info_PayPassword_ErrorPurview
        {
            get
            {
                return ResourceManager.GetString("User_Info_PayPassword_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_Localize2 {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_Localize3 {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_Localize4 {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_Localize5 {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_Page {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_RegularExpressionPassword {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_RegularExpressionPassword", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_RequiredFieldValidatorTxtConfirmPassword {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_RequiredFieldValidatorTxtConfirmPassword", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_SuccessMsgs {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_SuccessMsgs", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_ValrPassword {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_ValrPassword", resourceCulture);
            }
        }
        
        internal static string User_Info_PayPassword_ValrReason {
            get {
                return ResourceManager.GetString("User_Info_PayPassword_ValrReason", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_Backto {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_Backto", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_ErrMsg {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_Income {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_Income", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_Localize2 {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_Localize3 {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_Localize4 {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_Localize6 {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_Localize8 {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_Localize9 {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLogDetail_Page {
            get {
                return ResourceManager.GetString("User_Info_PointLogDetail_Page", resourceCulture);
            }
        }

        internal static string User_Info_PointLogDetail_Payout
        {
            get
            {
                return ResourceManager.GetString("User_Info_PointLogDetail_Payout", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLog_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_PointLog_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_PointLog_Page {
            get {
                return ResourceManager.GetString("User_Info_PointLog_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_Rechange_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_Rechange_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_Abs {
            get {
                return ResourceManager.GetString("User_Info_Recharge_Abs", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_Balance {
            get {
                return ResourceManager.GetString("User_Info_Recharge_Balance", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_BalanceValidNum {
            get {
                return ResourceManager.GetString("User_Info_Recharge_BalanceValidNum", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_BtnSave {
            get {
                return ResourceManager.GetString("User_Info_Recharge_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_CardNum {
            get {
                return ResourceManager.GetString("User_Info_Recharge_CardNum", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_CardNum2 {
            get {
                return ResourceManager.GetString("User_Info_Recharge_CardNum2", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_EndDate {
            get {
                return ResourceManager.GetString("User_Info_Recharge_EndDate", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_ErrAbate {
            get {
                return ResourceManager.GetString("User_Info_Recharge_ErrAbate", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_ErrAleadyused {
            get {
                return ResourceManager.GetString("User_Info_Recharge_ErrAleadyused", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_ErrCard {
            get {
                return ResourceManager.GetString("User_Info_Recharge_ErrCard", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_ErrMsg {
            get {
                return ResourceManager.GetString("User_Info_Recharge_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_ErrMsgFund {
            get {
                return ResourceManager.GetString("User_Info_Recharge_ErrMsgFund", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_Fund {
            get {
                return ResourceManager.GetString("User_Info_Recharge_Fund", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_GroupName {
            get {
                return ResourceManager.GetString("User_Info_Recharge_GroupName", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_Recharge_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_Localize2 {
            get {
                return ResourceManager.GetString("User_Info_Recharge_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_Localize3 {
            get {
                return ResourceManager.GetString("User_Info_Recharge_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_Money {
            get {
                return ResourceManager.GetString("User_Info_Recharge_Money", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_Page {
            get {
                return ResourceManager.GetString("User_Info_Recharge_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_Period {
            get {
                return ResourceManager.GetString("User_Info_Recharge_Period", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_PointNum {
            get {
                return ResourceManager.GetString("User_Info_Recharge_PointNum", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_PrevenientPoint {
            get {
                return ResourceManager.GetString("User_Info_Recharge_PrevenientPoint", resourceCulture);
            }
        }

        internal static string User_Info_Recharge_PrevenientValidNum
        {
            get
            {
                return ResourceManager.GetString("User_Info_Recharge_PrevenientValidNum", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Info_Recharge_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_UpgradeMsg {
            get {
                return ResourceManager.GetString("User_Info_Recharge_UpgradeMsg", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_ValidNum {
            get {
                return ResourceManager.GetString("User_Info_Recharge_ValidNum", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_ValidNumDate {
            get {
                return ResourceManager.GetString("User_Info_Recharge_ValidNumDate", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_ValidNumType {
            get {
                return ResourceManager.GetString("User_Info_Recharge_ValidNumType", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_ValrCardNum {
            get {
                return ResourceManager.GetString("User_Info_Recharge_ValrCardNum", resourceCulture);
            }
        }
        
        internal static string User_Info_Recharge_ValrPwd {
            get {
                return ResourceManager.GetString("User_Info_Recharge_ValrPwd", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLogDetail_Backto {
            get {
                return ResourceManager.GetString("User_Info_ValidLogDetail_Backto", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLogDetail_IncomePayOut {
            get {
                return ResourceManager.GetString("User_Info_ValidLogDetail_IncomePayOut", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLogDetail_Localize1 {
            get {
                return ResourceManager.GetString("User_Info_ValidLogDetail_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLogDetail_Localize2 {
            get {
                return ResourceManager.GetString("User_Info_ValidLogDetail_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLogDetail_Localize3 {
            get {
                return ResourceManager.GetString("User_Info_ValidLogDetail_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLogDetail_Localize4 {
            get {
                return ResourceManager.GetString("User_Info_ValidLogDetail_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLogDetail_Localize5 {
            get {
                return ResourceManager.GetString("User_Info_ValidLogDetail_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLogDetail_NoNote {
            get {
                return ResourceManager.GetString("User_Info_ValidLogDetail_NoNote", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLogDetail_Page {
            get {
                return ResourceManager.GetString("User_Info_ValidLogDetail_Page", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLog_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Info_ValidLog_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Info_ValidLog_Page {
            get {
                return ResourceManager.GetString("User_Info_ValidLog_Page", resourceCulture);
            }
        }
        
        internal static string User_Login_Authentication {
            get {
                return ResourceManager.GetString("User_Login_Authentication", resourceCulture);
            }
        }
        
        internal static string User_Login_Edition {
            get {
                return ResourceManager.GetString("User_Login_Edition", resourceCulture);
            }
        }
        
        internal static string User_Login_ErrLogin {
            get {
                return ResourceManager.GetString("User_Login_ErrLogin", resourceCulture);
            }
        }
        
        internal static string User_Login_ErrValidate {
            get {
                return ResourceManager.GetString("User_Login_ErrValidate", resourceCulture);
            }
        }
        
        internal static string User_Login_ListItem {
            get {
                return ResourceManager.GetString("User_Login_ListItem", resourceCulture);
            }
        }
        
        internal static string User_Login_ListItem2 {
            get {
                return ResourceManager.GetString("User_Login_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_Login_ListItem3 {
            get {
                return ResourceManager.GetString("User_Login_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_Login_ListItem4 {
            get {
                return ResourceManager.GetString("User_Login_ListItem4", resourceCulture);
            }
        }
        
        internal static string User_Login_Localize2 {
            get {
                return ResourceManager.GetString("User_Login_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Login_Localize3 {
            get {
                return ResourceManager.GetString("User_Login_Localize3", resourceCulture);
            }
        }
        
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
        
        internal static string User_Login_Localize6 {
            get {
                return ResourceManager.GetString("User_Login_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Login_Mistake {
            get {
                return ResourceManager.GetString("User_Login_Mistake", resourceCulture);
            }
        }
        
        internal static string User_Login_Page {
            get {
                return ResourceManager.GetString("User_Login_Page", resourceCulture);
            }
        }
        
        internal static string User_Login_UserLocked {
            get {
                return ResourceManager.GetString("User_Login_UserLocked", resourceCulture);
            }
        }
        
        internal static string User_Login_UserWaitValidateByAdmin {
            get {
                return ResourceManager.GetString("User_Login_UserWaitValidateByAdmin", resourceCulture);
            }
        }
        
        internal static string User_Login_UserWaitValidateByEmail {
            get {
                return ResourceManager.GetString("User_Login_UserWaitValidateByEmail", resourceCulture);
            }
        }
        
        internal static string User_Login_UserWaitValidateByMobile {
            get {
                return ResourceManager.GetString("User_Login_UserWaitValidateByMobile", resourceCulture);
            }
        }
        
        internal static string User_Login_ValrPassword {
            get {
                return ResourceManager.GetString("User_Login_ValrPassword", resourceCulture);
            }
        }
        
        internal static string User_Login_ValrUserName {
            get {
                return ResourceManager.GetString("User_Login_ValrUserName", resourceCulture);
            }
        }
        
        internal static string User_Login_ValrValidateCode {
            get {
                return ResourceManager.GetString("User_Login_ValrValidateCode", resourceCulture);
            }
        }
        
        internal static string User_Login_VcodeLogOn {
            get {
                return ResourceManager.GetString("User_Login_VcodeLogOn", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageDraft_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Message_MessageDraft_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager1 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager1", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManagerAddressee {
            get {
                return ResourceManager.GetString("User_Message_MessageManagerAddressee", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManagerAddresser {
            get {
                return ResourceManager.GetString("User_Message_MessageManagerAddresser", resourceCulture);
            }
        }

        internal static string User_Message_MessageManagerAll
        {
            get
            {
                return ResourceManager.GetString("User_Message_MessageManagerAll", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManagerContent {
            get {
                return ResourceManager.GetString("User_Message_MessageManagerContent", resourceCulture);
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

        internal static string User_Message_MessageManager_IsRead
        {
            get
            {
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
    }
}
