namespace Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class EnumResources
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EnumResources()
        {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.EnumResources", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        internal static string ADZoneType_Banner
        {
            get
            {
                return ResourceManager.GetString("ADZoneType_Banner", resourceCulture);
            }
        }
        
        internal static string ADZoneType_Code
        {
            get
            {
                return ResourceManager.GetString("ADZoneType_Code", resourceCulture);
            }
        }
        
        internal static string ADZoneType_Couplet
        {
            get
            {
                return ResourceManager.GetString("ADZoneType_Couplet", resourceCulture);
            }
        }
        
        internal static string ADZoneType_Fixed
        {
            get
            {
                return ResourceManager.GetString("ADZoneType_Fixed", resourceCulture);
            }
        }
        
        internal static string ADZoneType_Float
        {
            get
            {
                return ResourceManager.GetString("ADZoneType_Float", resourceCulture);
            }
        }
        
        internal static string ADZoneType_Move
        {
            get
            {
                return ResourceManager.GetString("ADZoneType_Move", resourceCulture);
            }
        }
        
        internal static string ADZoneType_Pop
        {
            get
            {
                return ResourceManager.GetString("ADZoneType_Pop", resourceCulture);
            }
        }
        
        internal static string ContacterType_EnterpriceMainContacter
        {
            get
            {
                return ResourceManager.GetString("ContacterType_EnterpriceMainContacter", resourceCulture);
            }
        }
        
        internal static string ContacterType_EnterpriceSecondContacter
        {
            get
            {
                return ResourceManager.GetString("ContacterType_EnterpriceSecondContacter", resourceCulture);
            }
        }
        
        internal static string ContacterType_Persional
        {
            get
            {
                return ResourceManager.GetString("ContacterType_Persional", resourceCulture);
            }
        }
        
        internal static string DeliverStatus_Consignment
        {
            get
            {
                return ResourceManager.GetString("DeliverStatus_Consignment", resourceCulture);
            }
        }
        
        internal static string DeliverStatus_Preparative
        {
            get
            {
                return ResourceManager.GetString("DeliverStatus_Preparative", resourceCulture);
            }
        }
        
        internal static string DeliverStatus_SignIn
        {
            get
            {
                return ResourceManager.GetString("DeliverStatus_SignIn", resourceCulture);
            }
        }
        
        internal static string GroupType_Agent
        {
            get
            {
                return ResourceManager.GetString("GroupType_Agent", resourceCulture);
            }
        }
        
        internal static string GroupType_Register
        {
            get
            {
                return ResourceManager.GetString("GroupType_Register", resourceCulture);
            }
        }
        
        internal static string LogCategory_ExceedAuthority
        {
            get
            {
                return ResourceManager.GetString("LogCategory_ExceedAuthority", resourceCulture);
            }
        }
        
        internal static string LogCategory_Exception
        {
            get
            {
                return ResourceManager.GetString("LogCategory_Exception", resourceCulture);
            }
        }
        
        internal static string LogCategory_LoginFailure
        {
            get
            {
                return ResourceManager.GetString("LogCategory_LoginFailure", resourceCulture);
            }
        }
        
        internal static string LogCategory_LoginOk
        {
            get
            {
                return ResourceManager.GetString("LogCategory_LoginOk", resourceCulture);
            }
        }
        
        internal static string LogCategory_LogOut
        {
            get
            {
                return ResourceManager.GetString("LogCategory_LogOut", resourceCulture);
            }
        }
        
        internal static string LogCategory_None
        {
            get
            {
                return ResourceManager.GetString("LogCategory_None", resourceCulture);
            }
        }
        
        internal static string LogPriority_High
        {
            get
            {
                return ResourceManager.GetString("LogPriority_High", resourceCulture);
            }
        }
        
        internal static string LogPriority_Highest
        {
            get
            {
                return ResourceManager.GetString("LogPriority_Highest", resourceCulture);
            }
        }
        
        internal static string LogPriority_Low
        {
            get
            {
                return ResourceManager.GetString("LogPriority_Low", resourceCulture);
            }
        }
        
        internal static string LogPriority_Lowest
        {
            get
            {
                return ResourceManager.GetString("LogPriority_Lowest", resourceCulture);
            }
        }
        
        internal static string LogPriority_Normal
        {
            get
            {
                return ResourceManager.GetString("LogPriority_Normal", resourceCulture);
            }
        }
        
        internal static string MessageTitle_Deliver
        {
            get
            {
                return ResourceManager.GetString("MessageTitle_Deliver", resourceCulture);
            }
        }
        
        internal static string MessageTitle_OrderConfirm
        {
            get
            {
                return ResourceManager.GetString("MessageTitle_OrderConfirm", resourceCulture);
            }
        }
        
        internal static string MessageTitle_OrderInvoiceAdd
        {
            get
            {
                return ResourceManager.GetString("MessageTitle_OrderInvoiceAdd", resourceCulture);
            }
        }
        
        internal static string MessageTitle_OrderRefund
        {
            get
            {
                return ResourceManager.GetString("MessageTitle_OrderRefund", resourceCulture);
            }
        }
        
        internal static string MessageTitle_OrderSendCard
        {
            get
            {
                return ResourceManager.GetString("MessageTitle_OrderSendCard", resourceCulture);
            }
        }
        
        internal static string MessageTitle_ReceiptMoney
        {
            get
            {
                return ResourceManager.GetString("MessageTitle_ReceiptMoney", resourceCulture);
            }
        }
        
        internal static string OrderStatus_Confirmed
        {
            get
            {
                return ResourceManager.GetString("OrderStatus_Confirmed", resourceCulture);
            }
        }
        
        internal static string OrderStatus_End
        {
            get
            {
                return ResourceManager.GetString("OrderStatus_End", resourceCulture);
            }
        }
        
        internal static string OrderStatus_Pause
        {
            get
            {
                return ResourceManager.GetString("OrderStatus_Pause", resourceCulture);
            }
        }
        
        internal static string OrderStatus_Rubbish
        {
            get
            {
                return ResourceManager.GetString("OrderStatus_Rubbish", resourceCulture);
            }
        }
        
        internal static string OrderStatus_WaitForConfirm
        {
            get
            {
                return ResourceManager.GetString("OrderStatus_WaitForConfirm", resourceCulture);
            }
        }
        
        internal static string OutOfStockProject_CancelOrder
        {
            get
            {
                return ResourceManager.GetString("OutOfStockProject_CancelOrder", resourceCulture);
            }
        }
        
        internal static string OutOfStockProject_SendPartGoods
        {
            get
            {
                return ResourceManager.GetString("OutOfStockProject_SendPartGoods", resourceCulture);
            }
        }
        
        internal static string PayStatus_IAlreadyPay
        {
            get
            {
                return ResourceManager.GetString("PayStatus_IAlreadyPay", resourceCulture);
            }
        }
        
        internal static string PayStatus_Payoff
        {
            get
            {
                return ResourceManager.GetString("PayStatus_Payoff", resourceCulture);
            }
        }
        
        internal static string PayStatus_ReceivedEarnest
        {
            get
            {
                return ResourceManager.GetString("PayStatus_ReceivedEarnest", resourceCulture);
            }
        }
        
        internal static string PayStatus_WaitForPay
        {
            get
            {
                return ResourceManager.GetString("PayStatus_WaitForPay", resourceCulture);
            }
        }
        
        internal static string ProductCharacter_Card
        {
            get
            {
                return ResourceManager.GetString("ProductCharacter_Card", resourceCulture);
            }
        }
        
        internal static string ProductCharacter_Download
        {
            get
            {
                return ResourceManager.GetString("ProductCharacter_Download", resourceCulture);
            }
        }
        
        internal static string ProductCharacter_Practicality
        {
            get
            {
                return ResourceManager.GetString("ProductCharacter_Practicality", resourceCulture);
            }
        }
        
        internal static string ProductCharacter_Service
        {
            get
            {
                return ResourceManager.GetString("ProductCharacter_Service", resourceCulture);
            }
        }
        
        internal static string ProductKind_Component
        {
            get
            {
                return ResourceManager.GetString("ProductKind_Component", resourceCulture);
            }
        }
        
        internal static string ProductKind_Multiattribute
        {
            get
            {
                return ResourceManager.GetString("ProductKind_Multiattribute", resourceCulture);
            }
        }
        
        internal static string ProductKind_Single
        {
            get
            {
                return ResourceManager.GetString("ProductKind_Single", resourceCulture);
            }
        }
        
        internal static string ProductType_Drop
        {
            get
            {
                return ResourceManager.GetString("ProductType_Drop", resourceCulture);
            }
        }
        
        internal static string ProductType_Normal
        {
            get
            {
                return ResourceManager.GetString("ProductType_Normal", resourceCulture);
            }
        }
        
        internal static string ProductType_Promotion
        {
            get
            {
                return ResourceManager.GetString("ProductType_Promotion", resourceCulture);
            }
        }
        
        internal static string ProductType_Rise
        {
            get
            {
                return ResourceManager.GetString("ProductType_Rise", resourceCulture);
            }
        }
        
        internal static string ProductType_Special
        {
            get
            {
                return ResourceManager.GetString("ProductType_Special", resourceCulture);
            }
        }
        
        internal static string ServiceTermUnit_Day
        {
            get
            {
                return ResourceManager.GetString("ServiceTermUnit_Day", resourceCulture);
            }
        }
        
        internal static string ServiceTermUnit_Month
        {
            get
            {
                return ResourceManager.GetString("ServiceTermUnit_Month", resourceCulture);
            }
        }
        
        internal static string ServiceTermUnit_Year
        {
            get
            {
                return ResourceManager.GetString("ServiceTermUnit_Year", resourceCulture);
            }
        }
        
        internal static string SigninStatus_NotSignin
        {
            get
            {
                return ResourceManager.GetString("SigninStatus_NotSignin", resourceCulture);
            }
        }
        
        internal static string SigninStatus_Signined
        {
            get
            {
                return ResourceManager.GetString("SigninStatus_Signined", resourceCulture);
            }
        }
        
        internal static string SigninType_DisableSignin
        {
            get
            {
                return ResourceManager.GetString("SigninType_DisableSignin", resourceCulture);
            }
        }
        
        internal static string SigninType_EnableSigninPrivate
        {
            get
            {
                return ResourceManager.GetString("SigninType_EnableSigninPrivate", resourceCulture);
            }
        }
        
        internal static string SigninType_EnableSigninPublic
        {
            get
            {
                return ResourceManager.GetString("SigninType_EnableSigninPublic", resourceCulture);
            }
        }
        
        internal static string TaxRateType_BarringTaxNeedInvoiceAddTax
        {
            get
            {
                return ResourceManager.GetString("TaxRateType_BarringTaxNeedInvoiceAddTax", resourceCulture);
            }
        }
        
        internal static string TaxRateType_BarringTaxNeedInvoiceNoTax
        {
            get
            {
                return ResourceManager.GetString("TaxRateType_BarringTaxNeedInvoiceNoTax", resourceCulture);
            }
        }
        
        internal static string TaxRateType_IncludeTaxNoInvoiceFavourable
        {
            get
            {
                return ResourceManager.GetString("TaxRateType_IncludeTaxNoInvoiceFavourable", resourceCulture);
            }
        }
        
        internal static string TaxRateType_IncludeTaxNoInvoiceNoFavourable
        {
            get
            {
                return ResourceManager.GetString("TaxRateType_IncludeTaxNoInvoiceNoFavourable", resourceCulture);
            }
        }
        
        internal static string UserLoginState_Approve
        {
            get
            {
                return ResourceManager.GetString("UserLoginState_Approve", resourceCulture);
            }
        }
        
        internal static string UserLoginState_BadValidateByEmail
        {
            get
            {
                return ResourceManager.GetString("UserLoginState_BadValidateByEmail", resourceCulture);
            }
        }
        
        internal static string UserLoginState_Locked
        {
            get
            {
                return ResourceManager.GetString("UserLoginState_Locked", resourceCulture);
            }
        }
        
        internal static string UserLoginState_Unapprove
        {
            get
            {
                return ResourceManager.GetString("UserLoginState_Unapprove", resourceCulture);
            }
        }
        
        internal static string UserLoginState_UnvalidateByMobile
        {
            get
            {
                return ResourceManager.GetString("UserLoginState_UnvalidateByMobile", resourceCulture);
            }
        }
        
        internal static string UserMarriageType_Married
        {
            get
            {
                return ResourceManager.GetString("UserMarriageType_Married", resourceCulture);
            }
        }
        
        internal static string UserMarriageType_Secrecy
        {
            get
            {
                return ResourceManager.GetString("UserMarriageType_Secrecy", resourceCulture);
            }
        }
        
        internal static string UserMarriageType_Separate
        {
            get
            {
                return ResourceManager.GetString("UserMarriageType_Separate", resourceCulture);
            }
        }
        
        internal static string UserMarriageType_Single
        {
            get
            {
                return ResourceManager.GetString("UserMarriageType_Single", resourceCulture);
            }
        }
        
        internal static string UserSexType_Female
        {
            get
            {
                return ResourceManager.GetString("UserSexType_Female", resourceCulture);
            }
        }
        
        internal static string UserSexType_Male
        {
            get
            {
                return ResourceManager.GetString("UserSexType_Male", resourceCulture);
            }
        }
        
        internal static string UserSexType_Secrecy
        {
            get
            {
                return ResourceManager.GetString("UserSexType_Secrecy", resourceCulture);
            }
        }
        
        internal static string UserStatus_Locked
        {
            get
            {
                return ResourceManager.GetString("UserStatus_Locked", resourceCulture);
            }
        }
        
        internal static string UserStatus_None
        {
            get
            {
                return ResourceManager.GetString("UserStatus_None", resourceCulture);
            }
        }
        
        internal static string UserStatus_WaitValidateByAdmin
        {
            get
            {
                return ResourceManager.GetString("UserStatus_WaitValidateByAdmin", resourceCulture);
            }
        }
        
        internal static string UserStatus_WaitValidateByEmail
        {
            get
            {
                return ResourceManager.GetString("UserStatus_WaitValidateByEmail", resourceCulture);
            }
        }
        
        internal static string UserStatus_WaitValidateByMobile
        {
            get
            {
                return ResourceManager.GetString("UserStatus_WaitValidateByMobile", resourceCulture);
            }
        }
        
        internal static string UserType_administrators
        {
            get
            {
                return ResourceManager.GetString("UserType_administrators", resourceCulture);
            }
        }
        
        internal static string UserType_AuditingLeaguer
        {
            get
            {
                return ResourceManager.GetString("UserType_AuditingLeaguer", resourceCulture);
            }
        }
        
        internal static string UserType_CommonLeaguer
        {
            get
            {
                return ResourceManager.GetString("UserType_CommonLeaguer", resourceCulture);
            }
        }
        
        internal static string UserType_Creator
        {
            get
            {
                return ResourceManager.GetString("UserType_Creator", resourceCulture);
            }
        }
        
        internal static string UserType_Persional
        {
            get
            {
                return ResourceManager.GetString("UserType_Persional", resourceCulture);
            }
        }
    }
}
