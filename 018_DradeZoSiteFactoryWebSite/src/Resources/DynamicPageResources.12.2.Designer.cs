#pragma warning disable 1591

namespace Resources {
    
    
    internal partial class DynamicPageResources {
        
        internal static string User_Register_DropSexListItem1 {
            get {
                return ResourceManager.GetString("User_Register_DropSexListItem1", resourceCulture);
            }
        }
        
        internal static string User_Register_DropSexListItem2 {
            get {
                return ResourceManager.GetString("User_Register_DropSexListItem2", resourceCulture);
            }
        }
        
        internal static string User_Register_DropSexListItem3 {
            get {
                return ResourceManager.GetString("User_Register_DropSexListItem3", resourceCulture);
            }
        }
        
        internal static string User_Register_EmailValidator1 {
            get {
                return ResourceManager.GetString("User_Register_EmailValidator1", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrAnswerOne {
            get {
                return ResourceManager.GetString("User_Register_ErrAnswerOne", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrAnswerthree {
            get {
                return ResourceManager.GetString("User_Register_ErrAnswerthree", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrAnswerTwo {
            get {
                return ResourceManager.GetString("User_Register_ErrAnswerTwo", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrEmail {
            get {
                return ResourceManager.GetString("User_Register_ErrEmail", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrForbidReg {
            get {
                return ResourceManager.GetString("User_Register_ErrForbidReg", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrMsg {
            get {
                return ResourceManager.GetString("User_Register_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrMsgpurview {
            get {
                return ResourceManager.GetString("User_Register_ErrMsgpurview", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrorMessage {
            get {
                return ResourceManager.GetString("User_Register_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrRegionNull {
            get {
                return ResourceManager.GetString("User_Register_ErrRegionNull", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrUserName {
            get {
                return ResourceManager.GetString("User_Register_ErrUserName", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrUserNameFilter {
            get {
                return ResourceManager.GetString("User_Register_ErrUserNameFilter", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrValidate {
            get {
                return ResourceManager.GetString("User_Register_ErrValidate", resourceCulture);
            }
        }
        
        internal static string User_Register_ErrValidate2 {
            get {
                return ResourceManager.GetString("User_Register_ErrValidate2", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessager1 {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessager1", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessager1_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessager1_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerDropMarriage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerDropMarriage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerDropMarriage_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerDropMarriage_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAddress {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAddress", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAddress_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAddress_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAim {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAim", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAim_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAim_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAnswer {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAnswer", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtAnswer_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtAnswer_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtBirthday {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtBirthday", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtBirthday_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtBirthday_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtCompany {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtCompany", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtCompany_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtCompany_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtDepartment {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtDepartment", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtDepartment_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtDepartment_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtEmail {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtEmail", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtEmail_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtEmail_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFaceHeight {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFaceHeight", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFaceHeight_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFaceHeight_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFaceWidth {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFaceWidth", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFaceWidth_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFaceWidth_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFax {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFax", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtFax_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtFax_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtHomepage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtHomepage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtHomepage_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtHomepage_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtHomePhone {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtHomePhone", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtHomePhone_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtHomePhone_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtICQ {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtICQ", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtICQ_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtICQ_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtIDCard {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtIDCard", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtIDCard_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtIDCard_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtMobile {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtMobile", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtMobile_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtMobile_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtMSN {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtMSN", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtMSN_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtMSN_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtOfficePhone {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtOfficePhone", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtOfficePhone_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtOfficePhone_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPassword {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPassword", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPassword_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPassword_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPHS {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPHS", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPHS_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPHS_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPosTitle {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPosTitle", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPosTitle_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPosTitle_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPwdConfirm {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPwdConfirm", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtPwdConfirm_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtPwdConfirm_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtQQ {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtQQ", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtQQ_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtQQ_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtSign {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtSign", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtSign_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtSign_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtSpareEmail {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtSpareEmail", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtSpareEmail_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtSpareEmail_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtTrueName {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtTrueName", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtTrueName_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtTrueName_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtUC {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtUC", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtUC_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtUC_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtUserFace {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtUserFace", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtUserFace_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtUserFace_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtValidateCode {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtValidateCode", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtValidateCode_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtValidateCode_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtVocation {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtVocation", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtVocation_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtVocation_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtYahoo {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtYahoo", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtYahoo_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtYahoo_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtZipCode {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtZipCode", resourceCulture);
            }
        }
        
        internal static string User_Register_InteractiveMessagerTxtZipCode_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessagerTxtZipCode_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_InterMessageUserName {
            get {
                return ResourceManager.GetString("User_Register_InterMessageUserName", resourceCulture);
            }
        }
        
        internal static string User_Register_InterMessageUserName_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InterMessageUserName_ValidatorOkMessage", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal {
            get {
                return ResourceManager.GetString("User_Register_Literal", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal2 {
            get {
                return ResourceManager.GetString("User_Register_Literal2", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal20 {
            get {
                return ResourceManager.GetString("User_Register_Literal20", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal21 {
            get {
                return ResourceManager.GetString("User_Register_Literal21", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal22 {
            get {
                return ResourceManager.GetString("User_Register_Literal22", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal23 {
            get {
                return ResourceManager.GetString("User_Register_Literal23", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal24 {
            get {
                return ResourceManager.GetString("User_Register_Literal24", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal25 {
            get {
                return ResourceManager.GetString("User_Register_Literal25", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal26 {
            get {
                return ResourceManager.GetString("User_Register_Literal26", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal27 {
            get {
                return ResourceManager.GetString("User_Register_Literal27", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal28 {
            get {
                return ResourceManager.GetString("User_Register_Literal28", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal29 {
            get {
                return ResourceManager.GetString("User_Register_Literal29", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal3 {
            get {
                return ResourceManager.GetString("User_Register_Literal3", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal30 {
            get {
                return ResourceManager.GetString("User_Register_Literal30", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal31 {
            get {
                return ResourceManager.GetString("User_Register_Literal31", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal32 {
            get {
                return ResourceManager.GetString("User_Register_Literal32", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal33 {
            get {
                return ResourceManager.GetString("User_Register_Literal33", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal34 {
            get {
                return ResourceManager.GetString("User_Register_Literal34", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal36 {
            get {
                return ResourceManager.GetString("User_Register_Literal36", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal37 {
            get {
                return ResourceManager.GetString("User_Register_Literal37", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal38 {
            get {
                return ResourceManager.GetString("User_Register_Literal38", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal39 {
            get {
                return ResourceManager.GetString("User_Register_Literal39", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal40 {
            get {
                return ResourceManager.GetString("User_Register_Literal40", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal41 {
            get {
                return ResourceManager.GetString("User_Register_Literal41", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal42 {
            get {
                return ResourceManager.GetString("User_Register_Literal42", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal43 {
            get {
                return ResourceManager.GetString("User_Register_Literal43", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal44 {
            get {
                return ResourceManager.GetString("User_Register_Literal44", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal45 {
            get {
                return ResourceManager.GetString("User_Register_Literal45", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal46 {
            get {
                return ResourceManager.GetString("User_Register_Literal46", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal47 {
            get {
                return ResourceManager.GetString("User_Register_Literal47", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal48 {
            get {
                return ResourceManager.GetString("User_Register_Literal48", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal49 {
            get {
                return ResourceManager.GetString("User_Register_Literal49", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal5 {
            get {
                return ResourceManager.GetString("User_Register_Literal5", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal50 {
            get {
                return ResourceManager.GetString("User_Register_Literal50", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal52 {
            get {
                return ResourceManager.GetString("User_Register_Literal52", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal53 {
            get {
                return ResourceManager.GetString("User_Register_Literal53", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal54 {
            get {
                return ResourceManager.GetString("User_Register_Literal54", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal56 {
            get {
                return ResourceManager.GetString("User_Register_Literal56", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal561 {
            get {
                return ResourceManager.GetString("User_Register_Literal561", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal57 {
            get {
                return ResourceManager.GetString("User_Register_Literal57", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal58 {
            get {
                return ResourceManager.GetString("User_Register_Literal58", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal59 {
            get {
                return ResourceManager.GetString("User_Register_Literal59", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal6 {
            get {
                return ResourceManager.GetString("User_Register_Literal6", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal60 {
            get {
                return ResourceManager.GetString("User_Register_Literal60", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal61 {
            get {
                return ResourceManager.GetString("User_Register_Literal61", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal8 {
            get {
                return ResourceManager.GetString("User_Register_Literal8", resourceCulture);
            }
        }
        
        internal static string User_Register_Literal9 {
            get {
                return ResourceManager.GetString("User_Register_Literal9", resourceCulture);
            }
        }
        
        internal static string User_Register_Page {
            get {
                return ResourceManager.GetString("User_Register_Page", resourceCulture);
            }
        }
        
        internal static string User_Register_PresentDot {
            get {
                return ResourceManager.GetString("User_Register_PresentDot", resourceCulture);
            }
        }
        
        internal static string User_Register_PresentValidity {
            get {
                return ResourceManager.GetString("User_Register_PresentValidity", resourceCulture);
            }
        }
        
        internal static string User_Register_RegAuthentication {
            get {
                return ResourceManager.GetString("User_Register_RegAuthentication", resourceCulture);
            }
        }
        
        internal static string User_Register_regCompanyMsg {
            get {
                return ResourceManager.GetString("User_Register_regCompanyMsg", resourceCulture);
            }
        }
        
        internal static string User_Register_RegErr {
            get {
                return ResourceManager.GetString("User_Register_RegErr", resourceCulture);
            }
        }
        
        internal static string User_Register_RegSuccess {
            get {
                return ResourceManager.GetString("User_Register_RegSuccess", resourceCulture);
            }
        }
        
        internal static string User_Register_RegularExpressionValidatorPassword {
            get {
                return ResourceManager.GetString("User_Register_RegularExpressionValidatorPassword", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqAnswer {
            get {
                return ResourceManager.GetString("User_Register_ReqAnswer", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqDropMarriage {
            get {
                return ResourceManager.GetString("User_Register_ReqDropMarriage", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtAddress {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtAddress", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtAim {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtAim", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtBirthday {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtBirthday", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtCompany {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtCompany", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtDepartment {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtDepartment", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtEmail {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtEmail", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtFaceHeight {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtFaceHeight", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtFaceWidth {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtFaceWidth", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtFax {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtFax", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtHomepage {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtHomepage", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtHomePhone {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtHomePhone", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtICQ {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtICQ", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtIDCard {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtIDCard", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtMobile {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtMobile", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtMSN {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtMSN", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtOfficePhone {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtOfficePhone", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtPassword {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtPassword", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtPHS {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtPHS", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtPosTitle {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtPosTitle", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtPwdConfirm {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtPwdConfirm", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtQQ {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtQQ", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtQuestion {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtQuestion", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtSign {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtSign", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtSpareEmail {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtSpareEmail", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtTrueName {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtTrueName", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtUC {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtUC", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtUserFace {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtUserFace", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtUserName {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtUserName", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtVocation {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtVocation", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtYahoo {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtYahoo", resourceCulture);
            }
        }
        
        internal static string User_Register_ReqTxtZipCode {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtZipCode", resourceCulture);
            }
        }
        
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
    }
}

#pragma warning restore 1591
