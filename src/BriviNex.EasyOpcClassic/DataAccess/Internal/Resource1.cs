/*
 * Looks up localized message strings by name from the embedded resource set
 * "BriviNex.EasyOpc.DataAccess.Internal.Resource1". A single ResourceManager is created on first
 * use and then reused. Each string property passes that name together with the Culture value to
 * ResourceManager.GetString.
 */
namespace BriviNex.EasyOpc.DataAccess.Internal;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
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
            // The manager is built on the first read only, and every later read returns the stored
            // instance.
            if (object.ReferenceEquals(resourceMan, null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.DataAccess.Internal.Resource1", typeof(Resource1).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
        get {
            // Stays null until it is set, and ResourceManager.GetString then uses the current UI
            // culture.
            return resourceCulture;
        }
        set {
            resourceCulture = value;
        }
    }
    
    internal static string SimulatedEasyDAClient_BrowseNodes_NoParentBrowsePath {
        get {
            // GetString returns null when the resource set has no entry under this name.
            return ResourceManager.GetString("SimulatedEasyDAClient_BrowseNodes_NoParentBrowsePath", resourceCulture);
        }
    }
    
    internal static string SimulatedEasyDAClient_BrowseNodes_ParentNotABranch {
        get {
            return ResourceManager.GetString("SimulatedEasyDAClient_BrowseNodes_ParentNotABranch", resourceCulture);
        }
    }
    
    internal static string SimulatedEasyDAClient_GetComponent_ClsidNotFound {
        get {
            return ResourceManager.GetString("SimulatedEasyDAClient_GetComponent_ClsidNotFound", resourceCulture);
        }
    }
}
