using System;
using System.CodeDom.Compiler;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Internal;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// Node Id.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IUANodeIdContract))]
    public interface IUANodeId
    {
        /// <summary>
        /// Expanded text of the node Id (also contains the namespace URI).
        /// </summary>
        [Category("Misc")]
        [DefaultValue("")]
        [Description("Expanded text of the node Id (also contains the namespace URI).")]
        [NotNull]
        string ExpandedText
        {
            // Pure getter. Never null; unlike the plain identifier text it also carries the
            // namespace URI.
            [Pure]
            get;
        }

        /// <summary>
        /// GUID identifier value (Globally Unique Identifier).
        /// </summary>
        [Category("General")]
        [DefaultValue(typeof(Guid), "{00000000-0000-0000-0000-000000000000}")]
        [Description("GUID identifier value (Globally Unique Identifier).")]
        [TypeConverter(typeof(UAGuidIdentifierConverter))]
        Guid GuidIdentifier
        {
            // The all-zero Guid is the default and is what non-GUID node ids expose.
            [Pure]
            get;
        }

        /// <summary>
        /// GUID identifier value (Globally Unique Identifier), expressed as a string.
        /// </summary>
        [Category("General")]
        [DefaultValue("")]
        [Description("GUID identifier value (Globally Unique Identifier), expressed as a string.")]
        [NotNull]
        string GuidIdentifierString
        {
            // Never null; empty by default.
            [Pure]
            get;
        }

        /// <summary>
        /// Identifier value, either numeric, string, GUID, or opaque, or none.
        /// </summary>
        [CanBeNull]
        [Category("General")]
        [DefaultValue((object)null)]
        [Description("Identifier value, either numeric, string, GUID, or opaque, or none.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [TypeConverter(typeof(UAIdentifierConverter))]
        object Identifier
        {
            // The only property here that may return null. Its runtime type follows NodeIdType:
            // numeric, string, Guid or byte array, or null for None.
            [Pure]
            get;
        }

        /// <summary>
        /// Determines whether the node Id is null.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the node Id is null.")]
        bool IsNull
        {
            // True by default, matching the default NodeIdType of None.
            [Pure]
            get;
        }

        /// <summary>
        /// Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.
        /// </summary>
        [Category("General")]
        [DefaultValue(0)]
        [Description("Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.")]
        int NamespaceIndex
        {
            // Zero by default. The index depends on the server's namespace table, so
            // NamespaceUriString is the portable choice.
            [Pure]
            get;
        }

        /// <summary>
        /// Namespace URI string. Determines the namespace of the node Id.
        /// </summary>
        [Category("General")]
        [DefaultValue("")]
        [Description("Namespace URI string. Determines the namespace of the node Id.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        string NamespaceUriString
        {
            // Never null; empty by default.
            [Pure]
            get;
        }

        /// <summary>
        /// Selects the type of the node Id.
        /// </summary>
        [Category("General")]
        [DefaultValue(UANodeIdType.None)]
        [Description("Selects the type of the node Id.")]
        UANodeIdType NodeIdType
        {
            // Tells which of the identifier properties holds the meaningful value.
            [Pure]
            get;
        }

        /// <summary>
        /// Numeric identifier value.
        /// </summary>
        [Category("General")]
        [DefaultValue(0)]
        [Description("Numeric identifier value.")]
        [TypeConverter(typeof(UANumericIdentifierConverter))]
        long NumericIdentifier
        {
            // Declared long, so it covers the full unsigned 32-bit identifier range without
            // overflow.
            [Pure]
            get;
        }

        /// <summary>
        /// Opaque identifier value (in namespace specific format).
        /// </summary>
        [Category("General")]
        [Description("Opaque identifier value (in namespace specific format).")]
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [TypeConverter(typeof(UAOpaqueIdentifierConverter))]
        byte[] OpaqueIdentifier
        {
            // Never null, though no default value is declared; the array may be shared, so callers
            // should not modify it.
            [Pure]
            get;
        }

        /// <summary>
        /// A symbolic name of the node if the node Id is for one of the standard nodes. Empty otherwise.
        /// </summary>
        [Category("(Cataloguing)")]
        [DefaultValue("")]
        [Description("A symbolic name of the node if the node Id is for one of the standard nodes. Empty otherwise.")]
        [NotNull]
        string StandardName
        {
            // Never null; empty for nodes that are not standard ones.
            [Pure]
            get;
        }

        /// <summary>
        /// String identifier value.
        /// </summary>
        [Category("General")]
        [DefaultValue("")]
        [Description("String identifier value.")]
        [NotNull]
        string StringIdentifier
        {
            // Never null; empty by default.
            [Pure]
            get;
        }
    }
}
