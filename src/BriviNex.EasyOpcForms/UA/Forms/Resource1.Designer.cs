//------------------------------------------------------------------------------
// Resource table: the texts and images of the OPC UA forms outside browsing (live data view, navigation, designers, element contents).
// The texts are in the .resx beside it; the tables hold no images, so the image properties return blank
// placeholders.
//------------------------------------------------------------------------------

namespace BriviNex.EasyOpc.UA.Forms {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.UA.Forms.Resource1", typeof(Resource1).Assembly);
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
        internal static System.Drawing.Bitmap arrow_right_green {
            get {
                object obj = ResourceManager.GetObject("arrow_right_green", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("arrow_right_green", obj);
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
        internal static System.Drawing.Bitmap Class_5893_24 {
            get {
                object obj = ResourceManager.GetObject("Class_5893_24", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("Class_5893_24", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon eye {
            get {
                object obj = ResourceManager.GetObject("eye", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("eye", obj);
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
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap reference_16xLG {
            get {
                object obj = ResourceManager.GetObject("reference_16xLG", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("reference_16xLG", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Application Type:.
        /// </summary>
        internal static string UADiscoveryElementContent_ApplicationTypeLabel {
            get {
                return ResourceManager.GetString("UADiscoveryElementContent_ApplicationTypeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Application URI:.
        /// </summary>
        internal static string UADiscoveryElementContent_ApplicationUriLabel {
            get {
                return ResourceManager.GetString("UADiscoveryElementContent_ApplicationUriLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discovery Profile URI:.
        /// </summary>
        internal static string UADiscoveryElementContent_DiscoveryProfileUriLabel {
            get {
                return ResourceManager.GetString("UADiscoveryElementContent_DiscoveryProfileUriLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discovery URL:.
        /// </summary>
        internal static string UADiscoveryElementContent_DiscoveryUriLabel {
            get {
                return ResourceManager.GetString("UADiscoveryElementContent_DiscoveryUriLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Gateway Server URI:.
        /// </summary>
        internal static string UADiscoveryElementContent_GatewayUriLabel {
            get {
                return ResourceManager.GetString("UADiscoveryElementContent_GatewayUriLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product URI:.
        /// </summary>
        internal static string UADiscoveryElementContent_ProductUriLabel {
            get {
                return ResourceManager.GetString("UADiscoveryElementContent_ProductUriLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User Identity:.
        /// </summary>
        internal static string UAEndpointBrowseNodeContent_GetRichText_UserIdentityProvidedLabel {
            get {
                return ResourceManager.GetString("UAEndpointBrowseNodeContent_GetRichText_UserIdentityProvidedLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Application URI:.
        /// </summary>
        internal static string UAEndpointNodePresentation_ApplicationUriLabel {
            get {
                return ResourceManager.GetString("UAEndpointNodePresentation_ApplicationUriLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        internal static string UALiveDataView_ColumnHeaderText_Description {
            get {
                return ResourceManager.GetString("UALiveDataView_ColumnHeaderText_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Diagnostics.
        /// </summary>
        internal static string UALiveDataView_ColumnHeaderText_DiagnosticsSummary {
            get {
                return ResourceManager.GetString("UALiveDataView_ColumnHeaderText_DiagnosticsSummary", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error Code.
        /// </summary>
        internal static string UALiveDataView_ColumnHeaderText_ErrorCode {
            get {
                return ResourceManager.GetString("UALiveDataView_ColumnHeaderText_ErrorCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exception.
        /// </summary>
        internal static string UALiveDataView_ColumnHeaderText_Exception {
            get {
                return ResourceManager.GetString("UALiveDataView_ColumnHeaderText_Exception", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server Timestamp.
        /// </summary>
        internal static string UALiveDataView_ColumnHeaderText_ServerTimestamp {
            get {
                return ResourceManager.GetString("UALiveDataView_ColumnHeaderText_ServerTimestamp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Source Timestamp.
        /// </summary>
        internal static string UALiveDataView_ColumnHeaderText_SourceTimestamp {
            get {
                return ResourceManager.GetString("UALiveDataView_ColumnHeaderText_SourceTimestamp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status Code.
        /// </summary>
        internal static string UALiveDataView_ColumnHeaderText_StatusCode {
            get {
                return ResourceManager.GetString("UALiveDataView_ColumnHeaderText_StatusCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string UALiveDataView_ColumnHeaderText_Value {
            get {
                return ResourceManager.GetString("UALiveDataView_ColumnHeaderText_Value", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 0x{0:X8}.
        /// </summary>
        internal static string UALiveDataView_SubItemFormat_ErrorCode {
            get {
                return ResourceManager.GetString("UALiveDataView_SubItemFormat_ErrorCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon Users {
            get {
                object obj = ResourceManager.GetObject("Users", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Icon("Users", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VSObject_Field {
            get {
                object obj = ResourceManager.GetObject("VSObject_Field", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("VSObject_Field", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VSObject_Method {
            get {
                object obj = ResourceManager.GetObject("VSObject_Method", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("VSObject_Method", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VSObject_Type {
            get {
                object obj = ResourceManager.GetObject("VSObject_Type", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("VSObject_Type", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VSObject_TypeDef {
            get {
                object obj = ResourceManager.GetObject("VSObject_TypeDef", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("VSObject_TypeDef", obj);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VSObject_ValueType {
            get {
                object obj = ResourceManager.GetObject("VSObject_ValueType", resourceCulture);
                return global::BriviNex.EasyOpc.Forms.Internal.ResourcePlaceholders.Bitmap("VSObject_ValueType", obj);
            }
        }
    }
}
