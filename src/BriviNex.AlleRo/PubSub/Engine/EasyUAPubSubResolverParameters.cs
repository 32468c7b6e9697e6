using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Engine.ComTypes;
using Check = BriviNex.BaseLib.Diagnostics.Check;

namespace BriviNex.EasyOpc.UA.PubSub.Engine;

/// <summary>
/// Contains OPC UA <see cref="EasyUAPubSub">PubSub resolver</see> implementation parameters.
/// </summary>
[Description("Contains OPC UA PubSub resolver implementation parameters.")]
[DisplayName("AlleRo PubSub Resolver Parameters")]
[Guid("5932600C-05A3-4F5E-BAB3-CF7DB2A5F387")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_EasyUAPubSubResolverParameters))]
[ComVisible(true)]
[CLSCompliant(true)]
[Designable]
[Instances("BriviNex.EasyOpcFactory.UA.PubSub.Engine.EasyUAPubSubResolverParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(EasyUAPubSubResolverParameters))]
[Serializable]
public sealed class EasyUAPubSubResolverParameters : UAPubSubResolverParameters, _EasyUAPubSubResolverParameters
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAPubSubResolverParameters"/> class.
    /// </summary>
    public EasyUAPubSubResolverParameters()
    {
    } // EasyUAPubSubResolverParameters

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAPubSubResolverParameters"/>
    /// class, copying other parameters.
    /// </summary>
    public EasyUAPubSubResolverParameters([NotNull] EasyUAPubSubResolverParameters pubSubResolverParameters) :
        base(Always.PassThroughNonNull(pubSubResolverParameters, nameof(pubSubResolverParameters)))
    {
        // The client selector is copied rather than shared, so changing the clone's selector
        // cannot affect the source.
        _clientSelector = new EasyUAClientSelector(pubSubResolverParameters.ClientSelector);
    } // EasyUAPubSubResolverParameters

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAPubSubResolverParameters"/> class.
    /// </summary>
    /// <param name="info">Serialization information to read from.</param>
    /// <param name="context">Serialization context.</param>
    private EasyUAPubSubResolverParameters([NotNull] SerializationInfo info, StreamingContext context) :
        base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Deserialization requires a non-null ClientSelector entry; data written without that
        // entry cannot be read back through this constructor.
        _clientSelector = info.GetObjectNotNull<EasyUAClientSelector>("ClientSelector");
    } // EasyUAPubSubResolverParameters

    /// <summary>
    /// Gets the default value for this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static new EasyUAPubSubResolverParameters Default
    {
        get
        {
            // Each read returns a new instance, so callers can modify the result without changing
            // the default seen by others.
            return new EasyUAPubSubResolverParameters();
        }
    } // Default

    /// <summary>
    /// This operator compares two <see cref="EasyUAPubSubResolverParameters"/> objects. The result specifies whether
    /// the two <see cref="EasyUAPubSubResolverParameters"/> objects are equal.
    /// </summary>
    /// <param name="left"><see cref="EasyUAPubSubResolverParameters"/> object that forms the left hand side of the comparison.</param>
    /// <param name="right"><see cref="EasyUAPubSubResolverParameters"/> object that forms the right hand side of the comparison.</param>
    /// <returns>true if the two <see cref="EasyUAPubSubResolverParameters"/> objects are equal; otherwise, false.</returns>
    public static bool operator ==([CanBeNull] EasyUAPubSubResolverParameters left,
        [CanBeNull] EasyUAPubSubResolverParameters right)
    {
        // The static Equals handles null on either side before the overridden instance Equals
        // runs.
        return Equals(left, right);
    } // operator ==

    /// <summary>
    /// This operator compares two <see cref="EasyUAPubSubResolverParameters"/> objects. The result specifies whether
    /// the two <see cref="EasyUAPubSubResolverParameters"/> objects are unequal.
    /// </summary>
    /// <param name="left"><see cref="EasyUAPubSubResolverParameters"/> object that forms the left hand side of the comparison.</param>
    /// <param name="right"><see cref="EasyUAPubSubResolverParameters"/> object that forms the right hand side of the comparison.</param>
    /// <returns>true if the two <see cref="EasyUAPubSubResolverParameters"/> objects are unequal; otherwise, false.</returns>
    public static bool operator !=([CanBeNull] EasyUAPubSubResolverParameters left,
        [CanBeNull] EasyUAPubSubResolverParameters right)
    {
        return !Equals(left, right);
    } // operator !=

    /// <summary>
    /// Gets or sets the client selector.
    /// </summary>
    [Description("The selector of the client object that is used for the PubSub resolver operations.")]
    [DisplayName("Client Selector")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public EasyUAClientSelector ClientSelector
    {
        get
        {
            return _clientSelector;
        }
        set
        {
            // A null value is rejected, which keeps _clientSelector non-null for Equals and
            // GetHashCode.
            _clientSelector = Always.PassThroughNonNull(value, nameof(value));
        }
    } // ClientSelector

    /// <summary>
    /// Determines whether two objects are equal.
    /// </summary>
    public override bool Equals (object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact runtime type match is required, so equality stays symmetric with the base type.
        if (obj.GetType() != GetType())
            return false;
        return Equals((EasyUAPubSubResolverParameters) obj);
    } // Equals

    /// <summary>
    /// Gets a hash code for the current object.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // Unchecked multiplication lets overflow wrap instead of throwing; the 397 multiplier
            // mixes the base hash with the selector hash.
            return (base.GetHashCode() * 397) ^ _clientSelector.GetHashCode();
        }
    } // GetHashCode

    /// <inheritdoc/>
    public override object Clone()
    {
        // Clone always deep-copies through the copy constructor, which also copies the client
        // selector.
        return DeepClone();
    } // Clone

    /// <inheritdoc/>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base data is written first and ClientSelector after it. The deserialization
        // constructor reads the key by name, so the key string must match "ClientSelector" in both
        // places.
        base.GetObjectData(info, context);
        info.AddValue("ClientSelector", ClientSelector);
    } // GetObjectData

    /// <inheritdoc cref="_Parameters.DisplayString"/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyUAPubSubResolverParameters.DisplayString =>
        ToString();

    /// <inheritdoc cref="_Parameters.StandardName"/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string? _EasyUAPubSubResolverParameters.StandardName
    {
        get
        {
            // The getter reads the base property directly. The setter goes through the _Parameters
            // interface, so any logic that interface implementation adds runs on writes only.
            return base.StandardName;
        }
        set
        {
            ((_Parameters)this).StandardName = value;
        }
    } // _EasyUAPubSubResolverParameters.StandardName

    /// <inheritdoc/>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The base elements are read first because XML elements must be read in the order
        // WriteXmlElement writes them.
        base.ReadXmlElement(reader);
        // A missing ClientSelector element deserializes to the default selector, matching the
        // writer, which omits it when it equals the default.
        ClientSelector = reader.DeserializeWithDefault<EasyUAClientSelector>("ClientSelector", XmlNs, EasyUAClientSelector.Default);
    } // ReadXmlElement

    /// <inheritdoc/>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        writer.SerializeWithDefault("ClientSelector", XmlNs, ClientSelector, EasyUAClientSelector.Default);
    } // WriteXmlElement

    /// <summary>
    /// The XML namespace comes from the data contract of the runtime type, so ReadXmlElement and
    /// WriteXmlElement always agree on it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    [NotNull]
    private EasyUAPubSubResolverParameters DeepClone()
    {
        return new EasyUAPubSubResolverParameters(this);
    } // DeepClone

    /// <summary>
    /// Determines whether specified object is equal to the current object.
    /// </summary>
    /// <param name="other">Object to compare.</param>
    /// <returns>True if equal, false if not.</returns>
    private bool Equals([NotNull] EasyUAPubSubResolverParameters other)
    {
        // Both the base state and the client selector must match. This matches GetHashCode, which
        // combines the same two parts.
        return base.Equals(other) &&
               _clientSelector.Equals(other._clientSelector);
    } // Equals

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    } // ObjectInvariant

    /// <summary>
    /// ResetClientSelector and ShouldSerializeClientSelector are found by name by the component
    /// model for reset and designer serialization, so they must keep these names.
    /// </summary>
    private void ResetClientSelector()
    {
        ClientSelector = EasyUAClientSelector.Default;
    } // ResetClientSelector

    private bool ShouldSerializeClientSelector()
    {
        // The selector is serialized only when it differs from a fresh default, since Default
        // builds a new selector for each comparison.
        return ClientSelector != EasyUAClientSelector.Default;
    } // ShouldSerializeClientSelector

    /// <summary>
    /// This explicit implementation exposes the runtime type through the COM interface.
    /// </summary>
    Type _EasyUAPubSubResolverParameters.GetType()
    {
        return base.GetType();
    } // GetType

    #region Private Fields

    /// <summary>
    /// The field initializer guarantees a non-null selector even for the parameterless constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyUAClientSelector _clientSelector = new EasyUAClientSelector();

    #endregion
} // EasyUAPubSubResolverParameters
