//------------------------------------------------------------------------------
// Resource table: the texts and images of the OPC UA browsing presentations.
// The texts are in the .resx beside it; the tables hold no images, so the image properties return blank
// placeholders.
//------------------------------------------------------------------------------

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1 {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.UA.Forms.Browsing.Internal.Resource1", typeof(Resource1).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon _1_108 {
            get {
                object obj = ResourceManager.GetObject("_1_108", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("_1_108", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon _2_276 {
            get {
                object obj = ResourceManager.GetObject("_2_276", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("_2_276", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Add16 {
            get {
                object obj = ResourceManager.GetObject("Add16", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Add16", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon application__minus {
            get {
                object obj = ResourceManager.GetObject("application__minus", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("application__minus", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon application__pencil {
            get {
                object obj = ResourceManager.GetObject("application__pencil", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("application__pencil", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon application__plus {
            get {
                object obj = ResourceManager.GetObject("application__plus", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("application__plus", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon application_blue {
            get {
                object obj = ResourceManager.GetObject("application_blue", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("application_blue", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon application_list {
            get {
                object obj = ResourceManager.GetObject("application_list", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("application_list", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon certificate {
            get {
                object obj = ResourceManager.GetObject("certificate", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("certificate", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Certificate_16x {
            get {
                object obj = ResourceManager.GetObject("Certificate_16x", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Certificate_16x", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to unknown icon guid {0}.
        /// </summary>
        internal static string GetBrowseStateIcon_UnknownIconGuid {
            get {
                return ResourceManager.GetString("GetBrowseStateIcon_UnknownIconGuid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon globe_network {
            get {
                object obj = ResourceManager.GetObject("globe_network", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("globe_network", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon Host {
            get {
                object obj = ResourceManager.GetObject("Host", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("Host", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon network {
            get {
                object obj = ResourceManager.GetObject("network", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("network", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon network_server {
            get {
                object obj = ResourceManager.GetObject("network_server", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("network_server", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon node_select_next {
            get {
                object obj = ResourceManager.GetObject("node_select_next", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("node_select_next", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon padlock_5_multi_size {
            get {
                object obj = ResourceManager.GetObject("padlock_5_multi_size", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("padlock_5_multi_size", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon padlock_6_multi_size {
            get {
                object obj = ResourceManager.GetObject("padlock_6_multi_size", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("padlock_6_multi_size", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon pubsub {
            get {
                object obj = ResourceManager.GetObject("pubsub", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("pubsub", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon server {
            get {
                object obj = ResourceManager.GetObject("server", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("server", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon square_brackets {
            get {
                object obj = ResourceManager.GetObject("square_brackets", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("square_brackets", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string UABrowsePresentation_NameCaption {
            get {
                return ResourceManager.GetString("UABrowsePresentation_NameCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display Name.
        /// </summary>
        internal static string UADataBrowsePresentation_DisplayNameColumnHeader {
            get {
                return ResourceManager.GetString("UADataBrowsePresentation_DisplayNameColumnHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Endpoint URL:.
        /// </summary>
        internal static string UADataBrowsePresentation_EndpointUriLabel {
            get {
                return ResourceManager.GetString("UADataBrowsePresentation_EndpointUriLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Nodes:.
        /// </summary>
        internal static string UADataBrowsePresentation_GetText_ListViewLabel {
            get {
                return ResourceManager.GetString("UADataBrowsePresentation_GetText_ListViewLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Address Space:.
        /// </summary>
        internal static string UADataBrowsePresentation_GetText_NodesTreeLabel {
            get {
                return ResourceManager.GetString("UADataBrowsePresentation_GetText_NodesTreeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data Browser.
        /// </summary>
        internal static string UADataBrowsePresentation_GetText_Title {
            get {
                return ResourceManager.GetString("UADataBrowsePresentation_GetText_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start Node:.
        /// </summary>
        internal static string UADataBrowsePresentation_StartNodeId {
            get {
                return ResourceManager.GetString("UADataBrowsePresentation_StartNodeId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discovery Host:.
        /// </summary>
        internal static string UAEndpointBrowsePresentation_DiscoveryHostLabel {
            get {
                return ResourceManager.GetString("UAEndpointBrowsePresentation_DiscoveryHostLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Endpoint Browser.
        /// </summary>
        internal static string UAEndpointDialog_Title {
            get {
                return ResourceManager.GetString("UAEndpointDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Duplicate Endpoint Node.
        /// </summary>
        internal static string UAEndpointNodePresentation_GetContextMenuItems_DuplicateEndpointNode {
            get {
                return ResourceManager.GetString("UAEndpointNodePresentation_GetContextMenuItems_DuplicateEndpointNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Endpoint &amp;Selection Policy....
        /// </summary>
        internal static string UAEndpointNodePresentation_GetContextMenuItems_EndpointSelectionPolicy {
            get {
                return ResourceManager.GetString("UAEndpointNodePresentation_GetContextMenuItems_EndpointSelectionPolicy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to endpoint.
        /// </summary>
        internal static string UAEndpointNodePresentation_GetTypeName_UAEndpoint {
            get {
                return ResourceManager.GetString("UAEndpointNodePresentation_GetTypeName_UAEndpoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Host and Endpoint Browser.
        /// </summary>
        internal static string UAHostAndEndpointDialog_Title {
            get {
                return ResourceManager.GetString("UAHostAndEndpointDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to unknown icon guid {0}.
        /// </summary>
        internal static string UAIndexRangeListNodePresentation_GetBrowseStateIcons_IconGuidUnknown {
            get {
                return ResourceManager.GetString("UAIndexRangeListNodePresentation_GetBrowseStateIcons_IconGuidUnknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A list specifying zero, one or more index ranges..
        /// </summary>
        internal static string UAIndexRangeListNodePresentation_GetIconGuidLegend_DescriptionListSpecifyingZeroOneOrMoreIndexRanges {
            get {
                return ResourceManager.GetString("UAIndexRangeListNodePresentation_GetIconGuidLegend_DescriptionListSpecifyingZeroOneOrMoreIndexRanges", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to index range list.
        /// </summary>
        internal static string UAIndexRangeListNodePresentation_GetTypeName_UAIndexRangeList {
            get {
                return ResourceManager.GetString("UAIndexRangeListNodePresentation_GetTypeName_UAIndexRangeList", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Browse Name:.
        /// </summary>
        internal static string UANodeNodePresentation_BrowseNameLabel {
            get {
                return ResourceManager.GetString("UANodeNodePresentation_BrowseNameLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Browse Path.
        /// </summary>
        internal static string UANodeNodePresentation_BrowsePathColumnHeader {
            get {
                return ResourceManager.GetString("UANodeNodePresentation_BrowsePathColumnHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Browse Path:.
        /// </summary>
        internal static string UANodeNodePresentation_BrowsePathLabel {
            get {
                return ResourceManager.GetString("UANodeNodePresentation_BrowsePathLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node Class:.
        /// </summary>
        internal static string UANodeNodePresentation_NodeClassLabel {
            get {
                return ResourceManager.GetString("UANodeNodePresentation_NodeClassLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node ID:.
        /// </summary>
        internal static string UANodeNodePresentation_NodeIdLabel {
            get {
                return ResourceManager.GetString("UANodeNodePresentation_NodeIdLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reference Type:.
        /// </summary>
        internal static string UANodeNodePresentation_ReferenceTypeLabel {
            get {
                return ResourceManager.GetString("UANodeNodePresentation_ReferenceTypeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type Definition:.
        /// </summary>
        internal static string UANodeNodePresentation_TypeDefinitionLabel {
            get {
                return ResourceManager.GetString("UANodeNodePresentation_TypeDefinitionLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to node.
        /// </summary>
        internal static string UANodeNodePresentation_UANodeBrowseNode_TypeName {
            get {
                return ResourceManager.GetString("UANodeNodePresentation_UANodeBrowseNode_TypeName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to unknown icon guid {0}.
        /// </summary>
        internal static string UARootNodePresentation_GetBrowseStateIcons_IconGuidUnknown {
            get {
                return ResourceManager.GetString("UARootNodePresentation_GetBrowseStateIcons_IconGuidUnknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add &amp;Host.
        /// </summary>
        internal static string UARootNodePresentation_GetContextMenuItems_AddHost {
            get {
                return ResourceManager.GetString("UARootNodePresentation_GetContextMenuItems_AddHost", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add OPC UA &amp;Endpoint.
        /// </summary>
        internal static string UARootNodePresentation_GetContextMenuItems_AddOpcUAEndpoint {
            get {
                return ResourceManager.GetString("UARootNodePresentation_GetContextMenuItems_AddOpcUAEndpoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Certificate Acceptance Policy....
        /// </summary>
        internal static string UARootNodePresentation_GetContextMenuItems_CertificateAcceptancePolicy {
            get {
                return ResourceManager.GetString("UARootNodePresentation_GetContextMenuItems_CertificateAcceptancePolicy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon Wheel_turquoise {
            get {
                object obj = ResourceManager.GetObject("Wheel_turquoise", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("Wheel_turquoise", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap wheel_UA {
            get {
                object obj = ResourceManager.GetObject("wheel_UA", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("wheel_UA", obj);
            }
        }
    }
}
