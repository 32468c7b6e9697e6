using System.Reflection;
using System.Diagnostics;

namespace BriviNex.BaseLib.Reflection.Extensions {
    using System.ComponentModel;
    using System.Resources;
    
    [DebuggerNonUserCode]
    public class Resource1 {
        
        private static ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;

        internal Resource1() {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("BriviNex.BaseLib.Reflection.Extensions.Resource1", typeof(Resource1).GetTypeInfo().Assembly);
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
        
        public static string AssemblyExtension_SafeCreateInstance_TypeLoadFailure {
            get {
                return ResourceManager.GetString("AssemblyExtension_SafeCreateInstance_TypeLoadFailure", resourceCulture);
            }
        }
    }
}
