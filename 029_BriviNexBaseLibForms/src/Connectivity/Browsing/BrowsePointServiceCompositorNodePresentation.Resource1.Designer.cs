namespace BriviNex.BaseLib.Forms.Connectivity.Browsing {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.BaseLib.Forms.Connectivity.Browsing.Resource1", typeof(Resource1).Assembly);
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
        
        internal static string BrowsePointServiceCompositorNodePresentation_NodeName_Connectivities {
            get {
                return ResourceManager.GetString("BrowsePointServiceCompositorNodePresentation_NodeName_Connectivities", resourceCulture);
            }
        }
        
        internal static string BrowsePointServiceCompositorNodePresentation_RootNode_Tooltip {
            get {
                return ResourceManager.GetString("BrowsePointServiceCompositorNodePresentation_RootNode_Tooltip", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon ConnectivitiesIcon {
            get {
                object obj = ResourceManager.GetObject("ConnectivitiesIcon", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string PointBrowsePresentation_GetDisplayNameColumnParameters_Name {
            get {
                return ResourceManager.GetString("PointBrowsePresentation_GetDisplayNameColumnParameters_Name", resourceCulture);
            }
        }
        
        internal static string PointBrowsePresentation_Title {
            get {
                return ResourceManager.GetString("PointBrowsePresentation_Title", resourceCulture);
            }
        }
        
        internal static string PointBrowsePresentation_Title_MultiSelect {
            get {
                return ResourceManager.GetString("PointBrowsePresentation_Title_MultiSelect", resourceCulture);
            }
        }
    }
}
