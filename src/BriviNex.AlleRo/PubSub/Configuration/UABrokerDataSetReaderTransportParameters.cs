using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// Represents the broker specific transport mapping parameters for dataset writers.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UABrokerDataSetReaderTransportParameters))]
[ComVisible(true)]
[CLSCompliant(true)]
[Description("Represents the broker specific transport mapping parameters for dataset writers.")]
[DesignableAttribute]
[DisplayName("OPC UA Broker DataSet Reader Transport Parameters")]
[Guid("7E050655-33C0-4E26-AB6F-1CF72A2ECE7C")]
[TypeConverter(typeof(ThisTypeConverter))]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UABrokerDataSetReaderTransportParametersControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", CanChangeReadWrite = true)]
[ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UABrokerDataSetReaderTransportParametersExpertControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", CanChangeReadWrite = true, PageId = 1100)]
public class UABrokerDataSetReaderTransportParameters
	: UADataSetReaderTransportParameters, _UABrokerDataSetReaderTransportParameters
{
	/// <summary>
	/// Default constructor.
	/// </summary>
	public UABrokerDataSetReaderTransportParameters()
	{
	}

	/// <summary>
	/// Constructor with parameters.
	/// </summary>
	public UABrokerDataSetReaderTransportParameters([NotNull] string queueName)
	{
		// Null is rejected here rather than stored, because every string field must stay non-null.
		Always.RequiresNotNull(queueName);

		_queueName = queueName;
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	public UABrokerDataSetReaderTransportParameters([NotNull] UABrokerDataSetReaderTransportParameters
		brokerDataSetReaderTransportParameters)
		: base(Always.PassThroughNonNull(brokerDataSetReaderTransportParameters))
	{
		// Copies the backing fields and the delivery guarantee, which are exactly the values that
		// Equals compares, so a copy equals its source.
		_authenticationProfileUriString = brokerDataSetReaderTransportParameters.AuthenticationProfileUriString;
		_metaDataQueueName = brokerDataSetReaderTransportParameters.MetaDataQueueName;
		_queueName = brokerDataSetReaderTransportParameters.QueueName;
		RequestedDeliveryGuarantee = brokerDataSetReaderTransportParameters.RequestedDeliveryGuarantee;
		_resourceUriString = brokerDataSetReaderTransportParameters.ResourceUriString;
	}

	/// <summary>
	/// Constructor with base UADataSetReaderTransportParameters.
	/// </summary>
	public UABrokerDataSetReaderTransportParameters([NotNull] UADataSetReaderTransportParameters
		dataSetReaderTransportParameters)
		: base(Always.PassThroughNonNull(dataSetReaderTransportParameters))
	{
	}

	/// <summary>
	/// Default value
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static UABrokerDataSetReaderTransportParameters Default => new UABrokerDataSetReaderTransportParameters();

	/// <summary>
	/// Determines whether two instances should be considered equal.
	/// </summary>
	public static bool operator ==([CanBeNull] UABrokerDataSetReaderTransportParameters left,
		[CanBeNull] UABrokerDataSetReaderTransportParameters right)
	{
		// This calls object.Equals, which handles two nulls or a single null before it dispatches
		// to the virtual Equals.
		return Equals(left, right);
	}

	/// <summary>
	/// Determines whether two instances should be considered different.
	/// </summary>
	public static bool operator !=([CanBeNull] UABrokerDataSetReaderTransportParameters left,
		[CanBeNull] UABrokerDataSetReaderTransportParameters right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// Expert. The queue name for application-level broker messages.
	/// </summary>
	/// <remarks>
	/// Not implemented.
	/// </remarks>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[Description("The queue name for application-level broker messages.")]
	[DefaultValue("")]
	[DisplayName("Application Queue Name")]
	public string ApplicationQueueName => "";

	/// <summary>
	/// Allows the selection of the authentication protocol used by the transport implementation for authenticating
	/// access to the specified queue.  A URI.
	/// </summary>
	[Category("Security")]
	[Description("Allows the selection of the authentication protocol used by the transport implementation " +
	             "for authenticating access to the specified queue. A URI.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Authentication Profile URI")]
	[PropertyBehavior(false)]
	[CanBeNull]
	public Uri? AuthenticationProfileUri
	{
		// The getter parses the stored string on every read, so it returns a new Uri each time, or
		// null when the string does not parse. The string property is the real state that is
		// persisted and compared.
		get => UriUtilities.SafeCreate(_authenticationProfileUriString);
		set
		{
			// Assigning null leaves the stored string as it was. To clear it, set
			// AuthenticationProfileUriString to "" or reset the property.
			if (value != null)
				_authenticationProfileUriString = value.OriginalString;
		}
	}

	/// <summary>
	/// Allows the selection of the authentication protocol used by the transport implementation for authenticating
	/// access to the specified queue. A URI string.
	/// </summary>
	[Category("Security")]
	[Description("Allows the selection of the authentication protocol used by the transport implementation " +
	             "for authenticating access to the specified queue. A URI string.")]
	[DefaultValue("")]
	[DisplayName("Authentication Profile URI String")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public string AuthenticationProfileUriString
	{
		get => _authenticationProfileUriString;
		set => _authenticationProfileUriString = Always.PassThroughNonNull(value);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _authenticationProfileUriString = string.Empty;

	/// <summary>
	/// Expert. The queue name for connection-level broker messages.
	/// </summary>
	/// <remarks>
	/// Not implemented.
	/// </remarks>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[Description("The queue name for connection-level broker messages.")]
	[DefaultValue("")]
	[DisplayName("Connection Queue Name")]
	public string ConnectionQueueName => "";

	/// <summary>
	/// Expert. The queue name for endpoint-level broker messages.
	/// </summary>
	/// <remarks>
	/// Not implemented.
	/// </remarks>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[Description("The queue name for endpoint-level broker messages.")]
	[DefaultValue("")]
	[DisplayName("Endpoints Queue Name")]
	public string EndpointsQueueName => "";

	/// <summary>
	/// Determines whether any queue name is specified in the transport parameters.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[Description("Determines whether any queue name is specified in the transport parameters.")]
	[DefaultValue(false)]
	[DisplayName("Has Any Queue Name")]
	public bool HasAnyQueueName =>
		!string.IsNullOrEmpty(ApplicationQueueName)
		|| !string.IsNullOrEmpty(ConnectionQueueName)
		|| !string.IsNullOrEmpty(EndpointsQueueName)
		|| !string.IsNullOrEmpty(MetaDataQueueName)
		|| !string.IsNullOrEmpty(QueueName)
		|| !string.IsNullOrEmpty(StatusQueueName);

	/// <summary>
	/// Specifies the broker queue that provides messages with the dataset metadata sent by the
	/// publisher for the dataset of interest.
	/// </summary>
	[Category("General")]
	[Description("Specifies the broker queue that provides messages with dataset metadata sent by the publisher for " +
	             "the dataset of interest.")]
	[DefaultValue("")]
	[DisplayName("Metadata Queue Name")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public string MetaDataQueueName
	{
		get => _metaDataQueueName;
		set => _metaDataQueueName = Always.PassThroughNonNull(value);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _metaDataQueueName = string.Empty;

	/// <summary>
	/// Specifies the queue in the broker where the dataset reader can receive network messages with the dataset of
	/// interest sent by the publisher.
	/// </summary>
	[Category("General")]
	[Description("Specifies the queue in the broker where the dataset reader can receive network messages with the " +
	             "dataset of interest sent by the publisher.")]
	[DefaultValue("")]
	[DisplayName("Queue Name")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[IsValueEvident(true)]
	[NotNull]
	[PropertyBehavior(true)]
	[RefreshProperties(RefreshProperties.All)]
	public string QueueName
	{
		get => _queueName;
		set => _queueName = Always.PassThroughNonNull(value);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _queueName = string.Empty;

	/// <summary>
	/// Specifies the delivery guarantees the dataset reader negotiates with the broker for all messages received.
	/// </summary>
	[Category("General")]
	[Description("Specifies the delivery guarantees the dataset reader negotiates with the broker " +
	             "for all messages received.")]
	[DefaultValue(UABrokerTransportQualityOfService.NotSpecified)]
	[DisplayName("Requested Delivery Guarantee")]
	[IsValueEvident(true)]
	[PropertyBehavior(true)]
	public UABrokerTransportQualityOfService RequestedDeliveryGuarantee
	{
		get;
		set;
	} = UABrokerTransportQualityOfService.NotSpecified;

	/// <summary>
	/// URI of the configured key to use for authenticating access to the specified queue.
	/// </summary>
	[Category("Security")]
	[Description("URI of the configured key to use for authenticating access to the specified queue.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[DisplayName("Resource URI")]
	[PropertyBehavior(false)]
	[CanBeNull]
	public Uri? ResourceUri
	{
		// Same rule as AuthenticationProfileUri: the string field holds the state, and this getter
		// re-parses it on each read.
		get => UriUtilities.SafeCreate(_resourceUriString);
		set
		{
			// A null value is ignored here as well. Only ResourceUriString or the reset method can
			// clear the value.
			if (value != null)
				_resourceUriString = value.OriginalString;
		}
	}

	/// <summary>
	/// URI of the configured key to use for authenticating access to the specified queue.
	/// string.
	/// </summary>
	[Category("Security")]
	[Description("URI string of the configured key to use for authenticating access to the specified queue.")]
	[DefaultValue("")]
	[DisplayName("Resource URI String")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public string ResourceUriString
	{
		get => _resourceUriString;
		set => _resourceUriString = Always.PassThroughNonNull(value);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _resourceUriString = string.Empty;

	/// <summary>
	/// Expert. The queue name for status messages from the broker.
	/// </summary>
	/// <remarks>
	/// Not implemented.
	/// </remarks>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[Description("The queue name for status messages from the broker.")]
	[DefaultValue("")]
	[DisplayName("Status Queue Name")]
	public string StatusQueueName => "";

	/// <summary>
	/// Determines whether the specified object is equal to the current instance.
	/// </summary>
	/// <param name="obj">The other object.</param>
	/// <returns>true if equal.</returns>
	public override bool Equals(object? obj)  // Compatible with "object.Equals" signature
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// An exact runtime type match is required, so an instance of a derived class never equals
		// an instance of this class, even with the same field values.
		if (obj.GetType() != GetType())
			return false;
		// The cast cannot fail, because the type check above has already matched the runtime type.
		return Equals((UABrokerDataSetReaderTransportParameters) obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	/// <returns>A hash code for the current <see cref="object"/>.</returns>
	public override int GetHashCode()
	{
		// The hash mixes the base hash with only the queue name and the resource URI string. Every
		// field it reads is also compared in Equals, so equal instances always hash alike. Any
		// field added here must also be compared in Equals.
		var hashCode = base.GetHashCode();
		// Each step multiplies the running value by 397 and XORs in the next field, so the order
		// of the lines changes the result. Unchecked int arithmetic wraps around on overflow
		// instead of throwing.
		hashCode = (hashCode * 397) ^ _queueName.GetHashCode();
		hashCode = (hashCode * 397) ^ _resourceUriString.GetHashCode();
		return hashCode;
	}

	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>
	/// A string that represents the current object.
	/// </returns>
	public override string ToString()
	{
		// The queue name is always shown in quotes. The guarantee is appended with no separator,
		// and only when it differs from NotSpecified. For example, queue "q1" with NotSpecified
		// gives "q1" in quotes, and nothing more.
		return $"\"{QueueName}\"" + (
			RequestedDeliveryGuarantee == UABrokerTransportQualityOfService.NotSpecified
				? string.Empty
				: RequestedDeliveryGuarantee.ToString());
	}

	/// <summary>
	/// This method enables cloning of the transport parameters object.
	/// For internal use only.
	/// </summary>
	public override object Clone()
	{
		return DeepClone();
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UABrokerDataSetReaderTransportParameters.DisplayString => ToString();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[System.Runtime.Serialization.IgnoreDataMember]
	string _UABrokerDataSetReaderTransportParameters.StandardName
	{
		// Forwards through the _Parameters interface of the base, so both COM interfaces read and
		// write the same value.
		get => ((_Parameters)this).StandardName;
		set => ((_Parameters)this).StandardName = value;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UABrokerDataSetReaderTransportParameters.AuthenticationProfileUriString
	{
		get => AuthenticationProfileUriString;
		// COM clients may pass null, so it is mapped to "" before it reaches the property, which
		// rejects null.
		set => AuthenticationProfileUriString = value ?? "";
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UABrokerDataSetReaderTransportParameters.MetaDataQueueName
	{
		get => MetaDataQueueName;
		// Maps null from COM to "" for the same reason as AuthenticationProfileUriString.
		set => MetaDataQueueName = value ?? "";
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UABrokerDataSetReaderTransportParameters.QueueName
	{
		get => QueueName;
		// Maps null from COM to "" for the same reason.
		set => QueueName = value ?? "";
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _UABrokerDataSetReaderTransportParameters.ResourceUriString
	{
		get => ResourceUriString;
		// Maps null from COM to "" for the same reason.
		set => ResourceUriString = value ?? "";
	}

	/// <summary>
	/// Returns the type of this instance
	/// </summary>
	/// <returns>The type of the current instance.</returns>
	Type _UABrokerDataSetReaderTransportParameters.GetType()
	{
		// returns the System.Type, not the COM type
		return base.GetType();
	}

	protected bool Equals([NotNull] UABrokerDataSetReaderTransportParameters other)
	{
		Always.RequiresNotNull(other);

		// Equality compares the base first, then the three strings and the resource URI string
		// ordinally, then the delivery guarantee. The Uri properties are not compared on their
		// own; they only reflect the string fields.
		return base.Equals(other)
		       && string.Equals(_authenticationProfileUriString, other._authenticationProfileUriString)
		       && string.Equals(_metaDataQueueName, other._metaDataQueueName)
		       && string.Equals(_queueName, other._queueName)
		       && string.Equals(_resourceUriString, other._resourceUriString)
		       && RequestedDeliveryGuarantee == other.RequestedDeliveryGuarantee;
	}

	/// <summary>
	/// This is the data-contract namespace of this class, used for every element this class reads
	/// or writes. The base elements use whatever namespace the base methods choose.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UABrokerDataSetReaderTransportParameters>(
		this);

	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader);

		// The base elements are read first, and the elements of this class follow in a fixed
		// order. That order must match WriteXmlElement element for element.
		base.ReadXmlElement(reader);

		const string defaultValue = "";
		// A missing element yields "", which keeps the non-null rule of the string properties.
		AuthenticationProfileUriString = reader.ReadElementContentAsStringWithDefault(
			nameof(AuthenticationProfileUriString), XmlNs, defaultValue);
		MetaDataQueueName =
			reader.ReadElementContentAsStringWithDefault(nameof(MetaDataQueueName), XmlNs, defaultValue);
		QueueName = reader.ReadElementContentAsStringWithDefault(nameof(QueueName), XmlNs, defaultValue);
		ResourceUriString =
			reader.ReadElementContentAsStringWithDefault(nameof(ResourceUriString), XmlNs, defaultValue);
		// A missing element falls back to NotSpecified, which is the same default the property
		// gets at construction.
		RequestedDeliveryGuarantee = reader.ReadElementContentAsEnumWithDefault("RequestedDeliveryGuarantee", XmlNs,
			UABrokerTransportQualityOfService.NotSpecified);
	}

	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer);

		// The base is written first, mirroring ReadXmlElement. Reordering either method alone
		// breaks round-tripping.
		base.WriteXmlElement(writer);

		const string defaultValue = "";
		// When a value equals the default "", it is passed to the helper as the default, so an
		// empty setting and a missing element read back the same.
		writer.WriteElementStringWithDefault(nameof(AuthenticationProfileUriString), XmlNs,
			AuthenticationProfileUriString, defaultValue);
		writer.WriteElementStringWithDefault(nameof(MetaDataQueueName), XmlNs, MetaDataQueueName, defaultValue);
		writer.WriteElementStringWithDefault(nameof(QueueName), XmlNs, QueueName, defaultValue);
		writer.WriteElementStringWithDefault(nameof(ResourceUriString), XmlNs, ResourceUriString, defaultValue);
		writer.WriteElementStringAsEnumWithDefault("RequestedDeliveryGuarantee", XmlNs, RequestedDeliveryGuarantee,
			UABrokerTransportQualityOfService.NotSpecified);
	}

	[NotNull]
	private UABrokerDataSetReaderTransportParameters DeepClone()
	{
		// Goes through the copy constructor, so any new field must be copied there for Clone to
		// keep it.
		return new UABrokerDataSetReaderTransportParameters(this);
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// Found by name through its Reset prefix. Clearing the string clears the Uri view, which the
	/// Uri setter itself cannot do.
	/// </summary>
	private void ResetAuthenticationProfileUri()
	{
		AuthenticationProfileUriString = "";
	}

	/// <summary>
	/// Property grids and designers find this method by name through its ShouldSerialize prefix. It
	/// reports the Uri as set only when the backing string is non-empty.
	/// </summary>
	private bool ShouldSerializeAuthenticationProfileUri()
	{
		return !string.IsNullOrEmpty(AuthenticationProfileUriString);
	}

	/// <summary>
	/// Found by name through its Reset prefix. Clears the string that backs ResourceUri.
	/// </summary>
	private void ResetResourceUri()
	{
		ResourceUriString = "";
	}

	/// <summary>
	/// Found by name through its ShouldSerialize prefix. It follows the emptiness of the backing
	/// string.
	/// </summary>
	private bool ShouldSerializeResourceUri()
	{
		return !string.IsNullOrEmpty(ResourceUriString);
	}

	private class ThisTypeConverter: ConvertToDefaultConstructorInstanceDescriptorTypeConverter
	{
		/// <summary>
		/// Shows the object as expandable in a property grid, and it is built with this type so it
		/// can convert to a default-constructor instance descriptor.
		/// </summary>
		public ThisTypeConverter()
			: base(new ExpandableObjectConverter(), typeof(UABrokerDataSetReaderTransportParameters))
		{
		}
	}
}
