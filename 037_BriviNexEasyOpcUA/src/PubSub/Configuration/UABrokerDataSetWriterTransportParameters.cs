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

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// Represents the broker specific transport mapping parameters for dataset writers.
/// </summary>
[Serializable]
[ComVisible(true)]
[Guid("47D30246-B8AD-419C-874F-735E50582E88")]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UABrokerDataSetWriterTransportParameters))]
[Description("Represents the broker specific transport mapping parameters for dataset writers.")]
[Designable]
[DisplayName("OPC UA Broker DataSet Writer Transport Parameters")]
[TypeConverter(typeof(ThisTypeConverter))]
// ReSharper disable once RedundantExtendsListEntry
public class UABrokerDataSetWriterTransportParameters : UADataSetWriterTransportParameters, ComTypes._UABrokerDataSetWriterTransportParameters
{
    #region ThisTypeConverter class

    /// <summary>
    /// Design-time converter that lets a designer expand the object's properties and emit code that
    /// calls the parameterless constructor.
    /// </summary>
    private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
    {
        public ThisTypeConverter()
            : base(new ExpandableObjectConverter(), typeof(UABrokerDataSetWriterTransportParameters))
        {
        }
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets a new instance of <see cref="UABrokerDataSetWriterTransportParameters"/> with default configuration.
    /// </summary>
    /// <value>
    /// A new instance of <see cref="UABrokerDataSetWriterTransportParameters"/> with default configuration.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UABrokerDataSetWriterTransportParameters Default
    {
        // A fresh instance on every get, so callers can change the result without affecting anyone
        // else's defaults.
        get { return new UABrokerDataSetWriterTransportParameters(); }
    }

    #endregion

    #region Public operators

    /// <summary>
    /// Tests whether <paramref name="left" /> and <paramref name="right" /> represent the same parameter sets.
    /// </summary>
    /// <param name="left">The first set of parameters to compare.</param>
    /// <param name="right">The second set of parameters to compare.</param>
    /// <returns>
    /// True if they represent the same parameter sets; otherwise, false.
    /// </returns>
    public static bool operator ==(
        [CanBeNull] UABrokerDataSetWriterTransportParameters left,
        [CanBeNull] UABrokerDataSetWriterTransportParameters right)
    {
        // object.Equals handles nulls before calling the override: two nulls compare equal, and
        // one null compares unequal.
        return object.Equals(left, right);
    }

    /// <summary>
    /// Tests whether <paramref name="left" /> and <paramref name="right" /> represent different parameter sets.
    /// </summary>
    /// <param name="left">The first set of parameters to compare.</param>
    /// <param name="right">The second set of parameters to compare.</param>
    /// <returns>
    /// True if they represent different parameter sets; otherwise, false.
    /// </returns>
    public static bool operator !=(
        [CanBeNull] UABrokerDataSetWriterTransportParameters left,
        [CanBeNull] UABrokerDataSetWriterTransportParameters right)
    {
        // Kept as the exact negation of ==, so the two operators can never disagree.
        return !object.Equals(left, right);
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">The object to compare with this instance.</param>
    /// <returns>
    /// True if the specified object is equal to this instance; otherwise, false.
    /// </returns>
    public override bool Equals(object obj)
    {
        // Null never equals an instance. This also keeps the cast below from receiving null.
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Exact type match, not "is", so a base-class instance never equals this type and equality
        // stays symmetric.
        if (obj.GetType() != this.GetType())
            return false;
        return this.Equals((UABrokerDataSetWriterTransportParameters)obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance.
    /// </returns>
    public override int GetHashCode()
    {
        // Unchecked so the multiply wraps on overflow instead of throwing when the project
        // compiles in a checked context.
        unchecked
        {
            // Only fields that Equals also compares are mixed in, so equal objects always give
            // equal hashes. Adding a field here without adding it to Equals would break that.
            int hashCode = base.GetHashCode();
            // 397 is an odd multiplier, so bits spread without cancelling. Example: a base hash of
            // 1 becomes 397 before the XOR.
            hashCode = (hashCode * 397) ^ this._queueName.GetHashCode();
            hashCode = (hashCode * 397) ^ this._resourceUriString.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        // Shows only the queue name in double quotes. For queue q1 the result is "q1", and an
        // empty name gives just two quotes.
        return $@"""{this.QueueName}""";
    }

    /// <summary>
    /// Clones this object.
    /// </summary>
    /// <returns>
    /// A new object that is a deep copy of this instance.
    /// </returns>
    public override object Clone()
    {
        // The copy constructor produces an instance of this exact type, so the clone compares
        // equal to the original.
        return this.DeepClone();
    }
    #endregion

    #region Implementation of _UABrokerDataSetWriterTransportParameters

    /// <summary>
    /// COM clients cannot call the ToString override, so it is exposed as a property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerDataSetWriterTransportParameters.DisplayString => this.ToString();

    /// <summary>
    /// Excluded from data contract serialization, so the name is not written twice alongside the
    /// base class state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string ComTypes._UABrokerDataSetWriterTransportParameters.StandardName
    {
        // The cast reaches the base interface's explicit implementation, which a plain member
        // access here could not see.
        get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
        set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerDataSetWriterTransportParameters.AuthenticationProfileUriString
    {
        get { return this.AuthenticationProfileUriString; }
        // COM callers may pass null, but the public setter rejects null, so null is stored as an
        // empty string.
        set { this.AuthenticationProfileUriString = value ?? ""; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerDataSetWriterTransportParameters.MetaDataQueueName
    {
        get { return this.MetaDataQueueName; }
        // Null from COM is mapped to empty, for the same non-null rule as the public setter.
        set { this.MetaDataQueueName = value ?? ""; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerDataSetWriterTransportParameters.QueueName
    {
        get { return this.QueueName; }
        // Null from COM is mapped to empty, keeping the queue name non-null.
        set { this.QueueName = value ?? ""; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerDataSetWriterTransportParameters.ResourceUriString
    {
        get { return this.ResourceUriString; }
        // Null from COM is mapped to empty, keeping the resource string non-null.
        set { this.ResourceUriString = value ?? ""; }
    }

    /// <summary>
    /// COM cannot reach object.GetType, so it is re-exposed and forwarded to the runtime type.
    /// </summary>
    Type ComTypes._UABrokerDataSetWriterTransportParameters.GetType()
    {
        return base.GetType();
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="UABrokerDataSetWriterTransportParameters"/> class.
    /// </summary>
    public UABrokerDataSetWriterTransportParameters()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UABrokerDataSetWriterTransportParameters" /> class by copying
    /// from another instance.
    /// </summary>
    /// <param name="brokerDataSetWriterTransportParameters">The parameters to copy from.</param>
    public UABrokerDataSetWriterTransportParameters([NotNull] UABrokerDataSetWriterTransportParameters brokerDataSetWriterTransportParameters)
        : base(Always.PassThroughNonNull(brokerDataSetWriterTransportParameters, nameof(brokerDataSetWriterTransportParameters)))
    {
        // The source's fields are copied straight in, skipping setter checks, because the source
        // already satisfied them. Strings are immutable, so sharing the references is enough for a
        // deep copy.
        this._authenticationProfileUriString = brokerDataSetWriterTransportParameters.AuthenticationProfileUriString;
        this._metaDataQueueName = brokerDataSetWriterTransportParameters.MetaDataQueueName;
        this._metaDataUpdateTime = brokerDataSetWriterTransportParameters.MetaDataUpdateTime;
        this._queueName = brokerDataSetWriterTransportParameters.QueueName;
        // An enum value, so assignment copies it completely.
        this.RequestedDeliveryGuarantee = brokerDataSetWriterTransportParameters.RequestedDeliveryGuarantee;
        this._resourceUriString = brokerDataSetWriterTransportParameters.ResourceUriString;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UABrokerDataSetWriterTransportParameters" /> class by copying
    /// from another instance without broker-specific parameters.
    /// </summary>
    /// <param name="dataSetWriterTransportParameters">The parameters to copy from.</param>
    public UABrokerDataSetWriterTransportParameters([NotNull] UADataSetWriterTransportParameters dataSetWriterTransportParameters)
        : base(Always.PassThroughNonNull(dataSetWriterTransportParameters, nameof(dataSetWriterTransportParameters)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UABrokerDataSetWriterTransportParameters" /> class from SDK data structure.
    /// </summary>
    /// <param name="sdkBrokerDataSetWriterTransportData">The SDK data structure to take the values from.</param>
    internal UABrokerDataSetWriterTransportParameters([NotNull] BrokerDataSetWriterTransportDataType sdkBrokerDataSetWriterTransportData)
        : base(Check.PassThroughNonNull(sdkBrokerDataSetWriterTransportData, nameof(sdkBrokerDataSetWriterTransportData)))
    {
        // The SDK structure can hold null strings, while every string field here must be non-null.
        // Null is therefore stored as empty.
        this._authenticationProfileUriString = sdkBrokerDataSetWriterTransportData.AuthenticationProfileUri ?? string.Empty;
        this._metaDataQueueName = sdkBrokerDataSetWriterTransportData.MetaDataQueueName ?? string.Empty;
        // Any negative SDK value collapses to -1, so the field always meets the setter's rule of
        // -1 or at least 0. Example: -5 becomes -1, 0 stays 0 and 250 stays 250.
        this._metaDataUpdateTime = sdkBrokerDataSetWriterTransportData.MetaDataUpdateTime < 0
            ? -1
            : sdkBrokerDataSetWriterTransportData.MetaDataUpdateTime;
        this._queueName = sdkBrokerDataSetWriterTransportData.QueueName ?? string.Empty;
        // Taken as given. The SDK enum is cast to this property's type.
        this.RequestedDeliveryGuarantee = (UABrokerTransportQualityOfService)sdkBrokerDataSetWriterTransportData.RequestedDeliveryGuarantee;
        this._resourceUriString = sdkBrokerDataSetWriterTransportData.ResourceUri ?? string.Empty;
    }
    #endregion

    #region Private and protected methods

    /// <summary>
    /// Determines whether this instance and the specified object represent the same values.
    /// </summary>
    /// <param name="other">The parameter object to compare.</param>
    /// <returns>
    /// True if both represent the same values; otherwise, false.
    /// </returns>
    protected bool Equals([NotNull] UABrokerDataSetWriterTransportParameters other)
    {
        // A protected helper that is reached through the public Equals, which has already excluded
        // null and other types.
        Always.RequiresNotNull(other, nameof(other));

        // Compares every persisted field. Strings use ordinal, case-sensitive comparison, so "Q"
        // and "q" count as different queues.
        return
            base.Equals(other)
            && string.Equals(this._authenticationProfileUriString, other._authenticationProfileUriString)
            && string.Equals(this._metaDataQueueName, other._metaDataQueueName)
            && this._metaDataUpdateTime.Equals(other._metaDataUpdateTime)
            && string.Equals(this._queueName, other._queueName)
            && string.Equals(this._resourceUriString, other._resourceUriString)
            && this.RequestedDeliveryGuarantee == other.RequestedDeliveryGuarantee;
    }

    /// <summary>
    /// Creates deep copy of this instance.
    /// </summary>
    /// <returns>Deep copy of this instance.</returns>
    [NotNull]
    private UABrokerDataSetWriterTransportParameters DeepClone()
    {
        // Cloning reuses the copy constructor, so a new field needs adding in one place only to be
        // cloned.
        return new UABrokerDataSetWriterTransportParameters(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Designer Reset method, found by naming convention for the AuthenticationProfileUri property.
    /// It restores the empty default.
    /// </summary>
    private void ResetAuthenticationProfileUri()
    {
        this.AuthenticationProfileUriString = "";
    }

    /// <summary>
    /// Designer ShouldSerialize method for the same property. Only a non-empty string is persisted.
    /// </summary>
    private bool ShouldSerializeAuthenticationProfileUri()
    {
        return !string.IsNullOrEmpty(this.AuthenticationProfileUriString);
    }

    /// <summary>
    /// Designer Reset method for ResourceUri. It restores the empty default.
    /// </summary>
    private void ResetResourceUri()
    {
        this.ResourceUriString = "";
    }

    /// <summary>
    /// Only a non-empty resource string is persisted.
    /// </summary>
    private bool ShouldSerializeResourceUri()
    {
        return !string.IsNullOrEmpty(this.ResourceUriString);
    }
    #endregion

    #region Private fields

    /// <summary>
    /// 0 by default. It is either -1 or non-negative, enforced by the setter and the SDK
    /// constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _metaDataUpdateTime;

    /// <summary>
    /// Stored as the raw string, so text that does not parse as a URI is still kept and round-trips
    /// unchanged.
    /// </summary>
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
    #endregion

    #region Public properties, persisted

    /// <summary>
    /// Allows the selection of the authentication protocol used by the transport implementation for authenticating access
    /// to the specified queue. A URI.
    /// </summary>
    /// <value>
    /// The authentication profile URI.
    /// </value>
    /// <remarks>
    /// <para>
    /// The use of this property is mutually exclusive with the use of
    /// <see cref="AuthenticationProfileUriString"/> property.
    /// Only one of them can be used at a time.
    /// </para>
    /// </remarks>
    [Description("Allows the selection of the authentication protocol used by the transport implementation for authenticating" +
       " access to the specified queue. A URI.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Authentication Profile URI")]
    [CanBeNull]
    [PropertyBehavior(false)]
    public Uri AuthenticationProfileUri
    {
        // Built on every read from the stored string. It is marked CanBeNull, so callers must
        // handle a null result.
        get { return UriUtilities.SafeCreate(this._authenticationProfileUriString); }
        set
        {
            // A null assignment is ignored rather than clearing the value. Use the string property
            // with an empty string to clear it.
            if (value != null)
                this._authenticationProfileUriString = value.OriginalString;
        }
    }

    /// <summary>
    /// Allows the selection of the authentication protocol used by the transport implementation for authenticating access
    /// to the specified queue. A URI string.
    /// </summary>
    /// <value>
    /// The authentication profile URI string.
    /// </value>
    /// <remarks>
    /// <para>
    /// The use of this property is mutually exclusive with the use of <see cref="AuthenticationProfileUri"/> property.
    /// Only one of them can be used at a time.
    /// </para>
    /// </remarks>
    [DefaultValue("")]
    [Description("Allows the selection of the authentication protocol used by the transport implementation for authenticating" +
       " access to the specified queue. A URI string.")]
    [DisplayName("Authentication Profile URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string AuthenticationProfileUriString
    {
        get { return this._authenticationProfileUriString; }
        // Null is rejected. The attribute records ArgumentNullException as the expected failure.
        set { this._authenticationProfileUriString = Always.PassThroughNonNull(value); }
    }

    /// <summary>
    /// Specifies the broker queue that receives messages with dataset metadata sent by the publisher
    /// for this dataset writer.
    /// </summary>
    /// <value>
    /// The name of the metadata queue.
    /// </value>
    [DefaultValue("")]
    [Description("Specifies the broker queue that receives messages with dataset metadata sent by the publisher" +
        " for this dataset writer.")]
    [DisplayName("Metadata Queue Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string MetaDataQueueName
    {
        get { return this._metaDataQueueName; }
        // Null is rejected, so the field is always a string, possibly empty.
        set { this._metaDataQueueName = Always.PassThroughNonNull(value); }
    }

    /// <summary>
    /// Specifies the interval in milliseconds at which the publisher shall send the dataset metadata to the metadata queue.
    /// </summary>
    /// <value>
    /// The metadata update time.
    /// </value>
    [DefaultValue(0d)]
    [Description("Specifies the interval in milliseconds at which the publisher shall send the dataset metadata" +
       " to the metadata queue.")]
    [DisplayName("Metadata Update Time")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public double MetaDataUpdateTime
    {
        get { return this._metaDataUpdateTime; }
        set
        {
            // Only exactly -1 or values of 0 and above are accepted. For example -1 and 0 pass,
            // while -0.5 and -2 are rejected.
            Always.Requires(value == -1 || value >= 0d, nameof(value));
            this._metaDataUpdateTime = value;
        }
    }

    /// <summary>
    /// Specifies the queue in the broker that receives network messages sent by the publisher for the dataset writer.
    /// </summary>
    /// <value>
    /// The name of the queue.
    /// </value>
    [DefaultValue("")]
    [Description("Specifies the queue in the broker that receives network messages sent by the publisher for the dataset writer.")]
    [DisplayName("Queue Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string QueueName
    {
        get { return this._queueName; }
        // Null is rejected. An empty queue name is allowed.
        set { this._queueName = Always.PassThroughNonNull(value); }
    }

    /// <summary>
    /// Specifies the delivery guarantees that shall apply to all messages published by the dataset writer.
    /// </summary>
    /// <value>
    /// The requested delivery guarantee.
    /// </value>
    [DefaultValue(UABrokerTransportQualityOfService.NotSpecified)]
    [Description("Specifies the delivery guarantees that shall apply to all messages published by the dataset writer.")]
    [DisplayName("Requested Delivery Guarantee")]
    [PropertyBehavior(true)]
    public UABrokerTransportQualityOfService RequestedDeliveryGuarantee { get; set; }

    /// <summary>
    /// Allows the transport implementation to look up the configured key from the corresponding key credential configuration
    /// to use for authenticating access to the specified queue. A URI.
    /// </summary>
    /// <value>
    /// The resource URI.
    /// </value>
    /// <remarks>
    /// <para>
    /// The use of this property is mutually exclusive with the use of <see cref="ResourceUriString"/> property.
    /// Only one of them can be used at a time.
    /// </para>
    /// </remarks>
    [Description("Allows the transport implementation to look up the configured key from the corresponding key credential configuration" +
       " to use for authenticating access to the specified queue. A URI.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Resource URI")]
    [CanBeNull]
    [PropertyBehavior(false)]
    public Uri ResourceUri
    {
        get { return UriUtilities.SafeCreate(this._resourceUriString); }
        set
        {
            // Null is ignored, so the previous value survives. Clear the value through
            // ResourceUriString instead.
            if (value != null)
                this._resourceUriString = value.OriginalString;
        }
    }

    /// <summary>
    /// Allows the transport implementation to look up the configured key from the corresponding key credential configuration
    /// to use for authenticating access to the specified queue. A URI string.
    /// </summary>
    /// <value>
    /// The resource URI string.
    /// </value>
    /// <remarks>
    /// <para>
    /// The use of this property is mutually exclusive with the use of <see cref="ResourceUri"/> property.
    /// Only one of them can be used at a time.
    /// </para>
    /// </remarks>
    [DefaultValue("")]
    [Description("Allows the transport implementation to look up the configured key from the corresponding key credential configuration" +
       " to use for authenticating access to the specified queue. A URI string.")]
    [DisplayName("Resource URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string ResourceUriString
    {
        get { return this._resourceUriString; }
        // Null is rejected. The attribute records ArgumentNullException as the expected failure.
        set { this._resourceUriString = Always.PassThroughNonNull(value); }
    }
    #endregion
} // class UABrokerDataSetWriterTransportParameters
