using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace.Implementation;
using BriviNex.EasyOpc.UA.ValueDomains;
using BriviNex.EasyOpc.UA.AddressSpace.Internal;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// <b>IUANodeId</b> is the .NET interface of UANodeId.
    /// </summary>
	[ComVisible(false)]
	[ExceptionContractAnnotation(true)]
	public interface IUANodeId
	{
		/// <summary>
		/// Expanded text of the node Id (also contains the namespace URI).
		/// </summary>
		[Category("Misc")]
		[Description(@"Expanded text of the node Id (also contains the namespace URI).")]
		[DefaultValue("")]
		[NotNull]
		string ExpandedText
		{
			// Carries the namespace URI rather than only the index, so the text stays meaningful
			// across servers whose namespace tables differ.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// GUID identifier value (Globally Unique Identifier).
		/// </summary>
		[Category("General")]
		[Description(@"GUID identifier value (Globally Unique Identifier).")]
		[DefaultValue(typeof(System.Guid), "{00000000-0000-0000-0000-000000000000}")]
		[TypeConverter(typeof(UAGuidIdentifierConverter))]
		System.Guid GuidIdentifier
		{
			// One of the typed views of Identifier. NodeIdType tells which view holds the actual
			// value.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// GUID identifier value (Globally Unique Identifier), expressed as a string.
		/// </summary>
		[Category("General")]
		[Description(@"GUID identifier value (Globally Unique Identifier), expressed as a string.")]
		[DefaultValue("")]
		[NotNull]
		string GuidIdentifierString
		{
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Identifier value, either numeric, string, GUID, or opaque, or none.
		/// </summary>
		[Category("General")]
		[Description(@"Identifier value, either numeric, string, GUID, or opaque, or none.")]
		[DefaultValue(null)]
		[TypeConverter(typeof(UAIdentifierConverter))]
		[CanBeNull]
		object Identifier
		{
			// The only member annotated CanBeNull, with null as its default, which covers the case
			// of no identifier. The typed views stay non-null.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Determines whether the node Id is null.
		/// </summary>
		[Category("Classification")]
		[Description(@"Determines whether the node Id is null.")]
		[DefaultValue(true)]
		bool IsNull
		{
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.
		/// </summary>
		[Category("General")]
		[Description(@"Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.")]
		[DefaultValue(0)]
		int NamespaceIndex
		{
			// An index into one server's namespace table. NamespaceUriString names the namespace
			// independently of that table.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Namespace URI string. Determines the namespace of the node Id.
		/// </summary>
		[Category("General")]
		[Description(@"Namespace URI string. Determines the namespace of the node Id.")]
		[DefaultValue("")]
		[ValueDomain(typeof(UANamespaceUriStringValueDomain))]
		[NotNull]
		string NamespaceUriString
		{
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Selects the type of the node Id.
		/// </summary>
		[Category("General")]
		[Description(@"Selects the type of the node Id.")]
		[DefaultValue(UANodeIdType.None)]
		UANodeIdType NodeIdType
		{
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Numeric identifier value.
		/// </summary>
		[Category("General")]
		[Description(@"Numeric identifier value.")]
		[DefaultValue(0)]
		[TypeConverter(typeof(UANumericIdentifierConverter))]
		long NumericIdentifier
		{
			// Declared as long so every unsigned 32-bit OPC UA numeric identifier fits without
			// becoming negative.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Opaque identifier value (in namespace specific format).
		/// </summary>
		[Category("General")]
		[Description(@"Opaque identifier value (in namespace specific format).")]
		[TypeConverter(typeof(UAOpaqueIdentifierConverter))]
		[NotNull]
		byte[] OpaqueIdentifier
		{
			// Annotated non-null, so callers can test Length without a null check.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// String identifier value.
		/// </summary>
		[Category("General")]
		[Description(@"String identifier value.")]
		[DefaultValue("")]
		[NotNull]
		string StringIdentifier
		{
			[ThrowsNothing]
			get;
		}
	}
}
