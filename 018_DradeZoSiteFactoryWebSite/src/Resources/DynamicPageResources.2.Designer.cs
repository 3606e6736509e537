namespace Resources {
    internal partial class DynamicPageResources {

        internal static string Controls_Crm_PersonalInformation_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_Crm_PersonalInformation_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize9", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_AuthorType_FloatingDialog_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_AuthorType_FloatingDialog_Name", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_AuthorType_FloatingDialog_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_AuthorType_FloatingDialog_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_AuthorType_ReqAuthor {
            get {
                return ResourceManager.GetString("Controls_FieldControl_AuthorType_ReqAuthor", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ColorType_RegularExpressionValidator1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ColorType_RegularExpressionValidator1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ColorType_ReqPickColor {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ColorType_ReqPickColor", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ContentType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ContentType_Literal2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ContentType_Literal3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_Literal3", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ContentType_ValrContent {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ContentType_ValrContent", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_DateTimeType_Rad1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DateTimeType_Rad1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_DateTimeType_Rad2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DateTimeType_Rad2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_DateTimeType_ReqPickDate {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DateTimeType_ReqPickDate", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_DownServerType_ReqTxtDownServer {
            get {
                return ResourceManager.GetString("Controls_FieldControl_DownServerType_ReqTxtDownServer", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_ChoosUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_ChoosUrl", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_DelUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_DelUrl", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_input1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_input2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_input3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input3", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_input4 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_input4", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_InputUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_InputUrl", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_JS_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_JS_Url", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_JS_Url2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_JS_Url2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_Literal2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_FileType_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_FileType_Url", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_KeywordType_FloatingDialog_Name {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_FloatingDialog_Name", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_KeywordType_FloatingDialog_Title {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_FloatingDialog_Title", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_KeywordType_JSAlert {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_JSAlert", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_KeywordType_ReqTxtKeyWord {
            get {
                return ResourceManager.GetString("Controls_FieldControl_KeywordType_ReqTxtKeyWord", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ListBoxType_IsSecltCustom {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ListBoxType_IsSecltCustom", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_ListBoxType_RadSelectTxt {
            get {
                return ResourceManager.GetString("Controls_FieldControl_ListBoxType_RadSelectTxt", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MoneyType_RangeTxtMoney {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MoneyType_RangeTxtMoney", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MoneyType_ReqTxtMoney {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MoneyType_ReqTxtMoney", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultipleHtmlTextType_FckEditVal {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultipleHtmlTextType_FckEditVal", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_ChooseUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_ChooseUrl", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_DelUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_DelUrl", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_input1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_input2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_input3 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input3", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_input4 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input4", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_input5 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input5", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_input6 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_input6", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_InputUrl {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_InputUrl", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_JS_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_JS_Url", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_JS_Url2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_JS_Url2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_Literal1 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_SelectFiles {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_SelectFiles", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_UploadFilesButton {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_UploadFilesButton", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultiplePhotoType_Url {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultiplePhotoType_Url", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_MultipleTextType_ReqTxtMultiple {
            get {
                return ResourceManager.GetString("Controls_FieldControl_MultipleTextType_ReqTxtMultiple", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NodeType_AddNode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_AddNode", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NodeType_AddNode2 {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_AddNode2", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NodeType_DelNode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_DelNode", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NodeType_ReqDrpNodeList {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_ReqDrpNodeList", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NodeType_UpdateNode {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NodeType_UpdateNode", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_CheckNum_LessThan {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_CheckNum_LessThan", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_CheckNum_MoreThan {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_CheckNum_MoreThan", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_FivePoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_FivePoint", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_FourPoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_FourPoint", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_NotNum {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_NotNum", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_NumOnly {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_NumOnly", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_OnePoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_OnePoint", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_ReqTxtNumber {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_ReqTxtNumber", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_ThreePoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_ThreePoint", resourceCulture);
            }
        }
        
        internal static string Controls_FieldControl_NumberType_TwoPoint {
            get {
                return ResourceManager.GetString("Controls_FieldControl_NumberType_TwoPoint", resourceCulture);
            }
        }
        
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
    }
}
