namespace Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SiteMapPathResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SiteMapPathResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.SiteMapPathResources", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddressArea {
            get {
                return ResourceManager.GetString("AddressArea", resourceCulture);
            }
        }
        
        internal static string AddressConsigneeName {
            get {
                return ResourceManager.GetString("AddressConsigneeName", resourceCulture);
            }
        }
        
        internal static string AddressHomePhone {
            get {
                return ResourceManager.GetString("AddressHomePhone", resourceCulture);
            }
        }
        
        internal static string AddressMobile {
            get {
                return ResourceManager.GetString("AddressMobile", resourceCulture);
            }
        }
        
        internal static string AddressStreet {
            get {
                return ResourceManager.GetString("AddressStreet", resourceCulture);
            }
        }
        
        internal static string AddressUserName {
            get {
                return ResourceManager.GetString("AddressUserName", resourceCulture);
            }
        }
        
        internal static string AddressZipCode {
            get {
                return ResourceManager.GetString("AddressZipCode", resourceCulture);
            }
        }
        
        internal static string ADIntro {
            get {
                return ResourceManager.GetString("ADIntro", resourceCulture);
            }
        }
        
        internal static string ADManageIntro {
            get {
                return ResourceManager.GetString("ADManageIntro", resourceCulture);
            }
        }
        
        internal static string ADManageName {
            get {
                return ResourceManager.GetString("ADManageName", resourceCulture);
            }
        }
        
        internal static string AdministratorManageFrontUser {
            get {
                return ResourceManager.GetString("AdministratorManageFrontUser", resourceCulture);
            }
        }
        
        internal static string AdministratorManageID {
            get {
                return ResourceManager.GetString("AdministratorManageID", resourceCulture);
            }
        }
        
        internal static string AdministratorManageName {
            get {
                return ResourceManager.GetString("AdministratorManageName", resourceCulture);
            }
        }
        
        internal static string AdministratorManageSearch {
            get {
                return ResourceManager.GetString("AdministratorManageSearch", resourceCulture);
            }
        }
        
        internal static string ADName {
            get {
                return ResourceManager.GetString("ADName", resourceCulture);
            }
        }
        
        internal static string ADZoneIntro {
            get {
                return ResourceManager.GetString("ADZoneIntro", resourceCulture);
            }
        }
        
        internal static string ADZoneName {
            get {
                return ResourceManager.GetString("ADZoneName", resourceCulture);
            }
        }
        
        internal static string AuthorManageAddress {
            get {
                return ResourceManager.GetString("AuthorManageAddress", resourceCulture);
            }
        }
        
        internal static string AuthorManageIntro {
            get {
                return ResourceManager.GetString("AuthorManageIntro", resourceCulture);
            }
        }
        
        internal static string AuthorManageName {
            get {
                return ResourceManager.GetString("AuthorManageName", resourceCulture);
            }
        }
        
        internal static string AuthorManagePhone {
            get {
                return ResourceManager.GetString("AuthorManagePhone", resourceCulture);
            }
        }
        
        internal static string AuthorManageSearch {
            get {
                return ResourceManager.GetString("AuthorManageSearch", resourceCulture);
            }
        }
        
        internal static string CardsSearch {
            get {
                return ResourceManager.GetString("CardsSearch", resourceCulture);
            }
        }
        
        internal static string ClientID {
            get {
                return ResourceManager.GetString("ClientID", resourceCulture);
            }
        }
        
        internal static string ClientManageAddress {
            get {
                return ResourceManager.GetString("ClientManageAddress", resourceCulture);
            }
        }
        
        internal static string ClientManageEmail {
            get {
                return ResourceManager.GetString("ClientManageEmail", resourceCulture);
            }
        }
        
        internal static string ClientManageID {
            get {
                return ResourceManager.GetString("ClientManageID", resourceCulture);
            }
        }
        
        internal static string ClientManageName {
            get {
                return ResourceManager.GetString("ClientManageName", resourceCulture);
            }
        }
        
        internal static string ClientManageOfficePhone {
            get {
                return ResourceManager.GetString("ClientManageOfficePhone", resourceCulture);
            }
        }
        
        internal static string ClientManagePhone {
            get {
                return ResourceManager.GetString("ClientManagePhone", resourceCulture);
            }
        }
        
        internal static string ClientManageQQ {
            get {
                return ResourceManager.GetString("ClientManageQQ", resourceCulture);
            }
        }
        
        internal static string ClientManageRemark {
            get {
                return ResourceManager.GetString("ClientManageRemark", resourceCulture);
            }
        }
        
        internal static string ClientManageZJName {
            get {
                return ResourceManager.GetString("ClientManageZJName", resourceCulture);
            }
        }
        
        internal static string ClientName {
            get {
                return ResourceManager.GetString("ClientName", resourceCulture);
            }
        }
        
        internal static string CompanyManageAddress {
            get {
                return ResourceManager.GetString("CompanyManageAddress", resourceCulture);
            }
        }
        
        internal static string CompanyManageCity {
            get {
                return ResourceManager.GetString("CompanyManageCity", resourceCulture);
            }
        }
        
        internal static string CompanyManageCompanyName {
            get {
                return ResourceManager.GetString("CompanyManageCompanyName", resourceCulture);
            }
        }
        
        internal static string CompanyManageFax {
            get {
                return ResourceManager.GetString("CompanyManageFax", resourceCulture);
            }
        }
        
        internal static string CompanyManagePhone {
            get {
                return ResourceManager.GetString("CompanyManagePhone", resourceCulture);
            }
        }
        
        internal static string CompanyManageProvince {
            get {
                return ResourceManager.GetString("CompanyManageProvince", resourceCulture);
            }
        }
        
        internal static string CompanyManageSearch {
            get {
                return ResourceManager.GetString("CompanyManageSearch", resourceCulture);
            }
        }
        
        internal static string ComplainClientID {
            get {
                return ResourceManager.GetString("ComplainClientID", resourceCulture);
            }
        }
        
        internal static string ComplainClientName {
            get {
                return ResourceManager.GetString("ComplainClientName", resourceCulture);
            }
        }
        
        internal static string ComplainDate {
            get {
                return ResourceManager.GetString("ComplainDate", resourceCulture);
            }
        }
        
        internal static string ComplainManageSearch {
            get {
                return ResourceManager.GetString("ComplainManageSearch", resourceCulture);
            }
        }
        
        internal static string ConsignmentListSearch {
            get {
                return ResourceManager.GetString("ConsignmentListSearch", resourceCulture);
            }
        }
        
        internal static string ContacterID {
            get {
                return ResourceManager.GetString("ContacterID", resourceCulture);
            }
        }
        
        internal static string ContacterManageID {
            get {
                return ResourceManager.GetString("ContacterManageID", resourceCulture);
            }
        }
        
        internal static string ContacterManageName {
            get {
                return ResourceManager.GetString("ContacterManageName", resourceCulture);
            }
        }
        
        internal static string ContacterName {
            get {
                return ResourceManager.GetString("ContacterName", resourceCulture);
            }
        }
        
        internal static string CouponNum {
            get {
                return ResourceManager.GetString("CouponNum", resourceCulture);
            }
        }
        
        internal static string CouponTitle {
            get {
                return ResourceManager.GetString("CouponTitle", resourceCulture);
            }
        }
        
        internal static string CouponUserName {
            get {
                return ResourceManager.GetString("CouponUserName", resourceCulture);
            }
        }
        
        internal static string DeliverClientName {
            get {
                return ResourceManager.GetString("DeliverClientName", resourceCulture);
            }
        }
        
        internal static string DeliverConsignee {
            get {
                return ResourceManager.GetString("DeliverConsignee", resourceCulture);
            }
        }
        
        internal static string DeliverDate {
            get {
                return ResourceManager.GetString("DeliverDate", resourceCulture);
            }
        }
        
        internal static string DeliverDealer {
            get {
                return ResourceManager.GetString("DeliverDealer", resourceCulture);
            }
        }
        
        internal static string DeliverExpressageCompany {
            get {
                return ResourceManager.GetString("DeliverExpressageCompany", resourceCulture);
            }
        }
        
        internal static string DeliverExpressageNum {
            get {
                return ResourceManager.GetString("DeliverExpressageNum", resourceCulture);
            }
        }
        
        internal static string DeliverUserName {
            get {
                return ResourceManager.GetString("DeliverUserName", resourceCulture);
            }
        }
        
        internal static string ErrorDate {
            get {
                return ResourceManager.GetString("ErrorDate", resourceCulture);
            }
        }
        
        internal static string InfoID {
            get {
                return ResourceManager.GetString("InfoID", resourceCulture);
            }
        }
        
        internal static string InvoiceClientName {
            get {
                return ResourceManager.GetString("InvoiceClientName", resourceCulture);
            }
        }
        
        internal static string InvoiceDate {
            get {
                return ResourceManager.GetString("InvoiceDate", resourceCulture);
            }
        }
        
        internal static string InvoiceDealer {
            get {
                return ResourceManager.GetString("InvoiceDealer", resourceCulture);
            }
        }
        
        internal static string LinkAddress {
            get {
                return ResourceManager.GetString("LinkAddress", resourceCulture);
            }
        }
        
        internal static string LinkTarget {
            get {
                return ResourceManager.GetString("LinkTarget", resourceCulture);
            }
        }
        
        internal static string LogManagerTitle {
            get {
                return ResourceManager.GetString("LogManagerTitle", resourceCulture);
            }
        }
        
        internal static string LogManagerUserIP {
            get {
                return ResourceManager.GetString("LogManagerUserIP", resourceCulture);
            }
        }
        
        internal static string LogManagerUserName {
            get {
                return ResourceManager.GetString("LogManagerUserName", resourceCulture);
            }
        }
        
        internal static string NormalKeyword {
            get {
                return ResourceManager.GetString("NormalKeyword", resourceCulture);
            }
        }
        
        internal static string OrderDateAndTime {
            get {
                return ResourceManager.GetString("OrderDateAndTime", resourceCulture);
            }
        }
        
        internal static string OrderFeedbackManageClientName {
            get {
                return ResourceManager.GetString("OrderFeedbackManageClientName", resourceCulture);
            }
        }
        
        internal static string OrderFeedbackManageOrderID {
            get {
                return ResourceManager.GetString("OrderFeedbackManageOrderID", resourceCulture);
            }
        }
        
        internal static string OrderFeedbackManageUserName {
            get {
                return ResourceManager.GetString("OrderFeedbackManageUserName", resourceCulture);
            }
        }
        
        internal static string OrderManageSearch {
            get {
                return ResourceManager.GetString("OrderManageSearch", resourceCulture);
            }
        }
        
        internal static string PaymentLog {
            get {
                return ResourceManager.GetString("PaymentLog", resourceCulture);
            }
        }
        
        internal static string PaymentLogManageSearch {
            get {
                return ResourceManager.GetString("PaymentLogManageSearch", resourceCulture);
            }
        }
        
        internal static string ProducerManage {
            get {
                return ResourceManager.GetString("ProducerManage", resourceCulture);
            }
        }
        
        internal static string RegionArea {
            get {
                return ResourceManager.GetString("RegionArea", resourceCulture);
            }
        }
        
        internal static string RegionAreaCode {
            get {
                return ResourceManager.GetString("RegionAreaCode", resourceCulture);
            }
        }
        
        internal static string RegionCity {
            get {
                return ResourceManager.GetString("RegionCity", resourceCulture);
            }
        }
        
        internal static string RegionManageArea {
            get {
                return ResourceManager.GetString("RegionManageArea", resourceCulture);
            }
        }
        
        internal static string RegionManageAreaCode {
            get {
                return ResourceManager.GetString("RegionManageAreaCode", resourceCulture);
            }
        }
        
        internal static string RegionManageCity {
            get {
                return ResourceManager.GetString("RegionManageCity", resourceCulture);
            }
        }
        
        internal static string RegionManagePostCode {
            get {
                return ResourceManager.GetString("RegionManagePostCode", resourceCulture);
            }
        }
        
        internal static string RegionManageProvince {
            get {
                return ResourceManager.GetString("RegionManageProvince", resourceCulture);
            }
        }
        
        internal static string RegionPostCode {
            get {
                return ResourceManager.GetString("RegionPostCode", resourceCulture);
            }
        }
        
        internal static string RegionProvince {
            get {
                return ResourceManager.GetString("RegionProvince", resourceCulture);
            }
        }
        
        internal static string ReplaceContent {
            get {
                return ResourceManager.GetString("ReplaceContent", resourceCulture);
            }
        }
        
        internal static string ReplaceTarget {
            get {
                return ResourceManager.GetString("ReplaceTarget", resourceCulture);
            }
        }
        
        internal static string SaleList {
            get {
                return ResourceManager.GetString("SaleList", resourceCulture);
            }
        }
        
        internal static string SchoolId {
            get {
                return ResourceManager.GetString("SchoolId", resourceCulture);
            }
        }
        
        internal static string SearchKeyword {
            get {
                return ResourceManager.GetString("SearchKeyword", resourceCulture);
            }
        }
        
        internal static string ServiceManageSearch {
            get {
                return ResourceManager.GetString("ServiceManageSearch", resourceCulture);
            }
        }
        
        internal static string ServiceSearch {
            get {
                return ResourceManager.GetString("ServiceSearch", resourceCulture);
            }
        }
        
        internal static string SourceManageAddress {
            get {
                return ResourceManager.GetString("SourceManageAddress", resourceCulture);
            }
        }
        
        internal static string SourceManageContacter {
            get {
                return ResourceManager.GetString("SourceManageContacter", resourceCulture);
            }
        }
        
        internal static string SourceManageIntro {
            get {
                return ResourceManager.GetString("SourceManageIntro", resourceCulture);
            }
        }
        
        internal static string SourceManageName {
            get {
                return ResourceManager.GetString("SourceManageName", resourceCulture);
            }
        }
        
        internal static string SourceManageSourcePhone {
            get {
                return ResourceManager.GetString("SourceManageSourcePhone", resourceCulture);
            }
        }
        
        internal static string StockFormNum {
            get {
                return ResourceManager.GetString("StockFormNum", resourceCulture);
            }
        }
        
        internal static string StockInputDate {
            get {
                return ResourceManager.GetString("StockInputDate", resourceCulture);
            }
        }
        
        internal static string StockInputPerson {
            get {
                return ResourceManager.GetString("StockInputPerson", resourceCulture);
            }
        }
        
        internal static string SurveyManageSearch {
            get {
                return ResourceManager.GetString("SurveyManageSearch", resourceCulture);
            }
        }
        
        internal static string SurveySearch {
            get {
                return ResourceManager.GetString("SurveySearch", resourceCulture);
            }
        }
        
        internal static string TitleText {
            get {
                return ResourceManager.GetString("TitleText", resourceCulture);
            }
        }
        
        internal static string TrademarkManageSearch {
            get {
                return ResourceManager.GetString("TrademarkManageSearch", resourceCulture);
            }
        }
        
        internal static string TransferLogSearch {
            get {
                return ResourceManager.GetString("TransferLogSearch", resourceCulture);
            }
        }
        
        internal static string UserIPText {
            get {
                return ResourceManager.GetString("UserIPText", resourceCulture);
            }
        }
        
        internal static string UserNameText {
            get {
                return ResourceManager.GetString("UserNameText", resourceCulture);
            }
        }
        
        internal static string ValidLogConsumeTime {
            get {
                return ResourceManager.GetString("ValidLogConsumeTime", resourceCulture);
            }
        }
        
        internal static string ValidLogSearch {
            get {
                return ResourceManager.GetString("ValidLogSearch", resourceCulture);
            }
        }
        
        internal static string ValidLogUserName {
            get {
                return ResourceManager.GetString("ValidLogUserName", resourceCulture);
            }
        }
    }
}
