using System.Reflection;
using System.CodeDom.Compiler;
using System.Resources;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;


namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Class for localized program texts
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode()]
    internal class Resource1{
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1() {
        }
        
        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("BriviNex.EasyOpc.DataAccess.LiveMapping.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// <para>Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.</para>
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// <para>Looks up a localized string similar to DAValue linking target cannot be null.</para>
        /// </summary>
        internal static string DAItemMapping_SetResult_DAVtqResult_LinkingTarget_Null {
            get {
                return ResourceManager.GetString("DAItemMapping_SetResult_DAVtqResult_LinkingTarget_Null", resourceCulture);
            }
        }
        
        /// <summary>
        /// <para>Looks up a localized string similar to OperationResult linking target cannot be null.</para>
        /// </summary>
        internal static string DAItemMapping_SetResult_OperationResult_LinkingTarget_Null {
            get {
                return ResourceManager.GetString("DAItemMapping_SetResult_OperationResult_LinkingTarget_Null", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to Node descriptor has not been provided or has been configured incorrectly.</para>
        /// </summary>
        internal static string DAMapper_DeferredMapNode_NotConfigured {
            get {
                return ResourceManager.GetString("DAMapper_DeferredMapNode_NotConfigured", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to Quality provided for a writeable is null.</para>
        /// </summary>
        internal static string DAMapper_ObtainItemVtq_QualityIsNull {
            get {
                return ResourceManager.GetString("DAMapper_ObtainItemVtq_QualityIsNull", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to Timestamp provided for a writeable is null.</para>
        /// </summary>
        internal static string DAMapper_ObtainItemVtq_TimestampIsNull {
            get {
                return ResourceManager.GetString("DAMapper_ObtainItemVtq_TimestampIsNull", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to Local timestamp provided for a writeable is null.</para>
        /// </summary>
        internal static string DAMapper_ObtainItemVtq_TimestampLocalIsNull {
            get {
                return ResourceManager.GetString("DAMapper_ObtainItemVtq_TimestampLocalIsNull", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to VTQ has not been provided.</para>
        /// </summary>
        internal static string DAMapper_ObtainVtq_VtqIsNull {
            get {
                return ResourceManager.GetString("DAMapper_ObtainVtq_VtqIsNull", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to Errors expanding the template.</para>
        /// </summary>
        internal static string DAMappingContext_ExpandNodeTemplate_Errors {
            get {
                return ResourceManager.GetString("DAMappingContext_ExpandNodeTemplate_Errors", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DAFolderAttribute"/> precludes use of <see cref="DAItemAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DAFolderAttribute_Precludes_DAItemAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DAFolderAttribute_Precludes_DAItemAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DAFolderAttribute"/> precludes use of <see cref="DAMemberAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DAFolderAttribute_Precludes_DAMemberAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DAFolderAttribute_Precludes_DAMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DAFolderAttribute"/> precludes use of <see cref="DAPropertyAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DAFolderAttribute_Precludes_DAPropertyAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DAFolderAttribute_Precludes_DAPropertyAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DAFolderAttribute"/> precludes use of <see cref="MetaMemberAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DAFolderAttribute_Precludes_MetaMemberAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DAFolderAttribute_Precludes_MetaMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DAItemAttribute"/> precludes use of <see cref="DAMemberAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DAItemAttribute_Precludes_DAMemberAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DAItemAttribute_Precludes_DAMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DAItemAttribute"/> precludes use of <see cref="DAPropertyAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DAItemAttribute_Precludes_DAPropertyAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DAItemAttribute_Precludes_DAPropertyAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DAItemAttribute"/> precludes use of <see cref="MetaMemberAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DAItemAttribute_Precludes_MetaMemberAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DAItemAttribute_Precludes_MetaMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DAMemberAttribute"/> precludes use of <see cref="MetaMemberAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DAMemberAttribute_Precludes_MetaMemberAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DAMemberAttribute_Precludes_MetaMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DANodeAttribute"/> precludes use of <see cref="DAMemberAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DANodeAttribute_Precludes_DAMemberAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DANodeAttribute_Precludes_DAMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DANodeAttribute"/> precludes use of <see cref="MetaMemberAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DANodeAttribute_Precludes_MetaMemberAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DANodeAttribute_Precludes_MetaMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DAPropertyAttribute"/> precludes use of <see cref="DAMemberAttribute"/>..</para>
        /// </summary>
        internal static string DAMappingProvider_DAPropertyAttribute_Precludes_DAMemberAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DAPropertyAttribute_Precludes_DAMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to <see cref="DAPropertyAttribute"/> precludes use of <see cref="MetaMemberAttribute"/>.</para>
        /// </summary>
        internal static string DAMappingProvider_DAPropertyAttribute_Precludes_MetaMemberAttribute {
            get {
                return ResourceManager.GetString("DAMappingProvider_DAPropertyAttribute_Precludes_MetaMemberAttribute", resourceCulture);
            }
        }

        /// <summary>
        /// <para>Looks up a localized string similar to Value linking target cannot be null.</para>
        /// </summary>
        internal static string DAPropertyMapping_SetResult_ValueResult_LinkingTarget_Null {
            get {
                return ResourceManager.GetString("DAPropertyMapping_SetResult_ValueResult_LinkingTarget_Null", resourceCulture);
            }
        }
    }
}
