namespace Resources {
    internal partial class DynamicPageResources {
        
        /// <summary>
        /// Every property in this class is a read-only view of a single resource entry. The string
        /// passed to GetString must match the resource name exactly, and by default ResourceManager
        /// compares names case-sensitively. If only the property is renamed, lookups keep working.
        /// If only the string is renamed, the property starts returning null.
        /// </summary>
        internal static string User_Shop_Product_Localize1 {
            get {
                // The lookup runs again on every read, and nothing is cached in this class. When
                // resourceCulture is null, ResourceManager uses the calling thread's
                // CurrentUICulture. In ASP.NET that culture belongs to the current request, so two
                // requests can get different texts from the same property.
                return ResourceManager.GetString("User_Shop_Product_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Members are listed in ordinal key order, so Localize10 and Localize100 come before
        /// Localize2. New keys should go in at their ordinal position so the class and the resource
        /// file stay easy to compare.
        /// </summary>
        internal static string User_Shop_Product_Localize10 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        /// If a key is absent from the requested culture, ResourceManager walks up to the parent
        /// culture and then to the neutral resources. It returns null only when every level lacks
        /// the key, and callers are not protected from that null.
        /// </summary>
        internal static string User_Shop_Product_Localize100 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize100", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize101 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize101", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize102 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize102", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize103 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize103", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize104 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize104", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize105 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize105", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize106 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize106", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize107 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize107", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize108 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize108", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize11 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize110 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize110", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize111 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize111", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize112 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize112", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize12 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize13 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize13", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize14 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize14", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize15 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize15", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize16 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize16", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize17 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is named by a number, like the rest of the group. Its number says nothing about
        /// the text or about where it appears on the page, so it should be traced through its
        /// callers before it is reused.
        /// </summary>
        internal static string User_Shop_Product_Localize179 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize179", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize18 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize18", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize19 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize19", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize20 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize20", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize21 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize21", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize22 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize22", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize23 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize23", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize24 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize24", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize25 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize25", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize26 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize26", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize27 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize27", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize28 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize28", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize29 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize29", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize30 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize30", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize31 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize31", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize32 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize32", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize33 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize33", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize34 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize34", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize35 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize35", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize36 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize36", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize37 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize37", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize38 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize38", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize4 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys in this group are independent lookups. If a translation is missing for one number,
        /// it falls back through the culture chain on its own and never borrows the text of a
        /// neighbouring number.
        /// </summary>
        internal static string User_Shop_Product_Localize41 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize41", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize42 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize42", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize43 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize43", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize44 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize44", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize45 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize45", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize46 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize46", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize47 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize47", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize48 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize48", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize49 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize49", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize5 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize50 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize50", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize51 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize51", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize52 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize52", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize54 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize54", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize55 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize55", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize56 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize56", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize57 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize57", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize58 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize58", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize59 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize59", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize6 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize60 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize60", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize61 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize61", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize62 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize62", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize63 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize63", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize64 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize64", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize65 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize65", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize66 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize66", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize67 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize67", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize68 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize68", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize69 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize69", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize7 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize70 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize70", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize71 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize71", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize72 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize72", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize73 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize73", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize74 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize74", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize75 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize75", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize76 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize76", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize77 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize77", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize78 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize78", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize79 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize79", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize8 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize80 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize80", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize81 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize81", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize82 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize82", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize83 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize83", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize84 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize84", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize85 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize85", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize86 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize86", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize87 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize87", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize88 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize88", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize89 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize89", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize9 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize9", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize90 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize90", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize91 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize91", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize92 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize92", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize93 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize93", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize94 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize94", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize95 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize95", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize96 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize96", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize97 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize97", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize98 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize98", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize99 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize99", resourceCulture);
            }
        }
        
        /// <summary>
        /// ModifyFailure and ModifySuccess are separate entries. A culture file that translates
        /// only one of them shows one outcome localized and the other in the fallback language.
        /// </summary>
        internal static string User_Shop_Product_ModifyFailure {
            get {
                return ResourceManager.GetString("User_Shop_Product_ModifyFailure", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the success counterpart of ModifyFailure. Any change to the key name has to be
        /// repeated in every culture's resource file, or that culture silently falls back to the
        /// neutral text.
        /// </summary>
        internal static string User_Shop_Product_ModifySuccess {
            get {
                return ResourceManager.GetString("User_Shop_Product_ModifySuccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing digit is part of the key itself, not an index. No code here picks NodeType
        /// or SpecialType entries by number.
        /// </summary>
        internal static string User_Shop_Product_NodeType1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_NodeType1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Producer {
            get {
                return ResourceManager.GetString("User_Shop_Product_Producer", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a lookup like the others. Whatever wording it returns, nothing in this class
        /// validates product numbers.
        /// </summary>
        internal static string User_Shop_Product_ProductNumErr {
            get {
                return ResourceManager.GetString("User_Shop_Product_ProductNumErr", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is named after a validator control. This property only supplies the text, and
        /// whether the field is actually required is decided wherever the validator is declared.
        /// </summary>
        internal static string User_Shop_Product_RequiredFieldValidator1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_RequiredFieldValidator1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_SpecialType1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_SpecialType1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Trademark {
            get {
                return ResourceManager.GetString("User_Shop_Product_Trademark", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as spelled. Correcting the spelling in the property or the
        /// string alone breaks the match with the resource file.
        /// </summary>
        internal static string User_Shop_Product_ValrProductName {
            get {
                return ResourceManager.GetString("User_Shop_Product_ValrProductName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The base VpnumPrice key has three sibling keys, one each for Agent, Market and Member.
        /// Each one is fetched on its own. A missing tier text does not fall back to this base key;
        /// it falls back only through the culture chain.
        /// </summary>
        internal static string User_Shop_Product_VpnumPrice {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry covers the Agent tier. It must exist under this exact name in each culture
        /// file for that tier to show localized text.
        /// </summary>
        internal static string User_Shop_Product_VpnumPrice_Agent {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice_Agent", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry covers the Market tier and follows the same rule as the other tier keys:
        /// there is no fallback to VpnumPrice.
        /// </summary>
        internal static string User_Shop_Product_VpnumPrice_Market {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice_Market", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry covers the Member tier. Removing it from a culture file makes the property
        /// fall back to the parent culture's text, or return null if no level defines it.
        /// </summary>
        internal static string User_Shop_Product_VpnumPrice_Member {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice_Member", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ShowDownload keys form their own group within the class. They share nothing with the
        /// ShowOrder download button text below.
        /// </summary>
        internal static string User_Shop_ShowDownload_DropDownload {
            get {
                return ResourceManager.GetString("User_Shop_ShowDownload_DropDownload", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowDownload_MsgDownload {
            get {
                return ResourceManager.GetString("User_Shop_ShowDownload_MsgDownload", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_AllModel {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_AllModel", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ShowOrder Btn keys supply button captions only. Which buttons are visible for an
        /// order is not decided here.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnAddPayment {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnAddPayment", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnAgentPayment {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnAgentPayment", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is named for a button's OnClientClick property. Web Forms renders that property
        /// as client-side script, so a translation placed there must remain valid script. Quotes or
        /// line breaks in the text can break the click handler.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnAgentPayment_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnAgentPayment_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        /// The caption and the OnClientClick text for this button are two separate keys.
        /// Translating one does not translate the other.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnCancelOrder {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnCancelOrder", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the script text for the cancel button. The script-validity rule from the agent
        /// payment entry applies here too.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnCancelOrder_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnCancelOrder_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnDownLoad {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnDownLoad", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as spelled. The string and the resource entry have to change
        /// together.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnFeedball {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnFeedball", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnGetCard {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnGetCard", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnPayOnline {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnPayOnline", resourceCulture);
            }
        }
        
        /// <summary>
        /// The caption and the script text for the Received button are separate entries and are
        /// translated separately.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnReceived {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnReceived", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is script text for the Received button. Translations must stay valid client script
        /// when assigned to OnClientClick.
        /// </summary>
        internal static string User_Shop_ShowOrder_BtnReceived_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnReceived_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnRemitted {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnRemitted", resourceCulture);
            }
        }
        
        /// <summary>
        /// ShowOrder Localize1 through Localize9 are independent entries. The numbers carry no
        /// order that this class depends on.
        /// </summary>
        internal static string User_Shop_ShowOrder_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize3 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize3", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize4 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize4", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize5 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize5", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize6 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize6", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize7 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize7", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize8 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize8", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_Localize9 {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a plain text lookup. Any selection check that shows this message lives in the
        /// calling page.
        /// </summary>
        internal static string User_Shop_ShowOrder_MsgChoose {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_MsgChoose", resourceCulture);
            }
        }
        
        /// <summary>
        /// A null return here means the key is missing in every culture level, not that an order
        /// lookup failed.
        /// </summary>
        internal static string User_Shop_ShowOrder_NofindOrder {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_NofindOrder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Several page groups have their own Page key. Each is a separate entry, so changing one
        /// does not change the others.
        /// </summary>
        internal static string User_Shop_ShowOrder_Page {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_Page", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_ShowOrder {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_ShowOrder", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_SuccessCancelOrder {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_SuccessCancelOrder", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as spelled, matching its resource entry. It is unrelated to
        /// SuccessCancelOrder except by name.
        /// </summary>
        internal static string User_Shop_ShowOrder_SucessPay {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_SucessPay", resourceCulture);
            }
        }
        
        /// <summary>
        /// Unlike its neighbours, this key has no page segment in its name. A search for ShowOrder
        /// or Product keys does not find it.
        /// </summary>
        internal static string User_Shop_SumMoney {
            get {
                return ResourceManager.GetString("User_Shop_SumMoney", resourceCulture);
            }
        }
        
        /// <summary>
        /// BoundField and TemplateField keys are named after grid column kinds. They supply text
        /// only and do not bind any data.
        /// </summary>
        internal static string User_Shop_Wholesale_BoundField1 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_BoundField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_BoundField2 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_BoundField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_BtnBuy {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_BtnBuy", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_BtnSearch {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_BtnSearch", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the FriendGroupManage ErrorPurview key share a suffix but are different
        /// entries. Each culture file needs both.
        /// </summary>
        internal static string User_Shop_Wholesale_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ErrorPurview", resourceCulture);
            }
        }
        
        /// <summary>
        /// Wholesale ListItem keys run from 1 to 12 and are listed in ordinal order, so 10, 11 and
        /// 12 come before 2. The list control's item order comes from wherever the items are
        /// declared, not from this class.
        /// </summary>
        internal static string User_Shop_Wholesale_ListItem1 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each ListItem number is a separate lookup. A missing translation for one item does not
        /// affect the others.
        /// </summary>
        internal static string User_Shop_Wholesale_ListItem10 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem10", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem11 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem12 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem2 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem3 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem4 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem5 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem6 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem7 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem8 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem9 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem9", resourceCulture);
            }
        }
        
        /// <summary>
        /// These two Localize keys are specific to the Wholesale page. They are independent of the
        /// Product and ShowOrder Localize keys with the same numbers.
        /// </summary>
        internal static string User_Shop_Wholesale_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_Localize2 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_Localize2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_Page {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_Page", resourceCulture);
            }
        }
        
        /// <summary>
        /// TemplateField1 through TemplateField7 are separate entries. Adding a grid column needs a
        /// new key both here and in every culture file.
        /// </summary>
        internal static string User_Shop_Wholesale_TemplateField1 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField2 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField3 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField4 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField5 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField6 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_TemplateField7 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_TemplateField7", resourceCulture);
            }
        }
        
        /// <summary>
        /// The friend group keys come in two groups: FriendGroupManage and FriendGroup, which has
        /// no Manage segment. A rename has to keep each prefix as it is.
        /// </summary>
        internal static string User_UserFriend_FriendGroupManage_Err {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroupManage_Err", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroupManage_ErrorPurview {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroupManage_ErrorPurview", resourceCulture);
            }
        }
        
        /// <summary>
        /// Deletion messages come in two entries, NoDeleteFriendUser and SuccessDeleteFriendUser.
        /// Each needs a translation in every culture, or that outcome falls back on its own.
        /// </summary>
        internal static string User_UserFriend_FriendGroupManage_NoDeleteFriendUser {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroupManage_NoDeleteFriendUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroupManage_SuccessDeleteFriendUser {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroupManage_SuccessDeleteFriendUser", resourceCulture);
            }
        }
        
        /// <summary>
        /// ErrDataBase and ErrMsgDataBase are distinct keys with similar names. Swapping the
        /// strings swaps the texts shown without any error.
        /// </summary>
        internal static string User_UserFriend_FriendGroup_ErrDataBase {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_ErrDataBase", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last entry in the group. New keys that sort after it in ordinal order belong
        /// below this line.
        /// </summary>
        internal static string User_UserFriend_FriendGroup_ErrMsgDataBase {
            get {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_ErrMsgDataBase", resourceCulture);
            }
        }
    }
}
