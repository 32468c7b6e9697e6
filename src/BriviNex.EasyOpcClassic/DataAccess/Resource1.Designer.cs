namespace BriviNex.EasyOpc.DataAccess
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(typeof(Resource1));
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
        
        internal static string DAAccessRightConverter_ConvertTo_NotADAAccessRight {
            get {
                return ResourceManager.GetString("DAAccessRightConverter_ConvertTo_NotADAAccessRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specified value, of CLR type '{0}', cannot be converted to a DAQuality instance..
        /// </summary>
        internal static string DAQualityTypeConverter_ConvertTo_NotADAQuality {
            get {
                return ResourceManager.GetString("DAQualityTypeConverter_ConvertTo_NotADAQuality", resourceCulture);
            }
        }
        
        internal static string DAItemDescriptor_NodeElementIsNotleaf {
            get {
                return ResourceManager.GetString("DAItemDescriptor_NodeElementIsNotleaf", resourceCulture);
            }
        }
        
        internal static string DAItemDescriptorConverter_ConvertTo_NotADAItemDescriptor {
            get {
                return ResourceManager.GetString("DAItemDescriptorConverter_ConvertTo_NotADAItemDescriptor", resourceCulture);
            }
        }
        
        internal static string DANodeDescriptorConverter_ConvertTo_NotADANodeDescriptor {
            get {
                return ResourceManager.GetString("DANodeDescriptorConverter_ConvertTo_NotADANodeDescriptor", resourceCulture);
            }
        }
        
        internal static string DAPropertyDescriptorConverter_ConvertTo_NotADAPropertyDescriptor {
            get {
                return ResourceManager.GetString("DAPropertyDescriptorConverter_ConvertTo_NotADAPropertyDescriptor", resourceCulture);
            }
        }
        
        internal static string DAPropertyIdConverter_ConvertTo_NotADAPropertyId {
            get {
                return ResourceManager.GetString("DAPropertyIdConverter_ConvertTo_NotADAPropertyId", resourceCulture);
            }
        }
        
        internal static string EasyDAClientCompositor_Add_HandleRangeOverlap {
            get {
                return ResourceManager.GetString("EasyDAClientCompositor_Add_HandleRangeOverlap", resourceCulture);
            }
        }
        
        internal static string ResilientEasyDAClient_CreateOpcException_ProcedureCallException {
            get {
                return ResourceManager.GetString("ResilientEasyDAClient_CreateOpcException_ProcedureCallException", resourceCulture);
            }
        }
        
        internal static string DAServerLeaf_CheckCanonicalDataType_Incompatible {
            get {
                return ResourceManager.GetString("DAServerLeaf_CheckCanonicalDataType_Incompatible", resourceCulture);
            }
        }
    }
}
