namespace Resources {
    internal partial class DynamicPageResources {
        
        internal static string User_Message_MessageManager_ListItem5 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_ListItem5", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_ListItem6 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_ListItem6", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_ListItem7 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_ListItem7", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_Localize1 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_Localize3 {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_NoRead {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_NoRead", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_Page {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_Page", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageManager_TxtKeyword {
            get {
                return ResourceManager.GetString("User_Message_MessageManager_TxtKeyword", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnDelete {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnForward {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnForward", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnReply {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnReply", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnReturn {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnReturn", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_BtnWrite {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_BtnWrite", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_ErrDeleteMsg {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_ErrDeleteMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_ErrMsg {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize1 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize2 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize3 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize4 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize51 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize51", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Localize6 {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_MsgId {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_MsgId", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_NoFindMsg {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_NoFindMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_Page {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_Page", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageRead_SuccessDeleteMsg {
            get {
                return ResourceManager.GetString("User_Message_MessageRead_SuccessDeleteMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageReception_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Message_MessageReception_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageSend_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Message_MessageSend_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Message_MessageWaste_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Message_MessageWaste_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_11 {
            get {
                return ResourceManager.GetString("User_Message_Message_11", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_AllMessage {
            get {
                return ResourceManager.GetString("User_Message_Message_AllMessage", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_BlackFriends {
            get {
                return ResourceManager.GetString("User_Message_Message_BlackFriends", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Br {
            get {
                return ResourceManager.GetString("User_Message_Message_Br", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_BriefNews {
            get {
                return ResourceManager.GetString("User_Message_Message_BriefNews", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_BtnReset {
            get {
                return ResourceManager.GetString("User_Message_Message_BtnReset", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_BtnSave {
            get {
                return ResourceManager.GetString("User_Message_Message_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_BtnSend {
            get {
                return ResourceManager.GetString("User_Message_Message_BtnSend", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Choose {
            get {
                return ResourceManager.GetString("User_Message_Message_Choose", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Content {
            get {
                return ResourceManager.GetString("User_Message_Message_Content", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Depose {
            get {
                return ResourceManager.GetString("User_Message_Message_Depose", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Draft {
            get {
                return ResourceManager.GetString("User_Message_Message_Draft", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrId {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrId", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrMsg {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrMsgMessage {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrMsgMessage", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrMsgNoUser {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrMsgNoUser", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrParameter {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrParameter", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ErrUsers {
            get {
                return ResourceManager.GetString("User_Message_Message_ErrUsers", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_HavedSend {
            get {
                return ResourceManager.GetString("User_Message_Message_HavedSend", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_In {
            get {
                return ResourceManager.GetString("User_Message_Message_In", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_InBox {
            get {
                return ResourceManager.GetString("User_Message_Message_InBox", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_InBox2 {
            get {
                return ResourceManager.GetString("User_Message_Message_InBox2", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_InWrite {
            get {
                return ResourceManager.GetString("User_Message_Message_InWrite", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize1 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize2 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize3 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize4 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize5 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize6 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize7 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize8 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Localize9 {
            get {
                return ResourceManager.GetString("User_Message_Message_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Msg {
            get {
                return ResourceManager.GetString("User_Message_Message_Msg", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_NoExistUsers {
            get {
                return ResourceManager.GetString("User_Message_Message_NoExistUsers", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Page {
            get {
                return ResourceManager.GetString("User_Message_Message_Page", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ProductName {
            get {
                return ResourceManager.GetString("User_Message_Message_ProductName", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ProductNum {
            get {
                return ResourceManager.GetString("User_Message_Message_ProductNum", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Referrer {
            get {
                return ResourceManager.GetString("User_Message_Message_Referrer", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Report {
            get {
                return ResourceManager.GetString("User_Message_Message_Report", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_RestoreNews {
            get {
                return ResourceManager.GetString("User_Message_Message_RestoreNews", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_SaveErr {
            get {
                return ResourceManager.GetString("User_Message_Message_SaveErr", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_Sender {
            get {
                return ResourceManager.GetString("User_Message_Message_Sender", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Message_Message_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_successUsers {
            get {
                return ResourceManager.GetString("User_Message_Message_successUsers", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_TradeName {
            get {
                return ResourceManager.GetString("User_Message_Message_TradeName", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_TransmitNews {
            get {
                return ResourceManager.GetString("User_Message_Message_TransmitNews", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_TxtTitle {
            get {
                return ResourceManager.GetString("User_Message_Message_TxtTitle", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ValrContent {
            get {
                return ResourceManager.GetString("User_Message_Message_ValrContent", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ValrInceptUser {
            get {
                return ResourceManager.GetString("User_Message_Message_ValrInceptUser", resourceCulture);
            }
        }
        
        internal static string User_Message_Message_ValrTitle {
            get {
                return ResourceManager.GetString("User_Message_Message_ValrTitle", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnClose {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnClose", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnDelete {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnForward {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnForward", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnReply {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnReply", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_BtnWrite {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_BtnWrite", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize1 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize2 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize3 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize4 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize5 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Localize6 {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_MsgFind {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_MsgFind", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_MsgId {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_MsgId", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Next {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Next", resourceCulture);
            }
        }
        
        internal static string User_Message_PopupMessageRead_Page {
            get {
                return ResourceManager.GetString("User_Message_PopupMessageRead_Page", resourceCulture);
            }
        }
        
        internal static string User_MultiplePhotoUpload_ErrFileType {
            get {
                return ResourceManager.GetString("User_MultiplePhotoUpload_ErrFileType", resourceCulture);
            }
        }
        
        internal static string User_MultiplePhotoUpload_ErrPurview {
            get {
                return ResourceManager.GetString("User_MultiplePhotoUpload_ErrPurview", resourceCulture);
            }
        }
        
        internal static string User_MultiplePhotoUpload_SuccessMsg {
            get {
                return ResourceManager.GetString("User_MultiplePhotoUpload_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_MultiplePhotoUpload_UploadPurview {
            get {
                return ResourceManager.GetString("User_MultiplePhotoUpload_UploadPurview", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition1 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition1", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition10 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition10", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition2 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition2", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition3 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition3", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition4 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition4", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition5 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition5", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition6 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition6", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition7 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition7", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition8 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition8", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_arrEdition9 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_arrEdition9", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_BoundField1 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_BoundField2 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_BoundField3 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DatabaseTypeAccess {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DatabaseTypeAccess", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DatabaseTypeSQL {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DatabaseTypeSQL", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_Page_Title {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_Page_Title", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_All {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_All", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_Enterprises {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_Enterprises", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_Government {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_Government", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_Personal {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_Personal", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_School {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_School", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2005_Standard {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2005_Standard", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo2006 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo2006", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo403 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo403", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo403_Enterprises {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo403_Enterprises", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_DradeZo403_Personal {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_DradeZo403_Personal", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Official_ShowMySiteKey_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Official_ShowMySiteKey_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_PayOnline_SelectPayPlatform_ErrorPurview {
            get {
                return ResourceManager.GetString("User_PayOnline_SelectPayPlatform_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_ProductManage_RootDirectory {
            get {
                return ResourceManager.GetString("User_ProductManage_RootDirectory", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_EnableRegCompany {
            get {
                return ResourceManager.GetString("User_RegCompany2_EnableRegCompany", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_ErrAddMsg {
            get {
                return ResourceManager.GetString("User_RegCompany2_ErrAddMsg", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_ErrMemberInformation {
            get {
                return ResourceManager.GetString("User_RegCompany2_ErrMemberInformation", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_ErrMemberReg {
            get {
                return ResourceManager.GetString("User_RegCompany2_ErrMemberReg", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_ErrMsgCompanyName {
            get {
                return ResourceManager.GetString("User_RegCompany2_ErrMsgCompanyName", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_ErrMsgCompanyNoexsit {
            get {
                return ResourceManager.GetString("User_RegCompany2_ErrMsgCompanyNoexsit", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_RegErrMsg {
            get {
                return ResourceManager.GetString("User_RegCompany2_RegErrMsg", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_RegMemberInfo {
            get {
                return ResourceManager.GetString("User_RegCompany2_RegMemberInfo", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_RegSuccessMsg {
            get {
                return ResourceManager.GetString("User_RegCompany2_RegSuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_RegCompany2_SuccessMsg {
            get {
                return ResourceManager.GetString("User_RegCompany2_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_RegCompany_EnableRegCompany {
            get {
                return ResourceManager.GetString("User_RegCompany_EnableRegCompany", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_BtnRegCheck {
            get {
                return ResourceManager.GetString("User_RegisterCheck_BtnRegCheck", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_EmailValidateMsg {
            get {
                return ResourceManager.GetString("User_RegisterCheck_EmailValidateMsg", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_ErrNoUsersMsg {
            get {
                return ResourceManager.GetString("User_RegisterCheck_ErrNoUsersMsg", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_ErrPassword {
            get {
                return ResourceManager.GetString("User_RegisterCheck_ErrPassword", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_ErrValidate {
            get {
                return ResourceManager.GetString("User_RegisterCheck_ErrValidate", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Localize2 {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Localize2", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Localize3 {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Localize3", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Localize4 {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Localize4", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Localize5 {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Localize5", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Localize6 {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Localize6", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_OkMsg {
            get {
                return ResourceManager.GetString("User_RegisterCheck_OkMsg", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_Page {
            get {
                return ResourceManager.GetString("User_RegisterCheck_Page", resourceCulture);
            }
        }
        
        internal static string User_RegisterCheck_SuccessValidate {
            get {
                return ResourceManager.GetString("User_RegisterCheck_SuccessValidate", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_BtnSetPayPassword {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_BtnSetPayPassword", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_Label1 {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_Label1", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_Literal11 {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_Literal11", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_Literal111 {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_Literal111", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_Page {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_Page", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_RegCompany {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_RegCompany", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_RegLogOnPassword {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_RegLogOnPassword", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_RegularExpressionValidatorPassword {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_RegularExpressionValidatorPassword", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_ReqTxtPwdConfirm {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_ReqTxtPwdConfirm", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_SetUpPayPwd {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_SetUpPayPwd", resourceCulture);
            }
        }
        
        internal static string User_RegisterPayPassword_ValCompPassword {
            get {
                return ResourceManager.GetString("User_RegisterPayPassword_ValCompPassword", resourceCulture);
            }
        }
        
        internal static string User_Register_BtnRegStep1 {
            get {
                return ResourceManager.GetString("User_Register_BtnRegStep1", resourceCulture);
            }
        }
        
        internal static string User_Register_BtnRegStep1NotApprove {
            get {
                return ResourceManager.GetString("User_Register_BtnRegStep1NotApprove", resourceCulture);
            }
        }
        
        internal static string User_Register_BtnRegStep2 {
            get {
                return ResourceManager.GetString("User_Register_BtnRegStep2", resourceCulture);
            }
        }
        
        internal static string User_Register_CheckForm {
            get {
                return ResourceManager.GetString("User_Register_CheckForm", resourceCulture);
            }
        }
        
        internal static string User_Register_CheckUserName {
            get {
                return ResourceManager.GetString("User_Register_CheckUserName", resourceCulture);
            }
        }
        
        internal static string User_Register_DateValTxtBirthday {
            get {
                return ResourceManager.GetString("User_Register_DateValTxtBirthday", resourceCulture);
            }
        }
        
        internal static string User_Register_DropMarriageListItem1 {
            get {
                return ResourceManager.GetString("User_Register_DropMarriageListItem1", resourceCulture);
            }
        }
        
        internal static string User_Register_DropMarriageListItem2 {
            get {
                return ResourceManager.GetString("User_Register_DropMarriageListItem2", resourceCulture);
            }
        }
        
        internal static string User_Register_DropMarriageListItem3 {
            get {
                return ResourceManager.GetString("User_Register_DropMarriageListItem3", resourceCulture);
            }
        }
        
        internal static string User_Register_DropMarriageListItem4 {
            get {
                return ResourceManager.GetString("User_Register_DropMarriageListItem4", resourceCulture);
            }
        }
        
        internal static string User_Register_DropMarriageListItem5 {
            get {
                return ResourceManager.GetString("User_Register_DropMarriageListItem5", resourceCulture);
            }
        }
        
        internal static string User_Register_DropPrivacyListItem1 {
            get {
                return ResourceManager.GetString("User_Register_DropPrivacyListItem1", resourceCulture);
            }
        }
        
        internal static string User_Register_DropPrivacyListItem2 {
            get {
                return ResourceManager.GetString("User_Register_DropPrivacyListItem2", resourceCulture);
            }
        }
        
        internal static string User_Register_DropPrivacyListItem3 {
            get {
                return ResourceManager.GetString("User_Register_DropPrivacyListItem3", resourceCulture);
            }
        }
    }
}
