namespace Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ErrorMessage
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ErrorMessage()
        {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.ErrorMessage", global::System.Reflection.Assembly.Load("App_GlobalResources"));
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
        
        internal static string Bank_SaveFailure
        {
            get
            {
                return ResourceManager.GetString("Bank_SaveFailure", resourceCulture);
            }
        }
        
        internal static string Bank_ShortNameExists
        {
            get
            {
                return ResourceManager.GetString("Bank_ShortNameExists", resourceCulture);
            }
        }
        
        internal static string IPRefusedVisit
        {
            get
            {
                return ResourceManager.GetString("IPRefusedVisit", resourceCulture);
            }
        }
        
        internal static string IPRefusedVisitAdmin
        {
            get
            {
                return ResourceManager.GetString("IPRefusedVisitAdmin", resourceCulture);
            }
        }
        
        internal static string llErrorReasonText
        {
            get
            {
                return ResourceManager.GetString("llErrorReasonText", resourceCulture);
            }
        }
        
        internal static string llErrorText
        {
            get
            {
                return ResourceManager.GetString("llErrorText", resourceCulture);
            }
        }
        
        internal static string LnkReturnUrlText
        {
            get
            {
                return ResourceManager.GetString("LnkReturnUrlText", resourceCulture);
            }
        }
        
        internal static string MultiAdminLoginSystem
        {
            get
            {
                return ResourceManager.GetString("MultiAdminLoginSystem", resourceCulture);
            }
        }
        
        internal static string MultiUserLoginSystem
        {
            get
            {
                return ResourceManager.GetString("MultiUserLoginSystem", resourceCulture);
            }
        }
        
        internal static string PageParamLessThen
        {
            get
            {
                return ResourceManager.GetString("PageParamLessThen", resourceCulture);
            }
        }
        
        internal static string PageParamMoreThen
        {
            get
            {
                return ResourceManager.GetString("PageParamMoreThen", resourceCulture);
            }
        }
        
        internal static string PageParamNotContains
        {
            get
            {
                return ResourceManager.GetString("PageParamNotContains", resourceCulture);
            }
        }
        
        internal static string PageParamUnequal
        {
            get
            {
                return ResourceManager.GetString("PageParamUnequal", resourceCulture);
            }
        }
        
        internal static string PathIsNotExists
        {
            get
            {
                return ResourceManager.GetString("PathIsNotExists", resourceCulture);
            }
        }
        
        internal static string UrlReferrerIsNull
        {
            get
            {
                return ResourceManager.GetString("UrlReferrerIsNull", resourceCulture);
            }
        }
        
        internal static string UrlReferrerIsOuter
        {
            get
            {
                return ResourceManager.GetString("UrlReferrerIsOuter", resourceCulture);
            }
        }
        
        internal static string UserIsNotApprove
        {
            get
            {
                return ResourceManager.GetString("UserIsNotApprove", resourceCulture);
            }
        }
    }
}
