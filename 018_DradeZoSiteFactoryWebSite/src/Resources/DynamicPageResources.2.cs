namespace Resources {
    
    
    internal partial class DynamicPageResources {
        
        /// <summary>
        /// Every property in this class hands a fixed key and resourceCulture to
        /// ResourceManager.GetString and returns the result. Nothing is cached, so each read does a
        /// fresh lookup. When resourceCulture is null, ResourceManager uses the thread's current UI
        /// culture at the moment of the read, so the same property can return different text in
        /// different requests. The key literal has to match the resource entry, but the property
        /// name does not. Renaming a property is harmless; editing the quoted key makes the lookup
        /// miss.
        /// </summary>
        internal static string User_Register_DropMarriageListItem4 {
            get {
                // GetString throws no exception when no culture in the fallback chain holds the
                // key. It returns null, so a typo in a key shows up at run time as null text. It
                // throws MissingManifestResourceException only when no usable resource set can be
                // found at all.
                return ResourceManager.GetString("User_Register_DropMarriageListItem4", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing 4 and 5 belong to the key text alone. Nothing in this accessor ties the
        /// number to a position in a drop-down list.
        /// </summary>
        internal static string User_Register_DropMarriageListItem5 {
            get {
                // If the entry under this key is not a string, GetString throws
                // InvalidOperationException rather than returning null. Entries read through these
                // accessors must be stored as plain strings.
                return ResourceManager.GetString("User_Register_DropMarriageListItem5", resourceCulture);
            }
        }
        
        /// <summary>
        /// The privacy choices are numbered from 1 to 3. Adding a choice needs a new accessor and
        /// an entry in the neutral resource file. Without the entry, the new property returns null
        /// for every culture.
        /// </summary>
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
        
        /// <summary>
        /// Each choice is resolved on its own. A culture file that translates only some of the
        /// three items falls back, key by key, to the parent culture for the rest. One list can
        /// therefore show text from two cultures.
        /// </summary>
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
        
        /// <summary>
        /// The trailing 1 is part of the stored key. Dropping it here breaks the match even if a
        /// similarly named entry exists.
        /// </summary>
        internal static string User_Register_EmailValidator1 {
            get {
                return ResourceManager.GetString("User_Register_EmailValidator1", resourceCulture);
            }
        }
        
        /// <summary>
        /// ErrAnswerOne, ErrAnswerTwo and ErrAnswerthree are three independent keys. A change to
        /// one does not carry over to the others.
        /// </summary>
        internal static string User_Register_ErrAnswerOne {
            get {
                return ResourceManager.GetString("User_Register_ErrAnswerOne", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lowercase "three" is part of the key. By default ResourceManager matches names
        /// case-sensitively, so changing the case here to match the neighbouring keys would make
        /// the lookup miss.
        /// </summary>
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
        
        /// <summary>
        /// ErrEmail, EmailValidator1 and ReqTxtEmail are separate entries. Editing one message in
        /// the resource file leaves the other two unchanged.
        /// </summary>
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
        
        /// <summary>
        /// ErrMsg and ErrorMessage are different keys with their own entries. Merging them means
        /// updating every resource file as well as this accessor.
        /// </summary>
        internal static string User_Register_ErrMsg {
            get {
                return ResourceManager.GetString("User_Register_ErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lowercase "purview" is part of the stored key and must stay as written.
        /// </summary>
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
        
        /// <summary>
        /// ErrValidate and ErrValidate2 are looked up independently. Neither falls back to the
        /// other when one is absent.
        /// </summary>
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
        
        /// <summary>
        /// This key carries no field name, unlike the InteractiveMessagerTxt keys below it.
        /// </summary>
        internal static string User_Register_InteractiveMessager1 {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessager1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each InteractiveMessager key has a companion key that appends "_ValidatorOkMessage" to
        /// the full base key. The two halves are separate lookups, so translating one does not
        /// translate the other. A culture can end up showing a localized hint next to a fallback
        /// confirmation.
        /// </summary>
        internal static string User_Register_InteractiveMessager1_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InteractiveMessager1_ValidatorOkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The marriage field's hint pair sits under "DropMarriage", not "TxtMarriage". Keys for
        /// list fields do not follow the naming used for text boxes.
        /// </summary>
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
        
        /// <summary>
        /// The face height and face width fields each have their own hint, confirmation and
        /// required-field keys. In total that makes six entries to keep in step across cultures.
        /// </summary>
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
        
        /// <summary>
        /// "TxtHomepage" and "TxtHomePhone" differ in spelling and in the case of the P.
        /// Case-sensitive matching keeps them apart, so neither can stand in for the other.
        /// </summary>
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
        
        /// <summary>
        /// The password and confirmation fields use different stems: "TxtPassword" and
        /// "TxtPwdConfirm". A search for one stem will not find the other's keys.
        /// </summary>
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
        
        /// <summary>
        /// The confirmation hint is independent of the password hint. Both pairs need entries in
        /// each culture.
        /// </summary>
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
        
        /// <summary>
        /// The validation-code field has hint and confirmation keys but no matching "ReqTxt" key
        /// among these accessors. Its required-field text, if any, is not read from here.
        /// </summary>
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
        
        /// <summary>
        /// This pair uses the prefix "InterMessage" rather than "InteractiveMessager". A bulk
        /// search or rename on the longer prefix will miss it.
        /// </summary>
        internal static string User_Register_InterMessageUserName {
            get {
                return ResourceManager.GetString("User_Register_InterMessageUserName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The companion key keeps the shorter "InterMessage" prefix, so both halves of the pair
        /// share the same spelling.
        /// </summary>
        internal static string User_Register_InterMessageUserName_ValidatorOkMessage {
            get {
                return ResourceManager.GetString("User_Register_InterMessageUserName_ValidatorOkMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// "User_Register_Literal" without a number is its own key. It is not a base that the
        /// numbered keys fall back to.
        /// </summary>
        internal static string User_Register_Literal {
            get {
                return ResourceManager.GetString("User_Register_Literal", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Literal suffixes carry no meaning beyond the key text. The same number in another
        /// resource file does not refer to the same string.
        /// </summary>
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
        
        /// <summary>
        /// The accessors are listed in ordinal text order of their keys, which is why Literal3
        /// follows Literal29 and Literal5 follows Literal49. Keeping that order lets the list be
        /// compared line by line with a sorted resource file.
        /// </summary>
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
        
        /// <summary>
        /// The suffixes jump from 34 to 36 here, as they do in other places. Each accessor maps
        /// only to its own key, and a skipped number implies no lookup.
        /// </summary>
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
        
        /// <summary>
        /// Literal5 sits after Literal49 because "49" sorts before "5" as text. The same rule
        /// places Literal6, Literal8 and Literal9 after the fifties and sixties.
        /// </summary>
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
        
        /// <summary>
        /// Literal561 is a separate key, not a variant of Literal56. It sorts between 56 and 57
        /// only because of text ordering. An edit to Literal56 does not reach it.
        /// </summary>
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
        
        /// <summary>
        /// This key has no Literal or message prefix. Every culture that should localize it needs
        /// its own entry.
        /// </summary>
        internal static string User_Register_Page {
            get {
                return ResourceManager.GetString("User_Register_Page", resourceCulture);
            }
        }
        
        /// <summary>
        /// PresentDot and PresentValidity are independent keys, each resolved through the same
        /// per-key fallback.
        /// </summary>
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
        
        /// <summary>
        /// The lowercase "reg" is part of the key, unlike "RegErr" and "RegSuccess" next to it.
        /// Changing the case to match them makes the lookup return null.
        /// </summary>
        internal static string User_Register_regCompanyMsg {
            get {
                return ResourceManager.GetString("User_Register_regCompanyMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// RegErr and RegSuccess are looked up on their own. A culture that translates one still
        /// shows the other from its fallback.
        /// </summary>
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
        
        /// <summary>
        /// Only the message text comes from this key. A resource lookup returns a string and
        /// applies no pattern to any input.
        /// </summary>
        internal static string User_Register_RegularExpressionValidatorPassword {
            get {
                return ResourceManager.GetString("User_Register_RegularExpressionValidatorPassword", resourceCulture);
            }
        }
        
        /// <summary>
        /// The required-field key for the answer is "ReqAnswer", without "Txt". The matching hint
        /// key is "InteractiveMessagerTxtAnswer". Keys here cannot be built from a field name by a
        /// single rule.
        /// </summary>
        internal static string User_Register_ReqAnswer {
            get {
                return ResourceManager.GetString("User_Register_ReqAnswer", resourceCulture);
            }
        }
        
        /// <summary>
        /// The marriage list's required-field key follows its hint key in using "DropMarriage".
        /// </summary>
        internal static string User_Register_ReqDropMarriage {
            get {
                return ResourceManager.GetString("User_Register_ReqDropMarriage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Most "ReqTxt" keys share a field stem with an "InteractiveMessagerTxt" pair. Each is
        /// still a separate entry, and one can be missing while the other is present.
        /// </summary>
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
        
        /// <summary>
        /// FaceHeight and FaceWidth each have their own required-field key. One message is not
        /// reused for both.
        /// </summary>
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
        
        /// <summary>
        /// The password and confirmation required-field keys use the same two stems as their hints:
        /// "TxtPassword" and "TxtPwdConfirm".
        /// </summary>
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
        
        /// <summary>
        /// "ReqTxtQuestion" has no "InteractiveMessagerTxtQuestion" pair among these accessors.
        /// Only the required-field text for that field is read here.
        /// </summary>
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
        
        /// <summary>
        /// The user name's required-field key uses "TxtUserName". Its hint pair uses
        /// "InterMessageUserName". Renaming the field means touching keys with two different
        /// spellings.
        /// </summary>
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
        
        /// <summary>
        /// Adding a field follows the same steps as the accessors above. Add the accessor in key
        /// order, then add an entry under the exact same key to the neutral resource file, so that
        /// every culture has something to fall back to instead of null.
        /// </summary>
        internal static string User_Register_ReqTxtZipCode {
            get {
                return ResourceManager.GetString("User_Register_ReqTxtZipCode", resourceCulture);
            }
        }
    }
}
