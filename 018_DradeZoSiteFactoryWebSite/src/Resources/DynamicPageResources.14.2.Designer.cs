namespace Resources {
    internal partial class DynamicPageResources {
        
        internal static string User_Shop_FriendGroup_Cancellation {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_Cancellation", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_LblTitle {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_Localize11 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_Page {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_ValeGroupName {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_ValeGroupName", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendGroup_ValrGroupName {
            get {
                return ResourceManager.GetString("User_Shop_FriendGroup_ValrGroupName", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BoundField2 {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BoundField3 {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BtnDelete {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_BtnMoveFriend {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_BtnMoveFriend", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_EgvFriend_ItemName {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_EgvFriend_ItemName", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_EgvFriend_ItemUnit {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_EgvFriend_ItemUnit", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_LinkButton {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_LinkButton", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_LinkButton_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_LinkButton_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_LnkSend {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_LnkSend", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_Page {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_FriendManage_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_FriendManage_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Shop_Friend_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_Cancellation {
            get {
                return ResourceManager.GetString("User_Shop_Friend_Cancellation", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_LblTitle {
            get {
                return ResourceManager.GetString("User_Shop_Friend_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_Friend_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_Friend_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_Page {
            get {
                return ResourceManager.GetString("User_Shop_Friend_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_Friend_ValrFriendName {
            get {
                return ResourceManager.GetString("User_Shop_Friend_ValrFriendName", resourceCulture);
            }
        }
        
        internal static string User_Shop_Index_Page {
            get {
                return ResourceManager.GetString("User_Shop_Index_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_MergeOrder_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_MergeOrder_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_MergeOrder_Page {
            get {
                return ResourceManager.GetString("User_Shop_MergeOrder_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_NavProduct_AlternateLiteral1 {
            get {
                return ResourceManager.GetString("User_Shop_NavProduct_AlternateLiteral1", resourceCulture);
            }
        }
        
        internal static string User_Shop_NavProduct_BtnSelectNode {
            get {
                return ResourceManager.GetString("User_Shop_NavProduct_BtnSelectNode", resourceCulture);
            }
        }
        
        internal static string User_Shop_NavProduct_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_NavProduct_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_NavProduct_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_NavProduct_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_NavProduct_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_NavProduct_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeeBack_ErrAddFeeBack {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeeBack_ErrAddFeeBack", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeeBack_NullOrderId {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeeBack_NullOrderId", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeeBack_SuccessAddFeedBack {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeeBack_SuccessAddFeedBack", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_BtnCancel {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_BtnCancel", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_Localize11 {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_Localize111 {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_Localize111", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_LtrTitle {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_LtrTitle", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_Page {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderFeedback_ValfContent {
            get {
                return ResourceManager.GetString("User_Shop_OrderFeedback_ValfContent", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_AllOrder {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_AllOrder", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_BoundField2 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_BoundField3 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_ErrParameter {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_ErrParameter", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_Finish {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_Finish", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_Page {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_Send {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_Send", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_Sum {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_Sum", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField4 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField5 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField5", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_TemplateField6 {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_TemplateField6", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_UnPayOrder {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_UnPayOrder", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_UnSend {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_UnSend", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_UnSureOrder {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_UnSureOrder", resourceCulture);
            }
        }
        
        internal static string User_Shop_OrderList_Zf {
            get {
                return ResourceManager.GetString("User_Shop_OrderList_Zf", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_BtnDelete {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_BtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_BtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_BtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_GdvProductList {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_GdvProductList", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_LbtnDelete {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_LbtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_LbtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_LbtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize10 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize10", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize11 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize112 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize112", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize12 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize4 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize5 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize6 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize7 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize8 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Localize9 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_MartPrice {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_MartPrice", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Nomal {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Nomal", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price1 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price2 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price2", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price3 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price3", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price4 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price4", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price5 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price5", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_Price6 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_Price6", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_RetailPrice {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_RetailPrice", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField4 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField5 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField5", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField6 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField6", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField7 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField7", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField8 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField8", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductManage_TemplateField9 {
            get {
                return ResourceManager.GetString("User_Shop_ProductManage_TemplateField9", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_Err {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_Err", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_ErrDelete {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_ErrDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_ErrDeleteId {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_ErrDeleteId", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_ErrNullCommodity {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_ErrNullCommodity", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_Extract {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_Extract", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_Hot {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_Hot", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_New {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_New", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_Picture {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_Picture", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_SpecialOffer {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_SpecialOffer", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_SuccessDelete {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_SuccessDelete", resourceCulture);
            }
        }
        
        internal static string User_Shop_ProductMange_SuccessWork {
            get {
                return ResourceManager.GetString("User_Shop_ProductMange_SuccessWork", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddFailure {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddFailure", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddSuccess {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddSuccess", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField10 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField10", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField11 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField12 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField13 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField13", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField3 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField4 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField5 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField6 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField7 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField8 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_AddTemplateField9 {
            get {
                return ResourceManager.GetString("User_Shop_Product_AddTemplateField9", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_BtnSave {
            get {
                return ResourceManager.GetString("User_Shop_Product_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ChkIsBest {
            get {
                return ResourceManager.GetString("User_Shop_Product_ChkIsBest", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ChkIsHot {
            get {
                return ResourceManager.GetString("User_Shop_Product_ChkIsHot", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ChkIsNew {
            get {
                return ResourceManager.GetString("User_Shop_Product_ChkIsNew", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns10 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns10", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns11 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns12 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns13 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns13", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns14 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns14", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns15 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns15", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns16 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns16", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns17 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns17", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns18 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns18", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns3 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns4 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns5 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns6 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns7 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns8 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_DisplayColumns9 {
            get {
                return ResourceManager.GetString("User_Shop_Product_DisplayColumns9", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ErrId {
            get {
                return ResourceManager.GetString("User_Shop_Product_ErrId", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ErrMsg {
            get {
                return ResourceManager.GetString("User_Shop_Product_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ErrMsgModelId {
            get {
                return ResourceManager.GetString("User_Shop_Product_ErrMsgModelId", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ErrParameter {
            get {
                return ResourceManager.GetString("User_Shop_Product_ErrParameter", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_HdnPresentID {
            get {
                return ResourceManager.GetString("User_Shop_Product_HdnPresentID", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_HdnPresentID2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_HdnPresentID2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_inputAdd {
            get {
                return ResourceManager.GetString("User_Shop_Product_inputAdd", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_inputDelect {
            get {
                return ResourceManager.GetString("User_Shop_Product_inputDelect", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_KeywordType {
            get {
                return ResourceManager.GetString("User_Shop_Product_KeywordType", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_LblChildProductsMsg {
            get {
                return ResourceManager.GetString("User_Shop_Product_LblChildProductsMsg", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_LblTitle {
            get {
                return ResourceManager.GetString("User_Shop_Product_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_LblTitle_AlternateText {
            get {
                return ResourceManager.GetString("User_Shop_Product_LblTitle_AlternateText", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem10 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem10", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem11 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem12 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem13 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem13", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem3 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem4 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem5 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem6 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem7 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem8 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem9 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem9", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize02 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize02", resourceCulture);
            }
        }
    }
}
