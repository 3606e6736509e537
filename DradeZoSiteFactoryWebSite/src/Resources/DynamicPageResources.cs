/*
 * Exposes read-only static string properties, each of which fetches one localized text entry by a
 * fixed key through ResourceManager, using the shared resourceCulture. The keys fall into groups
 * by prefix: comment management, company info, company members, company editing, content charging,
 * content navigation, content signing, HTML generation progress, and two Crm groups. No getter
 * stores its result, so every read is a fresh lookup, and a change to resourceCulture between
 * reads shows up at the next read. The getters keep no state of their own, so they can be called
 * in any order.
 */
namespace Resources {
    internal partial class DynamicPageResources {
        
        /// <summary>
        /// The comment-management keys start here. Like every getter in this class, this one has no
        /// setter and no backing field, so callers can only read the text. Because the getter is
        /// static and names ResourceManager and resourceCulture without an instance, both must be
        /// static members of DynamicPageResources, shared by every caller.
        /// </summary>
        internal static string Controls_CommentManage_Oppose {
            get {
                // The key literal repeats the property name exactly, and this string is the only
                // link between them. Renaming the property in code leaves the lookup unchanged,
                // but editing the literal without renaming the stored entry to match makes this
                // lookup miss.
                return ResourceManager.GetString("Controls_CommentManage_Oppose", resourceCulture);
            }
        }
        
        /// <summary>
        /// Premier and UnPremier are looked up under separate keys, as are SuccessPremier and
        /// SuccessUnPremier. Each text can therefore be edited without touching its counterpart.
        /// </summary>
        internal static string Controls_CommentManage_Premier {
            get {
                // resourceCulture is read on every call rather than captured once. Whatever
                // culture it holds at the moment of the read selects which localized entry
                // GetString returns.
                return ResourceManager.GetString("Controls_CommentManage_Premier", resourceCulture);
            }
        }
        
        /// <summary>
        /// Properties are arranged by key, comparing characters without regard to case. That is why
        /// Reply sits between Premier and SendMess: 'P' &lt; 'R' &lt; 'S'. New entries placed by
        /// the same rule stay easy to find.
        /// </summary>
        internal static string Controls_CommentManage_Reply {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Reply", resourceCulture);
            }
        }
        
        /// <summary>
        /// SendMess keeps its shortened spelling because the lookup matches the literal key text,
        /// not an expanded form of it.
        /// </summary>
        internal static string Controls_CommentManage_SendMess {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SendMess", resourceCulture);
            }
        }
        
        /// <summary>
        /// The spelling inside this key has to match the stored entry character for character.
        /// Correcting it here alone would make the lookup miss the entry.
        /// </summary>
        internal static string Controls_CommentManage_SuccessCancleStatusComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessCancleStatusComment", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each Success* text in this group is a separate lookup. A page that shows several of them
        /// makes one GetString call per property it reads.
        /// </summary>
        internal static string Controls_CommentManage_SuccessComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessComment", resourceCulture);
            }
        }
        
        /// <summary>
        /// SuccessDelMessage comes after SuccessComment because, ignoring case, 'C' &lt; 'D' at the
        /// first differing character.
        /// </summary>
        internal static string Controls_CommentManage_SuccessDelMessage {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessDelMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The result is returned directly to the caller, so any value GetString yields, including
        /// the case where no entry matches, is passed through unchanged.
        /// </summary>
        internal static string Controls_CommentManage_SuccessPremier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessPremier", resourceCulture);
            }
        }
        
        /// <summary>
        /// SuccessSetStatusComment and SuccessCancleStatusComment are independent keys. Changing
        /// the wording of one has no effect on the other.
        /// </summary>
        internal static string Controls_CommentManage_SuccessSetStatusComment {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessSetStatusComment", resourceCulture);
            }
        }
        
        /// <summary>
        /// SuccessUnPremier sorts after SuccessSetStatusComment because 'S' &lt; 'U' at the eighth
        /// character of the suffix.
        /// </summary>
        internal static string Controls_CommentManage_SuccessUnPremier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_SuccessUnPremier", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter is re-evaluated on every access, so code that reads it inside a loop repeats
        /// the lookup each time. Storing it in a local once avoids the repeated calls.
        /// </summary>
        internal static string Controls_CommentManage_Time {
            get {
                return ResourceManager.GetString("Controls_CommentManage_Time", resourceCulture);
            }
        }
        
        /// <summary>
        /// UnAudite sorts after Time because 'T' &lt; 'U', and before UnPremier because 'A' &lt;
        /// 'P' at the third character.
        /// </summary>
        internal static string Controls_CommentManage_UnAudite {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UnAudite", resourceCulture);
            }
        }
        
        /// <summary>
        /// Properties sharing a prefix such as UnAudite and UnPremier have no shared lookup. Each
        /// names its own full key.
        /// </summary>
        internal static string Controls_CommentManage_UnPremier {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UnPremier", resourceCulture);
            }
        }
        
        /// <summary>
        /// UserExp precedes UserInfo because 'E' &lt; 'I'. Both come after the Un* keys because 'n'
        /// &lt; 's' at the second character.
        /// </summary>
        internal static string Controls_CommentManage_UserExp {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UserExp", resourceCulture);
            }
        }
        
        /// <summary>
        /// UserInfo is the last CommentManage key. The next group starts with Controls_Company,
        /// which sorts after Controls_CommentManage because at the fourth letter 'm' &lt; 'p'.
        /// </summary>
        internal static string Controls_CommentManage_UserInfo {
            get {
                return ResourceManager.GetString("Controls_CommentManage_UserInfo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CompanyInfo keys are numbered Localize entries. Numbers are compared as text, so the
        /// next entries run 1, 10, 11, up to 22, and only then 3 through 9.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize10 follows Localize1 because the shorter key matches the longer one up to its
        /// end and so sorts first. It precedes Localize11 because '0' &lt; '1'.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each numbered key is a distinct string. Localize11 and Localize1 share no lookup even
        /// though one name begins with the other.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize12 follows Localize11 because only the last digit differs and '1' &lt; '2'.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        /// Adding another numbered key means adding both a property with that exact name and a
        /// stored entry whose key is the same literal.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize14 is fetched with the same shared resourceCulture as every other key. All texts
        /// read at the same moment therefore come from one culture.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize15 sorts between Localize14 and Localize16 by its final digit alone.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this property twice yields two separate GetString calls. The class keeps no copy
        /// between them.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize16 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize17 continues the two-digit run that began with Localize10.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize17 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize18 is looked up under a key that differs from Localize17 only in its last
        /// character. A mistyped digit in the literal would silently fetch the wrong entry.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize18 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize19 precedes Localize20 because at the second digit position '1' &lt; '2'.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize19 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize19", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize20 opens the 20-series, which sorts after every 1x key because '2' &gt; '1' at
        /// the first digit.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize20 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize20", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize21 follows Localize20 by its last digit.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize21 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize21", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize22 is the highest number in this group. The single-digit keys come after it
        /// because "3" &gt; "22" when compared as text.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize22 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize22", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize3 comes after Localize22 because at the first digit '3' &gt; '2', even though 3
        /// &lt; 22 as a number.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The single-digit keys from here through Localize9 follow plain digit order, since each
        /// differs only in that one character.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize5 uses the same pattern as its neighbours: the key text is the property name,
        /// and the culture is the shared resourceCulture.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize6 is fetched anew on each read, like every getter in this class.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize7 sorts after Localize6 and before Localize8 by its single digit.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize8 is an independent key. Editing its stored text changes only this property's
        /// result.
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize9 is the last CompanyInfo key. CompanyMemberManage comes next because, ignoring
        /// case, 'I' &lt; 'M' after "Company".
        /// </summary>
        internal static string Controls_Company_CompanyInfo_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyInfo_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CompanyMemberManage keys begin here. AddFromCompany precedes AgreeJoinCompany
        /// because 'd' &lt; 'g' at the second letter.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_AddFromCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_AddFromCompany", resourceCulture);
            }
        }
        
        /// <summary>
        /// AgreeJoinCompany and LbtnAgree are separate keys. Each must be edited on its own.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_AgreeJoinCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_AgreeJoinCompany", resourceCulture);
            }
        }
        
        /// <summary>
        /// BoundField1 through BoundField4 are numbered by a single digit, so here text order and
        /// numeric order agree.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField1", resourceCulture);
            }
        }
        
        /// <summary>
        /// BoundField2 is fetched independently of BoundField1. Swapping their literals would swap
        /// the texts the properties return.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField2", resourceCulture);
            }
        }
        
        /// <summary>
        /// BoundField3 follows the same lookup pattern with its own key.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_BoundField3 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField3", resourceCulture);
            }
        }
        
        /// <summary>
        /// BoundField4 is the last numbered BoundField. EgvCompanyMember_ItemName follows because
        /// 'B' &lt; 'E'.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_BoundField4 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_BoundField4", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as written, including its prefix and the underscore before
        /// ItemName.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_EgvCompanyMember_ItemName {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_EgvCompanyMember_ItemName", resourceCulture);
            }
        }
        
        /// <summary>
        /// FailDo sorts after EgvCompanyMember_ItemName because 'E' &lt; 'F'.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_FailDo {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_FailDo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each Lbtn key is paired with a key that adds the _OnClientClick suffix. Both are
        /// separate entries, and the shorter key sorts first because it matches the longer one up
        /// to its end.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnAddToAdmin {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAddToAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        /// This suffixed key is fetched on its own. Changing the text of LbtnAddToAdmin does not
        /// change it.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnAddToAdmin_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAddToAdmin_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        /// LbtnAgree follows LbtnAddToAdmin_OnClientClick because, after "LbtnA", 'd' &lt; 'g'.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnAgree {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAgree", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _OnClientClick text for LbtnAgree is a separate lookup, returned unchanged to
        /// whatever code reads it.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnAgree_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnAgree_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        /// LbtnReject comes after LbtnAgree because 'A' &lt; 'R'. Reject, further down, is a
        /// different key without the Lbtn prefix.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnReject {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnReject", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with the other suffixed keys, this text is read through its own GetString call with
        /// the shared culture.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnReject_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnReject_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        /// LbtnRemoveFromAdmin and LbtnRemoveFromCompany differ only after "From". Admin sorts
        /// first because 'A' &lt; 'C'.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        /// This suffixed key belongs to LbtnRemoveFromAdmin. Both keys must exist for both
        /// properties to find their text.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromAdmin_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        /// LbtnRemoveFromCompany follows LbtnRemoveFromAdmin_OnClientClick because of the 'A' &lt;
        /// 'C' difference after "From".
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last suffixed Lbtn key. The plain Reject and Remove* keys come next because "Lbtn"
        /// &lt; "Re" at the first letter.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_LbtnRemoveFromCompany_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reject is a distinct key from LbtnReject. Code reading one does not see text stored
        /// under the other.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_Reject {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_Reject", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveFromAdmin and LbtnRemoveFromAdmin are separate entries with separate texts.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_RemoveFromAdmin {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_RemoveFromAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        /// RemoveFromCompany follows RemoveFromAdmin by the same 'A' &lt; 'C' rule used for the
        /// Lbtn pair.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_RemoveFromCompany {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_RemoveFromCompany", resourceCulture);
            }
        }
        
        /// <summary>
        /// TemplateField1 and TemplateField2 close the member-management group. 'R' &lt; 'T' places
        /// them after the Remove* keys.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_TemplateField1", resourceCulture);
            }
        }
        
        /// <summary>
        /// TemplateField2 is the last CompanyMemberManage key. Company_ follows because, with case
        /// ignored, '_' compares after letters.
        /// </summary>
        internal static string Controls_Company_CompanyMemberManage_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_Company_CompanyMemberManage_TemplateField2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Company_Company keys start here, numbered 1 to 20. The same text ordering applies,
        /// so Localize2 sits after Localize19.
        /// </summary>
        internal static string Controls_Company_Company_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize10 in this group is a different key from
        /// Controls_Company_CompanyInfo_Localize10. Only the full prefix tells them apart.
        /// </summary>
        internal static string Controls_Company_Company_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize11 follows Localize10 by its final digit.
        /// </summary>
        internal static string Controls_Company_Company_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize12 is looked up with the shared resourceCulture, like every key in this group.
        /// </summary>
        internal static string Controls_Company_Company_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize13 repeats the pattern: the literal equals the property name.
        /// </summary>
        internal static string Controls_Company_Company_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize14 is read fresh on each access, so its text follows any change to
        /// resourceCulture.
        /// </summary>
        internal static string Controls_Company_Company_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize15 sorts by its last digit between Localize14 and Localize16.
        /// </summary>
        internal static string Controls_Company_Company_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize16 is fetched on its own. Editing it changes no other entry.
        /// </summary>
        internal static string Controls_Company_Company_Localize16 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize17 continues the two-digit run of this group.
        /// </summary>
        internal static string Controls_Company_Company_Localize17 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize18 differs from Localize17 only in its last character. An error in that digit
        /// would return a neighbouring text instead.
        /// </summary>
        internal static string Controls_Company_Company_Localize18 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize19 is the last 1x key before Localize2, since "19" &lt; "2" when compared as
        /// text.
        /// </summary>
        internal static string Controls_Company_Company_Localize19 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize19", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize2 lands here rather than after Localize1 because its second character '\0'-less
        /// end is compared against '0'–'9' of the 1x keys only after the first digit, and '2' &gt;
        /// '1' decides first.
        /// </summary>
        internal static string Controls_Company_Company_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize20 follows Localize2 because the shorter key matches the longer one up to its
        /// end and so sorts first.
        /// </summary>
        internal static string Controls_Company_Company_Localize20 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize20", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize3 follows Localize20 because at the first digit '3' &gt; '2'.
        /// </summary>
        internal static string Controls_Company_Company_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        /// From Localize3 to Localize9 the keys differ by one digit, so text and numeric order
        /// agree.
        /// </summary>
        internal static string Controls_Company_Company_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize5 is another independent lookup with the same culture and no caching.
        /// </summary>
        internal static string Controls_Company_Company_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize6 follows Localize5 by its digit.
        /// </summary>
        internal static string Controls_Company_Company_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize7 uses its own key literal, which must match the stored entry exactly.
        /// </summary>
        internal static string Controls_Company_Company_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize8 is fetched on every read, like all the numbered keys here.
        /// </summary>
        internal static string Controls_Company_Company_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize9 is the last numbered key in this group. The Val* keys follow because 'L' &lt;
        /// 'V'.
        /// </summary>
        internal static string Controls_Company_Company_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Company_Company_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Val* keys are compared after "Val" by their next letter, so the c-keys, then the
        /// e-keys, then the r-keys appear in that order.
        /// </summary>
        internal static string Controls_Company_Company_ValcAnnualSales {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValcAnnualSales", resourceCulture);
            }
        }
        
        /// <summary>
        /// Within the Valc keys, AnnualSales precedes RegisteredCapital because 'A' &lt; 'R'.
        /// </summary>
        internal static string Controls_Company_Company_ValcRegisteredCapital {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValcRegisteredCapital", resourceCulture);
            }
        }
        
        /// <summary>
        /// ValeAddress begins the Vale keys. 'c' &lt; 'e' places them after the Valc keys.
        /// </summary>
        internal static string Controls_Company_Company_ValeAddress {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValeAddress", resourceCulture);
            }
        }
        
        /// <summary>
        /// ValeCompanyName follows ValeAddress by 'A' &lt; 'C'.
        /// </summary>
        internal static string Controls_Company_Company_ValeCompanyName {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValeCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// ValrAddress and ValeAddress are different keys despite the shared ending, so each holds
        /// its own text.
        /// </summary>
        internal static string Controls_Company_Company_ValrAddress {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValrAddress", resourceCulture);
            }
        }
        
        /// <summary>
        /// ValrCompanyName is looked up separately from ValeCompanyName.
        /// </summary>
        internal static string Controls_Company_Company_ValrCompanyName {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValrCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        /// ValrZipCode is the last Company_Company key, since 'Z' sorts last.
        /// </summary>
        internal static string Controls_Company_Company_ValrZipCode {
            get {
                return ResourceManager.GetString("Controls_Company_Company_ValrZipCode", resourceCulture);
            }
        }
        
        /// <summary>
        /// ErrMeg1 and ErrMeg2 sit under Controls_Company with no sub-group. They sort after
        /// Company_Company because 'C' &lt; 'E'.
        /// </summary>
        internal static string Controls_Company_ErrMeg1 {
            get {
                return ResourceManager.GetString("Controls_Company_ErrMeg1", resourceCulture);
            }
        }
        
        /// <summary>
        /// ErrMeg2 differs from ErrMeg1 only in the final digit.
        /// </summary>
        internal static string Controls_Company_ErrMeg2 {
            get {
                return ResourceManager.GetString("Controls_Company_ErrMeg2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ContentCharge keys begin here. "Cont" sorts after "Comp" because 'm' &lt; 'n' at the
        /// fourth letter.
        /// </summary>
        internal static string Controls_ContentCharge_LblChargeType {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_LblChargeType", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal1 through Literal4 come before LitInfoPurview because, with case ignored, "LITE"
        /// precedes "LITI" ('E' &lt; 'I').
        /// </summary>
        internal static string Controls_ContentCharge_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal2 is an independent key. Its text is not derived from Literal1.
        /// </summary>
        internal static string Controls_ContentCharge_Literal2 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal3 follows the same lookup pattern with its own literal.
        /// </summary>
        internal static string Controls_ContentCharge_Literal3 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal4 is the last numbered ContentCharge key.
        /// </summary>
        internal static string Controls_ContentCharge_Literal4 {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_Literal4", resourceCulture);
            }
        }
        
        /// <summary>
        /// LitInfoPurview follows the Literal keys by the case-insensitive 'E' &lt; 'I' rule
        /// described above.
        /// </summary>
        internal static string Controls_ContentCharge_LitInfoPurview {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_LitInfoPurview", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is kept exactly as spelled, since lookup matches the literal text.
        /// </summary>
        internal static string Controls_ContentCharge_NotExustGeneral {
            get {
                return ResourceManager.GetString("Controls_ContentCharge_NotExustGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ContentManageNavigation keys begin here, sorting after ContentCharge because 'C'
        /// &lt; 'M'.
        /// </summary>
        internal static string Controls_ContentManageNavigation_Add {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_Add", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ELnk keys are ordered by the letter after "ELnk": Archiving, ContentList,
        /// ContentRecycle, HtmlManage, Replace, SiginManage.
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkArchiving {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkArchiving", resourceCulture);
            }
        }
        
        /// <summary>
        /// ContentList precedes ContentRecycle because after "Content", 'L' &lt; 'R'.
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkContentList {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkContentList", resourceCulture);
            }
        }
        
        /// <summary>
        /// ContentRecycle is a distinct key from the ContentList entry above it.
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkContentRecycle {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkContentRecycle", resourceCulture);
            }
        }
        
        /// <summary>
        /// HtmlManage follows ContentRecycle because 'C' &lt; 'H'.
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkHtmlManage {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkHtmlManage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Replace comes after HtmlManage by 'H' &lt; 'R'.
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkReplace {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkReplace", resourceCulture);
            }
        }
        
        /// <summary>
        /// SiginManage must match its stored key exactly as spelled.
        /// </summary>
        internal static string Controls_ContentManageNavigation_ELnkSiginManage {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_ELnkSiginManage", resourceCulture);
            }
        }
        
        /// <summary>
        /// LblAddContent sorts after the ELnk keys because 'E' &lt; 'L'. It is a separate key from
        /// Add.
        /// </summary>
        internal static string Controls_ContentManageNavigation_LblAddContent {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_LblAddContent", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal1 here belongs to ContentManageNavigation and is unrelated to the ContentCharge
        /// or ContentSigin Literal keys, because the prefix is part of the key.
        /// </summary>
        internal static string Controls_ContentManageNavigation_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        /// NotExistNodes is the last key in this group, since 'N' sorts after 'L'.
        /// </summary>
        internal static string Controls_ContentManageNavigation_NotExistNodes {
            get {
                return ResourceManager.GetString("Controls_ContentManageNavigation_NotExistNodes", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ContentSigin keys Literal1 to Literal9 are single-digit, so text order equals
        /// numeric order.
        /// </summary>
        internal static string Controls_ContentSigin_Literal1 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal2 is looked up independently with the shared culture.
        /// </summary>
        internal static string Controls_ContentSigin_Literal2 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal3 follows the same pattern.
        /// </summary>
        internal static string Controls_ContentSigin_Literal3 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal4 reads its own entry on each access.
        /// </summary>
        internal static string Controls_ContentSigin_Literal4 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal4", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal5 is separate from every other Literal key.
        /// </summary>
        internal static string Controls_ContentSigin_Literal5 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal5", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal6 continues the single-digit sequence.
        /// </summary>
        internal static string Controls_ContentSigin_Literal6 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal6", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal7 has its own literal, which must match the stored entry.
        /// </summary>
        internal static string Controls_ContentSigin_Literal7 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal7", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal8 is fetched afresh on every read.
        /// </summary>
        internal static string Controls_ContentSigin_Literal8 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal8", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal9 is the last numbered ContentSigin key.
        /// </summary>
        internal static string Controls_ContentSigin_Literal9 {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_Literal9", resourceCulture);
            }
        }
        
        /// <summary>
        /// WrongParameter follows the Literal keys because 'L' &lt; 'W'.
        /// </summary>
        internal static string Controls_ContentSigin_WrongParameter {
            get {
                return ResourceManager.GetString("Controls_ContentSigin_WrongParameter", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key ends in a lowercase word, yet it sorts before BtnStopCreate: with case ignored,
        /// "BACK" &lt; "BTN" because 'A' &lt; 'T'.
        /// </summary>
        internal static string Controls_CreateHtmlProgress_back {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_back", resourceCulture);
            }
        }
        
        /// <summary>
        /// BtnStopCreate is fetched by its own key with the shared culture.
        /// </summary>
        internal static string Controls_CreateHtmlProgress_BtnStopCreate {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_BtnStopCreate", resourceCulture);
            }
        }
        
        /// <summary>
        /// JS1 to JS5 are separate keys numbered by a single digit. Each is read through its own
        /// GetString call.
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS1 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS1", resourceCulture);
            }
        }
        
        /// <summary>
        /// JS2 differs from JS1 only in the digit.
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS2 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS2", resourceCulture);
            }
        }
        
        /// <summary>
        /// JS3 continues the sequence.
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS3 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS3", resourceCulture);
            }
        }
        
        /// <summary>
        /// JS4 is independent of the other JS keys.
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS4 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS4", resourceCulture);
            }
        }
        
        /// <summary>
        /// JS5 is the last JS key. The Literal keys follow because 'J' &lt; 'L'.
        /// </summary>
        internal static string Controls_CreateHtmlProgress_JS5 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_JS5", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal1 here belongs to CreateHtmlProgress, and its full prefix keeps it apart from the
        /// other Literal1 keys.
        /// </summary>
        internal static string Controls_CreateHtmlProgress_Literal1 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_Literal1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Literal2 closes this group. Crm comes next because "Cre" &lt; "Crm" ('e' &lt; 'm').
        /// </summary>
        internal static string Controls_CreateHtmlProgress_Literal2 {
            get {
                return ResourceManager.GetString("Controls_CreateHtmlProgress_Literal2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LiaisonInformation keys run 1 to 24 and are ordered as text, so Localize2 appears
        /// after Localize19 and Localize3 after Localize24.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize10 follows Localize1 because the shorter key matches the longer one up to its
        /// end and so sorts first.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize11 follows Localize10 by its last digit.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize12 is read with the shared resourceCulture.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize13 uses a literal equal to its property name.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize14 performs a fresh lookup on every read.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize15 sorts by its last digit.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize16 is independent of its neighbours.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize16 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize17 continues the 1x run.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize17 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize18 differs from Localize17 only in its final character.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize18 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize19 precedes Localize2 because the first digit decides: '1' &lt; '2'.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize19 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize19", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize2 sits after Localize19 and before Localize20, under the same rule used in the
        /// company groups.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize20 starts the 2x run.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize20 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize20", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize21 follows by its last digit.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize21 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize21", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize22 is a separate entry.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize22 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize22", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize23 continues the 2x run.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize23 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize23", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize24 is the highest number here. Localize3 follows because '3' &gt; '2' at the
        /// first digit.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize24 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize24", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize3 to Localize9 are single-digit keys, so text and numeric order agree.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize4 is fetched on each access.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize5 uses its own key literal.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize6 follows by its digit.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize7 is looked up independently.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize8 reads with the shared culture.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize8 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize9 ends this group. PersonalInformation follows because 'L' &lt; 'P'.
        /// </summary>
        internal static string Controls_Crm_LiaisonInformation_Localize9 {
            get {
                return ResourceManager.GetString("Controls_Crm_LiaisonInformation_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        /// ListItem1 to ListItem7 come before the Localize keys because, after "L", 'i' &lt; 'o'.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem1 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem1", resourceCulture);
            }
        }
        
        /// <summary>
        /// ListItem2 is a separate key from ListItem1.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem2 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem2", resourceCulture);
            }
        }
        
        /// <summary>
        /// ListItem3 continues the single-digit run.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem3 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem3", resourceCulture);
            }
        }
        
        /// <summary>
        /// ListItem4 is read afresh on each access.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem4 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem4", resourceCulture);
            }
        }
        
        /// <summary>
        /// ListItem5 uses its own literal.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem5 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem5", resourceCulture);
            }
        }
        
        /// <summary>
        /// ListItem6 is independent of the others.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem6 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem6", resourceCulture);
            }
        }
        
        /// <summary>
        /// ListItem7 is the last ListItem key.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_ListItem7 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_ListItem7", resourceCulture);
            }
        }
        
        /// <summary>
        /// The PersonalInformation Localize keys run 1 to 15, so Localize2 appears after
        /// Localize15.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize1 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize10 follows Localize1 because the shorter key matches the longer one up to its
        /// end and so sorts first.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize10 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize11 follows by its last digit.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize11 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize12 is read with the shared culture.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize12 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize13 repeats the literal-equals-name pattern.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize13 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize14 is a fresh lookup each time.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize14 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize15 is the last two-digit key, so Localize2 follows it.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize15 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize2 comes after Localize15 because at the first digit '2' &gt; '1'.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize2 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize3 continues the single-digit run.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize3 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize4 is looked up independently.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize4 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize5 has its own key literal.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize5 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize6 follows by its digit.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize6 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        /// Localize7 is the last property in this class and follows the same pattern as all the
        /// others: no setter, no stored value, and a lookup by its exact name using the shared
        /// culture.
        /// </summary>
        internal static string Controls_Crm_PersonalInformation_Localize7 {
            get {
                return ResourceManager.GetString("Controls_Crm_PersonalInformation_Localize7", resourceCulture);
            }
        }
    }
}
