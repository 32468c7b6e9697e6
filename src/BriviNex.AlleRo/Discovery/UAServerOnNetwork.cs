using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;

namespace BriviNex.EasyOpc.UA.Discovery;

/// <summary>
/// A DNS service record for OPC Unified Architecture (OPC UA).
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "DoNotCallOverridableMethodsInConstructor")]
[Serializable, ClassInterface(ClassInterfaceType.None), Guid("2746D7F4-BA66-4275-9213-07BD6C407876")]
[CLSCompliant(true), ComDefaultInterface(typeof(_UAServerOnNetwork)), ComVisible(true)]
[DisplayName("OPC-UA Server On Network"), Description("A DNS service record for OPC Unified Architecture (OPC UA).")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class UAServerOnNetwork
	: Info, _UAServerOnNetwork
{
	// ReSharper disable AssignNullToNotNullAttribute
	[DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private string _discoveryUrlString;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _recordId;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)] [ItemNotNull][NotNull] private StringCollection _serverCapabilities;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private string _serverName;
	// ReSharper restore AssignNullToNotNullAttribute

	/// <summary>
	/// Creates an instance of the class.
	/// </summary>
	public UAServerOnNetwork()
		: this(0, string.Empty, string.Empty, Array.Empty<string>())
	{
	}

	/// <summary>
	/// Creates an instance of the class.
	/// </summary>
	[SuppressMessage("Naming", "CA1719:Parameter names should not match member names",
		Justification = "xxxZZZ")]
	public UAServerOnNetwork
	(
		long recordId,
		[NotNull] string serverName,
		[NotNull] string discoveryUrlString,
		[NotNull] IEnumerable<string> serverCapabilities
	)
	{
		// The record ID must lie in 0 to UInt32.MaxValue. It is held in a long so that the whole
		// unsigned 32-bit range fits in a CLS-compliant type. For example, 4294967295 is accepted,
		// while -1 and 4294967296 are rejected.
		Always.Requires(recordId is >= 0 and <= UInt32.MaxValue, nameof(recordId));
		Always.RequiresNotNull(serverName, nameof(serverName));
		Always.RequiresNotNull(discoveryUrlString, nameof(discoveryUrlString));
		Always.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));

		_discoveryUrlString = discoveryUrlString;
		_recordId = recordId;
		// The caller's sequence is copied into a new collection, so later changes to that sequence
		// do not reach this record.
		_serverCapabilities = new StringCollection(serverCapabilities);
		_serverName = serverName;
	}

	/// <summary>
	/// Creates an instance of the class.
	/// </summary>
	public UAServerOnNetwork([NotNull] UAServerOnNetwork serverOnNetwork)
		: this(Always.PassThroughNonNull(serverOnNetwork).RecordId, Always.PassThroughNonNull(serverOnNetwork).ServerName,
			Always.PassThroughNonNull(serverOnNetwork).DiscoveryUrlString,
			Always.PassThroughNonNull(serverOnNetwork).ServerCapabilities)
	{
	}

	/// <summary>
	/// Initializes an instance of the class when deserializing.
	/// </summary>
	[SuppressMessage("Usage", "CA2229:Implement serialization constructors")]
	protected UAServerOnNetwork([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info), context)
	{
		// ReSharper disable VirtualMemberCallInConstructor
		// ReSharper disable DoNotCallOverridableMethodsInConstructor
		DiscoveryUrlString = info.GetStringNotNull("DiscoveryUrlString");
		// ReSharper restore DoNotCallOverridableMethodsInConstructor
		// ReSharper restore VirtualMemberCallInConstructor

		RecordId = info.GetUInt32("RecordId");
		// ReSharper disable AssignNullToNotNullAttribute
		// ReSharper disable VirtualMemberCallInConstructor
		// ReSharper disable DoNotCallOverridableMethodsInConstructor
		ServerCapabilities = info.GetObjectNotNull<StringCollection>("ServerCapabilities");
		// ReSharper restore DoNotCallOverridableMethodsInConstructor
		// ReSharper restore VirtualMemberCallInConstructor
		// ReSharper restore AssignNullToNotNullAttribute
		// ReSharper disable DoNotCallOverridableMethodsInConstructor
		ServerName = info.GetStringNotNull("ServerName");
		// ReSharper restore DoNotCallOverridableMethodsInConstructor
	}

	/// <summary>
	/// The equality operator.
	/// </summary>
	public static bool operator ==([CanBeNull] UAServerOnNetwork left, [CanBeNull] UAServerOnNetwork right)
	{
		return Equals(left, right);
	}

	/// <summary>
	/// The inequality operator.
	/// </summary>
	public static bool operator !=([CanBeNull] UAServerOnNetwork left, [CanBeNull] UAServerOnNetwork right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// The URL of the discovery endpoint.
	/// </summary>
	[CanBeNull]
	[DisplayName("Discovery URL"), Description("The URL of the discovery endpoint.")]
	[PropertyBehavior(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Uri? DiscoveryUrl
	{
		// Only the string is stored and serialized. The Uri is built from it on every read, so
		// changing DiscoveryUrlString changes this value too.
		get { return UriUtilities.SafeCreate(DiscoveryUrlString); }
		set
		{
			// Assigning null is ignored and the stored string stays as it was. To clear the URL,
			// set DiscoveryUrlString to an empty string.
			if (value is not null)
			{
				// OriginalString keeps the text exactly as given rather than a normalized form, so
				// reading DiscoveryUrlString back returns the same text.
				DiscoveryUrlString = value.OriginalString;
			}
		}
	}

	/// <summary>
	/// The URL string of the discovery endpoint.
	/// </summary>
	[DisplayName("Discovery URL String"), Description("The URL string of the discovery endpoint.")]
	[DefaultValue("")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[SuppressMessage("Performance", "CA1819:Properties should not return arrays", Justification = "Generated code.")]
	[NotNull]
	public string DiscoveryUrlString
	{
		get { return _discoveryUrlString; }
		set
		{
			Always.RequiresNotNull(value, nameof(value));

			_discoveryUrlString = value!;
		}
	}

	/// <summary>
	/// A unique identifier for the record.
	/// </summary>
	[DisplayName("Record ID"), Description("A unique identifier for the record.")]
	[PropertyBehavior(true)]
	public long RecordId
	{
		get { return _recordId; }
		set
		{
			// This is the same range rule as in the constructor, so every way of setting the ID
			// keeps the value within unsigned 32 bits.
			Always.Requires(value is >= 0 and <= UInt32.MaxValue, nameof(value));
			_recordId = value;
		}
	}

	/// <summary>
	/// The Server capabilities supported by the Server.
	/// </summary>
	[DisplayName("Server Capabilities"), Description("The Server capabilities supported by the Server.")]
	[Editor("BriviNex.BaseLib.Forms.Design.StringCollectionEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
		"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[SuppressMessage("Performance", "CA1819:Properties should not return arrays", Justification = "Generated code.")]
	public StringCollection ServerCapabilities
	{
		get { return _serverCapabilities; }
		set
		{
			// The collection is stored as given and not copied, so later changes made through the
			// caller's reference show up in this record.
			Always.RequiresAllNotNull(value, nameof(value));
			_serverCapabilities = value;
		}
	}

	/// <summary>
	/// The name of the server specified in the mDNS announcement.
	/// </summary>
	[DisplayName("Server Name"), Description("The name of the server specified in the mDNS announcement.")]
	[DefaultValue("")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	[SuppressMessage("Performance", "CA1819:Properties should not return arrays", Justification = "Generated code.")]
	[NotNull]
	public string ServerName
	{
		get { return _serverName; }
		set
		{
			Always.RequiresNotNull(value, nameof(value));

			_serverName = value!;
		}
	}

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[SuppressMessage("Microsoft.Correctness", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1",
		Justification = "May return 'true'.")]
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(null, obj)) return false;
		if (ReferenceEquals(this, obj)) return true;
		// The runtime types must match exactly, so an instance of a derived type never equals an
		// instance of this type. This keeps Equals symmetric.
		if (obj.GetType() != GetType()) return false;
		return Equals((UAServerOnNetwork) obj);
	}

	/// <summary>
	/// Determines whether the specified <see cref="UAServerOnNetwork"/> is equal to the current <see cref="UAServerOnNetwork"/>.
	/// </summary>
	public bool Equals([CanBeNull] UAServerOnNetwork? other)
	{
		if (ReferenceEquals(null, other)) return false;
		return
			base.Equals(other)
			&& DiscoveryUrlString == other.DiscoveryUrlString
			&& RecordId == other.RecordId
			&& ServerCapabilities.SequenceEqual(other.ServerCapabilities)
			&& ServerName == other.ServerName;
	}

	/// <see cref="Object.GetHashCode"/>
	[SuppressMessage("Microsoft.Usage", "CA2219:DoNotExecuteUserCodeInDebugProperty", Justification = "Probably generated code.")]
	public override int GetHashCode()
	{
		// ReSharper disable NonReadonlyMemberInGetHashCode
		// ReSharper disable BaseObjectGetHashCodeCallInGetHashCode
		unchecked
		{
			// Only the base hash, the URL string and the record ID are mixed in. Equal records
			// agree on all three, so they always get the same hash.
			var result = base.GetHashCode();
			// Multiplying by 397 before the XOR spreads the bits of each field. Because the block
			// is unchecked, overflow wraps instead of throwing.
			result = (result * 397) ^ DiscoveryUrlString.GetHashCode();
			result = (result * 397) ^ RecordId.GetHashCode();
			return result;
		}
		// ReSharper restore BaseObjectGetHashCodeCallInGetHashCode
		// ReSharper restore NonReadonlyMemberInGetHashCode
	}

	/// <summary>
	/// Creates a deep clone of the object.
	/// </summary>
	[SuppressMessage("ReSharper", "HeuristicUnreachableCode", Justification = "Issue wit nullable")]
	public override object Clone()
	{
		return DeepClone();
	}

	/// <see cref="ISerializable.GetObjectData"/>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "'info' is generated by .NET Framework.")]
	// Do not remove the guard, as this is a public method that can be called with a null argument.
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		// The base data is written first, then this type's fields. The key names must match those
		// read by the deserialization constructor.
		base.GetObjectData(info, context);
		info.AddValue("DiscoveryUrlString", DiscoveryUrlString);
		// The value is written as a long but read back with GetUInt32. The range rule keeps it
		// within uint, so the conversion succeeds.
		info.AddValue("RecordId", RecordId);
		info.AddValue("ServerCapabilities", ServerCapabilities);
		info.AddValue("ServerName", ServerName);
	}

	/// <summary>
	/// Returns a text representation of the instance.
	/// </summary>
	[SuppressMessage("ReSharper", "ConditionalAccessQualifierIsNonNullableAccordingToAPIContract")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UAServerOnNetwork.DisplayString => ToString();

	/// <summary>
	/// See <see cref="UAServerOnNetwork.DiscoveryUrlString"/>.
	/// </summary>
	[SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UAServerOnNetwork.DiscoveryUrlString
	{
		get => DiscoveryUrlString;
		// COM callers may pass null. It is mapped to an empty string so the managed not-null rule
		// holds without throwing.
		set => DiscoveryUrlString = value ?? string.Empty;
	}

	/// <summary>
	/// See <see cref="UAServerOnNetwork.ServerName"/>.
	/// </summary>
	[SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UAServerOnNetwork.ServerName
	{
		get => ServerName;
		set => ServerName = value ?? string.Empty;
	}

	/// <summary>
	/// See <see cref="UAServerOnNetwork.RecordId"/>.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	int _UAServerOnNetwork.RecordId
	{
		// COM sees the ID as a signed int. IDs above int.MaxValue come out negative, and the
		// setter maps negatives back, so -1 becomes 4294967295.
		get => (int) RecordId;
		set => RecordId = (uint) value;
	}

	/// <summary>
	/// See <see cref="Common._ClrObject.GetType"/>.
	/// </summary>
	Type _UAServerOnNetwork.GetType()
	{
		return base.GetType();
	}

	/// <summary>
	/// Creates a deep clone of the object.
	/// </summary>
	[NotNull]
	private UAServerOnNetwork DeepClone()
	{
		// Cloning goes through the copy constructor, which builds a new capabilities collection,
		// so the clone does not share that collection with this instance.
		return new UAServerOnNetwork(this);
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// Reset and ShouldSerialize methods are found by name by the component model. An empty string,
	/// zero and an empty collection count as default values.
	/// </summary>
	private void ResetDiscoveryUrl()
	{
		DiscoveryUrlString = string.Empty;
	}

	private bool ShouldSerializeDiscoveryUrl()
	{
		// An empty URL string counts as the default and is not persisted by the designer.
		return DiscoveryUrlString.Length != 0;
	}

	private void ResetRecordId()
	{
		RecordId = 0;
	}

	private bool ShouldSerializeRecordId()
	{
		// Zero is the ID set by the parameterless constructor, so it is treated as the default.
		return RecordId != 0;
	}

	private void ResetServerCapabilities()
	{
		ServerCapabilities = new StringCollection();
	}

	private bool ShouldSerializeServerCapabilities()
	{
		// An empty capability list counts as the default and is not persisted.
		return ServerCapabilities.Count != 0;
	}
}
