using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
namespace BriviNex.EasyOpc.UA.PubSub.Engine;

/// <summary>
/// Represents parameters for the OPC UA PubSub publisher configuration resolution.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[ComDefaultInterface(typeof(ComTypes._UAPublisherConfigurationResolutionParameters))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("F284DEF7-B2B1-48BB-9D68-5159404418BF")]
[Description("Represents parameters for the OPC UA PubSub publisher configuration resolution.")]
[DisplayName("OPC UA Publisher Configuration Resolution Parameters")]
[Designable]
[Instances("BriviNex.EasyOpcFactory.UA.PubSub.Engine.UAPublisherConfigurationResolutionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UAPublisherConfigurationResolutionParameters))]
[Serializable]
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "<Pending>")]
public class UAPublisherConfigurationResolutionParameters : Parameters, ComTypes._UAPublisherConfigurationResolutionParameters
{
    /// <summary>
    /// Default value for <see cref="MessageReceiveTimeoutFactor"/>.
    /// </summary>
    public const double DefaultMessageReceiveTimeoutFactor = 1.05d;

    /// <summary>
    /// Default value for <see cref="MessageReceiveTimeoutIncrease"/>.
    /// </summary>
    public const double DefaultMessageReceiveTimeoutIncrease = 250d; // milliseconds

    /// <summary>
    /// Contains the policy for selecting PubSub delivery paths during publisher configuration resolution.
    /// </summary>
    [NotNull]
    [Description("Contains the policy for selecting PubSub delivery paths during publisher configuration resolution.")]
    [DisplayName("Delivery Path Selection Policy")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Internal.UAPubSubDeliveryPathSelectionPolicy DeliveryPathSelectionPolicy { get; } =
        new Internal.UAPubSubDeliveryPathSelectionPolicy();

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPublisherConfigurationResolutionParameters"/> class.
    /// </summary>
    public UAPublisherConfigurationResolutionParameters()
    {
    }

    #region Copy construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPublisherConfigurationResolutionParameters"/> class.
    /// </summary>
    public UAPublisherConfigurationResolutionParameters(
        [NotNull]
        UAPublisherConfigurationResolutionParameters
            publisherConfigurationResolutionParameters)
        : base(Always.PassThroughNonNull(publisherConfigurationResolutionParameters,
            nameof(publisherConfigurationResolutionParameters)))
    {
        // The factor is read through its property getter and the increase straight from the field;
        // both return the stored value, so the copy matches the source exactly. The base
        // constructor has already copied the inherited state and rejected a null source before
        // these lines run.
        _messageReceiveTimeoutFactor = publisherConfigurationResolutionParameters.MessageReceiveTimeoutFactor;
        _messageReceiveTimeoutIncrease = publisherConfigurationResolutionParameters._messageReceiveTimeoutIncrease;
    }

    #endregion Copy construction

    #region Serialization constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="UAPublisherConfigurationResolutionParameters"/> class.
    /// </summary>
    protected UAPublisherConfigurationResolutionParameters(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Assigning through the property setters re-runs the range checks, so a stored factor
        // below 1 or a negative increase makes deserialization throw ArgumentOutOfRangeException
        // instead of yielding an invalid instance. The entry names must stay equal to the ones
        // written by GetObjectData.
        MessageReceiveTimeoutFactor = info.GetDouble(nameof(MessageReceiveTimeoutFactor));
        MessageReceiveTimeoutIncrease = info.GetDouble(nameof(MessageReceiveTimeoutIncrease));
    }

    #endregion Serialization constructor

    #endregion Construction

    /// <summary>
    /// Default value for the <see cref="UAPublisherConfigurationResolutionParameters"/>.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static UAPublisherConfigurationResolutionParameters Default => new();

    // Operators

    /// <summary>
    /// Determines whether the left <see cref="UAPublisherConfigurationResolutionParameters"/>
    /// points to the same set of values as the right one.
    /// </summary>
    /// <param name="left">An object on the left.</param>
    /// <param name="right">An object on the right.</param>
    /// <returns>
    /// A value indicating whether the left <see cref="UAPublisherConfigurationResolutionParameters"/> points
    /// to the same set of values as the right one.
    /// </returns>
    [SuppressMessage("ReSharper", "MergeConditionalExpression")]
    public static bool operator==([CanBeNull] UAPublisherConfigurationResolutionParameters left,
        [CanBeNull] UAPublisherConfigurationResolutionParameters right)
    {
        // Delegates to the static object.Equals, which treats two nulls as equal and a single null
        // as unequal before calling the virtual Equals, so neither operand needs a null check
        // here.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the left <see cref="UAPublisherConfigurationResolutionParameters"/>
    /// points to the different set of values than the right one.
    /// </summary>
    /// <param name="left">An object on the left.</param>
    /// <param name="right">An object on the right.</param>
    /// <returns>
    /// A value indicating whether the left <see cref="UAPublisherConfigurationResolutionParameters"/> points
    /// to the different set of values than the right one.
    /// </returns>
    [SuppressMessage("ReSharper", "MergeConditionalExpression")]
    public static bool operator!=([CanBeNull] UAPublisherConfigurationResolutionParameters left,
        [CanBeNull] UAPublisherConfigurationResolutionParameters right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Multiplies the publisher endpoint keep alive time, to compute (together with <see cref="MessageReceiveTimeoutIncrease"/>),
    /// how long we are willing to wait for being sent messages from the publisher when new, past the last one received.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The message receive timeout is computed as follows:
    /// <code>
    /// MessageReceiveTimeout = publisherEndpoint.KeepAliveTime * MessageReceiveTimeoutFactor
    ///     + MessageReceiveTimeoutIncrease
    /// </code>
    /// </para>
    /// </remarks>
    /// <value>The multiplication factor for determining message receive timeout from publisher endpoint keep alive time.
    /// The default value is <see cref="DefaultMessageReceiveTimeoutFactor"/>.</value>
    [DefaultValue(DefaultMessageReceiveTimeoutFactor)]
    [Description(
        "For computing the message receive timeout, determines the multiplier used to increase the keep alive time.")]
    [DisplayName("Message Receive Timeout Factor")]
    [ValueLimits(1d, double.MaxValue)]
    [PropertyBehavior(IsRoundTrip = true)]
    public double MessageReceiveTimeoutFactor
    {
        // Timeout example: with a keep alive time of 1000 ms and the defaults, the timeout is 1000
        // * 1.05 + 250 = 1300 ms; a factor of exactly 1 and an increase of 0 give a timeout equal
        // to the keep alive time.
        get => _messageReceiveTimeoutFactor;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Values below 1 are rejected so the computed timeout never falls below the keep alive
            // time. NaN also fails this comparison and is rejected, while positive infinity
            // passes.
            Always.Requires<ArgumentOutOfRangeException>(1 <= value, nameof(value));
            _messageReceiveTimeoutFactor = value;
        }
    }

    /// <summary>
    /// Gets or sets the fixed number of milliseconds added to the scaled keep alive time when
    /// computing the message receive timeout.
    /// </summary>
    [DefaultValue(DefaultMessageReceiveTimeoutIncrease)]
    [Description("For computing the message receive timeout," +
                 " determines the absolute additional delay added. In milliseconds.")]
    [DisplayName("Message Receive Timeout Increase")]
    [UnitOfMeasure("ms")]
    [ValueLimits(0d, double.MaxValue)]
    [PropertyBehavior(IsRoundTrip = true)]
    public double MessageReceiveTimeoutIncrease
    {
        get => _messageReceiveTimeoutIncrease;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Zero is allowed, leaving the timeout as the scaled keep alive time alone; negative
            // values and NaN are rejected.
            Always.Requires<ArgumentOutOfRangeException>(0 <= value, nameof(value));
            _messageReceiveTimeoutIncrease = value;
        }
    }

    #region Object base overrides

    /// <summary>
    /// Determines whether this instance is equal to another specified object.
    /// </summary>
    /// <param name="obj">An object to compare to this instance.</param>
    /// <returns>A value indicating whether this instance is equal to the specified object.</returns>
    public override bool Equals([NotNullWhen(true)]object? obj)
    {
        // Version of Equals() for reference types.

        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // An exact runtime type match is required, so an instance of a derived class never equals
        // an instance of this class, which keeps Equals symmetric.
        if (obj.GetType() != GetType())
            return false;

        // The type check above guarantees this cast succeeds and that the typed overload receives
        // a non-null argument.
        return Equals((UAPublisherConfigurationResolutionParameters)obj);
    }

    /// <summary>
    /// Gets the hash code for this instance.
    /// </summary>
    /// <returns>The hash code.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Only the two timeout fields are hashed; state compared by base.Equals is left out,
            // which still keeps equal instances hashing equally.
            var result = _messageReceiveTimeoutFactor.GetHashCode();
            // Multiplying by 397 before combining makes the result depend on field order, so
            // swapping the two values usually changes the hash. The unchecked block lets the
            // multiplication wrap around instead of throwing on overflow.
            result = (result * 397) ^ _messageReceiveTimeoutIncrease.GetHashCode();
            return result;
        }
    }

    #endregion

    #region ICloneable implementation

    /// <summary>
    /// Returns a copy of this object.
    /// </summary>
    /// <returns>The copy.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion ICloneable implementation

    #region ISerializable implementation

    /// <summary>
    /// Gets the serialization data.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Serialization context.</param>
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        // Names and order must match what the serialization constructor reads; renaming either
        // property changes the stored entry name and breaks loading of previously saved data.
        info.AddValue(nameof(MessageReceiveTimeoutFactor), MessageReceiveTimeoutFactor);
        info.AddValue(nameof(MessageReceiveTimeoutIncrease), MessageReceiveTimeoutIncrease);
    }

    #endregion ISerializable implementation

    #region ComTypes._UAPublisherConfigurationResolutionParameters implementation

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPublisherConfigurationResolutionParameters.DisplayString => ToString();

    [IgnoreDataMember]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UAPublisherConfigurationResolutionParameters.StandardName
    {
        // Forwards to the base interface implementation, so both COM interfaces share one
        // StandardName value.
        get => ((BaseLib.ComTypes._Parameters)this).StandardName;
        set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
    }

    Type ComTypes._UAPublisherConfigurationResolutionParameters.GetType()
    {
        return base.GetType();
    }

    #endregion ComTypes._UAPublisherConfigurationResolutionParameters implementation

    #region Protected function

    /// <summary>
    /// Determines whether the specified <see cref="UAPublisherConfigurationResolutionParameters"/> is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="UAPublisherConfigurationResolutionParameters"/> to compare with this instance.</param>
    /// <returns>Value indicating whether the specified <see cref="UAPublisherConfigurationResolutionParameters"/> is equal to this instance.</returns>
    protected bool Equals([NotNull] UAPublisherConfigurationResolutionParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // Doubles are compared with double.Equals, which treats NaN as equal to NaN; the setters
        // already keep NaN out.
        return base.Equals(other)
               && _messageReceiveTimeoutFactor.Equals(other._messageReceiveTimeoutFactor)
               && _messageReceiveTimeoutIncrease.Equals(other._messageReceiveTimeoutIncrease);
    }

    /// <summary>
    /// Reads data from an XML element.
    /// </summary>
    /// <param name="reader">XML reader created over appropriate parent XML fragment.</param>
    protected override void ReadXmlElement([NotNull] XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);

        // When the element is missing, the documented default is used, which pairs with the writer
        // below presumably leaving out default values. The result goes through the setter, so
        // out-of-range XML content throws.
        MessageReceiveTimeoutFactor =
            reader.DeserializeWithDefault(nameof(MessageReceiveTimeoutFactor), XmlNs,
                DefaultMessageReceiveTimeoutFactor);
        MessageReceiveTimeoutIncrease =
            reader.DeserializeWithDefault(nameof(MessageReceiveTimeoutIncrease), XmlNs,
                DefaultMessageReceiveTimeoutIncrease);
    }

    /// <summary>
    /// Writes data to an XML element.
    /// </summary>
    /// <param name="writer">XML writer positioned over appropriate parent XML element to write to.</param>
    protected override void WriteXmlElement([NotNull] XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);

        // Must write the same element names, in the same order, that ReadXmlElement expects, with
        // the same defaults on both sides.
        writer.SerializeWithDefault(nameof(MessageReceiveTimeoutFactor), XmlNs, MessageReceiveTimeoutFactor,
            DefaultMessageReceiveTimeoutFactor);
        writer.SerializeWithDefault(nameof(MessageReceiveTimeoutIncrease), XmlNs, MessageReceiveTimeoutIncrease,
            DefaultMessageReceiveTimeoutIncrease);
    }

    #endregion Protected function

    #region Private properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #endregion Private properties

    [NotNull]
    private UAPublisherConfigurationResolutionParameters DeepClone()
    {
        return new UAPublisherConfigurationResolutionParameters(this);
    }

    #region Private functions

    /// <summary>
    /// Always returning false keeps DeliveryPathSelectionPolicy out of designer serialization. The
    /// name pattern is found by reflection, so renaming the property requires renaming this method.
    /// </summary>
    private bool ShouldSerializeDeliveryPathSelectionPolicy() // Intentionally non-static
    {
        return false;
    }

    #endregion Private functions

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _messageReceiveTimeoutFactor = DefaultMessageReceiveTimeoutFactor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _messageReceiveTimeoutIncrease = DefaultMessageReceiveTimeoutIncrease;
}
