namespace Resources {
    internal partial class DynamicPageResources {
        
        internal static string User_Shop_Product_ListItem10 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem10", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem11 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem11", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem12 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem12", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem13 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem13", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem2 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem2", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem3 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem3", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem4 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem4", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem5 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem5", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem6 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem6", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem7 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem7", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem8 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem8", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ListItem9 {
            get {
                return ResourceManager.GetString("User_Shop_Product_ListItem9", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize02 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize02", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize1 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize1", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_Localize10 {
            get {
                return ResourceManager.GetString("User_Shop_Product_Localize10", resourceCulture);
            }
        }
        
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
        
        internal static string User_Shop_Product_ModifyFailure {
            get {
                return ResourceManager.GetString("User_Shop_Product_ModifyFailure", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_ModifySuccess {
            get {
                return ResourceManager.GetString("User_Shop_Product_ModifySuccess", resourceCulture);
            }
        }
        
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
        
        internal static string User_Shop_Product_ProductNumErr {
            get {
                return ResourceManager.GetString("User_Shop_Product_ProductNumErr", resourceCulture);
            }
        }
        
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
        
        internal static string User_Shop_Product_ValrProductName {
            get {
                return ResourceManager.GetString("User_Shop_Product_ValrProductName", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_VpnumPrice {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_VpnumPrice_Agent {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice_Agent", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_VpnumPrice_Market {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice_Market", resourceCulture);
            }
        }
        
        internal static string User_Shop_Product_VpnumPrice_Member {
            get {
                return ResourceManager.GetString("User_Shop_Product_VpnumPrice_Member", resourceCulture);
            }
        }
        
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
        
        internal static string User_Shop_ShowOrder_BtnAgentPayment_OnClientClick {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnAgentPayment_OnClientClick", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_BtnCancelOrder {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnCancelOrder", resourceCulture);
            }
        }
        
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
        
        internal static string User_Shop_ShowOrder_BtnReceived {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_BtnReceived", resourceCulture);
            }
        }
        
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
        
        internal static string User_Shop_ShowOrder_MsgChoose {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_MsgChoose", resourceCulture);
            }
        }
        
        internal static string User_Shop_ShowOrder_NofindOrder {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_NofindOrder", resourceCulture);
            }
        }
        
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
        
        internal static string User_Shop_ShowOrder_SucessPay {
            get {
                return ResourceManager.GetString("User_Shop_ShowOrder_SucessPay", resourceCulture);
            }
        }
        
        internal static string User_Shop_SumMoney {
            get {
                return ResourceManager.GetString("User_Shop_SumMoney", resourceCulture);
            }
        }
        
        internal static string User_Shop_UpdateVirtualProduct {
            get {
                return ResourceManager.GetString("User_Shop_UpdateVirtualProduct", resourceCulture);
            }
        }
        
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
        
        internal static string User_Shop_Wholesale_ErrorPurview {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_Shop_Wholesale_ListItem1 {
            get {
                return ResourceManager.GetString("User_Shop_Wholesale_ListItem1", resourceCulture);
            }
        }
        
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
    }
}
