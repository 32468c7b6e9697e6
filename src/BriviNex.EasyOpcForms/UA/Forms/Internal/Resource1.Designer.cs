namespace BriviNex.EasyOpc.UA.Forms.Internal {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.UA.Forms.Internal.Resource1", typeof(Resource1).Assembly);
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

        internal static string UAEndpointBrowseNodeContent_GetRichText_UserIdentityProvidedLabel {
            get {
                return ResourceManager.GetString("UAEndpointBrowseNodeContent_GetRichText_UserIdentityProvidedLabel", resourceCulture);
            }
        }
        
        internal static string UAEndpointNodePresentation_ApplicationTypeLabel {
            get {
                return ResourceManager.GetString("UAEndpointNodePresentation_ApplicationTypeLabel", resourceCulture);
            }
        }
        
        internal static string UAEndpointNodePresentation_ApplicationUriLabel {
            get {
                return ResourceManager.GetString("UAEndpointNodePresentation_ApplicationUriLabel", resourceCulture);
            }
        }
        
        internal static string UAEndpointNodePresentation_DiscoveryProfileUriLabel {
            get {
                return ResourceManager.GetString("UAEndpointNodePresentation_DiscoveryProfileUriLabel", resourceCulture);
            }
        }
        
        internal static string UAEndpointNodePresentation_DiscoveryUriLabel {
            get {
                return ResourceManager.GetString("UAEndpointNodePresentation_DiscoveryUriLabel", resourceCulture);
            }
        }
        
        internal static string UAEndpointNodePresentation_GatewayUriLabel {
            get {
                return ResourceManager.GetString("UAEndpointNodePresentation_GatewayUriLabel", resourceCulture);
            }
        }
        
        internal static string UAEndpointNodePresentation_ProductUriLabel {
            get {
                return ResourceManager.GetString("UAEndpointNodePresentation_ProductUriLabel", resourceCulture);
            }
        }
    }
}
