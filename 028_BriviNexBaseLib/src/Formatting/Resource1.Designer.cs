namespace BriviNex.BaseLib.Formatting {
    using System.Reflection;
    using System.ComponentModel;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public class Resource1 {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Resource1() {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("BriviNex.BaseLib.Formatting.Resource1", typeof(Resource1).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string CommonFormatter_Format_No_Format_No_Default {
            get {
                return ResourceManager.GetString("CommonFormatter_Format_No_Format_No_Default", resourceCulture);
            }
        }
        
        public static string FormatParser_TryConsumeElement_Error_IncompleteCharacterEscape {
            get {
                return ResourceManager.GetString("FormatParser_TryConsumeElement_Error_IncompleteCharacterEscape", resourceCulture);
            }
        }
        
        public static string FormatParser_TryConsumeElement_Error_IncompleteLiteralString {
            get {
                return ResourceManager.GetString("FormatParser_TryConsumeElement_Error_IncompleteLiteralString", resourceCulture);
            }
        }
        
        public static string FormatParser_TryConsumeElement_Error_ParameterNotClosed {
            get {
                return ResourceManager.GetString("FormatParser_TryConsumeElement_Error_ParameterNotClosed", resourceCulture);
            }
        }
        
        public static string FormatParser_TryParse_Error_EmptyFormat {
            get {
                return ResourceManager.GetString("FormatParser_TryParse_Error_EmptyFormat", resourceCulture);
            }
        }
        
        public static string FormatParser_TryParse_Error_SectionSeparatorExpected {
            get {
                return ResourceManager.GetString("FormatParser_TryParse_Error_SectionSeparatorExpected", resourceCulture);
            }
        }
    }
}
