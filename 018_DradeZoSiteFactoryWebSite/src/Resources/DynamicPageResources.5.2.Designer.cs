namespace Resources {
    internal partial class DynamicPageResources {
        internal static string Controls_ShowOrder_BoundField11 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField11", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField12 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField12", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField13 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField13", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField14 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField14", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField15 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField15", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField16 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField16", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField17 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField17", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField18 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField18", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField19 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField19", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField2", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField20 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField20", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField21 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField21", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField22 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField22", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField23 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField23", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField24 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField24", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField25 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField25", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField26 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField26", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField27 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField27", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField28 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField28", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField29 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField29", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField3", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField30 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField30", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField32 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField32", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField33 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField33", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField34 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField34", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField35 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField35", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField36 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField36", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField37 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField37", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField38 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField38", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField4", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField5", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField6", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField7", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField8", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundField9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField9", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_BoundFieldR1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundFieldR1", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Cancel {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Cancel", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Consignment {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Consignment", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_EgvBankroll_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvBankroll_EmptyDataText", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_EgvComplain_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvComplain_EmptyDataText", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_EgvDeliverItem_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvDeliverItem_EmptyDataText", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_EgvFeedback_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvFeedback_EmptyDataText", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_EgvInvoice_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvInvoice_EmptyDataText", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_EgvService_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvService_EmptyDataText", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_EgvTransferLog_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvTransferLog_EmptyDataText", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_ErrDeleteBackMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_ErrDeleteBackMsg", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_ErrDeleteRevertMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_ErrDeleteRevertMsg", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_HyperLinkField1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_HyperLinkField1", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_HyperLinkField2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_HyperLinkField2", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_HyperLinkField2_Text {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_HyperLinkField2_Text", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Income {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Income", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_InvoiceDate {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_InvoiceDate", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_LbtnDelFeedback {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LbtnDelFeedback", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_LbtnReply {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LbtnReply", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_LinkButton1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LinkButton1", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_LinkButton1_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LinkButton1_OnClientClick", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize1", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize2", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize3", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize4", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize5", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize6", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize7", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize8", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize9", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Look {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Look", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Payer {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Payer", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Payout {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Payout", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_SuccessDeleteBackMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_SuccessDeleteBackMsg", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_SuccessDeleteRevertMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_SuccessDeleteRevertMsg", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField1", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField10", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField11 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField11", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField12 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField12", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField13 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField13", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField14 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField14", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField15 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField15", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField16 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField16", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField17 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField17", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField18 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField18", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField19 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField19", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField2", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField3", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField4", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField5", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField6", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField7", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField8", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_TemplateField9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField9", resourceCulture);
            }
        }
        internal static string Controls_ShowOrder_Total {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Total", resourceCulture);
            }
        }
        internal static string Controls_ShowUserInfo_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize1", resourceCulture);
            }
        }
        internal static string Controls_ShowUserInfo_Localize10 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize10", resourceCulture);
            }
        }
        internal static string Controls_ShowUserInfo_Localize11 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize11", resourceCulture);
            }
        }
        internal static string Controls_ShowUserInfo_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize2", resourceCulture);
            }
        }
        internal static string Controls_ShowUserInfo_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize3", resourceCulture);
            }
        }
        internal static string Controls_ShowUserInfo_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize4", resourceCulture);
            }
        }
        internal static string Controls_ShowUserInfo_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize5", resourceCulture);
            }
        }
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
    }
}
