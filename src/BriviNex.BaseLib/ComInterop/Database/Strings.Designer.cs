namespace BriviNex.BaseLib.ComInterop.Database {
    using System.Globalization;
    using System.Reflection;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.; messages that take arguments are
    ///   methods that format them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.BaseLib.ComInterop.Database.Strings", typeof(Strings).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The "{0}" registry key was not found., with the key name in place of {0}.
        /// </summary>
        internal static string ExceptionComClassRegistration_RegistryKeyWasNotFound(string registryKeyName) {
            return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("ExceptionComClassRegistration_RegistryKeyWasNotFound", CultureInfo.CurrentUICulture), registryKeyName);
        }
    }
}
