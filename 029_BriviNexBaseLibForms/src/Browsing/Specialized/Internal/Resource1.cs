using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Resources;
namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class Resource1 {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (Resource1.resourceMan == null) {
                    ResourceManager resourceManager = new ResourceManager("BriviNex.BaseLib.Forms.Browsing.Specialized.Internal.Resource1", typeof(Resource1).Assembly);
                    Resource1.resourceMan = resourceManager;
                }
                return Resource1.resourceMan;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return Resource1.resourceCulture;
            }
            set {
                Resource1.resourceCulture = value;
            }
        }
        internal static Icon Computer {
            get {
                object @object = Resource1.ResourceManager.GetObject("Computer", Resource1.resourceCulture);
                return (Icon)@object;
            }
        }
        internal static string ComputerBrowseable_ComputerNameCannotBeEmpty {
            get {
                return Resource1.ResourceManager.GetString("ComputerBrowseable_ComputerNameCannotBeEmpty", Resource1.resourceCulture);
            }
        }
        internal static string ComputerBrowseNodeContent_GetRichText_AnyComputer {
            get {
                return Resource1.ResourceManager.GetString("ComputerBrowseNodeContent_GetRichText_AnyComputer", Resource1.resourceCulture);
            }
        }
        internal static string ComputerBrowseNodeContent_GetRichText_LocalComputer {
            get {
                return Resource1.ResourceManager.GetString("ComputerBrowseNodeContent_GetRichText_LocalComputer", Resource1.resourceCulture);
            }
        }
        internal static string ComputerBrowseNodeContent_GetRichText_MachineNameLabel {
            get {
                return Resource1.ResourceManager.GetString("ComputerBrowseNodeContent_GetRichText_MachineNameLabel", Resource1.resourceCulture);
            }
        }
        internal static string ComputerNodePresentation_GetContent_Tooltip_Any {
            get {
                return Resource1.ResourceManager.GetString("ComputerNodePresentation_GetContent_Tooltip_Any", Resource1.resourceCulture);
            }
        }
        internal static string ComputerNodePresentation_GetContent_Tooltip_Local {
            get {
                return Resource1.ResourceManager.GetString("ComputerNodePresentation_GetContent_Tooltip_Local", Resource1.resourceCulture);
            }
        }
        internal static string ComputerNodePresentation_GetContent_Tooltip_Specific {
            get {
                return Resource1.ResourceManager.GetString("ComputerNodePresentation_GetContent_Tooltip_Specific", Resource1.resourceCulture);
            }
        }
        internal static string ComputerNodePresentation_GetDisplayName_AnyComputer {
            get {
                return Resource1.ResourceManager.GetString("ComputerNodePresentation_GetDisplayName_AnyComputer", Resource1.resourceCulture);
            }
        }
        internal static string ComputerNodePresentation_GetDisplayName_Local {
            get {
                return Resource1.ResourceManager.GetString("ComputerNodePresentation_GetDisplayName_Local", Resource1.resourceCulture);
            }
        }
        internal static string ComputerNodePresentation_PingComputerTestMenuItemText {
            get {
                return Resource1.ResourceManager.GetString("ComputerNodePresentation_PingComputerTestMenuItemText", Resource1.resourceCulture);
            }
        }
        internal static string DescriptionColumnTitle {
            get {
                return Resource1.ResourceManager.GetString("DescriptionColumnTitle", Resource1.resourceCulture);
            }
        }
        internal static string EndpointDialog_EndpointListLabel {
            get {
                return Resource1.ResourceManager.GetString("EndpointDialog_EndpointListLabel", Resource1.resourceCulture);
            }
        }
        internal static string EndpointDialog_NodeInformationLabel {
            get {
                return Resource1.ResourceManager.GetString("EndpointDialog_NodeInformationLabel", Resource1.resourceCulture);
            }
        }
        internal static string EndpointDialog_Title {
            get {
                return Resource1.ResourceManager.GetString("EndpointDialog_Title", Resource1.resourceCulture);
            }
        }
        internal static string EndpointNodePresentation_EndpointWithDescriptionFormat {
            get {
                return Resource1.ResourceManager.GetString("EndpointNodePresentation_EndpointWithDescriptionFormat", Resource1.resourceCulture);
            }
        }
        internal static string EndpointNodePresentation_GetTypeName_Endpoint {
            get {
                return Resource1.ResourceManager.GetString("EndpointNodePresentation_GetTypeName_Endpoint", Resource1.resourceCulture);
            }
        }
        internal static string EndpointNodePresentation_TcpConnectTestMenuItemText {
            get {
                return Resource1.ResourceManager.GetString("EndpointNodePresentation_TcpConnectTestMenuItemText", Resource1.resourceCulture);
            }
        }
        internal static string EndpointNodePresentation_UnknownIconGuid {
            get {
                return Resource1.ResourceManager.GetString("EndpointNodePresentation_UnknownIconGuid", Resource1.resourceCulture);
            }
        }
        internal static string GetBrowseStateIcon_UnknownIconGuid {
            get {
                return Resource1.ResourceManager.GetString("GetBrowseStateIcon_UnknownIconGuid", Resource1.resourceCulture);
            }
        }
        internal static Icon group {
            get {
                object @object = Resource1.ResourceManager.GetObject("group", Resource1.resourceCulture);
                return (Icon)@object;
            }
        }
        internal static Icon Host {
            get {
                object @object = Resource1.ResourceManager.GetObject("Host", Resource1.resourceCulture);
                return (Icon)@object;
            }
        }
        internal static string HostAndEndpointDialog_NodeInformationLabel {
            get {
                return Resource1.ResourceManager.GetString("HostAndEndpointDialog_NodeInformationLabel", Resource1.resourceCulture);
            }
        }
        internal static string HostAndEndpointDialog_ServerListLabel {
            get {
                return Resource1.ResourceManager.GetString("HostAndEndpointDialog_ServerListLabel", Resource1.resourceCulture);
            }
        }
        internal static string HostAndEndpointDialog_Title {
            get {
                return Resource1.ResourceManager.GetString("HostAndEndpointDialog_Title", Resource1.resourceCulture);
            }
        }
        internal static string HostNodePresentation_AnyHost {
            get {
                return Resource1.ResourceManager.GetString("HostNodePresentation_AnyHost", Resource1.resourceCulture);
            }
        }
        internal static string HostNodePresentation_GetContent_Tooltip_Any {
            get {
                return Resource1.ResourceManager.GetString("HostNodePresentation_GetContent_Tooltip_Any", Resource1.resourceCulture);
            }
        }
        internal static string HostNodePresentation_GetContent_Tooltip_Local {
            get {
                return Resource1.ResourceManager.GetString("HostNodePresentation_GetContent_Tooltip_Local", Resource1.resourceCulture);
            }
        }
        internal static string HostNodePresentation_GetContent_Tooltip_Specific {
            get {
                return Resource1.ResourceManager.GetString("HostNodePresentation_GetContent_Tooltip_Specific", Resource1.resourceCulture);
            }
        }
        internal static string HostNodePresentation_GetDisplayName_AnyHost {
            get {
                return Resource1.ResourceManager.GetString("HostNodePresentation_GetDisplayName_AnyHost", Resource1.resourceCulture);
            }
        }
        internal static string HostNodePresentation_GetDisplayName_LocalHost_Default {
            get {
                return Resource1.ResourceManager.GetString("HostNodePresentation_GetDisplayName_LocalHost_Default", Resource1.resourceCulture);
            }
        }
        internal static string HostNodePresentation_GetDisplayName_LocalHost_Other {
            get {
                return Resource1.ResourceManager.GetString("HostNodePresentation_GetDisplayName_LocalHost_Other", Resource1.resourceCulture);
            }
        }
        internal static string HostNodePresentation_GetTypeName_Host {
            get {
                return Resource1.ResourceManager.GetString("HostNodePresentation_GetTypeName_Host", Resource1.resourceCulture);
            }
        }
        internal static string HostNodePresentation_HostNameLabel {
            get {
                return Resource1.ResourceManager.GetString("HostNodePresentation_HostNameLabel", Resource1.resourceCulture);
            }
        }
        internal static string HostNodePresentation_LocalHost {
            get {
                return Resource1.ResourceManager.GetString("HostNodePresentation_LocalHost", Resource1.resourceCulture);
            }
        }
        internal static Icon Network {
            get {
                object @object = Resource1.ResourceManager.GetObject("Network", Resource1.resourceCulture);
                return (Icon)@object;
            }
        }
        internal static string NetworkDomainNodePresentation_GetContent_Tooltip_Network {
            get {
                return Resource1.ResourceManager.GetString("NetworkDomainNodePresentation_GetContent_Tooltip_Network", Resource1.resourceCulture);
            }
        }
        internal static string NetworkDomainNodePresentation_GetContent_Tooltip_NetworkDomain {
            get {
                return Resource1.ResourceManager.GetString("NetworkDomainNodePresentation_GetContent_Tooltip_NetworkDomain", Resource1.resourceCulture);
            }
        }
        internal static string NetworkDomainNodePresentation_GetDisplayName_Network {
            get {
                return Resource1.ResourceManager.GetString("NetworkDomainNodePresentation_GetDisplayName_Network", Resource1.resourceCulture);
            }
        }
        internal static string NetworkDomainNodePresentation_GetTypeName_Network_Domain {
            get {
                return Resource1.ResourceManager.GetString("NetworkDomainNodePresentation_GetTypeName_Network_Domain", Resource1.resourceCulture);
            }
        }
        internal static string PingHostTestMenuItemText {
            get {
                return Resource1.ResourceManager.GetString("PingHostTestMenuItemText", Resource1.resourceCulture);
            }
        }
        internal static Icon Wheel_turquoise {
            get {
                object @object = Resource1.ResourceManager.GetObject("Wheel_turquoise", Resource1.resourceCulture);
                return (Icon)@object;
            }
        }
    }
}
