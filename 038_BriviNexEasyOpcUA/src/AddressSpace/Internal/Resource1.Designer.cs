namespace BriviNex.EasyOpc.UA.AddressSpace.Internal {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource1() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.UA.AddressSpace.Internal.Resource1", typeof(Resource1).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object is not a &lt;see cref=&quot;T:BriviNex.EasyOpc.UA.AddressSpace.UANodeId&quot;/&gt;.
        /// </summary>
        public static string UANodeIdConverter_ConvertTo_NotAUANodeId {
            get {
                return ResourceManager.GetString("UANodeIdConverter_ConvertTo_NotAUANodeId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object is not a &lt;see cref=&quot;T:BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedName&quot;/&gt;.
        /// </summary>
        public static string UAQualifiedNameConverter_ConvertTo_NotAUAQualifiedName {
            get {
                return ResourceManager.GetString("UAQualifiedNameConverter_ConvertTo_NotAUAQualifiedName", resourceCulture);
            }
        }
    }
}
