namespace BriviNex.EasyOpc.DataAccess.Generic {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.DataAccess.Generic.Resource1", typeof(Resource1).Assembly);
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

        internal static string DAItemValueArguments_CheckValue_IncompatibleType {
            get {
                return ResourceManager.GetString("DAItemValueArguments_CheckValue_IncompatibleType", resourceCulture);
            }
        }
        
        internal static string DAItemVtqArguments_CheckVtq_IncompatibleType {
            get {
                return ResourceManager.GetString("DAItemVtqArguments_CheckVtq_IncompatibleType", resourceCulture);
            }
        }
        
        internal static string DAVtq_CheckValue_IncompatibleType {
            get {
                return ResourceManager.GetString("DAVtq_CheckValue_IncompatibleType", resourceCulture);
            }
        }
        
        internal static string DAVtqResult_CheckVtq_IncompatibleType {
            get {
                return ResourceManager.GetString("DAVtqResult_CheckVtq_IncompatibleType", resourceCulture);
            }
        }
        
        internal static string EasyDAItemChangedEventArgs_CheckVtq_IncompatibleType {
            get {
                return ResourceManager.GetString("EasyDAItemChangedEventArgs_CheckVtq_IncompatibleType", resourceCulture);
            }
        }
        
        internal static string DALeafReadEventArgs_CheckVtq_IncompatibleType {
            get {
                return ResourceManager.GetString("DALeafReadEventArgs_CheckVtq_IncompatibleType", resourceCulture);
            }
        }
        
        internal static string DALeafWriteEventArgs_CheckVtq_IncompatibleType {
            get {
                return ResourceManager.GetString("DALeafWriteEventArgs_CheckVtq_IncompatibleType", resourceCulture);
            }
        }
        
        internal static string DAServerLeaf_CheckValue_IncompatibleType {
            get {
                return ResourceManager.GetString("DAServerLeaf_CheckValue_IncompatibleType", resourceCulture);
            }
        }
        
        internal static string DAServerLeafConverter_ConvertTo_NotADAServerLeaf {
            get {
                return ResourceManager.GetString("DAServerLeafConverter_ConvertTo_NotADAServerLeaf", resourceCulture);
            }
        }
    }
}
