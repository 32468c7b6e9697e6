using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasyOpc.UA.PubSub
{
[Guid("FA4F1AAD-822C-4F58-B480-F9189E994018")]
[ComVisible(true)]
[ComDefaultInterface(typeof(ComTypes._UAPubSubConnectionDescriptor))]
[ClassInterface(ClassInterfaceType.None)]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAPubSubConnectionDescriptorPhysicalControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", Export = true, PageId = 200)]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAPubSubConnectionDescriptorLogicalControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", Export = true, PageId = 220)]
[Serializable()]
[Designer("BriviNex.EasyOpc.UA.Forms.Design.UAPubSubConnectionDescriptorDesigner, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Description("Descriptor for a PubSub connection (using physical parameters, or logical name).")]
[DisplayName("OPC UA PubSub Connection Descriptor")]
[Designable]
public sealed partial class UAPubSubConnectionDescriptor : UAPubSubObjectDescriptor,
	ComTypes._UAPubSubConnectionDescriptor
{
	// -------------
	// Fields
	// -------------
	#region // Fields

	// NetworkAddress

	/// <summary>
	/// Holds the value of the corresponding property (see there for details).
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private NetworkAddress _networkAddress = ResourceAddress.Null;

	// TransportProfileUriString

	/// <summary>
	/// Holds the value of the corresponding property (see there for details).
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _transportProfileUriString = string.Empty;

	#endregion // Fields

	// -------------
	// Construction
	// -------------
	#region // Construction

	/// <summary>
	/// Initializes a new instance of the <see cref="UAPubSubConnectionDescriptor"/> class.
	/// </summary>
	public UAPubSubConnectionDescriptor()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UAPubSubConnectionDescriptor"/> class.
	/// </summary>
	public UAPubSubConnectionDescriptor([NotNull] ResourceAddress resourceAddress)
	{
		Always.RequiresNotNull(resourceAddress, nameof(resourceAddress));

		_networkAddress = resourceAddress;
	}

	public UAPubSubConnectionDescriptor([NotNull] ResourceAddress resourceAddress,
		[NotNull] string transportProfileUriString)
	{
		Always.RequiresNotNull(resourceAddress, nameof(resourceAddress));
		Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

		_networkAddress = resourceAddress;
		_transportProfileUriString = transportProfileUriString;
	}

	public UAPubSubConnectionDescriptor([NotNull] ResourceAddress resourceAddress,
		[NotNull] Uri transportProfileUri)
		:
		this(
			Always.PassThroughNonNull(resourceAddress, nameof(resourceAddress)),
			Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString)
	{
	}

	public UAPubSubConnectionDescriptor([NotNull] string name)
		:
		base(Always.PassThroughNonNull(name, nameof(name)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UAPubSubConnectionDescriptor"/> class.
	/// </summary>
	public UAPubSubConnectionDescriptor([NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor)
		:
		base(Always.PassThroughNonNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor)))
	{
		// Parameters and address are cloned so the copy shares no mutable state with the source;
		// the string is immutable and is shared as is.
		ConnectionTransportParameters = pubSubConnectionDescriptor.ConnectionTransportParameters?.TypedClone();
		NetworkAddress = pubSubConnectionDescriptor.NetworkAddress.TypedClone();
		TransportProfileUriString = pubSubConnectionDescriptor.TransportProfileUriString;
	}

	internal UAPubSubConnectionDescriptor([NotNull] UAPubSubConnectionElement pubSubConnectionElement)
		:
		base((UAPubSubObjectElement)Check.PassThroughNonNull(pubSubConnectionElement, nameof(pubSubConnectionElement)))
	{
		// The element's parameters and address are cloned so later edits to the descriptor do not
		// change the configuration element.
		ConnectionTransportParameters = pubSubConnectionElement.TransportParameters?.TypedClone();
		NetworkAddress = pubSubConnectionElement.NetworkAddress.TypedClone();
		TransportProfileUriString = pubSubConnectionElement.TransportProfileUriString;
	}

	#endregion // Construction

	// ---------
	// Static
	// ---------
	#region // Static

	/// <summary>
	/// Gets the null (empty) connection descriptor.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static UAPubSubConnectionDescriptor Null => new UAPubSubConnectionDescriptor();

	/// <summary>
	/// Determines whether two connection descriptors are semantically equal. <term>It obeys
	/// a case-sensitive ordinal string comparison rules.</term>
	/// </summary>
	public static bool operator ==([CanBeNull] UAPubSubConnectionDescriptor left, [CanBeNull] UAPubSubConnectionDescriptor right)
	{
		return Equals(left, right);
	}

	/// <summary>
	/// Determines whether two connection descriptors are semantically different. <term>It obeys
	/// a case-sensitive ordinal string comparison rules.</term>
	/// </summary>
	public static bool operator !=([CanBeNull] UAPubSubConnectionDescriptor left, [CanBeNull] UAPubSubConnectionDescriptor right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// Converts a resource address to a connection descriptor.
	/// <note type="caution">
	/// Do not use this operator explicitly; utilize it implicitly by normal C# assignments.
	/// </note>
	/// </summary>
	[NotNull]
	public static implicit operator UAPubSubConnectionDescriptor([CanBeNull] ResourceAddress resourceAddress)
	{
		return FromResourceAddress(resourceAddress);
	}

	/// <summary>
	/// Converts a descriptor string to a connection descriptor.
	/// <note type="caution">
	/// Do not use this operator explicitly; utilize it implicitly by normal C# assignments.
	/// </note>
	/// </summary>
	[NotNull]
	public static implicit operator UAPubSubConnectionDescriptor([CanBeNull] string descriptorString)
	{
		return FromString(descriptorString);
	}

	/// <summary>
	/// Creates a descriptor from a given resource address.
	/// </summary>
	[NotNull]
	public static UAPubSubConnectionDescriptor FromResourceAddress([CanBeNull] ResourceAddress resourceAddress)
	{
		// Null input yields the null descriptor instead of throwing, so implicit conversion of
		// null is always non-null.
		if (resourceAddress is not null)
			return new UAPubSubConnectionDescriptor(resourceAddress);
		return Null;
	}

	/// <summary>
	/// Creates a descriptor from a given string.
	/// </summary>
	[NotNull]
	public static UAPubSubConnectionDescriptor FromString([CanBeNull] string resourceDescriptorString)
	{
		if (resourceDescriptorString is not null)
			return new UAPubSubConnectionDescriptor((ResourceAddress) resourceDescriptorString);
		return Null;
	}

	[NotNull]
	[ItemNotNull]
	[UsedImplicitly]
	private static TypeConverter.StandardValuesCollection GetTransportProfileNameValues()
	{
		return new TypeConverter.StandardValuesCollection(
			UAPubSubUtilities
				.GetStandardTransportProfileNames()
				.ToList()
			);
	}

	[NotNull]
	[ItemNotNull]
	[UsedImplicitly]
	private static TypeConverter.StandardValuesCollection GetTransportProfileUriValues()
	{
		// Each standard URI string is turned into a Uri through SafeNew.
		return new TypeConverter.StandardValuesCollection(
			UAPubSubUtilities
				.GetStandardTransportProfileUriStrings()
				.Select(UriUtilities.SafeNew)
				.ToList()
		);
	}

	[NotNull]
	[ItemNotNull]
	[UsedImplicitly]
	private static TypeConverter.StandardValuesCollection GetTransportProfileUriStringValues()
	{
		return new TypeConverter.StandardValuesCollection(
			UAPubSubUtilities
				.GetStandardTransportProfileUriStrings()
				.ToList()
		);
	}

	#endregion // Static

	// ------------------------
	// Public instance - values
	// ------------------------
	#region // Public instance - values

	/// <summary>
	/// Gets or sets the broker specific connection transport parameters to be used by the communication middleware.
	/// </summary>
	/// <c cref="Value">Value</c> may be <c>null</c>.
	[Category("Specialized")]
	[Description("Broker specific transport mapping specific parameters (optional).")]
	[DefaultValue(null)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Broker Connection Transport Parameters")]
	[NullableData]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[XmlIgnore]
	public UABrokerConnectionTransportParameters? BrokerConnectionTransportParameters
	{
		get { return ConnectionTransportParameters as UABrokerConnectionTransportParameters; }
		set
		{
			// Null is ignored, so this property can never clear the parameters; use
			// ConnectionTransportParameters for that. A non-null value replaces whatever
			// parameters are held, including those of the other transport type.
			if ((value is not null) && !ReferenceEquals(value, BrokerConnectionTransportParameters))
				ConnectionTransportParameters = value;
		}
	}

	/// <summary>
	/// Gets or sets the connection transport parameter to be used by the communication middleware.
	/// </summary>
	/// <c cref="Value">Value</c> may be <c>null</c>.
	[Category("General")]
	[Description("Transport mapping specific parameters (optional).")]
	[DefaultValue(null)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	[DisplayName("Connection Transport Parameters")]
	[NullableData]
	[PolymorphicData]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
#pragma warning disable CA1721 // Property names should not match get methods
	[CanBeNull]
	public UAConnectionTransportParameters? ConnectionTransportParameters { get; set; }
#pragma warning restore CA1721 // Property names should not match get methods

	/// <summary>
	/// Gets or sets the datagram specific connection transport parameters to be used by the communication middleware.
	/// </summary>
	/// <c cref="Value">Value</c> may be <c>null</c>.
	[Category("Specialized")]
	[Description("Datagram specific transport mapping specific parameters (optional).")]
	[DefaultValue(null)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Datagram Connection Transport Parameters")]
	[NullableData]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[XmlIgnore]
	public UADatagramConnectionTransportParameters? DatagramConnectionTransportParameters
	{
		get { return ConnectionTransportParameters as UADatagramConnectionTransportParameters; }
		set
		{
			// Same rule as the broker setter: null is a no-op, and assigning overwrites parameters
			// of any type.
			if ((value is not null) && !ReferenceEquals(value, DatagramConnectionTransportParameters))
				ConnectionTransportParameters = value;
		}
	}

	/// <summary>
	/// Gets the effective connection transport parameters being used.
	/// </summary>
	/// <c cref="Value">Value</c> may be <c>null</c>.
	[Category("[Derived]")]
	[Description("The connection transport parameters that are effectively being used for this descriptor.")]
	[DefaultValue(null)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Effective Connection Transport Parameters")]
	[NullableData]
	[PolymorphicData]
	[CanBeNull]
	public UAConnectionTransportParameters? EffectiveConnectionTransportParameters
	{
		get
		{
			// Explicitly set parameters always win, even when their type does not match the
			// effective transport profile.
			if (ConnectionTransportParameters is not null)
				return ConnectionTransportParameters;
			string effectiveTransportProfileUriString = EffectiveTransportProfileUriString;
			// With no explicit parameters, defaults are chosen from the effective transport
			// profile, so a profile inferred from the address also picks the matching default
			// type. This returns null when the profile is neither datagram nor broker, including
			// an empty profile.
			if (UAPubSubUtilities.TransportIsDatagram(effectiveTransportProfileUriString))
				return UADatagramConnectionTransportParameters.Default;
			if (UAPubSubUtilities.TransportIsBroker(effectiveTransportProfileUriString))
				return UABrokerConnectionTransportParameters.Default;
			return null;
		}
	}

	/// <summary>
	/// Gets the effective transport profile URI to be used.
	/// </summary>
	/// <c cref="Value">Value</c> may be <c>null</c>.
	[Category("[Derived]")]
	[Description("The effective transport profile URI being used by this PubSub connection descriptor.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Effective Transport Profile URI")]
	[PropertyBehavior(false)]
	[CanBeNull]
	public Uri? EffectiveTransportProfileUri => UriUtilities.SafeCreate(EffectiveTransportProfileUriString);

	/// <summary>
	/// Gets the effective transport profile URI string to be used.
	/// </summary>
	[Category("[Derived]")]
	[Description("The effective transport profile URI string being used by this PubSub connection descriptor.")]
	[DefaultValue("")]
	[DisplayName("Effective Transport Profile URI String")]
	public string EffectiveTransportProfileUriString => !string.IsNullOrEmpty(TransportProfileUriString)
		? TransportProfileUriString
		: InferredTransportProfileUriString;

	/// <summary>
	/// Gets a value indicating whether the descriptor has a non-null network address specified.
	/// </summary>
	[Category("Classification")]
	[Description("Determines whether the descriptor has a non-null network address specified.")]
	[DisplayName("Has Network Address")]
	[IsValueEvident(true)]
	[DefaultValue(false)]
	public bool HasNetworkAddress => !NetworkAddress.IsNull;

	/// <summary>
	/// Gets the transport profile URI implied by the network address, if achievable.
	/// </summary>
	/// <c cref="Value">Value</c> may be <c>null</c>.
	[Category("[Derived]")]
	[Description("The transport profile URI implied by the network address, if achievable.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Implied Transport Profile URI")]
	[PropertyBehavior(false)]
	[CanBeNull]
	public Uri? ImpliedTransportProfileUri => UriUtilities.SafeCreate(ImpliedTransportProfileUriString);

	/// <summary>
	/// Gets the transport profile URI string implied by the network address, if achievable.
	/// </summary>
	[Category("[Derived]")]
	[Description("The transport profile URI string implied by the network address, if achievable.")]
	[DefaultValue("")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Implied Transport Profile URI String")]
	public string ImpliedTransportProfileUriString
	{
		get
		{
			ResourceAddress? resourceAddress = ResourceAddress;
			// Both implied and inferred strings come only from the URL of a ResourceAddress. Any
			// other address type yields an empty string.
			return resourceAddress is not null ? UAPubSubTransportProfileUriStrings.ImplyFromResourceUrlString(resourceAddress.ResourceDescriptor.UrlString) : string.Empty;
		}
	}

	/// <summary>
	/// Gets the transport profile URI inferred from the network address, if possible.
	/// </summary>
	/// <c cref="Value">Value</c> may be <c>null</c>.
	[Category("[Derived]")]
	[Description("The transport profile URI inferred from the network address, if possible.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Inferred Transport Profile URI")]
	[PropertyBehavior(false)]
	[CanBeNull]
	public Uri? InferredTransportProfileUri => UriUtilities.SafeCreate(InferredTransportProfileUriString);

	/// <summary>
	/// Gets the transport profile URI string inferred from the network address, if possible.
	/// </summary>
	[Category("[Derived]")]
	[Description("The transport profile URI string inferred from the network address, if possible.")]
	[DefaultValue("")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Inferred Transport Profile URI String")]
	public string InferredTransportProfileUriString
	{
		get
		{
			ResourceAddress? resourceAddress = ResourceAddress;
			return resourceAddress is not null ? UAPubSubTransportProfileUriStrings.InferFromResourceUrlString(resourceAddress.ResourceDescriptor.UrlString) : string.Empty;
		}
	}

	#endregion // Public instance - values

	// ------------------------
	// Public instance - queries
	// ------------------------
	#region // Public instance - queries

	/// <summary>
	/// Determines whether current object is a null PubSub connection descriptor.
	/// </summary>
	[Description("Determines whether current object is a null PubSub connection descriptor.")]
	public override bool IsNull => base.IsNull && !HasNetworkAddress;

	/// <summary>
	/// Gets or sets the network address information for the communication middleware.
	/// </summary>
	/// <c ad="Null">can not be set to <c>null</c> (<see cref="ValueIsIrrelevant">will throw
	/// <c>ArgumentNullException</c></see>).</c>
	[Category("General")]
	[Description("Contains the network address information for the communication middleware.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	[DisplayName("Network Address")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[IsValueEvident(true)]
	[NotNull]
	[PolymorphicData]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	public NetworkAddress NetworkAddress
	{
		get { return _networkAddress; }
		set
		{
			Always.RequiresNotNull(value, nameof(value));

			_networkAddress = value;
		}
	}

	/// <summary>
	/// Gets or sets the network address information for the communication middleware, using a <see cref="ResourceAddress"/> object.
	/// The getter returns <c>null</c> when the network address is not a <see cref="ResourceAddress"/> object; setting <c>null</c>
	/// has no effect.
	/// </summary>
	/// <c cref="Value">Value</c> may be <c>null</c>.
	[Category("Specialized")]
	[Description("Network address information in the form of a resource descriptor (can be represented as URL string).")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Resource Address")]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[XmlIgnore]
	public ResourceAddress? ResourceAddress
	{
		// This is null whenever the address is some other NetworkAddress type; the implied and
		// inferred URI strings then become empty.
		get { return _networkAddress as ResourceAddress; }
		set
		{
			// Null is ignored, so a non-resource NetworkAddress cannot be cleared through this
			// property. Any non-null value replaces the current address whatever its type.
			if ((value is not null) && !ReferenceEquals(value, ResourceAddress))
				_networkAddress = value;
		}
	}

	/// <summary>
	/// Gets or sets the name (nickname) for the transport profile URI.
	/// </summary>
	[Category("[Derived]")]
	[Description("The name of the transport profile.")]
	[DefaultValue("")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Transport Profile Name")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(false)]
	[RefreshProperties(RefreshProperties.All)]
	[TypeConverter(typeof(ValuesStandardPropertyConverter))]
	[XmlIgnore]
	public string TransportProfileName
	{
		get
		{
			// The name is found only from the stored URI string, not the effective one, so an
			// inferred profile shows no name.
			return UAPubSubUtilities.FindTransportProfileName(TransportProfileUriString, out string result)
				? result
				: string.Empty;
		}
		set
		{
			Always.RequiresNotNull(value, nameof(value));

			string oldTransportProfileName = TransportProfileName;
			// Setting the same name again leaves the stored URI string untouched. Without this
			// check, a URI string that maps to this name but differs in spelling from the one the
			// name looks up would be replaced.
			if (value==oldTransportProfileName) // Quick-and-dirty
				return;

			// A name not found in the table clears the URI string, so unknown names reset the
			// profile instead of throwing.
			if (!UAPubSubUtilities.FindTransportProfileUriString(value, out string uriString))
				TransportProfileUriString = "";
			else
				TransportProfileUriString = uriString;
		}
	}

	/// <summary>
	/// Gets or sets the transport profile URI.
	/// </summary>
	/// <c cref="Value">Value</c> may be <c>null</c>.
	[Category("General")]
	[ColumnDisplay(Categorized = true)]
	[Description("Indicates the transport protocol mapping and the message mapping used. A URI.")]
	[DefaultValue(null)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Transport Profile URI")]
	[IgnoreDataMember]
	[PropertyBehavior(false)]
	[RefreshProperties(RefreshProperties.All)]
	[TypeConverter(typeof(UriValuesStandardPropertyConverter))]
	[ValidValues(typeof(Uri))]
	[XmlIgnore]
	[CanBeNull]
	public Uri? TransportProfileUri
	{
		get { return UriUtilities.SafeCreate(TransportProfileUriString); }
		set
		{
			if (value is not null)
				TransportProfileUriString = value.OriginalString;
		}
	}

	/// <summary>
	/// Gets or sets the transport profile URI.
	/// </summary>
	[Category("General")]
	[Description("Indicates the transport protocol mapping and the message mapping used. A URI string.")]
	[DefaultValue("")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	[DisplayName("Transport Profile URI String")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	[TypeConverter(typeof(ValuesStandardPropertyConverter))]
	public string TransportProfileUriString
	{
		get { return _transportProfileUriString; }
		set
		{
			Always.RequiresNotNull(value, nameof(value));

			_transportProfileUriString = value;
		}
	}

	#endregion // Public instance - queries

	// -----------------------------
	// Public instance - Framework
	// -----------------------------
	#region // Public instance - Framework

	/// <summary>
	/// Determines whether a specified object has the same value as the <paramref name="obj"/>.
	/// </summary>
	public override bool Equals(object? obj)
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// Only an exact type match can reach the typed Equals; because the class is sealed, the
		// "is" test cannot admit a subclass.
		return obj is UAPubSubConnectionDescriptor other
			&& Equals(other);
	}

	/// <summary>
	/// Returns a hash code for the descriptor value.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			var hashCode = base.GetHashCode();
			// This runs unchecked, so multiplying by 397 may overflow and wrap silently. The hash
			// is built from mutable fields, so an instance must not change while it is used as a
			// dictionary key.
			hashCode = hashCode*397 ^ _networkAddress.GetHashCode();
			// ReSharper disable once NonReadonlyMemberInGetHashCode
			hashCode = hashCode*397 ^ _transportProfileUriString.GetHashCode();
			return hashCode;
		}
	}

	#endregion // Public instance - Framework

	// ---------------------------------------
	// Public instance - ICloneable interface
	// ---------------------------------------
	#region // Public instance - ICloneable interface #suppress ExceptionDocumentation

	/// <summary>
	/// Creates a copy of the descriptor.
	/// </summary>
	public override object Clone()
	{
		return DeepClone();
	}

	#endregion // Public instance - ICloneable interface

	// -------------------------------------------------
	// Public instance - IFormattable interface
	// -------------------------------------------------
	#region // Public instance - IFormattable interface

	/// <summary>
	/// Returns a formatted string representation of the descriptor.
	/// </summary>
	public override string ToString(string? format, IFormatProvider? formatProvider)
	{
		string networkAddress = HasNetworkAddress ? ((object) NetworkAddress).ToString() : string.Empty;
		string result = networkAddress;
		if (HasName)
		{
			// Format "S" drops the name when an address exists. Otherwise the name goes in
			// parentheses after the address, or stands alone when there is no address.
			if ((format != "S") || (!HasNetworkAddress))
				result = HasNetworkAddress
					? result + (string.IsNullOrEmpty(result) ? "" : " ") + "(" + Name + ")"
					: Name;
		}
		// A known profile name is prefixed with no separator, as in "[name]address (name)".
		if (!string.IsNullOrEmpty(TransportProfileName))
			return "[" + TransportProfileName + "]" + result;
		return result;
	}

	#endregion // Public instance - IFormattable interface

	// -------------------------
	// Implementation of ComTypes._UAPubSubConnectionDescriptor interface
	// -------------------------
	#region // Implementation of ComTypes._UAPubSubConnectionDescriptor interface

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._UAPubSubConnectionDescriptor.DisplayString => ToString();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._UAPubSubConnectionDescriptor.TransportProfileName
	{
		get { return TransportProfileName; }
		// COM callers may pass null; it is mapped to empty because the managed setter throws on
		// null.
		set { TransportProfileName = value ?? ""; }
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._UAPubSubConnectionDescriptor.TransportProfileUriString
	{
		get { return TransportProfileUriString; }
		set { TransportProfileUriString = value ?? ""; }
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	Configuration.ComTypes._UAConnectionTransportParameters? ComTypes._UAPubSubConnectionDescriptor.ConnectionTransportParameters
	{
		get { return ConnectionTransportParameters; }
		// A COM object that is not a UAConnectionTransportParameters fails this cast.
		set { ConnectionTransportParameters = (UAConnectionTransportParameters?) value; }
	}
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	Configuration.ComTypes._UAConnectionTransportParameters? ComTypes._UAPubSubConnectionDescriptor.EffectiveConnectionTransportParameters => EffectiveConnectionTransportParameters;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	BaseLib.Networking.ComTypes._NetworkAddress ComTypes._UAPubSubConnectionDescriptor.NetworkAddress
	{
		get { return NetworkAddress; }
		// The COM value must be a NetworkAddress at run time; any other implementation fails the
		// cast.
		set { NetworkAddress = (NetworkAddress) Always.PassThroughNonNull(value, nameof(value)); }
	}

	void ComTypes._UAPubSubConnectionDescriptor.Physicalize(string? transportProfileUriString, bool assumeTopicTree, bool force)
	{
		// Null is mapped to empty to satisfy the managed method's not-null precondition.
		Physicalize(transportProfileUriString ?? "", assumeTopicTree, force);
	}

	bool ComTypes._UAPubSubConnectionDescriptor.RequiresResolution(string? transportProfileUriString, bool assumeTopicTree)
	{
		return RequiresResolution(transportProfileUriString ?? "", assumeTopicTree);
	}

	// ReSharper disable once InconsistentNaming
	void ComTypes._UAPubSubConnectionDescriptor.UseEthernetCaptureFile(string? captureFileName)
	{
		this.UseEthernetCaptureFile(captureFileName ?? "");
	}

	// ReSharper disable once InconsistentNaming
	void ComTypes._UAPubSubConnectionDescriptor.UseUdpCaptureFile(string? captureFileName)
	{
		this.UseUdpCaptureFile(captureFileName ?? "");
	}

	Type ComTypes._UAPubSubConnectionDescriptor.GetType()
	{
		return GetType();
	}

	#endregion // Implementation of ComTypes._UAPubSubConnectionDescriptor interface

	// -----------------------------------------------------
	// Implementation of IPropertyPersistenceAndSerializationSupport, XML
	// -----------------------------------------------------
	#region // Implementation of IPropertyPersistenceAndSerializationSupport, XML

	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);
		// Elements are read in the same order WriteXmlElement writes them, base data first.
		// Reordering either method breaks round-tripping.
		ConnectionTransportParameters = reader.PolymorphicDeserialize<UAConnectionTransportParameters?>("ConnectionTransportParameters", XmlNs);
		NetworkAddress = reader.PolymorphicDeserializeNotNull<NetworkAddress>("NetworkAddress", XmlNs);
		// A missing element reads as empty, matching the writer, which omits an empty string.
		TransportProfileUriString = reader.ReadElementContentAsStringWithDefault("TransportProfileUriString", XmlNs, "");
	}

	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);
		// Null parameters are allowed here. The address must be non-null, which the property
		// setter guarantees.
		writer.PolymorphicSerialize("ConnectionTransportParameters", XmlNs, ConnectionTransportParameters);
		writer.PolymorphicSerializeNotNull("NetworkAddress", XmlNs, NetworkAddress);
		writer.WriteElementStringWithDefault("TransportProfileUriString", XmlNs, TransportProfileUriString, "");
	}

	// Gets the XML namespace.
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UAPubSubConnectionDescriptor>(this);

	#endregion // Implementation of IPropertyPersistenceAndSerializationSupport, XML

	// -------------
	// Auxiliaries
	// -------------
	#region // Auxiliaries

	[NotNull]
	private UAPubSubConnectionDescriptor DeepClone()
	{
		return new UAPubSubConnectionDescriptor(this);
	}

	private bool Equals([NotNull] UAPubSubConnectionDescriptor other)
	{
		// String comparison is ordinal and case-sensitive. Parameters go through the static
		// Equals, so two nulls count as equal.
		return
			base.Equals(other)
			&& Equals(ConnectionTransportParameters, other.ConnectionTransportParameters)
			&& _networkAddress.Equals(other._networkAddress)
			&& string.Equals(_transportProfileUriString, other._transportProfileUriString);
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// Every constructor and setter keeps both fields non-null, so the other members need no
		// null checks.
		Contract.Invariant(_networkAddress is not null);
		Contract.Invariant(_transportProfileUriString is not null);
	}

	#endregion

	/// <summary>
	/// Derived values are serialized only when they are non-empty.
	/// </summary>
	private bool ShouldSerializeEffectiveTransportProfileUri() => !string.IsNullOrEmpty(EffectiveTransportProfileUriString);

	private bool ShouldSerializeImpliedTransportProfileUri() => !string.IsNullOrEmpty(ImpliedTransportProfileUriString);

	private bool ShouldSerializeInferredTransportProfileUri() => !string.IsNullOrEmpty(InferredTransportProfileUriString);

	private void ResetNetworkAddress()
	{
		NetworkAddress = ResourceAddress.Null;
	}

	/// <summary>
	/// An address equal to ResourceAddress.Null is treated as the default and is not serialized.
	/// </summary>
	private bool ShouldSerializeNetworkAddress() => NetworkAddress != ResourceAddress.Null;

	private void ResetResourceAddress() => ResourceAddress = ResourceAddress.Null;
	private bool ShouldSerializeResourceAddress() => ResourceAddress != ResourceAddress.Null;
}

}
