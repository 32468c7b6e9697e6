namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal {
    /// <summary>
    ///   Obalov triedy pre vyh\u013Ead\u00E1vanie pre lokalizovan\u00FD re\u0165azec atd.
    /// </summary>
    // T\u00E1to trieda bola vygenerovan\u00E1 triedou System.Resources.Tools.StronglyTypedResourceBuilder,
    // pouhodne pomocou n\u00E1stroja ako ResGen \u010Di Visual Studio. 
    // Ak chcete prida\u0165 alebo odstr\u00E1ni\u0165 \u010Dlena, upravte s\u00FAbor .ResX a potom znova spustite 
    // nasledovanie ResGen s in\u00FDm parametrom /str alebo znova nastavte projekt VS-u.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource1 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }
        
        /// <summary>
        ///   Vr\u00E1ti\u0165 ulo\u017Een\u00FA vyrovn\u00E1vaciu pam\u00E4\u0165 triedy ResourceManager pou\u017E\u00EDvan\u00FA touto triedou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.BaseLib.Forms.Browsing.Specialized.Internal.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Prep\u00ED\u0161e vlastnos\u0165 CurrentUICulture aktu\u00E1lneho vl\u00E1kna pou\u017E\u00EDvan\u00E1n\u00EDm 
        ///   tejto vyh\u013Ead\u00E1vacej triedy s siln\u00FDm typom.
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
        ///   Vyh\u013Ead\u00E1 ikonu typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Computer {
            get {
                object obj = ResourceManager.GetObject("Computer", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Any Computer.
        /// </summary>
        public static string ComputerBrowseNodeContent_GetRichText_AnyComputer {
            get {
                return ResourceManager.GetString("ComputerBrowseNodeContent_GetRichText_AnyComputer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Local Computer.
        /// </summary>
        public static string ComputerBrowseNodeContent_GetRichText_LocalComputer {
            get {
                return ResourceManager.GetString("ComputerBrowseNodeContent_GetRichText_LocalComputer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Machine name:.
        /// </summary>
        public static string ComputerBrowseNodeContent_GetRichText_MachineNameLabel {
            get {
                return ResourceManager.GetString("ComputerBrowseNodeContent_GetRichText_MachineNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec \u0022All computers (Any)\u0022.
        /// </summary>
        public static string ComputerNodePresentation_GetContent_Tooltip_Any {
            get {
                return ResourceManager.GetString("ComputerNodePresentation_GetContent_Tooltip_Any", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec &quot;Local computer&quot;.
        /// </summary>
        public static string ComputerNodePresentation_GetContent_Tooltip_Local {
            get {
                return ResourceManager.GetString("ComputerNodePresentation_GetContent_Tooltip_Local", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Machine name:.
        /// </summary>
        public static string ComputerNodePresentation_GetContent_Tooltip_Specific {
            get {
                return ResourceManager.GetString("ComputerNodePresentation_GetContent_Tooltip_Specific", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec All Computers.
        /// </summary>
        public static string ComputerNodePresentation_GetDisplayName_AnyComputer {
            get {
                return ResourceManager.GetString("ComputerNodePresentation_GetDisplayName_AnyComputer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Local.
        /// </summary>
        public static string ComputerNodePresentation_GetDisplayName_Local {
            get {
                return ResourceManager.GetString("ComputerNodePresentation_GetDisplayName_Local", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Ping Computer\u2026.
        /// </summary>
        public static string ComputerNodePresentation_PingComputerTestMenuItemText {
            get {
                return ResourceManager.GetString("ComputerNodePresentation_PingComputerTestMenuItemText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 bitmapu typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap ConnectionLock {
            get {
                object obj = ResourceManager.GetObject("ConnectionLock", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Description.
        /// </summary>
        public static string DescriptionColumnTitle {
            get {
                return ResourceManager.GetString("DescriptionColumnTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 bitmapu typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Dirty {
            get {
                object obj = ResourceManager.GetObject("Dirty", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec End&amp;point list:.
        /// </summary>
        public static string EndpointDialog_EndpointListLabel {
            get {
                return ResourceManager.GetString("EndpointDialog_EndpointListLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Node information:.
        /// </summary>
        public static string EndpointDialog_NodeInformationLabel {
            get {
                return ResourceManager.GetString("EndpointDialog_NodeInformationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Select Endpoint.
        /// </summary>
        public static string EndpointDialog_Title {
            get {
                return ResourceManager.GetString("EndpointDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Endpoint.
        /// </summary>
        public static string EndpointNodePresentation_GetTypeName_Endpoint {
            get {
                return ResourceManager.GetString("EndpointNodePresentation_GetTypeName_Endpoint", resourceCulture);
            }
        }
        
        public static string EndpointNodePresentation_UnknownIconGuid {
            get {
                return ResourceManager.GetString("EndpointNodePresentation_UnknownIconGuid", resourceCulture);
            }
        }
        
        public static string GetBrowseStateIcon_UnknownIconGuid {
            get {
                return ResourceManager.GetString("GetBrowseStateIcon_UnknownIconGuid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 ikonu typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon group {
            get {
                object obj = ResourceManager.GetObject("group", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 ikonu typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Host {
            get {
                object obj = ResourceManager.GetObject("Host", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Node information:.
        /// </summary>
        public static string HostAndEndpointDialog_NodeInformationLabel {
            get {
                return ResourceManager.GetString("HostAndEndpointDialog_NodeInformationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Serv&amp;er list:.
        /// </summary>
        public static string HostAndEndpointDialog_ServerListLabel {
            get {
                return ResourceManager.GetString("HostAndEndpointDialog_ServerListLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Select Server.
        /// </summary>
        public static string HostAndEndpointDialog_Title {
            get {
                return ResourceManager.GetString("HostAndEndpointDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ping Host Test.
        /// </summary>
        public static string PingHostTestMenuItemText {
            get {
                return ResourceManager.GetString("PingHostTestMenuItemText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec All servers (Any).
        /// </summary>
        public static string HostNodePresentation_AnyHost {
            get {
                return ResourceManager.GetString("HostNodePresentation_AnyHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec All Exporters (Any).
        /// </summary>
        public static string HostNodePresentation_GetContent_Tooltip_Any {
            get {
                return ResourceManager.GetString("HostNodePresentation_GetContent_Tooltip_Any", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Local host..
        /// </summary>
        public static string HostNodePresentation_GetContent_Tooltip_Local {
            get {
                return ResourceManager.GetString("HostNodePresentation_GetContent_Tooltip_Local", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Host name:.
        /// </summary>
        public static string HostNodePresentation_GetContent_Tooltip_Specific {
            get {
                return ResourceManager.GetString("HostNodePresentation_GetContent_Tooltip_Specific", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec All Servers.
        /// </summary>
        public static string HostNodePresentation_GetDisplayName_AnyHost {
            get {
                return ResourceManager.GetString("HostNodePresentation_GetDisplayName_AnyHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Local Host.
        /// </summary>
        public static string HostNodePresentation_GetDisplayName_LocalHost_Default {
            get {
                return ResourceManager.GetString("HostNodePresentation_GetDisplayName_LocalHost_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec The local host: {0}.
        /// </summary>
        public static string HostNodePresentation_GetDisplayName_LocalHost_Other {
            get {
                return ResourceManager.GetString("HostNodePresentation_GetDisplayName_LocalHost_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Host.
        /// </summary>
        public static string HostNodePresentation_GetTypeName_Host {
            get {
                return ResourceManager.GetString("HostNodePresentation_GetTypeName_Host", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Host name:.
        /// </summary>
        public static string HostNodePresentation_HostNameLabel {
            get {
                return ResourceManager.GetString("HostNodePresentation_HostNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Local Host (Default).
        /// </summary>
        public static string HostNodePresentation_LocalHost {
            get {
                return ResourceManager.GetString("HostNodePresentation_LocalHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 ikonu typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon if_ping_pong_310315 {
            get {
                object obj = ResourceManager.GetObject("if_ping_pong_310315", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 ikonu typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Network {
            get {
                object obj = ResourceManager.GetObject("Network", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec The network for the entire enterprise.
        /// </summary>
        public static string NetworkDomainNodePresentation_GetContent_Tooltip_Network {
            get {
                return ResourceManager.GetString("NetworkDomainNodePresentation_GetContent_Tooltip_Network", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec The Windows domain or workgroup for the specific host.
        /// </summary>
        public static string NetworkDomainNodePresentation_GetContent_Tooltip_NetworkDomain {
            get {
                return ResourceManager.GetString("NetworkDomainNodePresentation_GetContent_Tooltip_NetworkDomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Windows network.
        /// </summary>
        public static string NetworkDomainNodePresentation_GetDisplayName_WindowsNetwork {
            get {
                return ResourceManager.GetString("NetworkDomainNodePresentation_GetDisplayName_WindowsNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 miestneokalizovan\u00FD re\u0165azec Network.
        /// </summary>
        public static string NetworkDomainNodePresentation_GetTypeName_Network_Domain {
            get {
                return ResourceManager.GetString("NetworkDomainNodePresentation_GetTypeName_Network_Domain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vyh\u013Ead\u00E1 ikonu typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Wheel_turquoise {
            get {
                object obj = ResourceManager.GetObject("Wheel_turquoise", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
    }
}
