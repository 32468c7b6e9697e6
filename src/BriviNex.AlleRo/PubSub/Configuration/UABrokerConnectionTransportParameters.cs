using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;
namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// Represents the broker specific transport mapping parameters for the PubSub connection.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("AB3064FE-9C7F-4A8F-BC1D-F928E46D6B67")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._UABrokerConnectionTransportParameters))]
[Description("Represents the broker specific transport mapping parameters for the PubSub connection.")]
[Designable]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UABrokerConnectionTransportParametersControl, " +
	"BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", CanChangeReadWrite = true)]
[DisplayName("OPC UA Broker Connection Transport Parameters")]
[TypeConverter(typeof(ThisTypeConverter))]
public class UABrokerConnectionTransportParameters :
	UAConnectionTransportParameters,
	ComTypes._UABrokerConnectionTransportParameters
{
	#region Private

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _authenticationProfileUriString;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _resourceUriString;

	#endregion

	#region Construction and destruction
	/// <summary>
	/// Constructor.
	/// </summary>
	public UABrokerConnectionTransportParameters()
	{
		_authenticationProfileUriString = string.Empty;

		_resourceUriString = string.Empty;
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="brokerConnectionTransportParameters">Other object to copy the data from.</param>
	public UABrokerConnectionTransportParameters(
			[NotNull] UABrokerConnectionTransportParameters brokerConnectionTransportParameters)
		: base(Always.PassThroughNonNull(brokerConnectionTransportParameters))
	{
		// Strings are immutable, so sharing the reference gives an independent copy.
		_authenticationProfileUriString = brokerConnectionTransportParameters.AuthenticationProfileUriString;

		_resourceUriString = brokerConnectionTransportParameters.ResourceUriString;
	}

	/// <summary>
	/// Constructor. Uses an existing instance of <see cref="UAConnectionTransportParameters"/> as the base,
	/// complements it with the remaining <see cref="UABrokerConnectionTransportParameters"/> information.
	/// </summary>
	/// <param name="connectionTransportParameters">Connection transport parameters to use as the base.</param>
	public UABrokerConnectionTransportParameters([NotNull] UAConnectionTransportParameters connectionTransportParameters)
		: base(Always.PassThroughNonNull(connectionTransportParameters))
	{
		// Only the base part comes from the argument; the broker-specific URIs start empty, as in
		// the default constructor.
		_authenticationProfileUriString = string.Empty;

		_resourceUriString = string.Empty;
	}
	#endregion

	#region ObjectInvariant
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// Both fields must stay non-null; every constructor and setter maps or rejects null to
		// keep this true.
		Debug.Assert(_authenticationProfileUriString != null);

		Debug.Assert(_resourceUriString != null);
	}
	#endregion

	#region Public and internal

	#region Default

	/// <summary>
	/// Default values.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static UABrokerConnectionTransportParameters Default => InitializeDefault.Value;

	/// <summary>
	/// Lazily built shared default instance; it is mutable, so callers that change it affect every
	/// user of Default.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Initialize<UABrokerConnectionTransportParameters> InitializeDefault = new();

	#endregion

	#region Equality members

	/// <summary>
	/// Determines whether the specified object is equal to the current one.
	/// </summary>
	/// <returns>
	/// true if the specified object is equal to the current one; otherwise, false.
	/// </returns>
	/// <param name="obj">The object to compare with the current object.</param>
	public override bool Equals(object? obj)
	{
		if (obj is null)
			return false;

		if (ReferenceEquals(this, obj))
			return true;

		// An exact type match is required, so a derived instance never equals a base instance even
		// when the shared fields agree.
		if (obj.GetType() != GetType())
			return false;

		return Equals((UABrokerConnectionTransportParameters)obj);
	}

	/// <summary>
	/// Get the hash code.
	/// </summary>
	/// <returns>
	/// Hash code.
	/// </returns>
	public override int GetHashCode()
	{
		// See ReSharper's suggested implementation.
		unchecked
		{
			// Multiplying by 397 before each XOR makes field order count, so swapping the two URI
			// strings changes the hash; unchecked lets the products wrap instead of throwing on
			// overflow.
			return ((base.GetHashCode() * 397) ^ _authenticationProfileUriString.GetHashCode()) * 397 ^
					_resourceUriString.GetHashCode();
		}
	}

	/// <summary>
	/// Equality operator.
	/// </summary>
	/// <param name="left">Left-hand operand.</param>
	/// <param name="right">Right hand operand.</param>
	/// <returns>True if objects are equal.</returns>
	[SuppressMessage("ReSharper", "CanBeReplacedWithTryCastAndCheckForNull")]
	public static bool operator ==([CanBeNull] UABrokerConnectionTransportParameters left,
			[CanBeNull] UABrokerConnectionTransportParameters right)
	{
		// object.Equals handles null on either side before dispatching to the virtual override, so
		// comparing against null never throws.
		return Equals(left, right);
	}

	/// <summary>
	/// Inequality operator.
	/// </summary>
	/// <param name="left">Left-hand operand.</param>
	/// <param name="right">Right hand operand.</param>
	/// <returns>True if objects are not equal.</returns>
	public static bool operator !=([CanBeNull] UABrokerConnectionTransportParameters left,
			[CanBeNull] UABrokerConnectionTransportParameters right)
	{
		return !Equals(left, right);
	}
	#endregion

	#region DeepClone
	/// <summary>
	/// Clones the structure.
	/// </summary>
	/// <returns>New identical structure.</returns>
	public override object Clone()
	{
		return DeepClone();
	}

	[NotNull]
	private UABrokerConnectionTransportParameters DeepClone()
	{
		// The copy constructor copies every field, so Clone yields an equal but separate instance.
		return new UABrokerConnectionTransportParameters(this);
	}
	#endregion

	#region ComTypes._UABrokerConnectionTransportParameters Members

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._UABrokerConnectionTransportParameters.DisplayString => ToString();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[IgnoreDataMember]
	string ComTypes._UABrokerConnectionTransportParameters.StandardName
	{
		get => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
		set => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._UABrokerConnectionTransportParameters.AuthenticationProfileUriString
	{
		get => AuthenticationProfileUriString;
		// COM clients may pass null for a BSTR; mapping it to empty keeps the non-null invariant
		// that the public setter would otherwise enforce by throwing.
		set => AuthenticationProfileUriString = value ?? "";
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._UABrokerConnectionTransportParameters.ResourceUriString
	{
		get => ResourceUriString;
		// Null from COM becomes empty so the non-null invariant holds, matching the authentication
		// profile setter.
		set => ResourceUriString = value ?? "";
	}

	Type ComTypes._UABrokerConnectionTransportParameters.GetType()
	{
		return base.GetType();
	}
	#endregion

	#region AuthenticationProfileUri

	/// <summary>
	/// Authentication profile URI.
	/// </summary>
	[CanBeNull]
	[Description("Allows the selection of the authentication protocol used by the transport implementation. A URI.")]
	[DisplayName("Authentication Profile URI")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[PropertyBehavior(isValueChangeSignificant: false)]
	[RefreshProperties(RefreshProperties.All)]
	public Uri? AuthenticationProfileUri
	{
		// The Uri view is derived from the stored string on every read and is not cached, so an
		// empty or unparsable string yields whatever SafeCreate returns for it, while the string
		// itself stays as entered.
		get => UriUtilities.SafeCreate(_authenticationProfileUriString);
		// A null assignment is ignored rather than clearing the value;
		// ResetAuthenticationProfileUri is the way to return to the empty default.
		set
		{
			// OriginalString is kept instead of a normalized form, so the string round-trips
			// exactly as the caller gave it.
			if (value is not null)
				_authenticationProfileUriString = value.OriginalString;
		}
	}

	/// <summary>
	/// Authentication profile URI string.
	/// </summary>
	[DefaultValue("")]
	[Description("Allows the selection of the authentication protocol used by the transport implementation. " +
					"A URI string.")]
	[DisplayName("Authentication Profile URI String")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior]
	[RefreshProperties(RefreshProperties.All)]
	public string AuthenticationProfileUriString
	{
		get => _authenticationProfileUriString;
		// Null is rejected here, matching the InvalidValue attribute; empty is allowed and is the
		// default.
		set => _authenticationProfileUriString = Always.PassThroughNonNull(value);
	}
	#endregion

	#region ResourceUri

	/// <summary>
	/// Resource URI.
	/// </summary>
	[CanBeNull]
	[Description("URI of the configured key to use for authenticating access to the specified queue.")]
	[DisplayName("Resource URI")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[PropertyBehavior(isValueChangeSignificant: false)]
	[RefreshProperties(RefreshProperties.All)]
	public Uri? ResourceUri
	{
		get => UriUtilities.SafeCreate(_resourceUriString);
		set
		{
			// As with the authentication profile, null leaves the current string unchanged, and
			// ResetResourceUri restores it to empty.
			if (value is not null)
				_resourceUriString = value.OriginalString;
		}
	}

	/// <summary>
	/// Resource URI string.
	/// </summary>
	[DefaultValue("")]
	[Description("URI string of the configured key to use for authenticating access to the specified queue.")]
	[DisplayName("Resource URI String")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior]
	[RefreshProperties(RefreshProperties.All)]
	public string ResourceUriString
	{
		get => _resourceUriString;
		// Same rule as the authentication profile string: null rejected, empty allowed.
		set => _resourceUriString = Always.PassThroughNonNull(value);
	}
	#endregion

	#endregion

	#region Protected
	/// <summary>
	/// Equality method for derived classes.
	/// </summary>
	protected bool Equals([NotNull] UABrokerConnectionTransportParameters other)
	{
		Always.RequiresNotNull(other, nameof(other));

		if (!base.Equals(other))
			return false;

		// Raw strings are compared ordinally, so two spellings of the same URI (differing case in
		// the scheme, say) are unequal even if the Uri properties would treat them alike.
		return string.Equals(_authenticationProfileUriString, other._authenticationProfileUriString) &&
				string.Equals(_resourceUriString, other._resourceUriString);
	}
	#endregion

	#region Private
	/// <summary>
	/// Xml namespace.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs => this.DataContractStaticNamespace();

	/// <summary>
	/// Reads the attributes and element of this instance from an Xml reader.
	/// </summary>
	/// <param name="reader">
	/// The <see cref="XmlReader">XmlReader</see> stream from which the structure is deserialized.
	/// </param>
	/// <value>None</value>
	/// <remarks>
	/// This method reads the element from the current position in the <paramref name="reader"/>,
	/// including any child elements which might be wrapped in the <paramref name="reader"/>,
	/// and advances the reader to the next element.
	/// It is up to the caller to position the reader at the beginning of the element to be read,
	/// and to verify the correct element type after the reading is finished, if necessary.
	/// </remarks>
	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));

		// The base elements are read first because the XML element order is base fields, then
		// AuthenticationProfileUriString, then ResourceUriString; reading out of order would
		// misalign the reader.
		base.ReadXmlElement(reader);

		// The element may be absent, as the writer omits it when it equals the default; the
		// default "" then keeps the field non-null.
		AuthenticationProfileUriString = reader.ReadElementContentAsStringWithDefault(
				"AuthenticationProfileUriString", XmlNs, "");

		ResourceUriString = reader.ReadElementContentAsStringWithDefault("ResourceUriString", XmlNs, "");
	}

	/// <summary>
	/// Write the attributes and element of this instance to an Xml writer.
	/// </summary>
	/// <param name="writer">
	/// The <see cref="XmlWriter">XmlWriter</see> stream to which the structure is serialized.
	/// </param>
	/// <value>None</value>
	/// <remarks>
	/// This method writes the element to the current position in the <paramref name="writer"/>,
	/// including any child elements which might be wrapped in the <paramref name="writer"/>.
	/// It is up to the caller to position the writer appropriately before and after the write to add other
	/// attributes and/or elements or to meet an XML scheme.
	/// </remarks>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));

		// Written in the same order that ReadXmlElement expects.
		base.WriteXmlElement(writer);

		// A value equal to "" is not written, so empty strings produce no element.
		writer.WriteElementStringWithDefault("AuthenticationProfileUriString", XmlNs,
				AuthenticationProfileUriString, "");

		writer.WriteElementStringWithDefault("ResourceUriString", XmlNs, ResourceUriString, "");
	}

	private void ResetAuthenticationProfileUri()
	{
		AuthenticationProfileUriString = "";
	}

	/// <summary>
	/// Drives designer serialization of the Uri property; an empty string counts as unset.
	/// </summary>
	private bool ShouldSerializeAuthenticationProfileUri()
	{
		return !string.IsNullOrEmpty(AuthenticationProfileUriString);
	}

	private void ResetResourceUri()
	{
		ResourceUriString = "";
	}

	/// <summary>
	/// An empty resource string counts as unset for designer serialization.
	/// </summary>
	private bool ShouldSerializeResourceUri()
	{
		return !string.IsNullOrEmpty(ResourceUriString);
	}
	#endregion

	#region ThisTypeConverter class

	/// <summary>
	/// Lets the property grid expand the object and lets designers emit it through the
	/// parameterless constructor.
	/// </summary>
	private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
	{
		#region Construction and destruction
		/// <summary>
		/// Constructor.
		/// </summary>
		public ThisTypeConverter()
			: base(new ExpandableObjectConverter(), typeof(UABrokerConnectionTransportParameters))
		{
		}
		#endregion
	}

	#endregion
}
