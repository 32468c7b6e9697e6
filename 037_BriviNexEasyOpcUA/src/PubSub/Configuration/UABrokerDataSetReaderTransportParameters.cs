#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions; using ComTypes = BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using System.Diagnostics;
using BriviNex.BaseLib.Annotations;

#endregion

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Represents the broker specific transport mapping parameters for dataset writers.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UABrokerDataSetReaderTransportParameters))]
    [ComVisible(true)]
    [Description("Represents the broker specific transport mapping parameters for dataset writers.")]
    [Designable]
    [DisplayName("OPC UA Broker DataSet Reader Transport Parameters")]
    [Guid("7E050655-33C0-4E26-AB6F-1CF72A2ECE7C")]
    [TypeConverter(typeof(ThisTypeConverter))]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UABrokerDataSetReaderTransportParametersControl, BriviNex.EasyOpcForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        CanChangeReadWrite = true)]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UABrokerDataSetReaderTransportParametersExpertControl, BriviNex.EasyOpcForms, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        CanChangeReadWrite = true, PageId = 1100)]
    public class UABrokerDataSetReaderTransportParameters : UADataSetReaderTransportParameters, ComTypes._UABrokerDataSetReaderTransportParameters
    {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _authenticationProfileUriString = string.Empty;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _metaDataQueueName = string.Empty;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _queueName = string.Empty;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _resourceUriString = string.Empty;

	    /// <summary>
		/// Creates an instance with default values of the properties.
		/// </summary>
		public UABrokerDataSetReaderTransportParameters()
		{
		}

		/// <summary>
		/// Creates an instance with the specified queue name.
		/// </summary>
		/// <param name="queueName">Initial value for the <see cref="QueueName">QueueName</see>&#160;property.</param>
		public UABrokerDataSetReaderTransportParameters([NotNull] string queueName)
		{
			// Rejects null up front so the queue name field is never null.
			Always.RequiresNotNull(queueName, nameof(queueName));

			_queueName = queueName;
		}

		/// <summary>
		/// Creates an instance with the specified object.
		/// </summary>
		/// <param name="brokerDataSetReaderTransportParameters"></param>
		public UABrokerDataSetReaderTransportParameters([NotNull] UABrokerDataSetReaderTransportParameters brokerDataSetReaderTransportParameters)
            : base(Always.PassThroughNonNull(brokerDataSetReaderTransportParameters, nameof(brokerDataSetReaderTransportParameters)))
		{
            // Every field is copied, including the delivery guarantee; DeepClone relies on this
            // constructor, so a new field missing here would be lost on Clone.
            _authenticationProfileUriString = brokerDataSetReaderTransportParameters.AuthenticationProfileUriString;
            _metaDataQueueName = brokerDataSetReaderTransportParameters.MetaDataQueueName;
            _queueName = brokerDataSetReaderTransportParameters.QueueName;
            RequestedDeliveryGuarantee = brokerDataSetReaderTransportParameters.RequestedDeliveryGuarantee;
            _resourceUriString = brokerDataSetReaderTransportParameters.ResourceUriString;
		}

		/// <summary>
		/// Creates an instance with the specified object.
		/// </summary>
		/// <param name="dataSetReaderTransportParameters"></param>
		public UABrokerDataSetReaderTransportParameters([NotNull] UADataSetReaderTransportParameters dataSetReaderTransportParameters)
			: base(Always.PassThroughNonNull(dataSetReaderTransportParameters, nameof(dataSetReaderTransportParameters)))
		{
		}

		internal UABrokerDataSetReaderTransportParameters([NotNull] Opc.Ua.BrokerDataSetReaderTransportDataType sdkBrokerDataSetReaderTransportData)
            : base(Check.PassThroughNonNull(sdkBrokerDataSetReaderTransportData, nameof(sdkBrokerDataSetReaderTransportData)))
		{
			// Absent strings in the SDK structure become empty strings so the non-null rule on
			// every string field holds from construction on.
			_authenticationProfileUriString = sdkBrokerDataSetReaderTransportData.AuthenticationProfileUri ?? string.Empty;
			_metaDataQueueName = sdkBrokerDataSetReaderTransportData.MetaDataQueueName ?? string.Empty;
			_queueName = sdkBrokerDataSetReaderTransportData.QueueName ?? string.Empty;
			RequestedDeliveryGuarantee = (UABrokerTransportQualityOfService)sdkBrokerDataSetReaderTransportData.RequestedDeliveryGuarantee;
			_resourceUriString = sdkBrokerDataSetReaderTransportData.ResourceUri ?? string.Empty;
		}

		/// <summary>
		/// Gets the <c>Default</c> static instance with properties having the default values.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static UABrokerDataSetReaderTransportParameters Default => new UABrokerDataSetReaderTransportParameters();

		/// <summary>
		/// Determines whether left object is equal to right object.
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns>Returns <c>true</c> if the object are equal, <c>false</c> otherwise.</returns>
		public static bool operator ==([CanBeNull] UABrokerDataSetReaderTransportParameters left,
			[CanBeNull] UABrokerDataSetReaderTransportParameters right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether left object is not equal to right object.
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns>Returns <c>true</c> if the object are not equal, <c>false</c> otherwise.</returns>
		public static bool operator !=([CanBeNull] UABrokerDataSetReaderTransportParameters left,
			[CanBeNull] UABrokerDataSetReaderTransportParameters right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Gets or sets the authentication profile URI.
		/// </summary>
		[PropertyBehavior(false)]
		[Category("Security")]
		[Description("Allows the selection of the authentication protocol used by the transport implementation for authenticating access to the specified queue. A URI.")]
		[DisplayName("Authentication Profile URI")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[CanBeNull]
		public Uri AuthenticationProfileUri
		{
			// The getter yields null rather than throwing when the stored string is not a valid
			// URI, so the string property stays the source of truth and may hold text that does
			// not parse.
			get => UriUtilities.SafeCreate(_authenticationProfileUriString);
			set
			{
				// Assigning null is ignored and leaves the previous string in place; to clear the
				// value, set AuthenticationProfileUriString to empty or use the reset method.
				if (value != null)
				{
					// OriginalString keeps the text as the user typed it, so reading it back
					// through the string property gives the same characters rather than a
					// normalized form.
					_authenticationProfileUriString = value.OriginalString;
				}
			}
		}


		/// <summary>
		/// Gets or sets the authentication profile URI string.
		/// </summary>
		[Category("Security")]
		[DefaultValue("")]
		[Description("Allows the selection of the authentication protocol used by the transport implementation for authenticating access to the specified queue. A URI string.")]
		[DisplayName("Authentication Profile URI String")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[NotNull]
		public string AuthenticationProfileUriString
		{
			get => _authenticationProfileUriString;
			set => _authenticationProfileUriString = Always.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		/// Gets or sets the metadata queue name.
		/// </summary>
		[Category("General")]
		[DefaultValue("")]
		[Description("Specifies the broker queue that provides messages with dataset metadata sent by the publisher for the dataset of interest.")]
		[DisplayName("Metadata Queue Name")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[NotNull]
		public string MetaDataQueueName
		{
			get => _metaDataQueueName;
			set => _metaDataQueueName = Always.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		/// Gets or sets the queue name.
		/// </summary>
		[Category("General")]
		[DefaultValue("")]
		[Description("Specifies the queue in the broker where the dataset reader can receive network messages with the dataset of interest sent by the publisher.")]
		[DisplayName("Queue Name")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[IsValueEvident(true)]
		[NotNull]
		public string QueueName
		{
			get => _queueName;
			set => _queueName = Always.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		/// Gets or sets the requested delivery guarantee.
		/// </summary>
		[Category("General")]
		[DefaultValue(UABrokerTransportQualityOfService.NotSpecified)]
		[Description("Specifies the delivery guarantees the dataset reader negotiates with the broker for all messages received.")]
		[DisplayName("Requested Delivery Guarantee")]
		[PropertyBehavior(true)]
		[IsValueEvident(true)]
		public UABrokerTransportQualityOfService RequestedDeliveryGuarantee { get; set; }

		/// <summary>
		/// Gets or sets the resource URI.
		/// </summary>
		[PropertyBehavior(false)]
		[Category("Security")]
		[Description("URI of the configured key to use for authenticating access to the specified queue.")]
		[DisplayName("Resource URI")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[CanBeNull]
		public Uri ResourceUri
		{
			get => UriUtilities.SafeCreate(_resourceUriString);
			set
			{
				// As with the authentication profile, null leaves the stored string unchanged;
				// clearing goes through ResourceUriString or the reset method.
				if (value != null)
				{
					_resourceUriString = value.OriginalString;
				}
			}
		}

		/// <summary>
		/// Gets or sets the resource URI string.
		/// </summary>
		[Category("Security")]
		[DefaultValue("")]
		[Description("URI string of the configured key to use for authenticating access to the specified queue.")]
		[DisplayName("Resource URI String")]
		[Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[NotNull]
		public string ResourceUriString
		{
			get => _resourceUriString;
			set => _resourceUriString = Always.PassThroughNonNull(value, nameof(value));
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Exact type match, not "is", so a subclass instance never equals a base instance even
			// with identical fields, keeping the comparison symmetric.
			if (obj.GetType() != GetType())
				return false;
			return Equals((UABrokerDataSetReaderTransportParameters)obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// Only the queue name and resource URI string feed the hash, a subset of what
				// Equals compares, so objects that are equal always hash alike while objects
				// differing only in other fields may collide. Adding a field here that Equals does
				// not compare would break that rule.
				int hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ _queueName.GetHashCode();
				hashCode = (hashCode * 397) ^ _resourceUriString.GetHashCode();
				return hashCode;
			}
		}

		/// <summary>
		/// Returns string representation of the current instance.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			// An empty ToString result is never produced: the queue name is always quoted, so an
			// empty queue gives two quote characters. The delivery guarantee is appended only when
			// it differs from the enum default, with no separator between the quotes and the enum
			// name.
			return "\"" + QueueName + "\"" + (RequestedDeliveryGuarantee == default(UABrokerTransportQualityOfService) ? string.Empty : RequestedDeliveryGuarantee.ToString());
		}


		#region ICloneableOpcView Members

		/// <summary>
		/// Returns a clone of this instance.
		/// </summary>
		/// <returns>The cloned object.</returns>
		public override object Clone()
		{
			return DeepClone();
		}

		#endregion
		#region Explicit _UABrokerDataSetReaderTransportParameters Members

		/// <summary>
		/// (Explicit implementation)
		/// Returns a 'DisplayString' property for C#/other scripting languages.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string ComTypes._UABrokerDataSetReaderTransportParameters.DisplayString => ToString();

		/// <summary>
		/// (Explicit implementation)
		/// Gets or sets the value of the StandardName property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[IgnoreDataMember]
		string ComTypes._UABrokerDataSetReaderTransportParameters.StandardName
		{
			// Forwards to the base class implementation through its COM interface, since the
			// explicit member would otherwise have no body of its own.
			get => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
			set => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
		}

		/// <summary>
		/// (Explicit implementation)
		/// Gets or sets the value of the AuthenticationProfileUriString property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string ComTypes._UABrokerDataSetReaderTransportParameters.AuthenticationProfileUriString
		{
			get => AuthenticationProfileUriString;
			// COM callers may pass null; it is turned into an empty string because the underlying
			// property throws ArgumentNullException on null.
			set => AuthenticationProfileUriString = value ?? string.Empty;
		}

		/// <summary>
		/// (Explicit implementation)
		/// Gets or sets the value of the MetaDataQueueName property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string ComTypes._UABrokerDataSetReaderTransportParameters.MetaDataQueueName
		{
			get => MetaDataQueueName;
			set => MetaDataQueueName = value ?? string.Empty;
		}

		/// <summary>
		/// (Explicit implementation)
		/// Gets or sets the value of the QueueName property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string ComTypes._UABrokerDataSetReaderTransportParameters.QueueName
		{
			get => QueueName;
			set => QueueName = value ?? string.Empty;
		}

		/// <summary>
		/// (Explicit implementation)
		/// Gets or sets the value of the ResourceUriString property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string ComTypes._UABrokerDataSetReaderTransportParameters.ResourceUriString
		{
			get => ResourceUriString;
			set => ResourceUriString = value ?? string.Empty;
		}

		/// <summary>
		/// (Explicit implementation)
		/// Gets the type of the current instance.
		/// </summary>
		Type ComTypes._UABrokerDataSetReaderTransportParameters.GetType()
		{
			return GetType();
		}

		#endregion

		/// <summary>
		/// Determines is the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other"></param>
		/// <returns>true if the two objects are equal; false otherwise.</returns>
		protected bool Equals([NotNull] UABrokerDataSetReaderTransportParameters other)
		{
			Always.RequiresNotNull(other, nameof(other));

			// Equality covers the base fields, all four strings compared ordinally, and the
			// delivery guarantee. Any field added to the class needs a line here and in the copy
			// constructor, or clones would compare unequal.
			return base.Equals(other) &&
				string.Equals(_authenticationProfileUriString, other._authenticationProfileUriString) && string.Equals(_metaDataQueueName, other._metaDataQueueName) && string.Equals(_queueName, other._queueName) && string.Equals(_resourceUriString, other._resourceUriString) && RequestedDeliveryGuarantee == other.RequestedDeliveryGuarantee;
		}

		/// <summary>
		/// Reads the XML element from the reader.
		/// </summary>
		/// <param name="reader"></param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			Always.RequiresNotNull(reader, nameof(reader));

			// The base elements are read first and the elements below in a fixed order that
			// matches WriteXmlElement; changing the order in one method without the other would
			// misread saved documents.
			base.ReadXmlElement(reader);
			// A missing element yields the given default, so XML written before an element existed
			// still loads with empty strings and NotSpecified.
			AuthenticationProfileUriString = reader.ReadElementContentAsStringWithDefault("AuthenticationProfileUriString", XmlNs, "");
			MetaDataQueueName = reader.ReadElementContentAsStringWithDefault("MetaDataQueueName", XmlNs, "");
			QueueName = reader.ReadElementContentAsStringWithDefault("QueueName", XmlNs, "");
			ResourceUriString = reader.ReadElementContentAsStringWithDefault("ResourceUriString", XmlNs, "");
			RequestedDeliveryGuarantee = reader.ReadElementContentAsEnumWithDefault("RequestedDeliveryGuarantee", XmlNs, UABrokerTransportQualityOfService.NotSpecified);
		}

		/// <summary>
		/// Writes the XML element to the reader.
		/// </summary>
		/// <param name="writer"></param>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			Always.RequiresNotNull(writer, nameof(writer));

			base.WriteXmlElement(writer);
			// Values equal to the default are written through the same helper paired with the
			// reader defaults, so an element omitted here round-trips to the same value.
			writer.WriteElementStringWithDefault("AuthenticationProfileUriString", XmlNs, AuthenticationProfileUriString, "");
			writer.WriteElementStringWithDefault("MetaDataQueueName", XmlNs, MetaDataQueueName, "");
			writer.WriteElementStringWithDefault("QueueName", XmlNs, QueueName, "");
			writer.WriteElementStringWithDefault("ResourceUriString", XmlNs, ResourceUriString, "");
			writer.WriteElementStringAsEnumWithDefault("RequestedDeliveryGuarantee", XmlNs, RequestedDeliveryGuarantee, UABrokerTransportQualityOfService.NotSpecified);
		}

		/// <summary>
		/// Always empty for a dataset reader; present so HasAnyQueueName can check the same set of
		/// queue names as other transport parameter types.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal string ApplicationQueueName => "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal string ConnectionQueueName => "";
        /// <summary>
        /// Four of the six names are always empty in this class, so the result depends only on
        /// MetaDataQueueName and QueueName being non-empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool HasAnyQueueName => !string.IsNullOrEmpty(ApplicationQueueName) || !string.IsNullOrEmpty(ConnectionQueueName) || !string.IsNullOrEmpty(EndpointsQueueName) || !string.IsNullOrEmpty(MetaDataQueueName) || !string.IsNullOrEmpty(QueueName) || !string.IsNullOrEmpty(StatusQueueName);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal string EndpointsQueueName => "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal string StatusQueueName => "";

        /// <summary>
        /// Lets designers expand the object into its properties and generate code that calls the
        /// parameterless constructor.
        /// </summary>
        private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
	    {
		    public ThisTypeConverter()
				: base(new ExpandableObjectConverter(), typeof (UABrokerDataSetReaderTransportParameters))
		    {
		    }
	    }

		/// <summary>
		/// The XML namespace comes from the data contract of this type, so reader and writer always
		/// use the same one.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UABrokerDataSetReaderTransportParameters>(this);

		[NotNull]
		private UABrokerDataSetReaderTransportParameters DeepClone()
		{
			return new UABrokerDataSetReaderTransportParameters(this);
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Found by name through the component model for the designer's reset command; it clears
		/// the string because setting the URI property to null does nothing.
		/// </summary>
		private void ResetAuthenticationProfileUri()
		{
			AuthenticationProfileUriString = "";
		}

		/// <summary>
		/// Design-time serialization of the URI property is skipped when its string is empty,
		/// matching the Reset method that sets it back to empty.
		/// </summary>
		private bool ShouldSerializeAuthenticationProfileUri()
		{
			return !string.IsNullOrEmpty(AuthenticationProfileUriString);
		}

		private void ResetResourceUri()
		{
			ResourceUriString = "";
		}

		private bool ShouldSerializeResourceUri()
		{
			return !string.IsNullOrEmpty(ResourceUriString);
		}

	}
}
