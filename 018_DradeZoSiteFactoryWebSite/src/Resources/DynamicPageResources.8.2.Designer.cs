namespace Resources {
    internal partial class DynamicPageResources {
        
        internal static string User_ContenManage_Recycle {
            get {
                return ResourceManager.GetString("User_ContenManage_Recycle", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_Auditing {
            get {
                return ResourceManager.GetString("User_ContentManage_Auditing", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_DeleteAll {
            get {
                return ResourceManager.GetString("User_ContentManage_DeleteAll", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_Draft {
            get {
                return ResourceManager.GetString("User_ContentManage_Draft", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_FinalJudgment {
            get {
                return ResourceManager.GetString("User_ContentManage_FinalJudgment", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_RootDirectory {
            get {
                return ResourceManager.GetString("User_ContentManage_RootDirectory", resourceCulture);
            }
        }
        
        internal static string User_ContentManage_StayAuditing {
            get {
                return ResourceManager.GetString("User_ContentManage_StayAuditing", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent2_ErrAddMsg {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent2_ErrAddMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent2_ErrAnonmousNoUser {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent2_ErrAnonmousNoUser", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent2_ErrMsg {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent2_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent2_ErrPurview {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent2_ErrPurview", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent2_ValidateCode_ErrMsg {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent2_ValidateCode_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent_AddContent {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent_AddContent", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent_NoAnonmousContent {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent_NoAnonmousContent", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent_NoAnonmousCote {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent_NoAnonmousCote", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonmousContent_NoAnonmousModed {
            get {
                return ResourceManager.GetString("User_Contents_AnonmousContent_NoAnonmousModed", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent2_BtnBack {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent2_BtnBack", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent2_BtnSave {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent2_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent2_LblTitle {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent2_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent2_Page {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent2_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_BtnBack {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_BtnBack", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_BtnSave {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_LblTitle {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_Localize2 {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_Page {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_ValeModelId {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_ValeModelId", resourceCulture);
            }
        }
        
        internal static string User_Contents_AnonymousContent_ValeNodeId {
            get {
                return ResourceManager.GetString("User_Contents_AnonymousContent_ValeNodeId", resourceCulture);
            }
        }
        
        internal static string User_Contents_Browse_BtnBatchDelete {
            get {
                return ResourceManager.GetString("User_Contents_Browse_BtnBatchDelete", resourceCulture);
            }
        }
        
        internal static string User_Contents_Browse_EgvBrowse {
            get {
                return ResourceManager.GetString("User_Contents_Browse_EgvBrowse", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentManage_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_CommentManage_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentManage_Page {
            get {
                return ResourceManager.GetString("User_Contents_CommentManage_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_BtnReset {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_BtnReset", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_LblCommentTitle {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_LblCommentTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_LblUserInfo {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_LblUserInfo", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize2 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize3 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize4 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize5 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize6 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize7 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Localize9 {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_Page {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_ValrCommentContent {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_ValrCommentContent", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentModify_ValrCommentTitle {
            get {
                return ResourceManager.GetString("User_Contents_CommentModify_ValrCommentTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentOperate {
            get {
                return ResourceManager.GetString("User_Contents_CommentOperate", resourceCulture);
            }
        }
        
        internal static string User_Contents_CommentTree_Page {
            get {
                return ResourceManager.GetString("User_Contents_CommentTree_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_Content {
            get {
                return ResourceManager.GetString("User_Contents_Content", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_BoundField2 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_BoundField3 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_BoundField4 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_BoundField4", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_BtnSearch {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_BtnSearch", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_ContentModify {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_ContentModify", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_EBtnBatchDelete {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_EBtnBatchDelete", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_EBtnBatchDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_EBtnBatchDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_Localize2 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_Localize4 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_Localize5 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_LtnDelete {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_LtnDelete", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_LtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_LtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_ContentManage_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Contents_ContentManage_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Contents_Content_BtnSave {
            get {
                return ResourceManager.GetString("User_Contents_Content_BtnSave", resourceCulture);
            }
        }
        
        internal static string User_Contents_Content_LblTitle {
            get {
                return ResourceManager.GetString("User_Contents_Content_LblTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_Content_LblTitle_AlternateText {
            get {
                return ResourceManager.GetString("User_Contents_Content_LblTitle_AlternateText", resourceCulture);
            }
        }
        
        internal static string User_Contents_Content_ValidateCode_ErrMsg {
            get {
                return ResourceManager.GetString("User_Contents_Content_ValidateCode_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_Date {
            get {
                return ResourceManager.GetString("User_Contents_Date", resourceCulture);
            }
        }
        
        internal static string User_Contents_Delete {
            get {
                return ResourceManager.GetString("User_Contents_Delete", resourceCulture);
            }
        }
        
        internal static string User_Contents_ErrDeleteComment {
            get {
                return ResourceManager.GetString("User_Contents_ErrDeleteComment", resourceCulture);
            }
        }
        
        internal static string User_Contents_ErrDeleteMsg {
            get {
                return ResourceManager.GetString("User_Contents_ErrDeleteMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_ErrorDeleteMsg {
            get {
                return ResourceManager.GetString("User_Contents_ErrorDeleteMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_BoundField2 {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_BtnAddToShoppingCart {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_BtnAddToShoppingCart", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_BtnBatchDelete {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_BtnBatchDelete", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_EgvFavorite {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_EgvFavorite", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_Localize2 {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_Localize3 {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_PageTitle {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_PageTitle", resourceCulture);
            }
        }
        
        internal static string User_Contents_Favorite_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Contents_Favorite_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_GeneralComment {
            get {
                return ResourceManager.GetString("User_Contents_GeneralComment", resourceCulture);
            }
        }
        
        internal static string User_Contents_Grade {
            get {
                return ResourceManager.GetString("User_Contents_Grade", resourceCulture);
            }
        }
        
        internal static string User_Contents_Index_Page {
            get {
                return ResourceManager.GetString("User_Contents_Index_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_Modify {
            get {
                return ResourceManager.GetString("User_Contents_Modify", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_AlternateLiteral1 {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_AlternateLiteral1", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_BtnSelectNode {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_BtnSelectNode", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSAdd {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSAdd", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSGetModeErr {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSGetModeErr", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSLoadNodeErr {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSLoadNodeErr", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSNoAdd {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSNoAdd", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSNodeNoMode {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSNodeNoMode", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_JSPleaseSelect {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_JSPleaseSelect", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_NavContent_Localize2 {
            get {
                return ResourceManager.GetString("User_Contents_NavContent_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Contents_NodesList_Page {
            get {
                return ResourceManager.GetString("User_Contents_NodesList_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_NodesList_XLoadNodeTree {
            get {
                return ResourceManager.GetString("User_Contents_NodesList_XLoadNodeTree", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_BoundField2 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_BoundField3 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_BoundField4 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_BoundField4", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_BoundField5 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_BoundField5", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_EBtnSignIn {
            get {
                return ResourceManager.GetString("User_Contents_Signin_EBtnSignIn", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_ELbtnContentSignIn {
            get {
                return ResourceManager.GetString("User_Contents_Signin_ELbtnContentSignIn", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_Page {
            get {
                return ResourceManager.GetString("User_Contents_Signin_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Contents_Signin_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Contents_Signin_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Contents_SpecialList_JS {
            get {
                return ResourceManager.GetString("User_Contents_SpecialList_JS", resourceCulture);
            }
        }
        
        internal static string User_Contents_SpecialList_Localize1 {
            get {
                return ResourceManager.GetString("User_Contents_SpecialList_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Contents_SpecialList_Page {
            get {
                return ResourceManager.GetString("User_Contents_SpecialList_Page", resourceCulture);
            }
        }
        
        internal static string User_Contents_SpecialList_XLoadNodeTree {
            get {
                return ResourceManager.GetString("User_Contents_SpecialList_XLoadNodeTree", resourceCulture);
            }
        }
        
        internal static string User_Contents_State {
            get {
                return ResourceManager.GetString("User_Contents_State", resourceCulture);
            }
        }
        
        internal static string User_Contents_SuccessDeleteComment {
            get {
                return ResourceManager.GetString("User_Contents_SuccessDeleteComment", resourceCulture);
            }
        }
        
        internal static string User_Contents_SuccessDeleteMsg {
            get {
                return ResourceManager.GetString("User_Contents_SuccessDeleteMsg", resourceCulture);
            }
        }
        
        internal static string User_Contents_WriteBack {
            get {
                return ResourceManager.GetString("User_Contents_WriteBack", resourceCulture);
            }
        }
        
        internal static string User_Content_CommentManage_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_CommentManage_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrContentModelMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrContentModelMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrModifyMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrModifyMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrNodeMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrNodeMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrNoexistMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrNoexistMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrParameterMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrParameterMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_ErrSendMsg {
            get {
                return ResourceManager.GetString("User_Content_ErrSendMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_ErrCancel {
            get {
                return ResourceManager.GetString("User_Content_Favorite_ErrCancel", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_ErrCollectionMsg {
            get {
                return ResourceManager.GetString("User_Content_Favorite_ErrCollectionMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_ErrCollectionPurviewMsg {
            get {
                return ResourceManager.GetString("User_Content_Favorite_ErrCollectionPurviewMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_Favorite_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_InexistenceCollection {
            get {
                return ResourceManager.GetString("User_Content_Favorite_InexistenceCollection", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_OverCollectionMsg {
            get {
                return ResourceManager.GetString("User_Content_Favorite_OverCollectionMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Favorite_SuccessCollection {
            get {
                return ResourceManager.GetString("User_Content_Favorite_SuccessCollection", resourceCulture);
            }
        }
        
        internal static string User_Content_InfoDraft_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_InfoDraft_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_InfoManage_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_InfoManage_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_InfoPassed_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_InfoPassed_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_InfoReject_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_InfoReject_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_InfoUnPassed_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_InfoUnPassed_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_ErrNodePurview {
            get {
                return ResourceManager.GetString("User_Content_NavContent_ErrNodePurview", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_NavContent_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_ErrPurviewMsg {
            get {
                return ResourceManager.GetString("User_Content_NavContent_ErrPurviewMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_NoSignIn {
            get {
                return ResourceManager.GetString("User_Content_NavContent_NoSignIn", resourceCulture);
            }
        }
        
        internal static string User_Content_NavContent_SignIn {
            get {
                return ResourceManager.GetString("User_Content_NavContent_SignIn", resourceCulture);
            }
        }
        
        internal static string User_Content_Signin_ErrMsg {
            get {
                return ResourceManager.GetString("User_Content_Signin_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Signin_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Content_Signin_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Content_Signin_SuccessMsg {
            get {
                return ResourceManager.GetString("User_Content_Signin_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_Signin_UserErrMsg {
            get {
                return ResourceManager.GetString("User_Content_Signin_UserErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Content_SpecialSelectTreeXml_Purview {
            get {
                return ResourceManager.GetString("User_Content_SpecialSelectTreeXml_Purview", resourceCulture);
            }
        }
        
        internal static string User_Content_SpecialSelectTreeXml_Sort {
            get {
                return ResourceManager.GetString("User_Content_SpecialSelectTreeXml_Sort", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_BoundField1 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_BoundField2 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_BoundField3 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_BoundField3", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_BoundField4 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_BoundField4", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_Page {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_Page", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_ComplainList_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Crm_ComplainList_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_BoundField1 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_BtnSearch {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_BtnSearch", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Choose {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Choose", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_HyperLinkField1 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_HyperLinkField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize1 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize2 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize3 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize4 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize6 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Localize7 {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Page {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Page", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_Purview {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_Purview", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_TxtKeyword {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_TxtKeyword", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_TxtKeyword_onblur {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_TxtKeyword_onblur", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_ValrKeyword {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_ValrKeyword", resourceCulture);
            }
        }
        
        internal static string User_Crm_Knowledge_ValrKeyword_InitialValue {
            get {
                return ResourceManager.GetString("User_Crm_Knowledge_ValrKeyword_InitialValue", resourceCulture);
            }
        }
        
        internal static string User_Crm_MyQuestions_BoundField1 {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_MyQuestions_BtnSubmit {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_BtnSubmit", resourceCulture);
            }
        }
        
        internal static string User_Crm_MyQuestions_HyperLinkField1 {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_HyperLinkField1", resourceCulture);
            }
        }
        
        internal static string User_Crm_MyQuestions_LblAdminReplyCount {
            get {
                return ResourceManager.GetString("User_Crm_MyQuestions_LblAdminReplyCount", resourceCulture);
            }
        }
    }
}
