namespace BriviNex.BaseLib.ComponentModel 
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Resources;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    
    using System.ComponentModel;
    
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    [CompilerGeneratedAttribute()]
    internal class Resource1 
    {
        
        private static ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Resource1() 
        {
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("BriviNex.BaseLib.ComponentModel.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Extender provider has no session object..
        /// </summary>
        internal static string ExtenderProviderException_DefaultMessage {
            get {
                return ResourceManager.GetString("ExtenderProviderException_DefaultMessage", resourceCulture);
            }
        }
    }
}
