namespace Resources {

    internal partial class DynamicPageResources {
        
        internal static string Controls_FieldControl_OperatingType_ReqOscTxtOperat {
            get {
                return ResourceManager.GetString("Controls_FieldControl_OperatingType_ReqOscTxtOperat", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_FromSelected {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_FromSelected", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_JS1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_JS1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_JS2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_JS2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_JS3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_JS3", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_JS4 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_JS4", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_JS5 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_JS5", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_ListItem1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_ListItem1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_ReqTxtImageText {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_ReqTxtImageText", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_PictureType_UploadPic {
            get {
                return ResourceManager.GetString("Controls_FieldControl_PictureType_UploadPic", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Producer_FloatingDialog_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Producer_FloatingDialog_Name", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Producer_FloatingDialog_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Producer_FloatingDialog_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Producer_ReqPrcTxtProducer {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Producer_ReqPrcTxtProducer", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductCorrelativeItems_BoundField {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductCorrelativeItems_BoundField", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductCorrelativeItems_FdAddCorrelativeItemsProduct {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductCorrelativeItems_FdAddCorrelativeItemsProduct", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductCorrelativeItems_FdAddCorrelativeItemsProduct_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductCorrelativeItems_FdAddCorrelativeItemsProduct_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductCorrelativeItems_TemplateField {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductCorrelativeItems_TemplateField", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductStyle_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductStyle_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductStyle_Literal2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductStyle_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductStyle_TxtStyle {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductStyle_TxtStyle", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductStyle_TxtStyle_onblur {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductStyle_TxtStyle_onblur", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ProductStyle_TxtStyle_ToolTip {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ProductStyle_TxtStyle_ToolTip", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Property_TxtProperty {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Property_TxtProperty", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Property_TxtProperty_onblur {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Property_TxtProperty_onblur", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Property_TxtProperty_ToolTip {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Property_TxtProperty_ToolTip", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SelectUser_FdSelectUser_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SelectUser_FdSelectUser_Name", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SelectUser_FdSelectUser_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SelectUser_FdSelectUser_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SelectUser_ReqTxtKeyWord {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SelectUser_ReqTxtKeyWord", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SourceType_ELtrSource_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SourceType_ELtrSource_Name", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SourceType_ELtrSource_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SourceType_ELtrSource_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SourceType_ReqSocTxtSource {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SourceType_ReqSocTxtSource", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SpecialType_AddSpecial {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SpecialType_AddSpecial", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SpecialType_DelSpecial {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SpecialType_DelSpecial", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SpecialType_JS {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SpecialType_JS", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_SpecialType_NoSpecial {
            get {
                return ResourceManager.GetString("Controls_FieldControl_SpecialType_NoSpecial", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_Contribution {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_Contribution", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_Draft {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_Draft", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_NoChange {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_NoChange", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_PassAuditing {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_PassAuditing", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_Rejection {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_Rejection", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_StatusType_WaitAuditing {
            get {
                return ResourceManager.GetString("Controls_FieldControl_StatusType_WaitAuditing", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TemplateType_FscTemplate {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TemplateType_FscTemplate", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TextType_RegularSingleLine {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TextType_RegularSingleLine", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TextType_ReqTextSingleLine {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TextType_ReqTextSingleLine", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TitleType_CheckTitle {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TitleType_CheckTitle", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TitleType_Localize2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TitleType_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_TitleType_ReqTxtTitle {
            get {
                return ResourceManager.GetString("Controls_FieldControl_TitleType_ReqTxtTitle", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Trademark_FloatingDialog_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Trademark_FloatingDialog_Name", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Trademark_FloatingDialog_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Trademark_FloatingDialog_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_Trademark_ReqTmcTrademark {
            get {
                return ResourceManager.GetString("Controls_FieldControl_Trademark_ReqTmcTrademark", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ValidateCodeType_ReqValidateCode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ValidateCodeType_ReqValidateCode", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ValidateCodeType_ReqValidateCodeError {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ValidateCodeType_ReqValidateCodeError", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ValidateCodeType_VdcValidateCode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ValidateCodeType_VdcValidateCode", resourceCulture);
            }
        }
        
        internal static string Controls_FloatingDialog_Localize1 {
            get {
                return ResourceManager.GetString("Controls_FloatingDialog_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_Add {
            get {
                return ResourceManager.GetString("Controls_IPLock_Add", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_IPLock_BoundField1", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_IPLock_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_BtnSave_Click {
            get {
                return ResourceManager.GetString("Controls_IPLock_BtnSave_Click", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_LbtnDelete {
            get {
                return ResourceManager.GetString("Controls_IPLock_LbtnDelete", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_LbtnEdit {
            get {
                return ResourceManager.GetString("Controls_IPLock_LbtnEdit", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_Literal1 {
            get {
                return ResourceManager.GetString("Controls_IPLock_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_Literal2 {
            get {
                return ResourceManager.GetString("Controls_IPLock_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_Save {
            get {
                return ResourceManager.GetString("Controls_IPLock_Save", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_IPLock_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_ValeIPFrom {
            get {
                return ResourceManager.GetString("Controls_IPLock_ValeIPFrom", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_ValeIPTo {
            get {
                return ResourceManager.GetString("Controls_IPLock_ValeIPTo", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_ValrIPFrom {
            get {
                return ResourceManager.GetString("Controls_IPLock_ValrIPFrom", resourceCulture);
            }
        }
        
        internal static string Controls_IPLock_ValrIPTo {
            get {
                return ResourceManager.GetString("Controls_IPLock_ValrIPTo", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Balance {
            get {
                return ResourceManager.GetString("Controls_PointLog_Balance", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_PointLog_BoundField1", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_PointLog_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_BoundField3 {
            get {
                return ResourceManager.GetString("Controls_PointLog_BoundField3", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_BoundField4 {
            get {
                return ResourceManager.GetString("Controls_PointLog_BoundField4", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Count {
            get {
                return ResourceManager.GetString("Controls_PointLog_Count", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_EgvUserPoint_ItemName {
            get {
                return ResourceManager.GetString("Controls_PointLog_EgvUserPoint_ItemName", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_EgvUserPoint_ItemUnit {
            get {
                return ResourceManager.GetString("Controls_PointLog_EgvUserPoint_ItemUnit", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Income {
            get {
                return ResourceManager.GetString("Controls_PointLog_Income", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Localize1 {
            get {
                return ResourceManager.GetString("Controls_PointLog_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_PageIncome {
            get {
                return ResourceManager.GetString("Controls_PointLog_PageIncome", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_PageTotal {
            get {
                return ResourceManager.GetString("Controls_PointLog_PageTotal", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Payout {
            get {
                return ResourceManager.GetString("Controls_PointLog_Payout", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_PointLog_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_PointLog_TemplateField2", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_PointLog_TemplateField3", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_PointLog_TemplateField4", resourceCulture);
            }
        }
        
        internal static string Controls_PointLog_Total {
            get {
                return ResourceManager.GetString("Controls_PointLog_Total", resourceCulture);
            }
        }
        
        internal static string Controls_PresentPic_Literal1 {
            get {
                return ResourceManager.GetString("Controls_PresentPic_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_PresentPic_Literal2 {
            get {
                return ResourceManager.GetString("Controls_PresentPic_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_PresentPic_Literal3 {
            get {
                return ResourceManager.GetString("Controls_PresentPic_Literal3", resourceCulture);
            }
        }
        
        internal static string Controls_PresentPic_Literal4 {
            get {
                return ResourceManager.GetString("Controls_PresentPic_Literal4", resourceCulture);
            }
        }
        
        internal static string Controls_PresentPic_Literal5 {
            get {
                return ResourceManager.GetString("Controls_PresentPic_Literal5", resourceCulture);
            }
        }
        
        internal static string Controls_ProductManageNavigation_Add {
            get {
                return ResourceManager.GetString("Controls_ProductManageNavigation_Add", resourceCulture);
            }
        }
        
        internal static string Controls_ProductManageNavigation_NotExistNode {
            get {
                return ResourceManager.GetString("Controls_ProductManageNavigation_NotExistNode", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_ActualStock {
            get {
                return ResourceManager.GetString("Controls_ProductView_ActualStock", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_BuyPromotionOther {
            get {
                return ResourceManager.GetString("Controls_ProductView_BuyPromotionOther", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_BuyPromotionSame {
            get {
                return ResourceManager.GetString("Controls_ProductView_BuyPromotionSame", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_MinToPresentOther {
            get {
                return ResourceManager.GetString("Controls_ProductView_MinToPresentOther", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_MinToPresentSame {
            get {
                return ResourceManager.GetString("Controls_ProductView_MinToPresentSame", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_NotSalePromotion {
            get {
                return ResourceManager.GetString("Controls_ProductView_NotSalePromotion", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_PriceByAgent {
            get {
                return ResourceManager.GetString("Controls_ProductView_PriceByAgent", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_PriceByAgentAgio {
            get {
                return ResourceManager.GetString("Controls_ProductView_PriceByAgentAgio", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_PriceByMember {
            get {
                return ResourceManager.GetString("Controls_ProductView_PriceByMember", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_PriceByMemberAgio {
            get {
                return ResourceManager.GetString("Controls_ProductView_PriceByMemberAgio", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_SaleAtOnce {
            get {
                return ResourceManager.GetString("Controls_ProductView_SaleAtOnce", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_SaleStop {
            get {
                return ResourceManager.GetString("Controls_ProductView_SaleStop", resourceCulture);
            }
        }
        
        internal static string Controls_ProductView_VirtualStock {
            get {
                return ResourceManager.GetString("Controls_ProductView_VirtualStock", resourceCulture);
            }
        }
        
        internal static string Controls_Purview_ErrorAdd {
            get {
                return ResourceManager.GetString("Controls_Purview_ErrorAdd", resourceCulture);
            }
        }
        
        internal static string Controls_Purview_ErrorModify {
            get {
                return ResourceManager.GetString("Controls_Purview_ErrorModify", resourceCulture);
            }
        }
        
        internal static string Controls_Purview_ErrorXMLMenu {
            get {
                return ResourceManager.GetString("Controls_Purview_ErrorXMLMenu", resourceCulture);
            }
        }
        
        internal static string Controls_Purview_ErrorXMLriterion {
            get {
                return ResourceManager.GetString("Controls_Purview_ErrorXMLriterion", resourceCulture);
            }
        }
        
        internal static string Controls_Purview_SetInfo {
            get {
                return ResourceManager.GetString("Controls_Purview_SetInfo", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Choose {
            get {
                return ResourceManager.GetString("Controls_Region_Choose", resourceCulture);
            }
        }
        
        internal static string Controls_Region_ChooseCity {
            get {
                return ResourceManager.GetString("Controls_Region_ChooseCity", resourceCulture);
            }
        }
        
        internal static string Controls_Region_ChooseCountry {
            get {
                return ResourceManager.GetString("Controls_Region_ChooseCountry", resourceCulture);
            }
        }
        
        internal static string Controls_Region_ChooseProvince {
            get {
                return ResourceManager.GetString("Controls_Region_ChooseProvince", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Loading {
            get {
                return ResourceManager.GetString("Controls_Region_Loading", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Region_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Region_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Region_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_Region_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Region_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal1 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal10 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal10", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal11 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal11", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal2 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal3 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal3", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal4 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal4", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal5 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal5", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal6 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal6", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal7 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal7", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal8 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal8", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_Literal9 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_Literal9", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_ValxPresent1 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_ValxPresent1", resourceCulture);
            }
        }
        
        internal static string Controls_SalePromotion_ValxPresent2 {
            get {
                return ResourceManager.GetString("Controls_SalePromotion_ValxPresent2", resourceCulture);
            }
        }
        
        internal static string Controls_SelectAgent_FDialog1_Name {
            get {
                return ResourceManager.GetString("Controls_SelectAgent_FDialog1_Name", resourceCulture);
            }
        }
        
        internal static string Controls_SelectAgent_FDialog1_Title {
            get {
                return ResourceManager.GetString("Controls_SelectAgent_FDialog1_Title", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_ServiceCenterInfomation_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize9", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_And {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_And", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_AndGet {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_AndGet", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Cash {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Cash", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Change {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Change", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_ChangePresent {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_ChangePresent", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Exp {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Exp", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Give {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Give", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_GivePresent {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_GivePresent", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_GivePresents {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_GivePresents", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_LitChangePresentAmount {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_LitChangePresentAmount", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_LitChangePresentSaleType {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_LitChangePresentSaleType", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_LitChangePresentType {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_LitChangePresentType", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize10 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize10", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize11 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize11", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize12 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize12", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize13 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize13", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize14 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize14", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize15 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize15", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize16 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize16", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize18 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize18", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize19 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize19", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize20 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize20", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize21 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize21", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize22 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize22", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize23 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize23", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize24 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize24", resourceCulture);
            }
        }
        
        internal static string Controls_ShoppingCart_Localize25 {
            get {
                return ResourceManager.GetString("Controls_ShoppingCart_Localize25", resourceCulture);
            }
        }
    }
}
