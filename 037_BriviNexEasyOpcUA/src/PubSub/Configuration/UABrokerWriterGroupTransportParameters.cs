using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Opc.Ua;


using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// Represent the broker specific transport mapping parameters for writer groups.
/// </summary>
[Serializable]
[ComVisible(true)]
[Guid("BC616BD5-BE56-4EC5-8586-25A2628D50CC")]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UABrokerWriterGroupTransportParameters))]
[Description("Represent the broker specific transport mapping parameters for writer groups.")]
[Designable]
[DisplayName("OPC-UA Broker Writer Group Transport Parameters")]
[TypeConverter(typeof(ThisTypeConverter))]
// ReSharper disable once RedundantExtendsListEntry
public class UABrokerWriterGroupTransportParameters : UAWriterGroupTransportParameters,
    ComTypes._UABrokerWriterGroupTransportParameters
{
    #region ThisTypeConverter class
    /// <summary>
    /// Design-time converter that lets a designer expand the object and emit a call to the
    /// parameterless constructor.
    /// </summary>
    private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
    {
        public ThisTypeConverter()
            : base(new ExpandableObjectConverter(), typeof(UABrokerWriterGroupTransportParameters))
        {
        }
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Gets a new instance of <see cref="UABrokerWriterGroupTransportParameters"/> with default configuration.
    /// </summary>
    /// <value>
    /// A new instance of <see cref="UABrokerWriterGroupTransportParameters"/> with default configuration.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UABrokerWriterGroupTransportParameters Default
    {
        // A new instance on each read, so changes made by one caller never leak to another.
        get { return new UABrokerWriterGroupTransportParameters(); }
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
        [CanBeNull] UABrokerWriterGroupTransportParameters left,
        [CanBeNull] UABrokerWriterGroupTransportParameters right)
    {
        // object.Equals handles nulls first: both null gives true, and exactly one null gives
        // false.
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
        [CanBeNull] UABrokerWriterGroupTransportParameters left,
        [CanBeNull] UABrokerWriterGroupTransportParameters right)
    {
        // The exact negation of ==, so the two operators stay consistent.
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
        // Null never equals an instance, and this also guards the cast below.
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Exact type match, so a base or derived instance is never equal and symmetry holds.
        if (obj.GetType() != this.GetType())
            return false;
        return this.Equals((UABrokerWriterGroupTransportParameters)obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance.
    /// </returns>
    public override int GetHashCode()
    {
        // Unchecked so the multiply wraps instead of throwing under checked arithmetic.
        unchecked
        {
            int hashCode = base.GetHashCode();
            // Every field compared in Equals is mixed in here, so equal objects hash equally.
            hashCode = (hashCode * 397) ^ this._authenticationProfileUriString.GetHashCode();
            hashCode = (hashCode * 397) ^ this._queueName.GetHashCode();
            hashCode = (hashCode * 397) ^ this._resourceUriString.GetHashCode();
            // The enum's underlying integer joins the hash. Example: a value of 2 is XORed into
            // the running product.
            hashCode = (hashCode * 397) ^ (int)this.RequestedDeliveryGuarantee;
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
        // The queue name in double quotes. An empty name shows as two quotes.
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
        // The copy constructor keeps the exact type, so the clone equals the original.
        return this.DeepClone();
    }
    #endregion

    #region Implementation of _UABrokerWriterGroupTransportParameters

    /// <summary>
    /// ToString is exposed as a property because COM clients cannot call the override.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerWriterGroupTransportParameters.DisplayString => this.ToString();

    /// <summary>
    /// Not serialized, so the name is not written twice with the base state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string ComTypes._UABrokerWriterGroupTransportParameters.StandardName
    {
        // The cast reaches the base interface's explicit member.
        get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
        set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerWriterGroupTransportParameters.AuthenticationProfileUriString
    {
        get { return this.AuthenticationProfileUriString; }
        // COM may pass null, and it is stored as empty because the public setter rejects null.
        set { this.AuthenticationProfileUriString = value ?? ""; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerWriterGroupTransportParameters.QueueName
    {
        get { return this.QueueName; }
        // Null from COM becomes an empty queue name.
        set { this.QueueName = value ?? ""; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UABrokerWriterGroupTransportParameters.ResourceUriString
    {
        get { return this.ResourceUriString; }
        // Null from COM becomes an empty resource string.
        set { this.ResourceUriString = value ?? ""; }
    }

    /// <summary>
    /// Re-exposes the runtime type to COM clients, which cannot reach object.GetType.
    /// </summary>
    Type ComTypes._UABrokerWriterGroupTransportParameters.GetType()
    {
        return base.GetType();
    }
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="UABrokerWriterGroupTransportParameters"/> class.
    /// </summary>
    public UABrokerWriterGroupTransportParameters()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UABrokerWriterGroupTransportParameters" /> class by copying
    /// from another instance.
    /// </summary>
    /// <param name="brokerWriterGroupTransportParameters">The parameters to copy from.</param>
    public UABrokerWriterGroupTransportParameters([NotNull] UABrokerWriterGroupTransportParameters brokerWriterGroupTransportParameters)
        : base(Always.PassThroughNonNull(brokerWriterGroupTransportParameters, nameof(brokerWriterGroupTransportParameters)))
    {
        // The fields are copied straight in, because the source already met the non-null rule.
        // Immutable strings make sharing them a full copy.
        this._authenticationProfileUriString = brokerWriterGroupTransportParameters.AuthenticationProfileUriString;
        this._queueName = brokerWriterGroupTransportParameters.QueueName;
        this.RequestedDeliveryGuarantee = brokerWriterGroupTransportParameters.RequestedDeliveryGuarantee;
        this._resourceUriString = brokerWriterGroupTransportParameters.ResourceUriString;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UABrokerWriterGroupTransportParameters" /> class by copying
    /// from another instance without broker-specific parameters.
    /// </summary>
    /// <param name="writerGroupTransportParameters">The parameters to copy from.</param>
    public UABrokerWriterGroupTransportParameters([NotNull] UAWriterGroupTransportParameters writerGroupTransportParameters)
        : base(Always.PassThroughNonNull(writerGroupTransportParameters, nameof(writerGroupTransportParameters)))
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="UABrokerWriterGroupTransportParameters" /> class from SDK data structure.
    /// </summary>
    /// <param name="brokerWriterGroupTransportData">The SDK data structure to take the values from.</param>
    internal UABrokerWriterGroupTransportParameters([NotNull] BrokerWriterGroupTransportDataType brokerWriterGroupTransportData)
        : base(Check.PassThroughNonNull(brokerWriterGroupTransportData, nameof(brokerWriterGroupTransportData)))
    {
        // SDK strings may be null, so null is stored as empty to keep the fields non-null.
        this._authenticationProfileUriString = brokerWriterGroupTransportData.AuthenticationProfileUri ?? string.Empty;
        this._queueName = brokerWriterGroupTransportData.QueueName ?? string.Empty;
        // The SDK enum value is taken as given.
        this.RequestedDeliveryGuarantee = (UABrokerTransportQualityOfService)brokerWriterGroupTransportData.RequestedDeliveryGuarantee;
        this._resourceUriString = brokerWriterGroupTransportData.ResourceUri ?? string.Empty;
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
    protected bool Equals([NotNull] UABrokerWriterGroupTransportParameters other)
    {
        // Reached from the public Equals after null and type checks.
        Always.RequiresNotNull(other, nameof(other));

        // Ordinal, case-sensitive string comparison across all persisted fields.
        return
            base.Equals(other)
            && string.Equals(this._authenticationProfileUriString, other._authenticationProfileUriString)
            && string.Equals(this._queueName, other._queueName)
            && string.Equals(this._resourceUriString, other._resourceUriString)
            && this.RequestedDeliveryGuarantee == other.RequestedDeliveryGuarantee;
    }

    /// <summary>
    /// Creates deep copy of this instance.
    /// </summary>
    /// <returns>Deep copy of this instance.</returns>
    [NotNull]
    private UABrokerWriterGroupTransportParameters DeepClone()
    {
        // The copy constructor is the only copy path, so new fields must be added there.
        return new UABrokerWriterGroupTransportParameters(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Designer Reset method for the AuthenticationProfileUri property. It restores the empty
    /// default.
    /// </summary>
    private void ResetAuthenticationProfileUri()
    {
        this.AuthenticationProfileUriString="";
    }

    /// <summary>
    /// Only a non-empty string is persisted.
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
        this.ResourceUriString="";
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
    /// Holds the raw text, so values that do not parse as a URI are kept unchanged.
    /// </summary>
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

    #region Public properties, persisted

    /// <summary>
    /// Allows the selection of the authentication protocol used by the transport implementation
    /// for authenticating access to the specified queue. A URI.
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
        // Built on each read, and may be null, as marked by CanBeNull.
        get { return UriUtilities.SafeCreate(this._authenticationProfileUriString); }
        set
        {
            // A null assignment leaves the stored value unchanged. Clear it through the string
            // property instead.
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
        // Null is rejected with ArgumentNullException, as the attribute records.
        set { this._authenticationProfileUriString = Always.PassThroughNonNull(value); }
    }

    /// <summary>
    /// Specifies the queue in the broker that receives network messages sent by the publisher.
    /// </summary>
    /// <value>
    /// The name of the queue.
    /// </value>
    [DefaultValue("")]
    [Description("Specifies the queue in the broker that receives network messages sent by the publisher.")]
    [DisplayName("Queue Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string QueueName
    {
        get { return this._queueName; }
        // Null is rejected, while an empty queue name is allowed.
        set { this._queueName = Always.PassThroughNonNull(value); }
    }

    /// <summary>
    /// Specifies the delivery guarantees that shall apply to all network messages published by the writer group unless otherwise
    /// specified on the dataset writer transport settings.
    /// </summary>
    /// <value>
    /// The requested delivery guarantee.
    /// </value>
    [DefaultValue(null)]
    [Description("Specifies the delivery guarantees that shall apply to all network messages published by the writer group unless" +
       " otherwise specified on the dataset writer transport settings.")]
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
            // Null is ignored, so the previous resource value remains.
            if (value != null)
                this._resourceUriString = value.OriginalString;
        }
    }

    /// <summary>
    /// Allows the transport implementation to look up the configured key from the corresponding key credential
    /// configuration to use for authenticating access to the specified queue.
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
    [Description("Allows the transport implementation to look up the configured key from the corresponding key credential" +
       " configuration to use for authenticating access to the specified queue.")]
    [DisplayName("Resource URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string ResourceUriString
    {
        get { return this._resourceUriString; }
        // Null is rejected. Use an empty string to clear the value.
        set { this._resourceUriString = Always.PassThroughNonNull(value); }
    }
    #endregion
} // class UABrokerWriterGroupTransportParameters
