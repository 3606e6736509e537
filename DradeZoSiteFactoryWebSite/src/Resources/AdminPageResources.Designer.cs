namespace Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class AdminPageResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AdminPageResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.AdminPageResources", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Accessories_MessageSend_EditorContent {
            get {
                return ResourceManager.GetString("Accessories_MessageSend_EditorContent", resourceCulture);
            }
        }

        internal static string SMS_SmsMessageToConsignee_TxtMessage {
            get {
                return ResourceManager.GetString("SMS_SmsMessageToConsignee_TxtMessage", resourceCulture);
            }
        }
        
        internal static string SMS_SmsMessageToContacter_TxtMessage {
            get {
                return ResourceManager.GetString("SMS_SmsMessageToContacter_TxtMessage", resourceCulture);
            }
        }
        
        internal static string SMS_SmsMessageToOther_TxtMessage {
            get {
                return ResourceManager.GetString("SMS_SmsMessageToOther_TxtMessage", resourceCulture);
            }
        }
        
        internal static string SMS_SmsMessageToUser_TxtMessage {
            get {
                return ResourceManager.GetString("SMS_SmsMessageToUser_TxtMessage", resourceCulture);
            }
        }
    }
}
