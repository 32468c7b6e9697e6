//------------------------------------------------------------------------------
// Resource table: the texts of the OPC Data Access browsing dialogs.
// The texts are in the .resx beside it; the tables hold no images, so the image properties return blank
// placeholders.
//------------------------------------------------------------------------------

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.DataAccess.Forms.Browsing.Resource1", typeof(Resource1).Assembly);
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
        ///   Looks up a localized string similar to Access Path.
        /// </summary>
        internal static string AccessPathColumnTitle {
            get {
                return ResourceManager.GetString("AccessPathColumnTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to access path.
        /// </summary>
        internal static string DAAccessPathNodePresentation_GetTypeName_DAAccessPathBrowseNode {
            get {
                return ResourceManager.GetString("DAAccessPathNodePresentation_GetTypeName_DAAccessPathBrowseNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server.
        /// </summary>
        internal static string DAItemBrowsePresentation_GetText_Server {
            get {
                return ResourceManager.GetString("DAItemBrowsePresentation_GetText_Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to node.
        /// </summary>
        internal static string DAItemNodePresentation_GetTypeName_DANodeBrowseNode {
            get {
                return ResourceManager.GetString("DAItemNodePresentation_GetTypeName_DANodeBrowseNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node Path:.
        /// </summary>
        internal static string DAPropertyBrowsePresentation_GetText_NodePathLabel {
            get {
                return ResourceManager.GetString("DAPropertyBrowsePresentation_GetText_NodePathLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server.
        /// </summary>
        internal static string DAPropertyBrowsePresentation_GetText_Server {
            get {
                return ResourceManager.GetString("DAPropertyBrowsePresentation_GetText_Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to property.
        /// </summary>
        internal static string DAPropertyNodePresentation_GetTypeName_DAPropertyBrowseNode {
            get {
                return ResourceManager.GetString("DAPropertyNodePresentation_GetTypeName_DAPropertyBrowseNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data Type.
        /// </summary>
        internal static string DataTypeColumnTitle {
            get {
                return ResourceManager.GetString("DataTypeColumnTitle", resourceCulture);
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
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string NameColumnTitle {
            get {
                return ResourceManager.GetString("NameColumnTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &amp;Branch:.
        /// </summary>
        internal static string OpcDAItemDialog_BranchTreeLabel {
            get {
                return ResourceManager.GetString("OpcDAItemDialog_BranchTreeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Item ID:.
        /// </summary>
        internal static string OpcDAItemDialog_ItemIDBoxLabel {
            get {
                return ResourceManager.GetString("OpcDAItemDialog_ItemIDBoxLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Le&amp;af:.
        /// </summary>
        internal static string OpcDAItemDialog_LeafListLabel {
            get {
                return ResourceManager.GetString("OpcDAItemDialog_LeafListLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {server}.
        /// </summary>
        internal static string OpcDAItemDialog_RootElementText {
            get {
                return ResourceManager.GetString("OpcDAItemDialog_RootElementText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Item Browser.
        /// </summary>
        internal static string OpcDAItemDialog_Title {
            get {
                return ResourceManager.GetString("OpcDAItemDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Item ID:.
        /// </summary>
        internal static string OpcDAPropertyDialog_ItemIDLabel {
            get {
                return ResourceManager.GetString("OpcDAPropertyDialog_ItemIDLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pro&amp;perty:.
        /// </summary>
        internal static string OpcDAPropertyDialog_PropertyListLabel {
            get {
                return ResourceManager.GetString("OpcDAPropertyDialog_PropertyListLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Property Browser.
        /// </summary>
        internal static string OpcDAPropertyDialog_Title {
            get {
                return ResourceManager.GetString("OpcDAPropertyDialog_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Property ID.
        /// </summary>
        internal static string PropertyIdColumnTitle {
            get {
                return ResourceManager.GetString("PropertyIdColumnTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Qualified Name.
        /// </summary>
        internal static string QualifiedNameColumnTitle {
            get {
                return ResourceManager.GetString("QualifiedNameColumnTitle", resourceCulture);
            }
        }
    }
}
