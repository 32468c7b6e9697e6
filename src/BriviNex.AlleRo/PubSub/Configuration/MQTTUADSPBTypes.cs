#nullable enable
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

#region UABrokerDataSetWriterTransportParameters class

/// <summary>
/// Represents the broker specific transport mapping parameters for dataset writers.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UABrokerDataSetWriterTransportParameters))]
[ComVisible(true)]
[Description("Represents the broker specific transport mapping parameters for dataset writers.")]
[Designable]
[DisplayName("OPC UA Broker DataSet Writer Transport Parameters")]
[Guid("47D30246-B8AD-419C-874F-735E50582E88")]
[TypeConverter(typeof(ThisTypeConverter))]
public class UABrokerDataSetWriterTransportParameters : UADataSetWriterTransportParameters,
    ComTypes._UABrokerDataSetWriterTransportParameters
{
    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _authenticationProfileUriString = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _metaDataUpdateTime;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _metaDataQueueName = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _queueName = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _resourceUriString = string.Empty;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates default instance.
    /// </summary>
    public UABrokerDataSetWriterTransportParameters()
    {
        // all set by default initializers above
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public UABrokerDataSetWriterTransportParameters(
        [NotNull] UABrokerDataSetWriterTransportParameters brokerDataSetWriterTransportParameters)
        : base(Always.PassThroughNonNull(brokerDataSetWriterTransportParameters,
            nameof(brokerDataSetWriterTransportParameters)))
    {
        // The fields are assigned directly, without going through the setters, because the source
        // values already passed the non-null and range checks of their own setters.
        this._authenticationProfileUriString =
            brokerDataSetWriterTransportParameters.AuthenticationProfileUriString;
        this._metaDataQueueName = brokerDataSetWriterTransportParameters.MetaDataQueueName;
        this._metaDataUpdateTime = brokerDataSetWriterTransportParameters.MetaDataUpdateTime;
        this._queueName = brokerDataSetWriterTransportParameters.QueueName;
        this.RequestedDeliveryGuarantee = brokerDataSetWriterTransportParameters.RequestedDeliveryGuarantee;
        this._resourceUriString = brokerDataSetWriterTransportParameters.ResourceUriString;
    }

    /// <summary>
    /// Constructor for when only <see cref="UADataSetWriterTransportParameters" /> part is passsed.
    /// </summary>
    public UABrokerDataSetWriterTransportParameters(
        [NotNull] UADataSetWriterTransportParameters dataSetWriterTransportParameters)
        : base(Always.PassThroughNonNull(dataSetWriterTransportParameters, nameof(dataSetWriterTransportParameters))) {
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the default instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UABrokerDataSetWriterTransportParameters Default
    {
        // A new instance is returned on each read, so a caller that mutates the result cannot
        // change the defaults other callers see.
        get { return new UABrokerDataSetWriterTransportParameters(); }
    }

    #endregion

    #region Public operators

    /// <summary>
    /// Overloaded equality operator.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if the operands are equal.</returns>
    public static bool operator ==([CanBeNull] UABrokerDataSetWriterTransportParameters left,
        [CanBeNull] UABrokerDataSetWriterTransportParameters right)
    {
        // object.Equals handles nulls and reference identity before it calls the virtual Equals,
        // so either operand may be null.
        return Equals(left, right);
    }

    /// <summary>
    /// Overloaded non-equality operator.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if the operands are not equal.</returns>
    public static bool operator !=([CanBeNull] UABrokerDataSetWriterTransportParameters left,
        [CanBeNull] UABrokerDataSetWriterTransportParameters right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the authentication profile URI.
    /// </summary>
    /// <value>
    /// The authentication profile URI.
    /// </value>
    [CanBeNull]
    [Description("Allows the selection of the authentication protocol used by the transport implementation for" +
                 " authenticating access to the specified queue. A URI.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Authentication Profile URI")]
    [PropertyBehavior(isInEasyOpcPrimitives: false)]
    public Uri? AuthenticationProfileUri
    {
        // The getter builds a new Uri from the stored string on every read; the string is what
        // gets stored, compared and hashed.
        get { return UriUtilities.SafeCreate(this._authenticationProfileUriString); }
        set
        {
            // A null URI is ignored and leaves the stored string as it was, so this setter cannot
            // clear the value; clear it through AuthenticationProfileUriString or
            // ResetAuthenticationProfileUri instead.
            if (value is not null)
            {
                this._authenticationProfileUriString = value.OriginalString;
            }
        }
    }

    /// <summary>
    /// Gets or sets the authentication profile URI string.
    /// </summary>
    /// <value>
    /// The authentication profile URI string.
    /// </value>
    [DefaultValue("")]
    [Description("Allows the selection of the authentication protocol used by the transport implementation for" +
                 " authenticating access to the specified queue. A URI string.")]
    [DisplayName("Authentication Profile URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(isInEasyOpcPrimitives: true)]
    public string AuthenticationProfileUriString
    {
        get { return this._authenticationProfileUriString; }
        set { this._authenticationProfileUriString = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Gets or sets the meta data queue name.
    /// </summary>
    /// <value>
    /// The meta data queue name.
    /// </value>
    [DefaultValue("")]
    [Description(
        "Specifies the broker queue that receives messages with dataset metadata sent by the publisher for" +
        " this dataset writer.")]
    [DisplayName("Metadata Queue Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(isInEasyOpcPrimitives: true)]
    public string MetaDataQueueName
    {
        get { return this._metaDataQueueName; }
        set { this._metaDataQueueName = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Gets or sets the meta data update time.
    /// </summary>
    /// <value>
    /// The meta data update time.
    /// </value>
    [DefaultValue(0D)]
    [Description("Specifies the interval in milliseconds at which the publisher shall send the dataset" +
                 " metadata to the metadata queue.")]
    [DisplayName("Metadata Update Time")]
    [PropertyBehavior(isInEasyOpcPrimitives: true)]
    [UnitOfMeasure("ms")]
    public double MetaDataUpdateTime
    {
        get { return this._metaDataUpdateTime; }
        set
        {
            // Only -1 or a value of zero or more passes; -0.5 fails, and NaN fails too because
            // every comparison with NaN is false. Default is 0.
            Always.Requires(value == -1 || value >= 0, nameof(value));
            this._metaDataUpdateTime = value;
        }
    }

    /// <summary>
    /// Gets or sets the queue name.
    /// </summary>
    /// <value>
    /// The queue name.
    /// </value>
    [DefaultValue("")]
    [Description(
        "Specifies the queue in the broker that receives network messages sent by the publisher for the" +
        " dataset writer.")]
    [DisplayName("Queue Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(isInEasyOpcPrimitives: true)]
    public string QueueName
    {
        get { return this._queueName; }
        set { this._queueName = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Gets or sets the requested delivery guarantee.
    /// </summary>
    /// <value>
    /// The requested delivery guarantee.
    /// </value>
    [DefaultValue(UABrokerTransportQualityOfService.NotSpecified)]
    [Description("Specifies the delivery guarantees that shall apply to all messages published by" +
                 " the dataset writer.")]
    [DisplayName("Requested Delivery Guarantee")]
    [PropertyBehavior(isInEasyOpcPrimitives: true)]
    public UABrokerTransportQualityOfService RequestedDeliveryGuarantee { get; set; }

    /// <summary>
    /// Gets or sets the resource URI.
    /// </summary>
    /// <value>
    /// The resource URI.
    /// </value>
    [CanBeNull]
    [Description(
        "Allows the transport implementation to look up the configured key from the corresponding key" +
        " credential configuration to use for authenticating access to the specified queue. A URI.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Resource URI")]
    [PropertyBehavior(isInEasyOpcPrimitives: false)]
    public Uri? ResourceUri
    {
        // The getter builds a new Uri from the stored string on every read; the string is what
        // gets stored, compared and hashed.
        get { return UriUtilities.SafeCreate(this._resourceUriString); }
        set
        {
            // A null URI is ignored and leaves the stored string as it was; clear it through
            // ResourceUriString or ResetResourceUri instead.
            if (value is not null)
            {
                this._resourceUriString = value.OriginalString;
            }
        }
    }

    /// <summary>
    /// Gets or sets the resource URI string.
    /// </summary>
    /// <value>
    /// The resource URI string.
    /// </value>
    [DefaultValue("")]
    [Description(
        "Allows the transport implementation to look up the configured key from the corresponding key" +
        " credential configuration to use for authenticating access to the specified queue. A URI string.")]
    [DisplayName("Resource URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(isInEasyOpcPrimitives: true)]
    public string ResourceUriString
    {
        get { return this._resourceUriString; }
        set { this._resourceUriString = Always.PassThroughNonNull(value, nameof(value)); }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">The object to compare.</param>
    /// <returns><c>true</c> if objects are equal.</returns>
    public override bool Equals(object? obj)
    {
        // A null argument is never equal. Combined with the static Equals used by the operators,
        // two nulls compare equal and a null and a non-null compare unequal.
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The exact runtime types must match, so an instance of a derived type never equals an
        // instance of this type even when the shared fields agree. This also keeps Equals
        // symmetric.
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((UABrokerDataSetWriterTransportParameters)obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object" />.
    /// </returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Only the queue name and resource URI string are mixed in here, while Equals compares
            // more fields. That is still consistent, because equal objects always share these
            // fields and so share a hash. Any field added to the hash must also be compared in
            // Equals.
            int hashCode = base.GetHashCode();
            // 397 is an odd prime multiplier. Inside unchecked the products wrap on overflow
            // instead of throwing OverflowException.
            hashCode = (hashCode * 397) ^ this._queueName.GetHashCode();
            hashCode = (hashCode * 397) ^ this._resourceUriString.GetHashCode();
            return hashCode;
        }
    }

    #endregion

    #region Private methods

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerDataSetWriterTransportParameters.DisplayString
    {
        get { return ToString(); }
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // The queue name is wrapped in quotes, so an empty name shows as two quotes instead of
        // nothing.
        return "\"" + QueueName + "\"";
    }
    
    /// <summary>
    /// Goes through the copy constructor, so every field, including the base part, is copied.
    /// </summary>
    [NotNull]
    private UABrokerDataSetWriterTransportParameters DeepClone()
    {
        return new UABrokerDataSetWriterTransportParameters(this);
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    [UsedImplicitly]
    private void ObjectInvariant() {}

    /// <summary>
    /// Describes the object to the designer as an expandable property whose code is generated
    /// through the default constructor.
    /// </summary>
    private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
    {
        public ThisTypeConverter() : base(
            new ExpandableObjectConverter(), typeof(UABrokerDataSetWriterTransportParameters)) {}
    }

    /// <summary>
    /// Found by name through the component model; it restores the empty-string default that the
    /// null-ignoring URI setter cannot restore.
    /// </summary>
    private void ResetAuthenticationProfileUri()
    {
        this.AuthenticationProfileUriString = "";
    }

    /// <summary>
    /// Found by name through the component model. The URI is written only when its string is
    /// non-empty, so an empty string counts as the default.
    /// </summary>
    private bool ShouldSerializeAuthenticationProfileUri()
    {
        return !string.IsNullOrEmpty(this.AuthenticationProfileUriString);
    }

    private void ResetResourceUri()
    {
        this.ResourceUriString = "";
    }

    private bool ShouldSerializeResourceUri()
    {
        return !string.IsNullOrEmpty(this.ResourceUriString);
    }

    /// <summary>
    /// Field-by-field comparison that first runs the base comparison. Strings are compared
    /// ordinally, and the double comparison through Equals treats NaN as equal to NaN.
    /// </summary>
    protected bool Equals([NotNull] UABrokerDataSetWriterTransportParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));
        return
            base.Equals(other) &&
            string.Equals(this._authenticationProfileUriString, other._authenticationProfileUriString) &&
            string.Equals(this._metaDataQueueName, other._metaDataQueueName) &&
            this._metaDataUpdateTime.Equals(other._metaDataUpdateTime) &&
            string.Equals(this._queueName, other._queueName) &&
            string.Equals(this._resourceUriString, other._resourceUriString) &&
            this.RequestedDeliveryGuarantee == other.RequestedDeliveryGuarantee;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string ComTypes._UABrokerDataSetWriterTransportParameters.StandardName
    {
        // Forwards to the base class's own implementation of the parameters COM interface through
        // an explicit cast, so both interfaces share one value.
        get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
        set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerDataSetWriterTransportParameters.AuthenticationProfileUriString
    {
        get { return this.AuthenticationProfileUriString; }
        // COM clients may pass null, but the typed setter throws ArgumentNullException on null, so
        // null is mapped to an empty string here.
        set { this.AuthenticationProfileUriString = value ?? ""; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerDataSetWriterTransportParameters.MetaDataQueueName
    {
        get { return this.MetaDataQueueName; }
        // Null from COM is mapped to an empty string because the typed setter rejects null.
        set { this.MetaDataQueueName = value ?? ""; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerDataSetWriterTransportParameters.QueueName
    {
        get { return this.QueueName; }
        // Null from COM is mapped to an empty string because the typed setter rejects null.
        set { this.QueueName = value ?? ""; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerDataSetWriterTransportParameters.ResourceUriString
    {
        get { return this.ResourceUriString; }
        // Null from COM is mapped to an empty string because the typed setter rejects null.
        set { this.ResourceUriString = value ?? ""; }
    }

    /// <summary>
    /// Gives COM clients the runtime type of the object, which is the derived type when this class
    /// is subclassed.
    /// </summary>
    Type ComTypes._UABrokerDataSetWriterTransportParameters.GetType()
    {
        return base.GetType();
    }

    #endregion
}

#endregion

#region UABrokerWriterGroupTransportParameters class

/// <summary>
/// Represent the broker specific transport mapping parameters for writer groups.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UABrokerWriterGroupTransportParameters))]
[ComVisible(true)]
[Description("Represent the broker specific transport mapping parameters for writer groups.")]
[Designable]
[DisplayName("OPC-UA Broker Writer Group Transport Parameters")]
[Guid("BC616BD5-BE56-4EC5-8586-25A2628D50CC")]
[TypeConverter(typeof(ThisTypeConverter))]
public class UABrokerWriterGroupTransportParameters : UAWriterGroupTransportParameters,
    ComTypes._UABrokerWriterGroupTransportParameters
{
    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _authenticationProfileUriString = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _queueName = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _resourceUriString = string.Empty;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates default instance.
    /// </summary>
    public UABrokerWriterGroupTransportParameters()
    {
        // all set by default initializers above
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public UABrokerWriterGroupTransportParameters(
        [NotNull] UABrokerWriterGroupTransportParameters brokerWriterGroupTransportParameters)
        : base(Always.PassThroughNonNull(brokerWriterGroupTransportParameters,
            nameof(brokerWriterGroupTransportParameters)))
    {
        // The fields are assigned directly; the source already holds values that passed the
        // non-null checks of its setters.
        this._authenticationProfileUriString = brokerWriterGroupTransportParameters.AuthenticationProfileUriString;
        this._queueName = brokerWriterGroupTransportParameters.QueueName;
        this.RequestedDeliveryGuarantee = brokerWriterGroupTransportParameters.RequestedDeliveryGuarantee;
        this._resourceUriString = brokerWriterGroupTransportParameters.ResourceUriString;
    }

    /// <summary>
    /// Constructor for when only <see cref="UAWriterGroupTransportParameters" /> part is passsed.
    /// </summary>
    public UABrokerWriterGroupTransportParameters([NotNull] UAWriterGroupTransportParameters writerGroupTransportParameters)
        : base(Always.PassThroughNonNull(writerGroupTransportParameters, nameof(writerGroupTransportParameters))) {
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the default instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UABrokerWriterGroupTransportParameters Default
    {
        // A new instance is returned on each read, so a caller that mutates the result cannot
        // change the defaults other callers see.
        get { return new UABrokerWriterGroupTransportParameters(); }
    }

    #endregion

    #region Public operators

    /// <summary>
    /// Overloaded equality operator.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if the operands are equal.</returns>
    public static bool operator ==([CanBeNull] UABrokerWriterGroupTransportParameters left,
        [CanBeNull] UABrokerWriterGroupTransportParameters right)
    {
        // object.Equals handles nulls and reference identity before it calls the virtual Equals,
        // so either operand may be null.
        return Equals(left, right);
    }

    /// <summary>
    /// Overloaded non-equality operator.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if the operands are not equal.</returns>
    public static bool operator !=([CanBeNull] UABrokerWriterGroupTransportParameters left,
        [CanBeNull] UABrokerWriterGroupTransportParameters right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the authentication profile URI.
    /// </summary>
    /// <value>
    /// The authentication profile URI.
    /// </value>
    [CanBeNull]
    [Description("Allows the selection of the authentication protocol used by the transport implementation for" +
                 " authenticating access to the specified queue. A URI.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Authentication Profile URI")]
    [PropertyBehavior(isInEasyOpcPrimitives: false)]
    public Uri? AuthenticationProfileUri
    {
        get { return UriUtilities.SafeCreate(this._authenticationProfileUriString); }
        set
        {
            // A null URI is ignored and leaves the stored string as it was; clear it through
            // AuthenticationProfileUriString or ResetAuthenticationProfileUri instead.
            if (value is not null)
            {
                this._authenticationProfileUriString = value.OriginalString;
            }
        }
    }

    /// <summary>
    /// Gets or sets the authentication profile URI string.
    /// </summary>
    /// <value>
    /// The authentication profile URI string.
    /// </value>
    [DefaultValue("")]
    [Description("Allows the selection of the authentication protocol used by the transport implementation for" +
                 " authenticating access to the specified queue. A URI string.")]
    [DisplayName("Authentication Profile URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(isInEasyOpcPrimitives: true)]
    public string AuthenticationProfileUriString
    {
        get { return this._authenticationProfileUriString; }
        set { this._authenticationProfileUriString = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Gets or sets the queue name.
    /// </summary>
    /// <value>
    /// The queue name.
    /// </value>
    [DefaultValue("")]
    [Description(
        "Specifies the queue in the broker that receives network messages sent by the publisher.")]
    [DisplayName("Queue Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(isInEasyOpcPrimitives: true)]
    public string QueueName
    {
        get { return this._queueName; }
        set { this._queueName = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Gets or sets the requested delivery guarantee.
    /// </summary>
    /// <value>
    /// The requested delivery guarantee.
    /// </value>
    [DefaultValue(null)]
    [Description("Specifies the delivery guarantees that shall apply to all" +
                 " network messages published by the writer group unless otherwise specified on" +
                 " the dataset writer transport settings.")]
    [DisplayName("Requested Delivery Guarantee")]
    [PropertyBehavior(isInEasyOpcPrimitives: true)]
    public UABrokerTransportQualityOfService RequestedDeliveryGuarantee { get; set; }

    /// <summary>
    /// Gets or sets the resource URI.
    /// </summary>
    /// <value>
    /// The resource URI.
    /// </value>
    [CanBeNull]
    [Description(
        "Allows the transport implementation to look up the configured key from the corresponding key" +
        " credential configuration to use for authenticating access to the specified queue. A URI.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Resource URI")]
    [PropertyBehavior(isInEasyOpcPrimitives: false)]
    public Uri? ResourceUri
    {
        get { return UriUtilities.SafeCreate(this._resourceUriString); }
        set
        {
            // A null URI is ignored and leaves the stored string as it was; clear it through
            // ResourceUriString or ResetResourceUri instead.
            if (value is not null)
            {
                this._resourceUriString = value.OriginalString;
            }
        }
    }

    /// <summary>
    /// Gets or sets the resource URI string.
    /// </summary>
    /// <value>
    /// The resource URI string.
    /// </value>
    [DefaultValue("")]
    [Description(
        "Allows the transport implementation to look up the configured key from the corresponding key" +
        " credential configuration to use for authenticating access to the specified queue.")]
    [DisplayName("Resource URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(isInEasyOpcPrimitives: true)]
    public string ResourceUriString
    {
        get { return this._resourceUriString; }
        set { this._resourceUriString = Always.PassThroughNonNull(value, nameof(value)); }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">The object to compare.</param>
    /// <returns><c>true</c> if objects are equal.</returns>
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The exact runtime types must match, so a derived instance is never equal to an instance
        // of this type.
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((UABrokerWriterGroupTransportParameters)obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object" />.
    /// </returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Every field compared in Equals is mixed in here. Each step multiplies by 397 and
            // wraps on overflow inside unchecked, so the order of the fields changes the result.
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ this._authenticationProfileUriString.GetHashCode();
            hashCode = (hashCode * 397) ^ this._queueName.GetHashCode();
            hashCode = (hashCode * 397) ^ this._resourceUriString.GetHashCode();
            hashCode = (hashCode * 397) ^ this.RequestedDeliveryGuarantee.GetHashCode();
            return hashCode;
        }
    }

    #endregion

    #region Private methods

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerWriterGroupTransportParameters.DisplayString
    {
        get { return ToString(); }
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // The queue name is wrapped in quotes, so an empty name shows as two quotes instead of
        // nothing.
        return "\"" + QueueName + "\"";
    }

    [NotNull]
    private UABrokerWriterGroupTransportParameters DeepClone()
    {
        return new UABrokerWriterGroupTransportParameters(this);
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    [UsedImplicitly]
    private void ObjectInvariant() {}

    /// <summary>
    /// Describes the object to the designer as an expandable property whose code is generated
    /// through the default constructor.
    /// </summary>
    private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
    {
        public ThisTypeConverter() : base(
            new ExpandableObjectConverter(), typeof(UABrokerWriterGroupTransportParameters)) { }
    }

    /// <summary>
    /// Found by name through the component model; it restores the empty-string default that the
    /// null-ignoring URI setter cannot restore.
    /// </summary>
    private void ResetAuthenticationProfileUri()
    {
        this.AuthenticationProfileUriString = "";
    }

    /// <summary>
    /// Found by name through the component model. The URI is written only when its string is
    /// non-empty.
    /// </summary>
    private bool ShouldSerializeAuthenticationProfileUri()
    {
        return !string.IsNullOrEmpty(this.AuthenticationProfileUriString);
    }

    private void ResetResourceUri()
    {
        this.ResourceUriString = "";
    }

    private bool ShouldSerializeResourceUri()
    {
        return !string.IsNullOrEmpty(this.ResourceUriString);
    }

    /// <summary>
    /// Field-by-field comparison that first runs the base comparison. Every field compared here is
    /// also hashed in GetHashCode.
    /// </summary>
    protected bool Equals([NotNull] UABrokerWriterGroupTransportParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));
        return
            base.Equals(other) &&
            string.Equals(this._authenticationProfileUriString, other._authenticationProfileUriString) &&
            string.Equals(this._queueName, other._queueName) &&
            string.Equals(this._resourceUriString, other._resourceUriString) &&
            this.RequestedDeliveryGuarantee == other.RequestedDeliveryGuarantee;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string ComTypes._UABrokerWriterGroupTransportParameters.StandardName
    {
        // Forwards to the base class's own implementation of the parameters COM interface through
        // an explicit cast, so both interfaces share one value.
        get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
        set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerWriterGroupTransportParameters.AuthenticationProfileUriString
    {
        get { return this.AuthenticationProfileUriString; }
        // COM clients may pass null, but the typed setter throws ArgumentNullException on null, so
        // null is mapped to an empty string here.
        set { this.AuthenticationProfileUriString = value ?? ""; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerWriterGroupTransportParameters.QueueName
    {
        get { return this.QueueName; }
        // Null from COM is mapped to an empty string because the typed setter rejects null.
        set { this.QueueName = value ?? ""; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerWriterGroupTransportParameters.ResourceUriString
    {
        get { return this.ResourceUriString; }
        // Null from COM is mapped to an empty string because the typed setter rejects null.
        set { this.ResourceUriString = value ?? ""; }
    }

    /// <summary>
    /// Gives COM clients the runtime type of the object, which is the derived type when this class
    /// is subclassed.
    /// </summary>
    Type ComTypes._UABrokerWriterGroupTransportParameters.GetType()
    {
        return base.GetType();
    }

    #endregion
}

#endregion
