/*
 * Exposes localized text as read-only static string properties, one per resource key, all 175 of
 * them following the same pattern. Each getter passes its own property name, spelled the same, to
 * ResourceManager.GetString together with resourceCulture. The text therefore comes from whichever
 * resource set matches that culture, falling back through parent cultures to the neutral
 * resources. No getter caches, computes or formats anything. The only shared state is
 * ResourceManager and resourceCulture, so changing resourceCulture changes what every later read
 * returns. The one ordering need is that both members are usable before the first property is
 * read.
 */
namespace Resources {
    
    
    internal partial class DynamicPageResources {
        
        /// <summary>
        /// The first eight properties carry the bare Common_ prefix with no page segment. As in
        /// every property here, the key literal equals the property name. Renaming the property
        /// while leaving the literal alone keeps the lookup working, but editing only the literal
        /// silently points the getter at a different resource entry.
        /// </summary>
        internal static string Common_Anonymity {
            // With only a getter, the text cannot be replaced at run time through this class.
            // Changing it means editing the resource entry for the relevant culture.
            get {
                // The standard ResourceManager searches from resourceCulture outward. For fr-CA it
                // tries fr-CA first, then fr, then the neutral resources. A null resourceCulture
                // means the calling thread's CurrentUICulture is used instead. If no resource set
                // in that chain holds the key, GetString returns null rather than throwing, so
                // callers that concatenate or format the result should allow for null.
                return ResourceManager.GetString("Common_Anonymity", resourceCulture);
            }
        }
        
        /// <summary>
        /// Being internal static, the property is reachable without an instance and only from the
        /// same assembly, or from one granted access through InternalsVisibleTo.
        /// </summary>
        internal static string Common_AuditingLeaguer {
            get {
                // Key matching is case-sensitive unless IgnoreCase is set on the ResourceManager,
                // so the literal must match the resource entry's name character for character.
                // Common_AuditingLeaguer and common_auditingleaguer would be two different
                // lookups.
                return ResourceManager.GetString("Common_AuditingLeaguer", resourceCulture);
            }
        }
        
        internal static string Common_China {
            get {
                // The value comes back exactly as stored in the matched resource set. The getter
                // adds nothing, trims nothing and escapes nothing, so any caller writing it into
                // HTML or script handles escaping itself.
                return ResourceManager.GetString("Common_China", resourceCulture);
            }
        }
        
        internal static string Common_Close {
            get {
                // Each read performs a fresh lookup rather than returning a stored field. Two
                // reads of Common_Close separated by a change to resourceCulture can therefore
                // yield two different strings. The ResourceManager keeps loaded resource sets
                // itself, so repeated reads do not reload the resources.
                return ResourceManager.GetString("Common_Close", resourceCulture);
            }
        }
        
        internal static string Common_CommonLeaguer {
            get {
                // resourceCulture is read by a static getter, so it is a single shared value
                // rather than one per thread or request. Setting it for one caller changes the
                // text every other caller receives from then on.
                return ResourceManager.GetString("Common_CommonLeaguer", resourceCulture);
            }
        }
        
        internal static string Common_Creator {
            get {
                return ResourceManager.GetString("Common_Creator", resourceCulture);
            }
        }
        
        internal static string Common_Email {
            get {
                return ResourceManager.GetString("Common_Email", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys appear in case-insensitive ordinal order, so the shorter key Common_Guest comes
        /// before the Common_GuestWrite_ block that extends it. A new key inserted in the same
        /// order is easy to locate later.
        /// </summary>
        internal static string Common_Guest {
            get {
                return ResourceManager.GetString("Common_Guest", resourceCulture);
            }
        }
        
        /// <summary>
        /// Thirteen Common_GuestWrite_ properties follow, one per key. None takes a parameter, so
        /// if a stored text contains composite-format placeholders such as {0}, they come back
        /// unfilled. Filling them is up to the caller.
        /// </summary>
        internal static string Common_GuestWrite_BtnCancel {
            get {
                // When no resources at all can be found for any culture in the fallback chain, the
                // standard ResourceManager throws MissingManifestResourceException instead of
                // returning null. That failure appears on the first property read, not when the
                // class is loaded.
                return ResourceManager.GetString("Common_GuestWrite_BtnCancel", resourceCulture);
            }
        }
        
        internal static string Common_GuestWrite_CheckModel {
            get {
                return ResourceManager.GetString("Common_GuestWrite_CheckModel", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString expects a string entry. If the resource stored under this key is some other
        /// object type, the standard ResourceManager throws InvalidOperationException instead of
        /// converting it.
        /// </summary>
        internal static string Common_GuestWrite_EBtnSubmit {
            get {
                return ResourceManager.GetString("Common_GuestWrite_EBtnSubmit", resourceCulture);
            }
        }
        
        internal static string Common_GuestWrite_FailMesage {
            get {
                return ResourceManager.GetString("Common_GuestWrite_FailMesage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing digit is simply part of the key string. Nothing in this class computes,
        /// parses or iterates over such numbered keys; each one is reached only through its own
        /// property.
        /// </summary>
        internal static string Common_GuestWrite_Localize1 {
            get {
                return ResourceManager.GetString("Common_GuestWrite_Localize1", resourceCulture);
            }
        }
        
        internal static string Common_GuestWrite_NoCote {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoCote", resourceCulture);
            }
        }
        
        internal static string Common_GuestWrite_NoID {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoID", resourceCulture);
            }
        }
        
        internal static string Common_GuestWrite_NoNoteID {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoNoteID", resourceCulture);
            }
        }
        
        internal static string Common_GuestWrite_NoUser {
            get {
                return ResourceManager.GetString("Common_GuestWrite_NoUser", resourceCulture);
            }
        }
        
        internal static string Common_GuestWrite_Page {
            get {
                return ResourceManager.GetString("Common_GuestWrite_Page", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal is used verbatim as the key. Altering it, even by one letter, requires the
        /// same key in every culture's resource file, or this getter returns null wherever the two
        /// disagree.
        /// </summary>
        internal static string Common_GuestWrite_SuccessAddCommentWitePass {
            get {
                return ResourceManager.GetString("Common_GuestWrite_SuccessAddCommentWitePass", resourceCulture);
            }
        }
        
        internal static string Common_GuestWrite_SuccessSent {
            get {
                return ResourceManager.GetString("Common_GuestWrite_SuccessSent", resourceCulture);
            }
        }
        
        internal static string Common_GuestWrite_ValidateCode_ErrMsg {
            get {
                return ResourceManager.GetString("Common_GuestWrite_ValidateCode_ErrMsg", resourceCulture);
            }
        }
        
        /// <summary>
        /// Common_SentSMS stands on its own, placed where its key falls in the case-insensitive
        /// order, between the GuestWrite_ and ShowAuthor entries.
        /// </summary>
        internal static string Common_SentSMS {
            get {
                return ResourceManager.GetString("Common_SentSMS", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key sorts before Common_ShowAuthor_NoExistAuthor because, comparing on upper-cased
        /// characters, 'L' (0x4C) is lower than '_' (0x5F). The same rule puts the ShowCopyFromList
        /// entry ahead of the two ShowCopyFrom_ entries.
        /// </summary>
        internal static string Common_ShowAuthorList_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowAuthorList_NoSetTemplate", resourceCulture);
            }
        }
        
        internal static string Common_ShowAuthor_NoExistAuthor {
            get {
                return ResourceManager.GetString("Common_ShowAuthor_NoExistAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        /// The NoSetTemplate key of each page group is its own resource entry rather than a shared
        /// one. Updating the text for ShowAuthor leaves the ShowAuthorList and ShowCopyFrom
        /// variants unchanged.
        /// </summary>
        internal static string Common_ShowAuthor_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowAuthor_NoSetTemplate", resourceCulture);
            }
        }
        
        internal static string Common_ShowCopyFromList_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowCopyFromList_NoSetTemplate", resourceCulture);
            }
        }
        
        internal static string Common_ShowCopyFrom_NoSetTemplate {
            get {
                return ResourceManager.GetString("Common_ShowCopyFrom_NoSetTemplate", resourceCulture);
            }
        }
        
        internal static string Common_ShowCopyFrom_NotExist {
            get {
                return ResourceManager.GetString("Common_ShowCopyFrom_NotExist", resourceCulture);
            }
        }
        
        /// <summary>
        /// Eleven Common_ShowDownloadError_ properties follow, and the digit in BoundField2 is just
        /// part of the key. As elsewhere, each getter resolves independently, so one entry absent
        /// from a culture does not affect the others in the group.
        /// </summary>
        internal static string Common_ShowDownloadError_BoundField2 {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_BoundField2", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadError_EBtnCancle {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EBtnCancle", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadError_EBtnSubmit {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EBtnSubmit", resourceCulture);
            }
        }
        
        /// <summary>
        /// A key may carry more than one segment after the page name, as in
        /// EgvDownloadError_ItemName. The whole underscore-joined string is one flat key, and the
        /// lookup has no notion of nesting or grouping.
        /// </summary>
        internal static string Common_ShowDownloadError_EgvDownloadError_ItemName {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EgvDownloadError_ItemName", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadError_EgvDownloadError_ItemUnit {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_EgvDownloadError_ItemUnit", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadError_ErrorNoMessage {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_ErrorNoMessage", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadError_ErrorParameter {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_ErrorParameter", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadError_FailSent {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_FailSent", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadError_Localize1 {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_Localize1", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadError_Page {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_Page", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadError_SuccessSent {
            get {
                return ResourceManager.GetString("Common_ShowDownloadError_SuccessSent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Five Common_ShowDownloadUrl_ entries close the Common_ keys. Common_ sorts before
        /// Controls_ because their third characters compare as 'M' (0x4D) against 'N' (0x4E).
        /// </summary>
        internal static string Common_ShowDownloadUrl_ErrorFileFormats {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_ErrorFileFormats", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadUrl_NoExistResource {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_NoExistResource", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadUrl_NotCriterion {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_NotCriterion", resourceCulture);
            }
        }
        
        internal static string Common_ShowDownloadUrl_NotExistPlayers {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_NotExistPlayers", resourceCulture);
            }
        }
        
        /// <summary>
        /// A null result here, when the key is absent for the chosen culture and all its parents,
        /// reaches the caller unchanged. The getter offers no default text of its own.
        /// </summary>
        internal static string Common_ShowDownloadUrl_WrongDownParameter {
            get {
                return ResourceManager.GetString("Common_ShowDownloadUrl_WrongDownParameter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Controls_AttachFieldControl_ has six ListItem keys numbered 1 to 6, followed by three
        /// Literal keys numbered 1 to 3. Each index is fixed in a property name, so adding a
        /// seventh item means adding both a resource key and a matching property; there is no count
        /// to raise.
        /// </summary>
        internal static string Controls_AttachFieldControl_ListItem1 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem1", resourceCulture);
            }
        }
        
        internal static string Controls_AttachFieldControl_ListItem2 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem2", resourceCulture);
            }
        }
        
        internal static string Controls_AttachFieldControl_ListItem3 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem3", resourceCulture);
            }
        }
        
        internal static string Controls_AttachFieldControl_ListItem4 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem4", resourceCulture);
            }
        }
        
        internal static string Controls_AttachFieldControl_ListItem5 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem5", resourceCulture);
            }
        }
        
        internal static string Controls_AttachFieldControl_ListItem6 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_ListItem6", resourceCulture);
            }
        }
        
        internal static string Controls_AttachFieldControl_Literal1 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_AttachFieldControl_Literal2 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_AttachFieldControl_Literal3 {
            get {
                return ResourceManager.GetString("Controls_AttachFieldControl_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fourteen Controls_AuthorListControl_ properties run from here to WoMan. In
        /// case-insensitive order AttachFieldControl precedes AuthorListControl, since 'T' sorts
        /// below 'U' at the first differing character.
        /// </summary>
        internal static string Controls_AuthorListControl_DelectAll {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_DelectAll", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_DelectFinal {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_DelectFinal", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lower-case key inputSelect sits between DelectFinal and JSAlert because the ordering
        /// ignores case: 'i' is compared as 'I' (0x49), which falls after 'D' and before 'J'. The
        /// lookup itself stays case-sensitive, so the lower-case i in the literal must be kept.
        /// </summary>
        internal static string Controls_AuthorListControl_inputSelect {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_inputSelect", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_JSAlert {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_JSAlert", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_JSLoad {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_JSLoad", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize1 through Localize7 are seven consecutive, independent keys. Their numbers are
        /// fixed in the names, so their order has to be kept by hand when adding or removing one.
        /// </summary>
        internal static string Controls_AuthorListControl_Localize1 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_Localize2 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize2", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_Localize3 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_Localize4 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_Localize5 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_Localize6 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_Localize7 {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_Man {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_Man", resourceCulture);
            }
        }
        
        internal static string Controls_AuthorListControl_WoMan {
            get {
                return ResourceManager.GetString("Controls_AuthorListControl_WoMan", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two Literal keys are followed by six RadChargeType keys numbered 0 to 5. This group
        /// counts from zero, unlike the groups numbered from 1, so any mapping from an index to
        /// these names has to start at 0.
        /// </summary>
        internal static string Controls_ChargeTypeSetting_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_Literal1", resourceCulture);
            }
        }
        
        internal static string Controls_ChargeTypeSetting_Literal2 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_ChargeTypeSetting_RadChargeType0 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType0", resourceCulture);
            }
        }
        
        internal static string Controls_ChargeTypeSetting_RadChargeType1 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType1", resourceCulture);
            }
        }
        
        internal static string Controls_ChargeTypeSetting_RadChargeType2 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType2", resourceCulture);
            }
        }
        
        internal static string Controls_ChargeTypeSetting_RadChargeType3 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType3", resourceCulture);
            }
        }
        
        internal static string Controls_ChargeTypeSetting_RadChargeType4 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType4", resourceCulture);
            }
        }
        
        internal static string Controls_ChargeTypeSetting_RadChargeType5 {
            get {
                return ResourceManager.GetString("Controls_ChargeTypeSetting_RadChargeType5", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fifty-two Controls_CommentManage_ properties, the largest group, run from here down to
        /// UserInfo. CommentManage precedes Company because "Comm" and "Comp" first differ at 'M'
        /// (0x4D) against 'P' (0x50).
        /// </summary>
        internal static string Controls_CommentManage_AdminReply {
            get {
                return ResourceManager.GetString("Controls_CommentManage_AdminReply", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Agree {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Agree", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Audite {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Audite", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_CommTime {
            get {
                return ResourceManager.GetString("Controls_CommentManage_CommTime", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Delete {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Delete", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_DoDel {
            get {
                return ResourceManager.GetString("Controls_CommentManage_DoDel", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_ErrorDelMessage {
            get {
                return ResourceManager.GetString("Controls_CommentManage_ErrorDelMessage", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Excerpt {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Excerpt", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_FailToSetStatusComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_FailToSetStatusComment", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_FloorNum {
            get {
                return ResourceManager.GetString("Controls_CommentManage_FloorNum", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_JS1 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_JS1", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_JS2 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_JS2", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal1 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal10 follows Literal1 and precedes Literal2 because digits compare as characters.
        /// At the first differing position '0' is lower than end-of-string ordering puts after
        /// "Literal1", and '1' is lower than '2', so two-digit suffixes do not keep numeric order.
        /// </summary>
        internal static string Controls_CommentManage_Literal10 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal10", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal10Encode is a separate key read by its own lookup. This getter does not derive it
        /// from Literal10 or apply any encoding. Numbers 8 through 14 each have such a companion
        /// key, while 1 through 7 and 15 do not. A companion absent from a resource file returns
        /// null on its own.
        /// </summary>
        internal static string Controls_CommentManage_Literal10Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal10Encode", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal11 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal11", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal11Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal11Encode", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal12 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal12", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal12Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal12Encode", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal13 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal13", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal13Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal13Encode", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal14 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal14", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal14Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal14Encode", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal15 is the highest CommentManage Literal key and has no Encode companion. Its
        /// position after Literal14Encode and before Literal2 follows the same
        /// character-by-character order.
        /// </summary>
        internal static string Controls_CommentManage_Literal15 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal15", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal2 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal2", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal3 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal3", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal4 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal4", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal5 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal5", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal6 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal6", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal7 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal7", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal8 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal8", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal8Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal8Encode", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal9 {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal9", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Literal9Encode {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Literal9Encode", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString on the standard ResourceManager can be called concurrently. Reads of this and
        /// the other properties need no locking here; only a concurrent change to resourceCulture
        /// makes the returned language depend on timing.
        /// </summary>
        internal static string Controls_CommentManage_Mail {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Mail", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Message {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Message", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_NoComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_NoComment", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Oppose {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Oppose", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Premier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Premier", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_Reply {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Reply", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SendMess {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SendMess", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessCancleStatusComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessCancleStatusComment", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessComment", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessDelMessage {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessDelMessage", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessPremier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessPremier", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessSetStatusComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessSetStatusComment", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_SuccessUnPremier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessUnPremier", resourceCulture);
            }
        }
        
        /// <summary>
        /// Controls_CommentManage_Time and Controls_CommentManage_CommTime are different keys.
        /// Their getters neither share a value nor fall back to each other when one is absent.
        /// </summary>
        internal static string Controls_CommentManage_Time {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Time", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_UnAudite {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UnAudite", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_UnPremier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UnPremier", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_UserExp {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UserExp", resourceCulture);
            }
        }
        
        internal static string Controls_CommentManage_UserInfo {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UserInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Controls_Company_CompanyInfo_ holds 21 Localize properties, ordered as strings:
        /// Localize1, then Localize10 through Localize22, then Localize3 through Localize9.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize10", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize11", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize12", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize13", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize14", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize15", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize16 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize16", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize17 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize17", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize18 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize18", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize19 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize19", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize20 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize20", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize21 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize21", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize22 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize22", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize3 follows Localize22 because '2' sorts below '3' at the first differing
        /// character. Finding an entry by its number means searching for the name rather than
        /// counting positions in the list.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize3", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize4", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize5", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize6", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize7", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize8", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyInfo_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        /// Twenty-three Controls_Company_CompanyMemberManage_ properties precede the
        /// Controls_Company_Company_ entries. After the shared "Controls_Company_Company" text, 'M'
        /// (0x4D) sorts below '_' (0x5F) in the case-insensitive order used here. CompanyInfo comes
        /// earlier still because 'I' (0x49) is lower than both.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_AddFromCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_AddFromCompany", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_AgreeJoinCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_AgreeJoinCompany", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField1", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField2", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_BoundField3 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField3", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_BoundField4 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField4", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_EgvCompanyMember_ItemName {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_EgvCompanyMember_ItemName", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_FailDo {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_FailDo", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnAddToAdmin {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAddToAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Five Lbtn keys in this group — AddToAdmin, Agree, Reject, RemoveFromAdmin and
        /// RemoveFromCompany — each have an _OnClientClick companion. Each companion is a separate
        /// resource entry with its own lookup, so editing one of a pair leaves the other unchanged.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnAddToAdmin_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAddToAdmin_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnAgree {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAgree", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnAgree_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAgree_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnReject {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnReject", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnReject_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnReject_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin_OnClientClick", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reject, RemoveFromAdmin and RemoveFromCompany are keys distinct from their Lbtn-prefixed
        /// counterparts above. Each is looked up on its own, so a change to one translation does
        /// not carry over to the other.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_Reject {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_Reject", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_RemoveFromAdmin {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_RemoveFromAdmin", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_RemoveFromCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_RemoveFromCompany", resourceCulture);
            }
        }
        
        /// <summary>
        /// TemplateField1 and TemplateField2 end the CompanyMemberManage group. As with BoundField1
        /// to BoundField4 above, the digits are only part of the key text.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_TemplateField1", resourceCulture);
            }
        }
        
        internal static string Controls_Company_CompanyMemberManage_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_TemplateField2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last four properties use the Controls_Company_Company_ prefix with Localize1, 10, 11
        /// and 12, in the same string order seen above. A new Localize13 would go after Localize12.
        /// </summary>
        internal static string Controls_Company_Company_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize1", resourceCulture);
            }
        }
        
        internal static string Controls_Company_Company_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize10", resourceCulture);
            }
        }
        
        internal static string Controls_Company_Company_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize11", resourceCulture);
            }
        }
        
        internal static string Controls_Company_Company_Localize12 {
            get {
                // As with every getter here, whatever GetString yields for resourceCulture,
                // including null for an unknown key, is passed straight to the caller with no
                // substitution.
                return ResourceManager.GetString("Controls_Company_Company_Localize12", resourceCulture);
            }
        }
    }
}
