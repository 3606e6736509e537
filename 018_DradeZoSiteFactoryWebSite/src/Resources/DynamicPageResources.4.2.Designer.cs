namespace Resources {
    internal partial class DynamicPageResources {
        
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
        
        internal static string Controls_Shop_AddressList_BtnManager {
            get {
                return ResourceManager.GetString("Controls_Shop_AddressList_BtnManager", resourceCulture);
            }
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
        
        internal static string Controls_Shop_ProductPic_UnlawfulUrl {
            get {
                return ResourceManager.GetString("Controls_Shop_ProductPic_UnlawfulUrl", resourceCulture);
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
        
        internal static string Controls_ShowMessageListAdmin_ErrChooseMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageListAdmin_ErrChooseMsg", resourceCulture);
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
        
        internal static string Controls_ShowMessageList_BtnDeleteAll_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_BtnDeleteAll_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_BtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_BtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_Depose {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Depose", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_Draft {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Draft", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_ErrDeleteMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_ErrDeleteMsg", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_ErrDelMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_ErrDelMsg", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_GdvMessageList_ItemName {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_GdvMessageList_ItemName", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_Inbox {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Inbox", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_LbtnDelete {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_LbtnDelete", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_LbtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_LbtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_SendBox {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_SendBox", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_SuccessDeMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_SuccessDeMsg", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_SuccessMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField2", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField3", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField4", resourceCulture);
            }
        }
        
        internal static string Controls_ShowMessageList_TemplateField5 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField5", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Arrearage {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Arrearage", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Carriage {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Carriage", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_CouponInfo {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_CouponInfo", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_CouponTrue {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_CouponTrue", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Give {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Give", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_HitGive {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_HitGive", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize10", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize11 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize11", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize12 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize12", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize13 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize13", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize14 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize14", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize15 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize15", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize16 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize16", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize17 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize17", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize18 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize18", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize19 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize19", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize20 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize20", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize21 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize21", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize22 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize22", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize23 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize23", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize24 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize24", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize25 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize25", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize26 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize26", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize27 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize27", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize28 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize28", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize29 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize29", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize30 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize30", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize31 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize31", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize32 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize32", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize33 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize33", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize34 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize34", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize35 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize35", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize36 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize36", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize37 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize37", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize9", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Look {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Look", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_LtrMemoTitle {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_LtrMemoTitle", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_Return {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Return", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_RMB {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_RMB", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrderDetail_TotalMoney {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_TotalMoney", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrder_AdminRevert {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_AdminRevert", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrder_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField1", resourceCulture);
            }
        }
        
        internal static string Controls_ShowOrder_BoundField10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField10", resourceCulture);
            }
        }
    }
}
