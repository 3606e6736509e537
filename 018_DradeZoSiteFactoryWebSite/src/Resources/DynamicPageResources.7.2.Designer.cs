namespace Resources {
    internal partial class DynamicPageResources {
        
        internal static string Shop_ShowCompare_IsBest {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_IsBest", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_IsHot {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_IsHot", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_IsNew {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_IsNew", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_ListItem1 {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ListItem1", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_ListItem2 {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ListItem2", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_Localize1 {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Localize1", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_Localize2 {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Localize2", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_MerchandiseName {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_MerchandiseName", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_Model {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Model", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_Node {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Node", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_NoSetTemplate {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_NoSetTemplate", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_NotExistdManufacturer {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_NotExistdManufacturer", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_Page {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Page", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_ParameterBase {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ParameterBase", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_ParametInfo {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ParametInfo", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_PriceInfo {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_PriceInfo", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_PriceMarket {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_PriceMarket", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_ProducerName {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ProducerName", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_ProductIntro {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ProductIntro", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_ProductThumb {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ProductThumb", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_RemoveProduct {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_RemoveProduct", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_ServiceTime {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_ServiceTime", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_Stars {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Stars", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_TrademarkName {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_TrademarkName", resourceCulture);
            }
        }
        
        internal static string Shop_ShowCompare_Weight {
            get {
                return ResourceManager.GetString("Shop_ShowCompare_Weight", resourceCulture);
            }
        }
        
        internal static string Shop_ShowProducerList_NoSetTemplate {
            get {
                return ResourceManager.GetString("Shop_ShowProducerList_NoSetTemplate", resourceCulture);
            }
        }
        
        internal static string Shop_ShowTrademarkList_NoSetTemplate {
            get {
                return ResourceManager.GetString("Shop_ShowTrademarkList_NoSetTemplate", resourceCulture);
            }
        }
        
        internal static string Shop_ShowTrademark_NoBrand {
            get {
                return ResourceManager.GetString("Shop_ShowTrademark_NoBrand", resourceCulture);
            }
        }
        
        internal static string Shop_ShowTrademark_NoSetTemplates {
            get {
                return ResourceManager.GetString("Shop_ShowTrademark_NoSetTemplates", resourceCulture);
            }
        }
        
        internal static string ShowComment_ErrorNoLogin {
            get {
                return ResourceManager.GetString("ShowComment_ErrorNoLogin", resourceCulture);
            }
        }
        
        internal static string ShowComment_ErrorPopedom {
            get {
                return ResourceManager.GetString("ShowComment_ErrorPopedom", resourceCulture);
            }
        }
        
        internal static string ShowComment_NotexistInfo {
            get {
                return ResourceManager.GetString("ShowComment_NotexistInfo", resourceCulture);
            }
        }
        
        internal static string ShowComment_NotSetPrintTemplate {
            get {
                return ResourceManager.GetString("ShowComment_NotSetPrintTemplate", resourceCulture);
            }
        }
        
        internal static string Special_NoFindSubject {
            get {
                return ResourceManager.GetString("Special_NoFindSubject", resourceCulture);
            }
        }
        
        internal static string Special_NoFindSubjectSort {
            get {
                return ResourceManager.GetString("Special_NoFindSubjectSort", resourceCulture);
            }
        }
        
        internal static string Special_NoSetSubjectModel {
            get {
                return ResourceManager.GetString("Special_NoSetSubjectModel", resourceCulture);
            }
        }
        
        internal static string Survey_AnswerList_BtnClose {
            get {
                return ResourceManager.GetString("Survey_AnswerList_BtnClose", resourceCulture);
            }
        }
        
        internal static string Survey_AnswerList_BtnReturn {
            get {
                return ResourceManager.GetString("Survey_AnswerList_BtnReturn", resourceCulture);
            }
        }
        
        internal static string Survey_AnswerList_Page {
            get {
                return ResourceManager.GetString("Survey_AnswerList_Page", resourceCulture);
            }
        }
        
        internal static string Survey_AnswerList_SurveyInfo {
            get {
                return ResourceManager.GetString("Survey_AnswerList_SurveyInfo", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_BtnClose {
            get {
                return ResourceManager.GetString("Survey_ListReport_BtnClose", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_BtnReturn {
            get {
                return ResourceManager.GetString("Survey_ListReport_BtnReturn", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_Info {
            get {
                return ResourceManager.GetString("Survey_ListReport_Info", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_Localize1 {
            get {
                return ResourceManager.GetString("Survey_ListReport_Localize1", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_Localize2 {
            get {
                return ResourceManager.GetString("Survey_ListReport_Localize2", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_Localize3 {
            get {
                return ResourceManager.GetString("Survey_ListReport_Localize3", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_Localize4 {
            get {
                return ResourceManager.GetString("Survey_ListReport_Localize4", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_Lock {
            get {
                return ResourceManager.GetString("Survey_ListReport_Lock", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_Option {
            get {
                return ResourceManager.GetString("Survey_ListReport_Option", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_Page {
            get {
                return ResourceManager.GetString("Survey_ListReport_Page", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_Percent {
            get {
                return ResourceManager.GetString("Survey_ListReport_Percent", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_Picture {
            get {
                return ResourceManager.GetString("Survey_ListReport_Picture", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_SetID {
            get {
                return ResourceManager.GetString("Survey_ListReport_SetID", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_SurveyName {
            get {
                return ResourceManager.GetString("Survey_ListReport_SurveyName", resourceCulture);
            }
        }
        
        internal static string Survey_ListReport_TickNum {
            get {
                return ResourceManager.GetString("Survey_ListReport_TickNum", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_Choose {
            get {
                return ResourceManager.GetString("Survey_SurveySave_Choose", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_ErrorDataTime {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorDataTime", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_ErrorEmail {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorEmail", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_ErrorID {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorID", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_ErrorInt {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorInt", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_ErrorIPLock {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorIPLock", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_ErrorLock {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorLock", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_ErrorOutLink {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorOutLink", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_ErrorPassWord {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorPassWord", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_ErrorTimeOut {
            get {
                return ResourceManager.GetString("Survey_SurveySave_ErrorTimeOut", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_FailPutIn {
            get {
                return ResourceManager.GetString("Survey_SurveySave_FailPutIn", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_IPRepeat {
            get {
                return ResourceManager.GetString("Survey_SurveySave_IPRepeat", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_Null {
            get {
                return ResourceManager.GetString("Survey_SurveySave_Null", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_Remark {
            get {
                return ResourceManager.GetString("Survey_SurveySave_Remark", resourceCulture);
            }
        }
        
        internal static string Survey_SurveySave_SuccessPutIn {
            get {
                return ResourceManager.GetString("Survey_SurveySave_SuccessPutIn", resourceCulture);
            }
        }
        
        internal static string User_Accessories_DownServerList_BtnSearch {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_BtnSearch", resourceCulture);
            }
        }
        
        internal static string User_Accessories_DownServerList_del1 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_del1", resourceCulture);
            }
        }
        
        internal static string User_Accessories_DownServerList_del2 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_del2", resourceCulture);
            }
        }
        
        internal static string User_Accessories_DownServerList_JSErr {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_JSErr", resourceCulture);
            }
        }
        
        internal static string User_Accessories_DownServerList_Localize1 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Accessories_DownServerList_Localize2 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Accessories_DownServerList_Localize3 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Accessories_DownServerList_Localize4 {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Accessories_DownServerList_Page {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_Page", resourceCulture);
            }
        }
        
        internal static string User_Accessories_DownServerList_TxtDownServer {
            get {
                return ResourceManager.GetString("User_Accessories_DownServerList_TxtDownServer", resourceCulture);
            }
        }
        
        internal static string User_Accessories_FileUpload_BtnUpload {
            get {
                return ResourceManager.GetString("User_Accessories_FileUpload_BtnUpload", resourceCulture);
            }
        }
        
        internal static string User_Accessories_FileUpload_Page {
            get {
                return ResourceManager.GetString("User_Accessories_FileUpload_Page", resourceCulture);
            }
        }
        
        internal static string User_Accessories_FileUpload_ValFile {
            get {
                return ResourceManager.GetString("User_Accessories_FileUpload_ValFile", resourceCulture);
            }
        }
        
        internal static string User_Accessories_KeyWordList_BtnSearch {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_BtnSearch", resourceCulture);
            }
        }
        
        internal static string User_Accessories_KeyWordList_del1 {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_del1", resourceCulture);
            }
        }
        
        internal static string User_Accessories_KeyWordList_del2 {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_del2", resourceCulture);
            }
        }
        
        internal static string User_Accessories_KeyWordList_JSErr {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_JSErr", resourceCulture);
            }
        }
        
        internal static string User_Accessories_KeyWordList_Localize1 {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Accessories_KeyWordList_Localize2 {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Accessories_KeyWordList_Localize4 {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Accessories_KeyWordList_Page {
            get {
                return ResourceManager.GetString("User_Accessories_KeyWordList_Page", resourceCulture);
            }
        }
        
        internal static string User_Accessories_MultiplePhotoUpload_BtnUpload {
            get {
                return ResourceManager.GetString("User_Accessories_MultiplePhotoUpload_BtnUpload", resourceCulture);
            }
        }
        
        internal static string User_Accessories_MultiplePhotoUpload_Localize1 {
            get {
                return ResourceManager.GetString("User_Accessories_MultiplePhotoUpload_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Accessories_MultiplePhotoUpload_Page {
            get {
                return ResourceManager.GetString("User_Accessories_MultiplePhotoUpload_Page", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_del1 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_del1", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_del2 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_del2", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_JSShowAlert {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_JSShowAlert", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_JSShowLoad {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_JSShowLoad", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize1 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize10 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize10", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize11 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize12 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize13 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize13", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize14 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize14", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize15 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize15", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize16 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize16", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize2 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize3 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize5 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize6 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize7 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize8 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Localize9 {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Page {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Page", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ProducerList_Select {
            get {
                return ResourceManager.GetString("User_Accessories_ProducerList_Select", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ShowUploadFiles_JS {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_JS", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ShowUploadFiles_JSAddress {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_JSAddress", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ShowUploadFiles_JSPicture {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_JSPicture", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ShowUploadFiles_JSSoftware {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_JSSoftware", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ShowUploadFiles_Localize11 {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ShowUploadFiles_Localize12 {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ShowUploadFiles_Localize13 {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_Localize13", resourceCulture);
            }
        }
        
        internal static string User_Accessories_ShowUploadFiles_Page {
            get {
                return ResourceManager.GetString("User_Accessories_ShowUploadFiles_Page", resourceCulture);
            }
        }
        
        internal static string User_Accessories_SourceList_Page {
            get {
                return ResourceManager.GetString("User_Accessories_SourceList_Page", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_del1 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_del1", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_del2 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_del2", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_JSAlert {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_JSAlert", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_JSShowLoad {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_JSShowLoad", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize1 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize10 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize10", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize11 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize12 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize13 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize13", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize14 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize14", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize15 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize15", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize2 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize3 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize4 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize5 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize8 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Localize9 {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Page {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Page", resourceCulture);
            }
        }
        
        internal static string User_Accessories_TrademarkList_Select {
            get {
                return ResourceManager.GetString("User_Accessories_TrademarkList_Select", resourceCulture);
            }
        }
        
        internal static string User_BrowseList_PageTitle {
            get {
                return ResourceManager.GetString("User_BrowseList_PageTitle", resourceCulture);
            }
        }
        
        internal static string User_BuyList_PageTitle {
            get {
                return ResourceManager.GetString("User_BuyList_PageTitle", resourceCulture);
            }
        }
        
        internal static string User_BuyList_ProductImage {
            get {
                return ResourceManager.GetString("User_BuyList_ProductImage", resourceCulture);
            }
        }
        
        internal static string User_BuyList_ProductName {
            get {
                return ResourceManager.GetString("User_BuyList_ProductName", resourceCulture);
            }
        }
        
        internal static string User_BuyList_ProductPrice {
            get {
                return ResourceManager.GetString("User_BuyList_ProductPrice", resourceCulture);
            }
        }
        
        internal static string User_BuyList_ProductUnit {
            get {
                return ResourceManager.GetString("User_BuyList_ProductUnit", resourceCulture);
            }
        }
        
        internal static string User_CommentModify_Authentication {
            get {
                return ResourceManager.GetString("User_CommentModify_Authentication", resourceCulture);
            }
        }
        
        internal static string User_CommentModify_ComeBack {
            get {
                return ResourceManager.GetString("User_CommentModify_ComeBack", resourceCulture);
            }
        }
        
        internal static string User_CommentModify_ComeBackUser {
            get {
                return ResourceManager.GetString("User_CommentModify_ComeBackUser", resourceCulture);
            }
        }
        
        internal static string User_CommentModify_Email {
            get {
                return ResourceManager.GetString("User_CommentModify_Email", resourceCulture);
            }
        }
        
        internal static string User_CommentModify_ModifyCommentErr {
            get {
                return ResourceManager.GetString("User_CommentModify_ModifyCommentErr", resourceCulture);
            }
        }
        
        internal static string User_CommentModify_ModifyCommentSuccess {
            get {
                return ResourceManager.GetString("User_CommentModify_ModifyCommentSuccess", resourceCulture);
            }
        }
        
        internal static string User_CommentModify_User {
            get {
                return ResourceManager.GetString("User_CommentModify_User", resourceCulture);
            }
        }
        
        internal static string User_CommentTree_Release {
            get {
                return ResourceManager.GetString("User_CommentTree_Release", resourceCulture);
            }
        }
        
        internal static string User_CommentTree_Update {
            get {
                return ResourceManager.GetString("User_CommentTree_Update", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_BtnAppend {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_BtnAppend", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_BtnRegister {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_BtnRegister", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Label1 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Label1", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_LblTitle {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize1 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize10 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize10", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize11 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize2 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize3 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize4 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize5 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize6 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize7 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize8 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Localize9 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_On {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_On", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany2_Page {
            get {
                return ResourceManager.GetString("User_Company_RegCompany2_Page", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany_Cancellation {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_Cancellation", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany_LblTitle {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany_Localize1 {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany_Page {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_Page", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany_ValeCompanyName {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_ValeCompanyName", resourceCulture);
            }
        }
        
        internal static string User_Company_RegCompany_ValrCompanyName {
            get {
                return ResourceManager.GetString("User_Company_RegCompany_ValrCompanyName", resourceCulture);
            }
        }
        
        internal static string User_ContenManage_Cancel {
            get {
                return ResourceManager.GetString("User_ContenManage_Cancel", resourceCulture);
            }
        }
    }
}
