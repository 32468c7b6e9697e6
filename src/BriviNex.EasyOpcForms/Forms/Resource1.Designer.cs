//------------------------------------------------------------------------------
// Resource table: the texts and images of the OPC browsing dialogs (computers, servers).
// The texts are in the .resx beside it; the tables hold no images, so the image properties return blank
// placeholders.
//------------------------------------------------------------------------------

namespace BriviNex.EasyOpc.Forms {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.Forms.Resource1", typeof(Resource1).Assembly);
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
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Add16 {
            get {
                object obj = ResourceManager.GetObject("Add16", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Add16", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Computers.
        /// </summary>
        internal static string ComputersNodeName {
            get {
                return ResourceManager.GetString("ComputersNodeName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        internal static string DescriptionColumnTitle {
            get {
                return ResourceManager.GetString("DescriptionColumnTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon if_ping_pong_310315 {
            get {
                object obj = ResourceManager.GetObject("if_ping_pong_310315", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("if_ping_pong_310315", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} node.
        /// </summary>
        internal static string OpcBrowseDialog_ElementTypeFallbackDisplayNameFormat {
            get {
                return ResourceManager.GetString("OpcBrowseDialog_ElementTypeFallbackDisplayNameFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select {0}.
        /// </summary>
        internal static string OpcBrowseDialog_TitleFormat {
            get {
                return ResourceManager.GetString("OpcBrowseDialog_TitleFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select {0}s.
        /// </summary>
        internal static string OpcBrowseDialog_TitleFormat_MultiSelect {
            get {
                return ResourceManager.GetString("OpcBrowseDialog_TitleFormat_MultiSelect", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string OpcBrowsePresentation_NameCaption {
            get {
                return ResourceManager.GetString("OpcBrowsePresentation_NameCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected Node:.
        /// </summary>
        internal static string OpcComputerAndServerDialog_NodeInformationLabel {
            get {
                return ResourceManager.GetString("OpcComputerAndServerDialog_NodeInformationLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server Families:.
        /// </summary>
        internal static string OpcComputerAndServerDialog_ServerFamiliesLabel {
            get {
                return ResourceManager.GetString("OpcComputerAndServerDialog_ServerFamiliesLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Computers and Servers:.
        /// </summary>
        internal static string OpcComputerAndServerDialog_ServerListLabel {
            get {
                return ResourceManager.GetString("OpcComputerAndServerDialog_ServerListLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Computer and Server Browser.
        /// </summary>
        internal static string OpcComputerAndServerDialog_Title {
            get {
                return ResourceManager.GetString("OpcComputerAndServerDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Technologies:.
        /// </summary>
        internal static string OpcComputerBrowseNodeContent_GetRichText_TechnologiesLabel {
            get {
                return ResourceManager.GetString("OpcComputerBrowseNodeContent_GetRichText_TechnologiesLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to unknown icon guid {0}.
        /// </summary>
        internal static string OpcRootNodePresentation_GetBrowseStateIcons_IconGuidUnknown {
            get {
                return ResourceManager.GetString("OpcRootNodePresentation_GetBrowseStateIcons_IconGuidUnknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add &amp;Computer.
        /// </summary>
        internal static string OpcRootNodePresentation_GetContextMenuItems_AddComputer {
            get {
                return ResourceManager.GetString("OpcRootNodePresentation_GetContextMenuItems_AddComputer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add OPC &amp;Server.
        /// </summary>
        internal static string OpcRootNodePresentation_GetContextMenuItems_AddOpcServer {
            get {
                return ResourceManager.GetString("OpcRootNodePresentation_GetContextMenuItems_AddOpcServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CLSID:.
        /// </summary>
        internal static string OpcServerDialog_ClsidLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_ClsidLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Implements:.
        /// </summary>
        internal static string OpcServerDialog_ImplementsLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_ImplementsLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Location:.
        /// </summary>
        internal static string OpcServerDialog_LocationLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_LocationLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selected Server:.
        /// </summary>
        internal static string OpcServerDialog_NodeInformationLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_NodeInformationLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProgID:.
        /// </summary>
        internal static string OpcServerDialog_ProgIdLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_ProgIdLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server Families:.
        /// </summary>
        internal static string OpcServerDialog_ServerFamiliesLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_ServerFamiliesLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Servers:.
        /// </summary>
        internal static string OpcServerDialog_ServerListLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_ServerListLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server Browser.
        /// </summary>
        internal static string OpcServerDialog_Title {
            get {
                return ResourceManager.GetString("OpcServerDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to URL:.
        /// </summary>
        internal static string OpcServerDialog_UrlLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_UrlLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Vendor:.
        /// </summary>
        internal static string OpcServerDialog_VendorLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_VendorLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version-independent ProgID:.
        /// </summary>
        internal static string OpcServerDialog_VersionIndependentProgIdLabel {
            get {
                return ResourceManager.GetString("OpcServerDialog_VersionIndependentProgIdLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon Oxygen_Icons_org_Oxygen_Actions_network_connect {
            get {
                object obj = ResourceManager.GetObject("Oxygen_Icons_org_Oxygen_Actions_network_connect", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("Oxygen_Icons_org_Oxygen_Actions_network_connect", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} (read-only).
        /// </summary>
        internal static string ServerDescriptorForm_ReadOnlyTitleFormat {
            get {
                return ResourceManager.GetString("ServerDescriptorForm_ReadOnlyTitleFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Duplicate Server Node.
        /// </summary>
        internal static string ServerNodePresentation_GetContextMenuItems_DuplicateServerNode {
            get {
                return ResourceManager.GetString("ServerNodePresentation_GetContextMenuItems_DuplicateServerNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to server.
        /// </summary>
        internal static string ServerNodePresentation_GetTypeName_ServerBrowseNode {
            get {
                return ResourceManager.GetString("ServerNodePresentation_GetTypeName_ServerBrowseNode", resourceCulture);
            }
        }
    }
}
