/*
 * Holds the session-level settings layered on top of the client session parameters: whether a
 * server status subscription is enabled, the delay before retrying after a server shutdown, and
 * that subscription's sampling interval. Each of the three values enters through its property
 * setter, whether from the copy constructor, binary deserialization, XML reading or Reset, so the
 * range checks apply on every path. Equality, hashing, binary serialization and XML persistence
 * each handle the base-class state first and then these three values. Clone builds a new instance
 * through the copy constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Engine.ComTypes;
using BriviNex.BaseLib.ComTypes;
using Annotations = JetBrains.Annotations;
using Type = System.Type;
using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
///     Contains parameters that influence the behavior of the component on the enhanced session level.
/// </summary>
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
#pragma warning disable 618
[ComDefaultInterface(typeof(_UAClientSessionParameters))]
#pragma warning restore 618
[Serializable]
[Guid("3F2A5922-8393-486D-B8D2-FD82E006971F")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
[Description("Contains parameters that influence the behavior of the component on the enhanced session level.")]
[DisplayName("OPC-UA Enhanced Session Parameters")]
[Instances("BriviNex.EasyOpcFactory.UA.Engine.UAEnhancedSessionParametersInstances, BriviNex.EasyOpcFactory, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UAEnhancedSessionParameters))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAEnhancedSessionParameters : UAClientSessionParameters, _UAEnhancedSessionParameters
{
    /// <summary>
    ///     Gets the default parameters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAEnhancedSessionParameters Default
    {
        // Returns a new instance on every read, so a caller may change the result without
        // affecting any other caller's defaults.
        [ThrowsNothing]
        get { return new UAEnhancedSessionParameters(); }
    }

    /// <summary>
    ///     Default value for the <see cref="EnableStatusSubscription" /> property.
    /// </summary>
    public const bool DefaultEnableStatusSubscription = true;

    /// <summary>
    ///     Default value for the <see cref="ServerShutdownRetrialDelay" /> property.
    /// </summary>
    public const int DefaultServerShutdownRetrialDelay = 10000;

    /// <summary>
    ///     Default value for the <see cref="StatusSubscriptionSamplingInterval" /> property.
    /// </summary>
    public const int DefaultStatusSubscriptionSamplingInterval = 15000;

    /// <summary>
    /// Backing store for ServerShutdownRetrialDelay; it is written only through that property's
    /// setter, which requires a value greater than zero.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _serverShutdownRetrialDelay;

    /// <summary>
    /// Backing store for StatusSubscriptionSamplingInterval; it is written only through that
    /// property's setter, which calls UAUtilities.IsValidSamplingInterval.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _statusSubscriptionSamplingInterval;

    public UAEnhancedSessionParameters()
    {
    }

    /// <summary>
    /// Copies only the base-level settings through the base constructor; this constructor does not
    /// assign the three enhanced properties.
    /// </summary>
    public UAEnhancedSessionParameters(
        [NotNull] UAClientSessionParameters clientSessionParameters)
        : base(Always.PassThroughNonNull(clientSessionParameters, nameof(clientSessionParameters)))
    {
    }

    public UAEnhancedSessionParameters(
        [NotNull] UAEnhancedSessionParameters enhancedSessionParameters)
        : base(Always.PassThroughNonNull(enhancedSessionParameters, nameof(enhancedSessionParameters)))
    {
        // These assignments go through the setters, so the copied delay and interval are validated
        // again.
        EnableStatusSubscription = enhancedSessionParameters.EnableStatusSubscription;
        ServerShutdownRetrialDelay = enhancedSessionParameters.ServerShutdownRetrialDelay;
        StatusSubscriptionSamplingInterval = enhancedSessionParameters.StatusSubscriptionSamplingInterval;
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected UAEnhancedSessionParameters(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The key strings must match those written in GetObjectData; SerializationInfo throws
        // SerializationException if a key is absent.
        EnableStatusSubscription = info.GetBoolean("EnableStatusSubscription");
        ServerShutdownRetrialDelay = info.GetInt32("ServerShutdownRetrialDelay");
        StatusSubscriptionSamplingInterval = info.GetInt32("StatusSubscriptionSamplingInterval");
    }

    /// <summary>
    /// The static object.Equals returns true when both operands are null and false when only one
    /// is; otherwise it calls the Equals(object) override below.
    /// </summary>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAEnhancedSessionParameters left, [CanBeNull] UAEnhancedSessionParameters right)
    {
        return Equals(left, right);
    }

    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAEnhancedSessionParameters left, [CanBeNull] UAEnhancedSessionParameters right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    ///     Determines whether the server status monitoring subscription will be enabled.
    /// </summary>
    [Description("Determines whether the server status monitoring subscription will be enabled.")]
    [DefaultValue(true)]
    [DisplayName("Enable Status Subscription")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    [ValidValue(true)]
    [ValidValue(false)]
    public bool EnableStatusSubscription { get; set; }

    /// <summary>
    ///     Retrial delay after server shutdown (in milliseconds).
    /// </summary>
    [Description("Retrial delay after server shutdown (in milliseconds).")]
    [DefaultValue(10000)]
    [DisplayName("Server Shutdown Retrial Delay")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.80.347.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [Unit("ms")]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(int.MaxValue)]
    public int ServerShutdownRetrialDelay
    {
        [ThrowsNothing]
        get { return _serverShutdownRetrialDelay; }

        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Rejects zero and negative delays; the InvalidValue attributes above list 0, -1,
            // -2000 and int.MinValue as rejected, and 1 as accepted.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, nameof(value));
            _serverShutdownRetrialDelay = value;
        }
    }

    /// <summary>
    ///     The sampling interval the client uses when subscribing to server status information (in milliseconds).
    /// </summary>
    [Description("The sampling interval the client uses when subscribing to server status information (in milliseconds).")]
    [DefaultValue(15000)]
    [DisplayName("Status Subscription Sampling Interval")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.80.347.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [Unit("ms")]
    [ValidValue(-1)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(int.MaxValue)]
    public int StatusSubscriptionSamplingInterval
    {
        [ThrowsNothing]
        get { return _statusSubscriptionSamplingInterval; }

        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Validity is decided by UAUtilities.IsValidSamplingInterval; the attributes above
            // mark -1, 0 and 1 as accepted and -1000 and int.MinValue as rejected.
            Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(value), nameof(value));
            _statusSubscriptionSamplingInterval = value;
        }
    }

    /// <summary>
    ///      Determines whether the specified <see cref="object" /> is equal to the current <see cref="object" />.
    /// </summary>
    /// <returns>
    ///     True if the specified <see cref="object" /> is equal to the current <see cref="object" />;
    ///     otherwise, false.
    /// </returns>
    [ThrowsNothing]
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Requires an exact runtime type match, so an instance of a derived type never equals an
        // instance of this type. This check also guarantees that the cast on the next line
        // succeeds.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((UAEnhancedSessionParameters)obj);
    }

    /// <summary>
    ///      Gets the hash code for this object.
    /// </summary>
    /// <returns>
    ///      Design-time or run-time hash code.
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        unchecked
        {
            // Unchecked arithmetic lets the multiplications wrap on overflow instead of throwing.
            // EnableStatusSubscription is not mixed in, which still gives equal objects equal
            // hashes. For example, with a base hash of 1 and the default values: 1*397 = 397, 397
            // ^ 10000 = 9885, 9885*397 = 3924345, and 3924345 ^ 15000 = 3922913.
            return (base.GetHashCode() * 397
                    ^ ServerShutdownRetrialDelay) * 397
                   ^ StatusSubscriptionSamplingInterval;
        }
    }

    /// <summary>
    ///     Resets all the properties to their default values.
    /// </summary>
    [ThrowsNothing]
    public override void Reset()
    {
        // Base properties are reset first; the defaults below then go through the setters, and
        // DefaultServerShutdownRetrialDelay (10000) passes the positive-value check.
        base.Reset();
        EnableStatusSubscription = DefaultEnableStatusSubscription;
        ServerShutdownRetrialDelay = DefaultServerShutdownRetrialDelay;
        StatusSubscriptionSamplingInterval = DefaultStatusSubscriptionSamplingInterval;
    }

    /// <summary>
    ///     Creates a copy of the <see cref="UAEnhancedSessionParameters" />.
    /// </summary>
    /// <returns>
    ///     Copy of the <see cref="UAEnhancedSessionParameters" />.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Produces a new instance through the copy constructor, including base-level state, and
        // returns it typed as object.
        return DeepClone();
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checks info before any values are added, so a null argument writes nothing.
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        // These three keys are the ones the serialization constructor reads back, so any rename
        // must change both places.
        info.AddValue("EnableStatusSubscription", EnableStatusSubscription);
        info.AddValue("ServerShutdownRetrialDelay", ServerShutdownRetrialDelay);
        info.AddValue("StatusSubscriptionSamplingInterval", StatusSubscriptionSamplingInterval);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _UAEnhancedSessionParameters.DisplayString
    {
        // Exposes the ToString result as a string through the COM interface.
        get { return ToString(); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _UAEnhancedSessionParameters.StandardName
    {
        // Forwards to the _Parameters interface implementation, so both interfaces share one
        // StandardName value.
        [ThrowsNothing]
        get { return ((_Parameters)this).StandardName; }

        // The setter forwards the same way, so any ArgumentException comes from the _Parameters
        // implementation.
        [Throws(typeof(ArgumentException))]
        set { ((_Parameters)this).StandardName = value; }
    }

    /// <summary>
    ///     Determines whether the specified <see cref="UAEnhancedSessionParameters" />
    ///     is equal to the current <see cref="UAEnhancedSessionParameters" />.
    /// </summary>
    /// <returns>
    ///     True if the specified <see cref="UAEnhancedSessionParameters" />
    ///     is equal to the current <see cref="UAEnhancedSessionParameters" />; otherwise, false.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UAEnhancedSessionParameters other)
    {
        // Equals(object) calls this only after its null and exact-type checks; a direct null
        // argument is rejected here.
        Always.RequiresNotNull(other, nameof(other));

        // Base-level settings are compared first, and a mismatch there returns false without
        // comparing the enhanced properties.
        if (!base.Equals(other))
        {
            return false;
        }
        // All three enhanced properties must match, including EnableStatusSubscription, which
        // GetHashCode does not use.
        return EnableStatusSubscription == other.EnableStatusSubscription
               && ServerShutdownRetrialDelay == other.ServerShutdownRetrialDelay
               && StatusSubscriptionSamplingInterval == other.StatusSubscriptionSamplingInterval;
    }

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        // Base elements are read first, and the three elements then follow in the same order
        // WriteXmlElement writes them. Changing the order on one side only would misalign reading.
        base.ReadXmlElement(reader);
        // The default constant is passed to the reader helper as the fallback value. Each result
        // goes through its property setter, so an out-of-range number in the XML raises
        // ArgumentOutOfRangeException.
        EnableStatusSubscription = reader.ReadElementContentAsBooleanWithDefault(
            "EnableStatusSubscription", XmlNs, DefaultEnableStatusSubscription);
        ServerShutdownRetrialDelay = reader.ReadElementContentAsIntWithDefault(
            "ServerShutdownRetrialDelay", XmlNs, DefaultServerShutdownRetrialDelay);
        StatusSubscriptionSamplingInterval = reader.ReadElementContentAsIntWithDefault(
            "StatusSubscriptionSamplingInterval", XmlNs, DefaultStatusSubscriptionSamplingInterval);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        // The base elements must be written before this type's elements, to match the sequence
        // ReadXmlElement expects.
        base.WriteXmlElement(writer);
        // Each helper receives both the current value and the matching default constant used when
        // reading.
        writer.WriteElementStringAsBooleanWithDefault("EnableStatusSubscription", XmlNs, EnableStatusSubscription,
            DefaultEnableStatusSubscription);
        writer.WriteElementStringAsIntWithDefault("ServerShutdownRetrialDelay", XmlNs, ServerShutdownRetrialDelay,
            DefaultServerShutdownRetrialDelay);
        writer.WriteElementStringAsIntWithDefault("StatusSubscriptionSamplingInterval", XmlNs,
            StatusSubscriptionSamplingInterval, DefaultStatusSubscriptionSamplingInterval);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // The namespace is obtained from ObjectUtilities.DataContractStaticNamespace for this
        // object on every read. Reading and writing both use it, so they agree.
        [ThrowsNothing]
        get { return ObjectUtilities.DataContractStaticNamespace(this); }
    }

    [NotNull]
    [ThrowsNothing]
    private UAEnhancedSessionParameters DeepClone()
    {
        // Relies on the copy constructor, which copies base state and then re-validates the three
        // enhanced values through their setters.
        return new UAEnhancedSessionParameters(this);
    }

    /// <summary>
    /// Gives COM clients the object's runtime Type through the interface by delegating to
    /// object.GetType.
    /// </summary>
    Type _UAEnhancedSessionParameters.GetType()
    {
        return GetType();
    }
}
