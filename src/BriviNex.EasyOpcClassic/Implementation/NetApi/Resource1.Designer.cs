namespace BriviNex.EasyOpc.Implementation.NetApi {
    using BriviNex.BaseLib.ComponentModel.Design;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("BriviNex.EasyOpc.Implementation.NetApi.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string INetApiEasyClientExtension_CheckException_OPCExceptionMessage_TextFormat {
            get {
                return ResourceManager.GetString("INetApiEasyClientExtension_CheckException_OPCExceptionMessage_TextFormat", resourceCulture);
            }
        }
        

        internal static string INetApiEasyClientExtension_CheckServerDescriptor_NotSupportedTechnology_TextFormat {
            get {
                return ResourceManager.GetString("INetApiEasyClientExtension_CheckServerDescriptor_NotSupportedTechnology_TextFormat", resourceCulture);
            }
        }
        
        internal static string NetApiOpcServer_ToLocale_InvalidLCID_TextFormat {
            get {
                return ResourceManager.GetString("NetApiOpcServer_ToLocale_InvalidLCID_TextFormat", resourceCulture);
            }
        }
        
        internal static string NetApiOpcServerStatus_StatusIsBad_TextFormat {
            get {
                return ResourceManager.GetString("NetApiOpcServerStatus_StatusIsBad_TextFormat", resourceCulture);
            }
        }
    }
}
