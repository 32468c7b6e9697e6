using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace.Internal;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;
using BriviNex.EasyOpc.UA.ExtensionMethods;

#pragma warning disable 618

namespace BriviNex.EasyOpc.UA.AddressSpace
{
	/// <summary>
	/// Stores an identifier for a node in a server's address space, together with a complete namespace URI.
	/// </summary>
	[Serializable]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UANodeId))]
	[ComVisible(true)]
	[Guid("6764BAF9-CA48-42E5-8485-09321CD6A01C")]
	[InstancesAttribute(typeof(UANodeId))]
	[InstancesAttribute("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TypeConverter(typeof(UANodeIdConverter))]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Description("Stores an identifier for a node in a server's address space, together with a complete namespace URI.")]
	[Designable]
	public sealed partial class UANodeId :
		Info,
		_UANodeId,
		IComparable,
		INotifyPropertyChanged,
		IStandardNamed,
		IStringListSerializable,
// ReSharper disable once RedundantExtendsListEntry
		IUANodeId
	{

	#region Public constants

		/// <summary>
		/// Default value of the AsString property.
		/// </summary>
		public const string DefaultAsString = "";

		/// <summary>
		/// Default value of the ExpandedText property.
		/// </summary>
		public const string DefaultExpandedText = "";

		/// <summary>
		/// Default value of the Identifier property.
		/// </summary>
		public const object DefaultIdentifier = null;

		/// <summary>
		/// Default value of the IsNull property.
		/// </summary>
		public const bool DefaultIsNull = true;

		/// <summary>
		/// Default value of the NamespaceIndex property.
		/// </summary>
		public const int DefaultNamespaceIndex = 0;

		/// <summary>
		/// Default value of the NamespaceUriString property.
		/// </summary>
		public const string DefaultNamespaceUriString = "";

		/// <summary>
		/// Default value of the NodeIdType property.
		/// </summary>
		public const UANodeIdType DefaultNodeIdType = UANodeIdType.None;

		/// <summary>
		/// Default value of the NamespaceIndex property of the standard node Id.
		/// </summary>
		public const int StandardNamespaceIndex = 0;

		/// <summary>
		/// Default value of the NamespaceUriString property of the standard node Id.
		/// </summary>
		public const string StandardNamespaceUriString = "http://opcfoundation.org/UA/";

	#endregion
		#region Private fields

		[CanBeNull]
		private string _expandedText;

		[CanBeNull]
		private object _identifier;

		// For caching ToString parameterized
		[NonSerialized]
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _lastToStringResult;
		[NonSerialized]
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UANodeId _lastToStringValue;

		private int _namespaceIndex;

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _namespaceUriString;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UANodeIdType _nodeIdType;

		[NotNull]
		private static readonly UANodeIdParser Parser = new UANodeIdParser(null);

	#endregion
	#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="UANodeId"/> class.
		/// </summary>
		public UANodeId()
		{
			// Starts as the null node Id: index 0, empty URI, type None, no identifier.
			_namespaceIndex = DefaultNamespaceIndex;
			_namespaceUriString = DefaultNamespaceUriString;
			_nodeIdType = DefaultNodeIdType;
			_identifier = DefaultIdentifier;
			_expandedText = DefaultExpandedText;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UANodeId"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		public UANodeId(int namespaceIndex, [CanBeNull] object identifier) : this(namespaceIndex, "", identifier)
		{
			Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidNamespaceIndex(namespaceIndex));
			Contract.Requires<ArgumentException>(IsValidIdentifier(identifier),
				"The identifier part of OPC-UA node Id is invalid.");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UANodeId"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		public UANodeId(int namespaceIndex, [NotNull] string namespaceUriString, [CanBeNull] object identifier)
		{
			Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidNamespaceIndex(namespaceIndex));
			ContractUtils.RequiresNotNull(namespaceUriString, "namespaceUriString");
			Contract.Requires<ArgumentException>(IsValidIdentifier(identifier),
				"The identifier part of OPC-UA node Id is invalid.");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UANodeId"/> class.
		/// </summary>
		public UANodeId([NotNull] string expandedText)
		{
			ContractUtils.RequiresNotNull(expandedText, "expandedText");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UANodeId"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		public UANodeId([NotNull] string namespaceUriString, [CanBeNull] object identifier)
		{
			ContractUtils.RequiresNotNull(namespaceUriString, "namespaceUriString");
			Contract.Requires<ArgumentException>(IsValidIdentifier(identifier),
				"The identifier part of OPC-UA node Id is invalid.");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UANodeId"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public UANodeId([NotNull] IUANodeElement nodeElement) : this(nodeElement.NodeId)
		{
			ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
			Contract.Requires<ArgumentException>(nodeElement.NodeId != null);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UANodeId"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public UANodeId([NotNull] UANodeId nodeId)
			: this(nodeId.NamespaceIndex, nodeId.NamespaceUriString, CloneIdentifier(nodeId.Identifier))
		{
			ContractUtils.RequiresNotNull(nodeId, "nodeId");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UANodeId"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private UANodeId([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
		}

	#endregion
		#region Public static properties

		/// <summary>
		/// Gets a null node Id.
		/// </summary>
		[NotNull]
		public static UANodeId Null
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UANodeId>();
				// A new instance is returned on every call, so callers may modify it without
				// affecting other users.
				return new UANodeId();
			}
		}

	#endregion
		#region Public static operators

		/// <summary>
		/// Determines whether the first node Id matches the second node Id.
		/// </summary>
		public static bool operator ==([CanBeNull] UANodeId nodeId1, [CanBeNull] UANodeId nodeId2)
		{
			if (ReferenceEquals(nodeId1, nodeId2))
				return true;

			if (ReferenceEquals(nodeId1, null))
				return false;

			if (ReferenceEquals(nodeId2, null))
				return false;

			return nodeId1.Equals(nodeId2);
		}

		/// <summary>
		/// Determines whether the first node Id does not match the second node Id.
		/// </summary>
		public static bool operator !=([CanBeNull] UANodeId nodeId1, [CanBeNull] UANodeId nodeId2)
		{
			return (!(nodeId1 == nodeId2));
		}

		/// <summary>
		/// Determines whether the value of the first object is less than the second object.
		/// </summary>
		public static bool operator <([CanBeNull] UANodeId value1, [CanBeNull] UANodeId value2)
		{
			// Equal values, including two nulls, are never less than each other. A null left side
			// is less than any non-null right side.
			if (value1 == value2)
				return false;
			if (value1 == null)
				return true;
			return (value1.CompareTo(value2) < 0);
		}

		/// <summary>
		/// Determines whether the value of the first object is greater than the second object.
		/// </summary>
		public static bool operator >([CanBeNull] UANodeId value1, [CanBeNull] UANodeId value2)
		{
			if (value1 == value2)
				return false;
			// A null left side is never greater.
			if (value1 == null)
				return false;
			return (value1.CompareTo(value2) > 0);
		}

		/// <summary>
		/// Implicit conversion from string expanded text to <see cref="UANodeId"/>.
		/// </summary>
		[NotNull]
		public static implicit operator UANodeId([CanBeNull] string expandedText)
		{
			ContractUtils.EnsuresNotNullResult<UANodeId>();
			return new UANodeId(expandedText);
		}

		/// <summary>
		/// Implicit conversion from <see cref="UANodeId"/> to string expanded text.
		/// </summary>
		[NotNull]
		public static implicit operator string([CanBeNull] UANodeId nodeId)
		{
			ContractUtils.EnsuresNotNullResult<string>();
			// ReSharper disable once MergeConditionalExpression
			return (nodeId == null) ? "" : nodeId.ExpandedText;
		}

	#endregion
		#region Public static methods

		/// <summary>
		/// Gets the string representation of an identifier.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static string GetIdentifierString([CanBeNull] object identifier)
		{
			Contract.Requires<ArgumentException>(
				IsValidIdentifier(identifier), "The identifier part of OPC-UA node Id is invalid.");

			ContractUtils.EnsuresNotNullResult<string>();
			// ReSharper disable once MergeConditionalExpression
			return (identifier == null) ? "" : identifier.ToString();
		}

		/// <summary>
		/// Determines whether an identifier is normalized.
		/// </summary>
		[JetBrains.Annotations.Pure]
		[System.Diagnostics.Contracts.Pure]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static bool IsNormalizedIdentifier([CanBeNull] object identifier)
		{
			// These are the only stored forms; every numeric identifier is kept as Int64.
			return
				identifier is Int64 ||
				identifier is string ||
				identifier is Guid ||
				identifier is byte[];
		}

		/// <summary>
		/// Determines whether an identifier is valid.
		/// </summary>
		[JetBrains.Annotations.Pure]
		[System.Diagnostics.Contracts.Pure]
		[ContractAnnotation("null => true")]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static bool IsValidIdentifier([CanBeNull] object identifier)
		{
			// Null is valid and means "no identifier". Every accepted numeric width is later
			// widened to Int64.
			return
// ReSharper disable RedundantNameQualifier
				(identifier == null) ||
				(identifier is System.SByte) ||
				(identifier is System.Byte) ||
				(identifier is System.Int16) ||
				(identifier is System.UInt16) ||
				(identifier is System.Int32) ||
				(identifier is System.UInt32) ||
				(identifier is System.Int64) ||
				(identifier is System.UInt64) ||
				(identifier is System.String) ||
				(identifier is System.Guid) ||
				(identifier is byte[]);
// ReSharper restore RedundantNameQualifier
		}

		/// <summary>
		/// Determines whether two node Ids are equal.
		/// </summary>
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static bool Match([CanBeNull] UANodeId nodeId1, [CanBeNull] UANodeId nodeId2)
		{
			if (ReferenceEquals(nodeId1, nodeId2))
				return true;

			if (ReferenceEquals(nodeId1, null))
				return false;

			if (ReferenceEquals(nodeId2, null))
				return false;

			return nodeId1.Match(nodeId2);
		}

		/// <summary>
		/// Parse <see cref="UANodeId"/> from the specified parseable string, using the specified namespace table.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		public static UANodeId Parse([NotNull] string s, [CanBeNull] string defaultNamespaceUriString)
		{
			ContractUtils.RequiresNotNull(s, "s");
			ContractUtils.EnsuresNotNullResult<UANodeId>();
			UANodeId nodeId = Parser.Parse(s);
			// A null default leaves the parsed node Id exactly as the parser returned it.
			if (defaultNamespaceUriString != null)
				nodeId.NamespaceUriStringOnMissingDefault = defaultNamespaceUriString;
			return nodeId;
		}

		/// <summary>
		/// Creates a standard node Id of the numeric type from the supplied combination of numbers.
		/// </summary>
		[NotNull]
		internal static UANodeId CreateStandard([CanBeNull] object identifier)
		{
			ContractUtils.EnsuresNotNullResult<UANodeId>();
			return new UANodeId(StandardNamespaceIndex, StandardNamespaceUriString, identifier);
		}

		/// <summary>
		/// Makes the expanded text part from the components.
		/// </summary>
		[NotNull]
		internal static string MakeExpandedText(int namespaceIndex, [NotNull] string namespaceUriString,
			UANodeIdType nodeIdType, [CanBeNull] object identifier)
		{
			Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidNamespaceIndex(namespaceIndex));
			ContractUtils.RequiresNotNull(namespaceUriString, "namespaceUriString");
			if (nodeIdType != UANodeIdType.None)
				ContractUtils.RequiresNotNull(identifier, "identifier");
			ContractUtils.EnsuresNotNullResult<string>();

			// Only the parts that are present are emitted, separated by ";". Index 0, an empty URI
			// and type None are each left out, so a node with all defaults renders as "". Index 2
			// with a URI renders as ns=2;nsu="…" followed by the type part.
			var builder = new StringBuilder();
			if (namespaceIndex != 0)
			{
				if (builder.Length != 0)
					builder.Append(";");
				builder.Append("ns");
				builder.Append("=");
				builder.Append(namespaceIndex);
			}
			if (namespaceUriString != "")
			{
				if (builder.Length != 0)
					builder.Append(";");
				builder.Append("nsu");
				builder.Append("=");
				// The URI is written between double quotes.
				builder.Append("\"");
				builder.Append(namespaceUriString);
				builder.Append("\"");
			}
			if (nodeIdType != UANodeIdType.None)
			{
				if (builder.Length != 0)
					builder.Append(";");
				// The type name is shortened through Nomenclature before the "=" and the
				// identifier value.
				builder.Append(Nomenclature.AbbreviateQualifier(nodeIdType.GetName()));
				builder.Append("=");
				builder.Append(identifier);
			}

			return builder.ToString();
		}
	#endregion
		#region Private methods

		[ContractInvariantMethod]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
			Contract.Invariant(UANodeId.Parser != null);
		}

		private static bool IdentifiersEqual([CanBeNull] object first, [CanBeNull] object second)
		{
			Contract.Requires<ArgumentException>(
				IsValidIdentifier(first), "The first identifier part is invalid.");
			Contract.Requires<ArgumentException>(
				IsValidIdentifier(second), "The second identifier part is invalid.");

			// This catches same reference and two nulls. Boxed numbers are different references,
			// so they reach Equals below.
			if (first == second)
				return true;
			if (first == null)
				return false;
			if (second == null)
				return false;

			var firstBytes = first as byte[];
			var secondBytes = second as byte[];
			if ((firstBytes != null) && (secondBytes != null))
				return firstBytes.SequenceEqual(secondBytes);

			return first.Equals(second);
		}

		private static void NormalizeIdentifier([CanBeNull] object identifier,
			[CanBeNull] out object normalizedIdentifier, out UANodeIdType nodeIdType)
		{
			Contract.Requires<ArgumentException>(IsValidIdentifier(identifier),
				"The identifier part of OPC-UA node Id is invalid.");

			if (identifier == null)
			{
				normalizedIdentifier = null;
				nodeIdType = UANodeIdType.None;
				return;
			}

			if (identifier is long)
			{
				normalizedIdentifier = (long) identifier; // Normalize to Int64.
				nodeIdType = UANodeIdType.Numeric;
				return;
			}

			if (identifier is sbyte)
			{
				// Each numeric width is widened to Int64, so 5 given as byte, int or uint all end
				// up as the same stored value, 5L. Equality then does not depend on the width the
				// caller used.
				normalizedIdentifier = (long) (sbyte) identifier; // Normalize to Int64.
				nodeIdType = UANodeIdType.Numeric;
				return;
			}

			if (identifier is byte)
			{
				normalizedIdentifier = (long) (byte) identifier; // Normalize to Int64.
				nodeIdType = UANodeIdType.Numeric;
				return;
			}

			if (identifier is short)
			{
				normalizedIdentifier = (long) (short) identifier; // Normalize to Int64.
				nodeIdType = UANodeIdType.Numeric;
				return;
			}

			if (identifier is ushort)
			{
				normalizedIdentifier = (long) (ushort) identifier; // Normalize to Int64.
				nodeIdType = UANodeIdType.Numeric;
				return;
			}

			if (identifier is int)
			{
				normalizedIdentifier = (long) (int) identifier; // Normalize to Int64.
				nodeIdType = UANodeIdType.Numeric;
				return;
			}

			if (identifier is uint)
			{
				normalizedIdentifier = (long) (uint) identifier; // Normalize to Int64.
				nodeIdType = UANodeIdType.Numeric;
				return;
			}

			if (identifier is ulong)
			{
				// Unchecked, so a ulong above Int64.MaxValue wraps to a negative long. For
				// example, 18446744073709551615 is stored as -1 and from then on compares and
				// prints as -1.
				normalizedIdentifier = unchecked((long) (ulong) identifier); // Normalize to Int64.
				nodeIdType = UANodeIdType.Numeric;
				return;
			}

			if (identifier is string)
			{
				normalizedIdentifier = identifier;
				nodeIdType = UANodeIdType.String;
				return;
			}

			if (identifier is Guid)
			{
				normalizedIdentifier = identifier;
				nodeIdType = UANodeIdType.Guid;
				return;
			}

			if (identifier is byte[])
			{
				normalizedIdentifier = identifier;
				nodeIdType = UANodeIdType.Opaque;
				return;
			}

			// Unreachable while the precondition holds, because every type IsValidIdentifier
			// accepts is handled above.
			throw new Exception("INTERNAL ERROR: Impossible condition.");
		}

	#endregion
		#region Public methods

		/// <summary>
		/// Determines whether this object is equal to the other.
		/// </summary>
		public override bool Equals(object obj)
		{
			// Anything that is not a UANodeId, including null, is unequal.
			var other = obj as UANodeId;
			if (other == null)
				return false;

			return this.Equals(other);
		}

		/// <summary>
		/// Determines whether this object is equal to the other.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Match([NotNull] UANodeId other)
		{
			ContractUtils.RequiresNotNull(other, "other");
			// Components are compared from cheapest to most specific. Index and URI are compared
			// separately, so the same node named by index in one Id and by URI in the other does
			// not match.
			if (NamespaceIndex != other.NamespaceIndex)
				return false;
			if (NamespaceUriString != other.NamespaceUriString)
				return false;
			if (NodeIdType != other.NodeIdType)
				return false;
			return
				IdentifiersEqual(Identifier, other.Identifier);
		}

		/// <summary>
		/// Returns this node in the expanded text format.
		/// Alias for the <see cref="ExpandedText"/> property.
		/// </summary>
		[NotNull]
		public override string ToString()
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return ExpandedText;
		}

		/// <summary>
		/// Returns this node in the expanded text format.
		/// </summary>
		[NotNull]
		private string InternalToString()
		{
			ContractUtils.EnsuresNotNullResult<string>();
			// The == comparison uses Equals, which compares expanded text. The cached string is
			// reused only while this instance still renders the same as the snapshot.
			if (_lastToStringValue != this)
			{
				_lastToStringResult = ExpandedText;
				// A clone is stored rather than this. Had this been stored, the comparison above
				// would always be reference-equal, and the cache would never refresh after a
				// mutation.
				_lastToStringValue = (UANodeId) this.Clone();
			}
			return _lastToStringResult;
		}

		/// <summary>
		/// Returns a copy of this node Id.
		/// </summary>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Compares this instance to a specified object and returns an indication of their relative values.
		/// </summary>
		public int CompareTo([CanBeNull] object obj)
		{
			// NOTE: This current implementation, which compares to strings in a dumb way,
			// does not guarantee ordering in the address space as defined by the spec.
			var other = obj as UANodeId;
			string otherExpandedText = null;
			if (other != null)
				otherExpandedText = other.ExpandedText;
			// Ordinal comparison of expanded text. When obj is null or not a UANodeId, the other
			// text is null, and String.Compare ranks any string above null, so the result is
			// positive.
			return String.Compare(ExpandedText, otherExpandedText, StringComparison.Ordinal);
		}

		/// <summary>
		/// Reads string list values from a display format. Values for individual properties are taken from
		/// strings in the list, one at a time.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public void ReadStringList(IList<string> stringList)
		{
			// An empty list leaves the node Id unchanged.
			if (stringList.Count == 0)
				return;

			// The whole value comes back from a single expanded-text entry.
			ExpandedText = stringList.DeserializeNotNull<string>("ExpandedText");
		}

		/// <summary>
		/// Writes string list values in a display format. Values for individual properties are added to the list.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
		public void WriteStringList(IList<string> stringList, bool isLast)
		{
			// The expanded text is omitted when it is the last entry and still equals the default
			// "", so trailing defaults are left off the list.
			if (isLast && (ExpandedText == DefaultExpandedText))
				return;
			stringList.Add(ExpandedText);
		}

		/// <summary>
		/// Gets or sets a value containing expanded text of the node Id (also contains the namespace URI).
		/// </summary>
		[Description("Expanded text of the node Id (also contains the namespace URI).")]
		[Category("Misc")]
		[DefaultValue(DefaultExpandedText)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(false)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		public string ExpandedText
		{
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				if (value == ExpandedText)
					return;
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Gets or sets the GUID identifier value (Globally Unique Identifier).
		/// </summary>
		[Description("GUID identifier value (Globally Unique Identifier).")]
		[Category("General")]
		[DefaultValue(typeof (Guid), "00000000-0000-0000-0000-000000000000")]
		[TypeConverter(typeof(UAGuidIdentifierConverter))]
		[ValidValues(typeof(Guid))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
		[XmlIgnore]
		public Guid GuidIdentifier
		{
			set
			{
				_nodeIdType = UANodeIdType.Guid;
				_identifier = value;
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Gets or sets the GUID identifier value (Globally Unique Identifier), expressed as a string.
		/// </summary>
		[Description("GUID identifier value (Globally Unique Identifier), expressed as a string.")]
		[Category("General")]
		[DefaultValue("")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ValidValue("")]
		[ValidValue("{00000000-0000-0000-0000-000000000000}")]
		[PropertyBehavior(false)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		public string GuidIdentifierString
		{
			[JetBrains.Annotations.Pure]
			[System.Diagnostics.Contracts.Pure]
			get
			{
				// A non-Guid node reports "" instead of throwing.
				if (NodeIdType == UANodeIdType.Guid)
					return GuidIdentifier.ToString();
				else
					return "";
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				// When the type is not Guid, the getter returns "", so assigning "" is a no-op.
				// Any other text goes to new Guid, which throws FormatException if it cannot be
				// parsed.
				if (value == GuidIdentifierString)
					return;
				Guid guid = new Guid(value);
				GuidIdentifier = guid;
			}
		}

		/// <summary>
		/// Gets or sets the identifier value, either numeric, string, GUID, or opaque, or none.
		/// </summary>
		[Description("Identifier value, either numeric, string, GUID, or opaque, or none.")]
		[Category("General")]
		[DefaultValue(DefaultIdentifier)]
		[TypeConverter(typeof(UAIdentifierConverter))]
		[DataMember]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		public object Identifier
		{
			[JetBrains.Annotations.Pure]
			[System.Diagnostics.Contracts.Pure]
			get
			{
				return _identifier;
			}
			set
			{
				object normalizedIdentifier;
				UANodeIdType nodeIdType;
				NormalizeIdentifier(value, out normalizedIdentifier, out nodeIdType);

				_identifier = normalizedIdentifier;
				_nodeIdType = nodeIdType;
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Determines whether the node Id is null.
		/// </summary>
		[Description("Determines whether the node Id is null.")]
		[Category("Classification")]
		[DefaultValue(DefaultIsNull)]
		public bool IsNull
		{
			[JetBrains.Annotations.Pure]
			[System.Diagnostics.Contracts.Pure]
			get
			{
				// The identifier need not be checked here, because type None always pairs with a
				// null identifier.
				return
					(NamespaceIndex == 0) &&
					(NamespaceUriString.IsEmpty()) &&
					(NodeIdType == UANodeIdType.None);
			}
		}

		/// <summary>
		/// Gets or sets the namespace index. Can be used to determine the namespace instead of namespace URI.
		/// Not recommended.
		/// </summary>
		[Description("Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.")]
		[Category("General")]
		[DefaultValue(DefaultNamespaceIndex)]
		[DataMember]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		public int NamespaceIndex
		{
			[JetBrains.Annotations.Pure]
			[System.Diagnostics.Contracts.Pure]
			get
			{
				return _namespaceIndex;
			}
			set
			{
				// Unchanged values return early, so cached text is kept and change handling is not
				// triggered.
				if (value == _namespaceIndex)
					return;
				_namespaceIndex = value;
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Gets or sets the namespace URI string. Determines the namespace of the node Id.
		/// </summary>
		[Description("Namespace URI string. Determines the namespace of the node Id.")]
		[Category("General")]
		[DefaultValue(DefaultNamespaceUriString)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[DataMember]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
		public string NamespaceUriString
		{
			[JetBrains.Annotations.Pure]
			[System.Diagnostics.Contracts.Pure]
			get
			{
				return _namespaceUriString;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				// Unchanged values return early, as for NamespaceIndex.
				if (value == NamespaceUriString)
					return;
				_namespaceUriString = value;
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Gets or sets the type of the node Id.
		/// </summary>
		[Description("Selects the type of the node Id.")]
		[Category("General")]
		[DefaultValue(DefaultNodeIdType)]
		[DataMember]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UANodeIdType NodeIdType
		{
			[JetBrains.Annotations.Pure]
			[System.Diagnostics.Contracts.Pure]
			get
			{
				return _nodeIdType;
			}
			set
			{
				// Setting the same type returns early, so the current identifier is kept and not
				// reset.
				if (value == NodeIdType)
					return;
				_nodeIdType = value;
				// Switching the type replaces the identifier with that type's empty value (null,
				// 0L, "", Guid.Empty or an empty array), which keeps the pairing invariant.
				switch (_nodeIdType)
				{
					case UANodeIdType.None:
						_identifier = null;
						break;
					case UANodeIdType.Numeric:
						_identifier = 0L;
						break;
					case UANodeIdType.String:
						_identifier = "";
						break;
					case UANodeIdType.Guid:
						_identifier = Guid.Empty;
						break;
					case UANodeIdType.Opaque:
						_identifier = new byte[0];
						break;
				}
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Gets or sets the numeric identifier value.
		/// </summary>
		[Description("Numeric identifier value.")]
		[Category("General")]
		[DefaultValue(0L)]
		[TypeConverter(typeof(UANumericIdentifierConverter))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		public long NumericIdentifier
		{
			set
			{
				// Numeric identifiers are restricted to 0..4294967295 (the UInt32 range), even
				// though they are stored as long.
				Contract.Requires((UInt32.MinValue <= value));
				Contract.Requires((value <= UInt32.MaxValue));
				_nodeIdType = UANodeIdType.Numeric;
				_identifier = value;
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Gets or sets the opaque identifier value (in namespace specific format).
		/// </summary>
		[Description("Opaque identifier value (in namespace specific format).")]
		[Category("General")]
		[TypeConverter(typeof(UAOpaqueIdentifierConverter))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[XmlIgnore]
		public byte[] OpaqueIdentifier
		{
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				_nodeIdType = UANodeIdType.Opaque;
				_identifier = value;
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Gets or sets the string identifier value.
		/// </summary>
		[Description("String identifier value.")]
		[Category("General")]
		[DefaultValue("")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		public string StringIdentifier
		{
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				_nodeIdType = UANodeIdType.String;
				_identifier = value;
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		[Browsable(false)]
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Gets object data for serialization.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");
			// The base data is written first. The keys added below must match what the
			// deserializing side reads.
			base.GetObjectData(info, context);
			info.AddValue("NamespaceIndex", _namespaceIndex);
			info.AddValue("NamespaceUriString", _namespaceUriString);
			info.AddValue("NodeIdType", _nodeIdType);
			// The identifier is stored already normalized, so it keeps the Int64, string, Guid or
			// byte[] form.
			info.AddValue("Identifier", _identifier);
		}

	#endregion
		#region _UANodeId

		/// <summary>
		/// Explicit implementations that adapt the .NET members to the COM-visible interface.
		/// </summary>
		Int32 _UANodeId.NumericIdentifier
		{
			// COM clients see Int32. The unchecked cast folds the upper half of the UInt32 range
			// into negatives, so 4294967295 reads as -1.
			get { return unchecked((Int32) NumericIdentifier); }
			// This is the reverse of the getter. -1 is reinterpreted as 4294967295, so any Int32
			// written here lands inside the 0..UInt32.MaxValue range required by NumericIdentifier
			// and reads back unchanged.
			set { NumericIdentifier = unchecked((UInt32) value); }
		}

		object[] _UANodeId.OpaqueIdentifier
		{
			// The bytes are boxed one by one because COM clients receive an array of variants.
			get { return OpaqueIdentifier.Cast<object>().ToArray(); }
			// Enumerable.Cast unboxes each element, so an element that is not a boxed byte (for
			// example a boxed int) throws InvalidCastException.
			set { OpaqueIdentifier = value.Cast<byte>().ToArray(); }
		}

		string _UANodeId.DisplayString
		{
			get { return ToString(); }
		}

		string _UANodeId.ExpandedText
		{
			get { return ExpandedText; }
			// COM may pass null, but the .NET setters reject null, so null is mapped to the empty
			// string here and in the other string members below.
			set { ExpandedText = value ?? ""; }
		}

		string _UANodeId.GuidIdentifierString
		{
			get { return GuidIdentifierString; }
			set { GuidIdentifierString = value ?? ""; }
		}

		string _UANodeId.NamespaceUriString
		{
			get { return NamespaceUriString; }
			set { NamespaceUriString = value ?? ""; }
		}

		bool _UANodeId.Match(object other)
		{
			// The cast throws InvalidCastException for an object of another type. Null gets
			// through the cast and is then rejected by Match.
			return this.Match((UANodeId) other);
		}

		Type _UANodeId.GetType()
		{
			return GetType();
		}

		void _UANodeId.SetOpaqueIdentifier(ref byte[] opaqueIdentifier)
		{
			OpaqueIdentifier = opaqueIdentifier;
		}

		string _UANodeId.StandardName
		{
			get { return StandardName; }
			set { StandardName = value ?? ""; }
		}

		string _UANodeId.StringIdentifier
		{
			get { return StringIdentifier; }
			set { StringIdentifier = value ?? ""; }
		}

	#endregion
		#region Xml Serialization

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return UAConstants.NodeIdXmlNs;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// An absent element falls back to its default value.
			NamespaceIndex = reader.ReadElementContentAsIntWithDefault("NamespaceIndex", XmlNs, DefaultNamespaceIndex);
			NamespaceUriString = reader.ReadElementContentAsStringWithDefault("NamespaceUriString", XmlNs, DefaultNamespaceUriString);
			// The type must be read before the identifier. Setting it resets the identifier to the
			// type's default, and it decides which single identifier element follows. No
			// identifier element is read for None.
			NodeIdType = reader.ReadElementContentAsEnumWithDefault("NodeIdType", XmlNs, DefaultNodeIdType);
			switch (NodeIdType)
			{
			case UANodeIdType.Numeric:
				NumericIdentifier = reader.ReadElementContentAsLong("NumericIdentifier", XmlNs);
				break;
			case UANodeIdType.String:
				StringIdentifier = reader.ReadElementStringNonNull("StringIdentifier", XmlNs);
				break;
			case UANodeIdType.Guid:
				GuidIdentifier = reader.ReadElementContentAsGuid("GuidIdentifier", XmlNs);
				break;
			case UANodeIdType.Opaque:
				OpaqueIdentifier = reader.ReadElementContentAsArrayOfByte("OpaqueIdentifier", XmlNs);
				break;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// Values equal to their defaults are passed along with the default, so the reader can
			// fall back to the default when an element is absent.
			writer.WriteElementStringAsIntWithDefault("NamespaceIndex", XmlNs, NamespaceIndex, DefaultNamespaceIndex);
			writer.WriteElementStringWithDefault("NamespaceUriString", XmlNs, NamespaceUriString, DefaultNamespaceUriString);
			writer.WriteElementStringAsEnumWithDefault("NodeIdType", XmlNs, NodeIdType, DefaultNodeIdType);
			// The elements are written in the same order ReadXmlElement reads them. Reordering
			// either method alone breaks round-tripping.
			switch (NodeIdType)
			{
			case UANodeIdType.Numeric:
				writer.WriteElementStringAsLong("NumericIdentifier", XmlNs, NumericIdentifier);
				break;
			case UANodeIdType.String:
				writer.WriteElementString("StringIdentifier", XmlNs, StringIdentifier);
				break;
			case UANodeIdType.Guid:
				writer.WriteElementStringAsGuid("GuidIdentifier", XmlNs, GuidIdentifier);
				break;
			case UANodeIdType.Opaque:
				writer.WriteElementStringAsArrayOfByte("OpaqueIdentifier", XmlNs, OpaqueIdentifier);
				break;
			}
		}

	#endregion
		#region Private methods

		[NotNull]
		private UANodeId DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<UANodeId>();
			// ReSharper disable once PossibleNullReferenceException
			var result = (UANodeId) this.MemberwiseClone();
			// MemberwiseClone shares the identifier reference. Assigning a cloned identifier
			// through the setter gives the copy its own value and re-normalizes the type.
			result.Identifier = CloneIdentifier(Identifier);
			return result;
		}

		private void CopyFrom([NotNull] IUANodeId nodeId)
		{
			ContractUtils.RequiresNotNull(nodeId, "nodeId");
			ControlUtils.CopyPropertiesAll(nodeId, this);
		}

		[Description("Determines whether this object is equal to the other.")]
		private bool Equals([NotNull] UANodeId other)
		{
			ContractUtils.RequiresNotNull(other, "other");
			// Equality goes by rendered expanded text, and GetHashCode hashes the same text, so
			// the two stay consistent. Match instead compares the components one by one.
			return (ExpandedText == other.ExpandedText);
		}

		/// <summary>
		/// Gets the hash code of this object.
		/// </summary>
		public override int GetHashCode()
		{
			// This must hash exactly what Equals compares. Changing either one alone breaks hashed
			// collections.
			return ExpandedText.GetHashCode();
		}

		private void InvalidateExpandedText()
		{
			// If anything actually depends on the value, let's compute it proactively.
			if (PropertyChanged == null)
				_expandedText = null;
			else
			{
				UpdateExpandedText();
				OnPropertyChanged("");
			}
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(UAUtilities.IsValidNamespaceIndex(_namespaceIndex));
			Contract.Invariant(_namespaceUriString != null);
			// The node Id type and the identifier go together. None pairs with null, Numeric with
			// Int64, String with string, Guid with Guid, and Opaque with byte[]. Every setter that
			// writes _identifier must also set the matching _nodeIdType.
			Contract.Invariant((_nodeIdType == UANodeIdType.None) || IsNormalizedIdentifier(_identifier));
			Contract.Invariant((_nodeIdType == UANodeIdType.None) || (_identifier != null));
			Contract.Invariant((_nodeIdType != UANodeIdType.None) || (_identifier == null));
			Contract.Invariant((_nodeIdType != UANodeIdType.Numeric) || (_identifier is Int64));
			Contract.Invariant((_nodeIdType != UANodeIdType.String) || (_identifier is string));
			Contract.Invariant((_nodeIdType != UANodeIdType.Guid) || (_identifier is Guid));
			Contract.Invariant((_nodeIdType != UANodeIdType.Opaque) || (_identifier is byte[]));
		}

		[OnDeserializing]
		// ReSharper disable once UnusedMember.Local
		// ReSharper disable once UnusedParameter.Local
		private void OnDeserializingMethod(StreamingContext context)
		{
			// Runs before the fields are restored from the stream. It keeps the URI non-null,
			// which the invariant at 1196 requires, even if the stream carries no value for it.
			_namespaceUriString = DefaultNamespaceUriString;
		}

		private void OnPropertyChanged([NotNull] string propertyName)
		{
			ContractUtils.RequiresNotNull(propertyName, "propertyName");

			// The handler is copied to a local first, so that an unsubscribe between the check and
			// the call cannot leave a null delegate.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		private void ResetOpaqueIdentifier()
		{
			OpaqueIdentifier = new byte[0];
		}

		private bool ShouldSerializeOpaqueIdentifier()
		{
			// An empty opaque identifier is treated as the default and is not serialized.
			return OpaqueIdentifier.Length != 0;
		}

		private void UpdateExpandedText()
		{
			Contract.Ensures(_expandedText != null);
			// Identifier can be null only with type None, and the type part is then skipped, so
			// null never reaches the builder.
			_expandedText = MakeExpandedText(NamespaceIndex, NamespaceUriString, NodeIdType, Identifier);
		}

	#endregion
	}
}
