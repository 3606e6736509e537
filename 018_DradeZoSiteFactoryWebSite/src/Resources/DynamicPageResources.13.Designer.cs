namespace Resources {
    internal partial class DynamicPageResources {
        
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
        
        internal static string User_Shop_Favorite_Title {
            get {
                return ResourceManager.GetString("User_Shop_Favorite_Title", resourceCulture);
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
    }
}
