namespace Resources {
    internal partial class DynamicPageResources {
        
        internal static string Controls_ShowUserInfo_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_ShowUserInfo_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_ShowUserInfo_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_ShowUserInfo_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize9", resourceCulture);
            }
        }
        
        internal static string Controls_ShowUserInfo_NotFoundUser {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_NotFoundUser", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_BtnSearch {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_BtnSearch", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_JSLoad {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_JSLoad", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_Localize1 {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_Localize2 {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_Localize3 {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_Localize4 {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_SourceListControl_Localize5 {
            get {
                return ResourceManager.GetString("Controls_SourceListControl_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_Admin {
            get {
                return ResourceManager.GetString("Controls_Statistics_Admin", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_AllAdmin {
            get {
                return ResourceManager.GetString("Controls_Statistics_AllAdmin", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_AllNode {
            get {
                return ResourceManager.GetString("Controls_Statistics_AllNode", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_AllUser {
            get {
                return ResourceManager.GetString("Controls_Statistics_AllUser", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_NodeName {
            get {
                return ResourceManager.GetString("Controls_Statistics_NodeName", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_Total {
            get {
                return ResourceManager.GetString("Controls_Statistics_Total", resourceCulture);
            }
        }
        
        internal static string Controls_Statistics_User {
            get {
                return ResourceManager.GetString("Controls_Statistics_User", resourceCulture);
            }
        }
        
        internal static string Controls_UserNavigation_Point {
            get {
                return ResourceManager.GetString("Controls_UserNavigation_Point", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_FailNodeContentInput {
            get {
                return ResourceManager.GetString("Controls_UserPurview_FailNodeContentInput", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_FailNodeContentPreview {
            get {
                return ResourceManager.GetString("Controls_UserPurview_FailNodeContentPreview", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_FailNodeContentSkim {
            get {
                return ResourceManager.GetString("Controls_UserPurview_FailNodeContentSkim", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_FieldPermissions {
            get {
                return ResourceManager.GetString("Controls_UserPurview_FieldPermissions", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_FielSpecialPermissions {
            get {
                return ResourceManager.GetString("Controls_UserPurview_FielSpecialPermissions", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize1 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize10 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize10", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize11 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize11", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize12 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize12", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize13 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize13", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize14 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize14", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize15 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize15", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize16 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize16", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize2 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize3 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize4 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize5 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize6 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize7 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize8 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_Localize9 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_Localize9", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_System {
            get {
                return ResourceManager.GetString("Controls_UserPurview_System", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField2", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField3", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField4", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField5 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField5", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_TemplateField6 {
            get {
                return ResourceManager.GetString("Controls_UserPurview_TemplateField6", resourceCulture);
            }
        }
        
        internal static string Controls_UserPurview_User {
            get {
                return ResourceManager.GetString("Controls_UserPurview_User", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_BoundField1", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_BoundField4 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_BoundField4", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_Day {
            get {
                return ResourceManager.GetString("Controls_ValidLog_Day", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_EgvUserPoint_ItemName {
            get {
                return ResourceManager.GetString("Controls_ValidLog_EgvUserPoint_ItemName", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_EgvUserPoint_ItemUnit {
            get {
                return ResourceManager.GetString("Controls_ValidLog_EgvUserPoint_ItemUnit", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_Other {
            get {
                return ResourceManager.GetString("Controls_ValidLog_Other", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_TemplateField2", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_TemplateField3", resourceCulture);
            }
        }
        
        internal static string Controls_ValidLog_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_ValidLog_TemplateField4", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_AjaxNote_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_AjaxNote_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_ChangeTheme_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_ChangeTheme_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_Content_Modify {
            get {
                return ResourceManager.GetString("Controls_WebPart_Content_Modify", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_Content_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_Content_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_Count {
            get {
                return ResourceManager.GetString("Controls_WebPart_Count", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_MyMessage_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_MyMessage_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_Orders_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_Orders_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_SigninContent_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_SigninContent_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_StockAlarm_Alarm {
            get {
                return ResourceManager.GetString("Controls_WebPart_StockAlarm_Alarm", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_StockAlarm_Book {
            get {
                return ResourceManager.GetString("Controls_WebPart_StockAlarm_Book", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_StockAlarm_Fact {
            get {
                return ResourceManager.GetString("Controls_WebPart_StockAlarm_Fact", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_StockAlarm_Selled {
            get {
                return ResourceManager.GetString("Controls_WebPart_StockAlarm_Selled", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_StockAlarm_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_StockAlarm_Title", resourceCulture);
            }
        }
        
        internal static string Controls_WebPart_Welcome_Title {
            get {
                return ResourceManager.GetString("Controls_WebPart_Welcome_Title", resourceCulture);
            }
        }
        
        internal static string Default_NoNode {
            get {
                return ResourceManager.GetString("Default_NoNode", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_BtnSearch {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_BtnSearch", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_List {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_List", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Literal10 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Literal10", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Literal12 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Literal12", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Literal13 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Literal13", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Literal14 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Literal14", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Literal15 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Literal15", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Localize1 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Localize1", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Localize2 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Localize2", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Localize3 {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Localize3", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Page {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Page", resourceCulture);
            }
        }
        
        internal static string Editor_Editor_dialog_fck_ShowUploadFiles_Thumbnails {
            get {
                return ResourceManager.GetString("Editor_Editor_dialog_fck_ShowUploadFiles_Thumbnails", resourceCulture);
            }
        }
        
        internal static string Install_Default_AllPass {
            get {
                return ResourceManager.GetString("Install_Default_AllPass", resourceCulture);
            }
        }
        
        internal static string Install_Default_CreateData {
            get {
                return ResourceManager.GetString("Install_Default_CreateData", resourceCulture);
            }
        }
        
        internal static string Install_Default_CreateDataFail {
            get {
                return ResourceManager.GetString("Install_Default_CreateDataFail", resourceCulture);
            }
        }
        
        internal static string Install_Default_CreateDataSuccess {
            get {
                return ResourceManager.GetString("Install_Default_CreateDataSuccess", resourceCulture);
            }
        }
        
        internal static string Install_Default_ErrorMessage {
            get {
                return ResourceManager.GetString("Install_Default_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Install_Default_ExistDataFile {
            get {
                return ResourceManager.GetString("Install_Default_ExistDataFile", resourceCulture);
            }
        }
        
        internal static string Install_Default_HasNotRight {
            get {
                return ResourceManager.GetString("Install_Default_HasNotRight", resourceCulture);
            }
        }
        
        internal static string Install_Default_LackDll {
            get {
                return ResourceManager.GetString("Install_Default_LackDll", resourceCulture);
            }
        }
        
        internal static string Install_Default_NotExistDataFile {
            get {
                return ResourceManager.GetString("Install_Default_NotExistDataFile", resourceCulture);
            }
        }
        
        internal static string Install_Default_Pass {
            get {
                return ResourceManager.GetString("Install_Default_Pass", resourceCulture);
            }
        }
        
        internal static string Install_Default_PCopyDll {
            get {
                return ResourceManager.GetString("Install_Default_PCopyDll", resourceCulture);
            }
        }
        
        internal static string Item_NotCheckYet {
            get {
                return ResourceManager.GetString("Item_NotCheckYet", resourceCulture);
            }
        }
        
        internal static string Item_NotInfo {
            get {
                return ResourceManager.GetString("Item_NotInfo", resourceCulture);
            }
        }
        
        internal static string Item_SignInPrivate {
            get {
                return ResourceManager.GetString("Item_SignInPrivate", resourceCulture);
            }
        }
        
        internal static string Login_Balance {
            get {
                return ResourceManager.GetString("Login_Balance", resourceCulture);
            }
        }
        
        internal static string Login_BtnLogOn {
            get {
                return ResourceManager.GetString("Login_BtnLogOn", resourceCulture);
            }
        }
        
        internal static string Login_BtnReturn {
            get {
                return ResourceManager.GetString("Login_BtnReturn", resourceCulture);
            }
        }
        
        internal static string Login_ErrorChechcode {
            get {
                return ResourceManager.GetString("Login_ErrorChechcode", resourceCulture);
            }
        }
        
        internal static string Login_FailLogin {
            get {
                return ResourceManager.GetString("Login_FailLogin", resourceCulture);
            }
        }
        
        internal static string Login_ListItem1 {
            get {
                return ResourceManager.GetString("Login_ListItem1", resourceCulture);
            }
        }
        
        internal static string Login_ListItem2 {
            get {
                return ResourceManager.GetString("Login_ListItem2", resourceCulture);
            }
        }
        
        internal static string Login_ListItem3 {
            get {
                return ResourceManager.GetString("Login_ListItem3", resourceCulture);
            }
        }
        
        internal static string Login_ListItem4 {
            get {
                return ResourceManager.GetString("Login_ListItem4", resourceCulture);
            }
        }
        
        internal static string Login_Literal10 {
            get {
                return ResourceManager.GetString("Login_Literal10", resourceCulture);
            }
        }
        
        internal static string Login_Literal11 {
            get {
                return ResourceManager.GetString("Login_Literal11", resourceCulture);
            }
        }
        
        internal static string Login_Literal2 {
            get {
                return ResourceManager.GetString("Login_Literal2", resourceCulture);
            }
        }
        
        internal static string Login_Literal3 {
            get {
                return ResourceManager.GetString("Login_Literal3", resourceCulture);
            }
        }
        
        internal static string Login_Literal4 {
            get {
                return ResourceManager.GetString("Login_Literal4", resourceCulture);
            }
        }
        
        internal static string Login_Literal5 {
            get {
                return ResourceManager.GetString("Login_Literal5", resourceCulture);
            }
        }
        
        internal static string Login_Literal6 {
            get {
                return ResourceManager.GetString("Login_Literal6", resourceCulture);
            }
        }
        
        internal static string Login_Literal7 {
            get {
                return ResourceManager.GetString("Login_Literal7", resourceCulture);
            }
        }
        
        internal static string Login_Literal8 {
            get {
                return ResourceManager.GetString("Login_Literal8", resourceCulture);
            }
        }
        
        internal static string Login_Literal9 {
            get {
                return ResourceManager.GetString("Login_Literal9", resourceCulture);
            }
        }
        
        internal static string Login_LogOnTimes {
            get {
                return ResourceManager.GetString("Login_LogOnTimes", resourceCulture);
            }
        }
        
        internal static string Login_LossUser {
            get {
                return ResourceManager.GetString("Login_LossUser", resourceCulture);
            }
        }
        
        internal static string Login_Message {
            get {
                return ResourceManager.GetString("Login_Message", resourceCulture);
            }
        }
        
        internal static string Login_Page {
            get {
                return ResourceManager.GetString("Login_Page", resourceCulture);
            }
        }
        
        internal static string Login_Point {
            get {
                return ResourceManager.GetString("Login_Point", resourceCulture);
            }
        }
        
        internal static string Login_SignIn {
            get {
                return ResourceManager.GetString("Login_SignIn", resourceCulture);
            }
        }
        
        internal static string Login_UserExp {
            get {
                return ResourceManager.GetString("Login_UserExp", resourceCulture);
            }
        }
        
        internal static string Login_ValrPassword {
            get {
                return ResourceManager.GetString("Login_ValrPassword", resourceCulture);
            }
        }
        
        internal static string Login_ValrUserName {
            get {
                return ResourceManager.GetString("Login_ValrUserName", resourceCulture);
            }
        }
        
        internal static string Login_ValrValidateCode {
            get {
                return ResourceManager.GetString("Login_ValrValidateCode", resourceCulture);
            }
        }
        
        internal static string Login_VcodeLogOn {
            get {
                return ResourceManager.GetString("Login_VcodeLogOn", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_MailSubscribes_btnSubscribe {
            get {
                return ResourceManager.GetString("MailSubscribe_MailSubscribes_btnSubscribe", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_MailSubscribes_Localize1 {
            get {
                return ResourceManager.GetString("MailSubscribe_MailSubscribes_Localize1", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_MailSubscribes_Page {
            get {
                return ResourceManager.GetString("MailSubscribe_MailSubscribes_Page", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_MailSubscribes_RaEmail {
            get {
                return ResourceManager.GetString("MailSubscribe_MailSubscribes_RaEmail", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_MailSubscribes_RegEmail {
            get {
                return ResourceManager.GetString("MailSubscribe_MailSubscribes_RegEmail", resourceCulture);
            }
        }
        
        internal static string MailSubscribe_UnsubscribeEmail_Page {
            get {
                return ResourceManager.GetString("MailSubscribe_UnsubscribeEmail_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnlineStep_Localize1 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnlineStep_Localize1", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnlineStep_Localize2 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnlineStep_Localize2", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Err {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Err", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_InUser {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_InUser", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize1 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize1", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize2 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize2", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize3 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize3", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize4 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize4", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize5 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize5", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize6 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize6", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize7 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize7", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize8 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize8", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Localize9 {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Localize9", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_LookOrders {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_LookOrders", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_NoOrdersInfoErr {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_NoOrdersInfoErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_NoToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_NoToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_NoToPayInfo {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_NoToPayInfo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_OrdersSubmit {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_OrdersSubmit", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_OrdersYesToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_OrdersYesToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_RMBErr {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_RMBErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_SaveErr {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_SaveErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_YesToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_YesToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayOnline_Yuan {
            get {
                return ResourceManager.GetString("PayOnline_PayOnline_Yuan", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99billSzx_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99billSzx_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99billSzx_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99billSzx_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99billSzx_ToPayNo {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99billSzx_ToPayNo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99billSzx_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99billSzx_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99bill_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99bill_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99bill_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99bill_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99bill_ToPayNo {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99bill_ToPayNo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResult99bill_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResult99bill_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultAlipayGuarantee_ZhiFuBao {
            get {
                return ResourceManager.GetString("PayOnline_PayResultAlipayGuarantee_ZhiFuBao", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultAlipayInstant_Err {
            get {
                return ResourceManager.GetString("PayOnline_PayResultAlipayInstant_Err", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultAlipayInstant_ZhiFuBao {
            get {
                return ResourceManager.GetString("PayOnline_PayResultAlipayInstant_ZhiFuBao", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultAlipay_Err {
            get {
                return ResourceManager.GetString("PayOnline_PayResultAlipay_Err", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultAlipay_ZhiFuBao {
            get {
                return ResourceManager.GetString("PayOnline_PayResultAlipay_ZhiFuBao", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultChinabankAutoRecieve_OnLineInterface {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabankAutoRecieve_OnLineInterface", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultChinabank_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabank_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultChinabank_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabank_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultChinabank_ToPayNo {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabank_ToPayNo", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultChinabank_ToPayYes {
            get {
                return ResourceManager.GetString("PayOnline_PayResultChinabank_ToPayYes", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultCncard_BusinessIDErr {
            get {
                return ResourceManager.GetString("PayOnline_PayResultCncard_BusinessIDErr", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultCncard_FastToPay {
            get {
                return ResourceManager.GetString("PayOnline_PayResultCncard_FastToPay", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultCncard_Page {
            get {
                return ResourceManager.GetString("PayOnline_PayResultCncard_Page", resourceCulture);
            }
        }
        
        internal static string PayOnline_PayResultCncard_ParametersErr {
            get {
                return ResourceManager.GetString("PayOnline_PayResultCncard_ParametersErr", resourceCulture);
            }
        }
    }
}
