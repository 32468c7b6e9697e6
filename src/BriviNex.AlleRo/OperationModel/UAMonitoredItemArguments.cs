using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA.OperationModel;

/// <summary>
/// Holds all arguments needed to subscribe to a monitored item in an OPC-UA server.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._UAMonitoredItemArguments))]
[ComVisible(true)]
[Description("Holds all arguments needed to subscribe to a monitored item in an OPC-UA server.")]
[Designable]
[DisplayName("OPC-UA Monitored Item Arguments")]
[Guid("2A0F366C-98F5-4651-AEB4-D9D57C6AD86A")]
[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAMonitoredItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class UAMonitoredItemArguments :
    UAAttributeArguments, ComTypes._UAMonitoredItemArguments
{
    #region Constants

    /// <summary>
    /// Default value for the <see cref="AutoConditionRefresh"/> property.
    /// </summary>
    public const bool DefaultAutoConditionRefresh = true;

    #endregion

    #region Construction

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    [ThrowsNothing]
    public UAMonitoredItemArguments()
    {
        // Construct is virtual and runs from the base-class constructor chain, so a derived
        // override executes before the derived constructor body and must not rely on fields that
        // body sets.
        Construct();
    }

    /// <summary>
    /// Creates a new instance with the specified values.
    /// </summary>
    /// <param name="state">
    /// An application-specific state. The state may be used to identify an associated entities
    /// or modify behavior of some client operations. It is unspecified whether the state may be null.
    /// The state must be serializable to support inter-application (RPC) invocation.
    /// </param>
    /// <param name="endpointDescriptor">
    /// OPC-UA endpoint descriptor, identifying which endpoint
    /// to connect to, and optionally specifying its security parameters.
    /// </param>
    /// <param name="nodeDescriptor">
    /// OPC-UA node descriptor.
    /// </param>
    /// <param name="monitoringParameters">
    /// Monitoring parameters (such as the sampling interval, and optional data change filter).
    /// </param>
    /// <param name="subscriptionParameters">
    /// Subscription parameters (such as the publishing interval).
    /// </param>
    /// <param name="autoConditionRefresh">
    /// When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments(
        [CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters, bool autoConditionRefresh)
        : base(state, Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
    {
        // Checked here, after the base constructor runs, because these two arguments are not
        // passed to the base.
        Always.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
        Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

        // Assigns the fields directly rather than through the setters; the null checks above
        // already enforce what the setters would.
        this._monitoringParameters = monitoringParameters;
        this._subscriptionParameters = subscriptionParameters;
        this.AutoConditionRefresh = autoConditionRefresh;
    }

    /// <summary>
    /// Creates a new instance with the specified values, using default values of
    /// additional parameters.
    /// </summary>
    /// <param name="state">
    /// An application-specific state. The state may be used to identify associated entities
    /// or modify behavior of some client operations. It is unspecified whether the state may be null.
    /// The state must be serializable to support inter-application (RPC) invocation.
    /// </param>
    /// <param name="endpointDescriptor">
    /// OPC-UA endpoint descriptor, identifying which endpoint
    /// to connect to and optionally specifying its security parameters.
    /// </param>
    /// <param name="nodeDescriptor">
    /// OPC-UA node descriptor.
    /// </param>
    /// <param name="monitoringParameters">
    /// Monitoring parameters (such as the sampling interval, and optional data change filter).
    /// </param>
    /// <param name="subscriptionParameters">
    /// Subscription parameters (such as the publishing interval).
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments(
        [CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters)
        : this(state, Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
            Always.PassThroughNonNull(monitoringParameters, nameof(monitoringParameters)), Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)),
            true)
    {
    }

    /// <summary>
    /// Creates a new instance with the specified values, using default values of
    /// additional parameters.
    /// </summary>
    /// <param name="state">
    /// An application-specific state. The state may be used to identify an associated entities
    /// or modify behavior of some client operations. It is unspecified whether the state may be null.
    /// The state must be serializable to support inter-application (RPC) invocation.
    /// </param>
    /// <param name="endpointDescriptor">
    /// OPC-UA endpoint descriptor, identifying which endpoint
    /// to connect to and optionally specifying its security parameters.
    /// </param>
    /// <param name="nodeDescriptor">
    /// OPC-UA node descriptor.
    /// </param>
    /// <param name="monitoringParameters">
    /// Monitoring parameters (such as the sampling interval, and optional data change filter).
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments(
        [CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters)
        : this(state, Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
            Always.PassThroughNonNull(monitoringParameters, nameof(monitoringParameters)), EasyUAClientStaticData.CreateSubscriptionParameters())
    {
    }

    /// <summary>
    /// Creates a new instance with the specified values, using default values of
    /// additional parameters.
    /// </summary>
    /// <param name="state">
    /// An application-specific state. The state may be used to identify an associated entities
    /// or modify behavior of some client operations. It is unspecified whether the state may be null.
    /// The state must be serializable to support inter-application (RPC) invocation.
    /// </param>
    /// <param name="endpointDescriptor">
    /// OPC-UA endpoint descriptor, identifying which endpoint
    /// to connect to and optionally specifying its security parameters.
    /// </param>
    /// <param name="nodeDescriptor">
    /// OPC-UA node descriptor.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments(
        [CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        : this(state, Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
            UAMonitoringParameters.Default)
    {
    }

    /// <summary>
    /// Creates a new instance with <see cref="OperationArguments"/> values.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments([NotNull] OperationArguments operationArguments)
        : base(Always.PassThroughNonNull(operationArguments, nameof(operationArguments)))
    {
        // Takes only the base-class data from the argument; monitoring parameters, subscription
        // parameters and AutoConditionRefresh start from defaults via Construct.
        Construct();
    }

    /// <summary>
    /// Creates a new instance with another instance of <see cref="UAAttributeArguments"/>.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments)
        : base(Always.PassThroughNonNull(attributeArguments, nameof(attributeArguments)))
    {
        // Even when the argument is itself a UAMonitoredItemArguments, only the base-class part is
        // used here; overload resolution picks the copy constructor for that static type.
        Construct();
    }

    /// <summary>
    /// Creates a new instance with another instance of <see cref="UAAttributeArguments"/>, and the
    /// specified <paramref name="monitoringParameters"/>, using default subscription parameters and <see cref="AutoConditionRefresh"/>.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments(
        [NotNull] UAAttributeArguments attributeArguments, [NotNull] UAMonitoringParameters monitoringParameters)
        : this(Always.PassThroughNonNull(attributeArguments, nameof(attributeArguments)),
            Always.PassThroughNonNull(monitoringParameters, nameof(monitoringParameters)),
            EasyUAClientStaticData.CreateSubscriptionParameters())
    {
    }

    /// <summary>
    /// Creates a new instance with another instance of <see cref="UAAttributeArguments"/>, and the
    /// specified <paramref name="monitoringParameters"/> and <paramref name="subscriptionParameters"/>, using default <see cref="AutoConditionRefresh"/>.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments(
        [NotNull] UAAttributeArguments attributeArguments, [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters)
        : this(Always.PassThroughNonNull(attributeArguments, nameof(attributeArguments)),
            Always.PassThroughNonNull(monitoringParameters, nameof(monitoringParameters)),
            Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)),
            true)
    {
    }

    /// <summary>
    /// Creates a new instance with another instance of <see cref="UAAttributeArguments"/>, and the
    /// specified <paramref name="monitoringParameters"/>, <paramref name="subscriptionParameters"/> and <paramref name="autoConditionRefresh"/>.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments(
        [NotNull] UAAttributeArguments attributeArguments, [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters, bool autoConditionRefresh)
        : base(Always.PassThroughNonNull(attributeArguments, nameof(attributeArguments)))
    {
        Always.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
        Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

        this._subscriptionParameters = subscriptionParameters;
        this._monitoringParameters = monitoringParameters;
        this.AutoConditionRefresh = autoConditionRefresh;
    }

    /// <summary>
    /// Creates a new instance as a copy of another instance.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        : base(Always.PassThroughNonNull(monitoredItemArguments, nameof(monitoredItemArguments)))
    {
        // Builds new parameter objects from the source's values, so this copy never shares the
        // source's parameter instances. Reading through the properties first materializes any
        // lazily created defaults on the source.
        this._subscriptionParameters = new UASubscriptionParameters(monitoredItemArguments.SubscriptionParameters);
        this._monitoringParameters = new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters);
        this.AutoConditionRefresh = monitoredItemArguments.AutoConditionRefresh;
        // Only this copy constructor carries IsWeak over; every other constructor leaves it at
        // false.
        this.IsWeak = monitoredItemArguments.IsWeak;
    }

    /// <summary>
    /// Creates a new instance with another instance of <see cref="UANodeArguments"/>.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public UAMonitoredItemArguments([NotNull] UANodeArguments nodeArguments)
        : base(Always.PassThroughNonNull(nodeArguments, nameof(nodeArguments)))
    {
        // As with the other base-copy constructors, the monitored-item settings start from their
        // defaults.
        Construct();
    }

    #region Serializable support

    /// <summary>
    /// Creates a new instance with the data from a protocol serialization.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected UAMonitoredItemArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Keys are the property names, matching what GetObjectData writes; renaming a property
        // changes the key and breaks reading data saved earlier.
        this._monitoringParameters = info.GetObjectNotNull<UAMonitoringParameters>(nameof(MonitoringParameters));
        this._subscriptionParameters = info.GetObjectNotNull<UASubscriptionParameters>(nameof(SubscriptionParameters));
        this.AutoConditionRefresh = info.GetBoolean(nameof(AutoConditionRefresh));
        this.IsWeak = info.GetBoolean(nameof(IsWeak));
    }

    #endregion

    #endregion

    #region Public Properties

    /// <summary>
    /// Default <see cref="UAMonitoringParameters"/> object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAMonitoringParameters DefaultMonitoringParameters
    {
        // Each read calls the factory again; this class keeps no cached default object.
        [ThrowsNothing]
        get { return EasyUAClientStaticData.CreateMonitoringParameters(); }
    }

    /// <summary>
    /// Default <see cref="UASubscriptionParameters"/> object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UASubscriptionParameters DefaultSubscriptionParameters
    {
        [ThrowsNothing]
        get { return EasyUAClientStaticData.CreateSubscriptionParameters(); }
    }

    #endregion

    #region Public Operators

    /// <summary>
    /// Compares two instances for equality.
    /// </summary>
    /// <param name="left">First instance.</param>
    /// <param name="right">Second instance.</param>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAMonitoredItemArguments left, [CanBeNull] UAMonitoredItemArguments right)
    {
        // The static object.Equals returns true when both are null, false when only one is, and
        // otherwise calls the virtual Equals(object).
        return Equals(left, right);
    }

    /// <summary>
    /// Compares two instances for inequality.
    /// </summary>
    /// <param name="left">First instance.</param>
    /// <param name="right">Second instance.</param>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAMonitoredItemArguments left, [CanBeNull] UAMonitoredItemArguments right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public Properties (but not ordinary interface)

    /// <summary>
    /// When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.
    /// </summary>
    [DefaultValue(true)]
    [Description("When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.")]
    [DisplayName("Auto Condition Refresh")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool AutoConditionRefresh
    {
        [Pure]
        get { return this._autoConditionRefresh; }
        set { this._autoConditionRefresh = value; }
    }

    /// <summary>
    /// Indicates whether this is a weak monitored item subscription that does not force the session to remain connected.
    /// </summary>
    [DefaultValue(false)]
    [Description("Indicates whether this is a weak monitored item subscription that does not force the session to remain connected.")]
    [DisplayName("Is Weak")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public bool IsWeak { get; set; }

    /// <summary>
    /// Contains monitoring parameters (such as the sampling interval, and optional data change filter).
    /// </summary>
    [Category("Parameters")]
    [Description("Contains monitoring parameters (such as the sampling interval, and optional data change filter).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Monitoring Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UAMonitoringParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(UAMonitoringParameters))]
    public UAMonitoringParameters MonitoringParameters
    {
        [Pure]
        [ThrowsNothing]
        get
        {
            // The lock makes the null check and the lazy creation one step, so two threads reading
            // at once get the same instance instead of each creating and storing its own.
            lock (this._serialize)
            {
                if (this._monitoringParameters == null)
                {
                    // Runs the overridable factory only when the field is still null, which
                    // happens after Construct or ResetMonitoringParameters; a derived class
                    // changes the default by overriding CreateMonitoringParameters.
                    this._monitoringParameters = CreateMonitoringParameters();
                }
                return this._monitoringParameters;
            }
        }

        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Null is rejected so the getter's lazy creation is the only route that fills an empty
            // field.
            Always.RequiresNotNull(value, nameof(value));

            // Assigned outside the lock that the getter uses.
            this._monitoringParameters = value;
        }
    }

    /// <summary>
    /// Contains subscription parameters (such as the publishing interval).
    /// </summary>
    [Category("Parameters")]
    [Description("Contains subscription parameters (such as the publishing interval).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Subscription Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.UASubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(UASubscriptionParameters))]
    public UASubscriptionParameters SubscriptionParameters
    {
        [Pure]
        [ThrowsNothing]
        get
        {
            // Same lazy pattern as MonitoringParameters, guarded by the same lock object, so both
            // lazy creations are serialized against each other.
            lock (this._serialize)
            {
                if (this._subscriptionParameters == null)
                {
                    this._subscriptionParameters = CreateSubscriptionParameters();
                }
                return this._subscriptionParameters;
            }
        }

        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Same null rule as the MonitoringParameters setter.
            Always.RequiresNotNull(value, nameof(value));

            this._subscriptionParameters = value;
        }
    }

    #endregion

    #region Public Methods to Override (but not ordinary interface)

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // The exact runtime types must match, so a derived instance never equals a base instance
        // with the same values, and equality stays symmetric.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        // Reached only with a non-null instance of the same type, so the null check in the typed
        // overload never fires from here.
        return Equals((UAMonitoredItemArguments)obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // ReSharper disable NonReadonlyFieldInGetHashCode
        int result = base.GetHashCode();
        // Hash combine by multiply-and-xor; for example base 1 and monitoring hash 2 give 1 * 397
        // = 397, then 397 ^ 2 = 399. Overflow wraps in the default unchecked context instead of
        // throwing.
        result = (result * 397) ^ (MonitoringParameters != null ? MonitoringParameters.GetHashCode() : 0);
        result = (result * 397) ^ (SubscriptionParameters != null ? SubscriptionParameters.GetHashCode() : 0);
        result = (result * 397) ^ AutoConditionRefresh.GetHashCode();
        // ReSharper restore NonReadonlyFieldInGetHashCode
        return result;
    }

    /// <summary>
    /// Creates new instance as a copy of this instance.
    /// </summary>
    [ThrowsNothing]
    public override object Clone()
    {
        // Returns a new UAMonitoredItemArguments typed as object, as the overridden signature
        // requires.
        return DeepClone();
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked before calling the base so the exception names this method's parameter.
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
        // Writes through the properties, so a still-null field is materialized to its default
        // first, and the deserializing constructor's GetObjectNotNull then finds a value.
        info.AddValue(nameof(MonitoringParameters), MonitoringParameters);
        info.AddValue(nameof(SubscriptionParameters), SubscriptionParameters);
        info.AddValue(nameof(AutoConditionRefresh), AutoConditionRefresh);
        info.AddValue(nameof(IsWeak), IsWeak);
    }

    #endregion

    #region Explicit ComTypes._UAMonitoredItemArguments Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._UAMonitoredItemArguments.DisplayString
    {
        // COM clients get the same text as ToString.
        get { return ToString(); }
    }

    [ThrowsNothing]
    void ComTypes._UAMonitoredItemArguments.SetState(object state)
    {
        // Forwards to the base implementation so COM callers change state the same way .NET
        // callers do.
        base.SetState(state);
    }

    /// <summary>
    /// Explicit implementation because the COM interface declares its own GetType; it forwards to
    /// the runtime type.
    /// </summary>
    Type ComTypes._UAMonitoredItemArguments.GetType()
    {
        return base.GetType();
    }

    #endregion

    #region Protected Members

    /// <summary>
    /// Overridable constructor.
    /// </summary>
    [ThrowsNothing]
    protected virtual void Construct()
    {
        // Nulls the fields instead of assigning defaults, so the first property read picks up
        // whatever CreateSubscriptionParameters or CreateMonitoringParameters return in the most
        // derived class.
        ResetSubscriptionParameters();
        ResetMonitoringParameters();
        // The same value the constructors without an autoConditionRefresh argument pass as the
        // literal true.
        AutoConditionRefresh = DefaultAutoConditionRefresh;
    }

    /// <summary>
    /// Overridable method that creates the <see cref="MonitoringParameters"/> object.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected virtual UAMonitoringParameters CreateMonitoringParameters()
    {
        // Override point for the lazily created default; the getter stores whatever is returned,
        // so an override must not return null.
        return DefaultMonitoringParameters;
    }

    /// <summary>
    /// Overridable method that creates the <see cref="SubscriptionParameters"/> object.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected virtual UASubscriptionParameters CreateSubscriptionParameters()
    {
        // Override point for the lazily created default; an override must not return null for the
        // same reason.
        return DefaultSubscriptionParameters;
    }

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UAMonitoredItemArguments other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Compares through the properties, so a lazily unset field is materialized before
        // comparison rather than compared as null.
        return
            base.Equals(other)
            && AutoConditionRefresh == other.AutoConditionRefresh
            && IsWeak == other.IsWeak
            && MonitoringParameters.Equals(other.MonitoringParameters)
            && SubscriptionParameters.Equals(other.SubscriptionParameters);
    }

    /// <summary>
    /// Reads the XML data from ReadXml.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        // The reader is forward-only, so the base elements must be consumed first and the
        // remaining elements read in exactly the order WriteXmlElement emits them: monitoring,
        // subscription, then auto condition refresh.
        base.ReadXmlElement(reader);
        // The default is paired with each element here as it is in WriteXmlElement, so both sides
        // agree on the value that stands for an absent element.
        MonitoringParameters = reader.DeserializeWithDefault(nameof(MonitoringParameters), XmlNs, DefaultMonitoringParameters);
        SubscriptionParameters = reader.DeserializeWithDefault(nameof(SubscriptionParameters), XmlNs, DefaultSubscriptionParameters);
        AutoConditionRefresh = reader.ReadElementContentAsBooleanWithDefault(nameof(AutoConditionRefresh), XmlNs, DefaultAutoConditionRefresh);
    }

    /// <summary>
    /// Writes the XML data from WriteXml.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        // Order must stay in step with ReadXmlElement; reordering or inserting an element breaks
        // reading XML written before.
        base.WriteXmlElement(writer);
        writer.SerializeWithDefault(nameof(MonitoringParameters), XmlNs, MonitoringParameters, DefaultMonitoringParameters);
        writer.SerializeWithDefault(nameof(SubscriptionParameters), XmlNs, SubscriptionParameters, DefaultSubscriptionParameters);
        writer.WriteElementStringAsBooleanWithDefault(nameof(AutoConditionRefresh), XmlNs, AutoConditionRefresh, DefaultAutoConditionRefresh);
    }

    #endregion

    #region Private Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // Resolved on each access from this instance's data contract rather than stored, so both
        // XML methods use the same namespace.
        [ThrowsNothing]
        get { return ObjectUtilities.DataContractStaticNamespace(this); }
    }

    [NotNull]
    [ThrowsNothing]
    private UAMonitoredItemArguments DeepClone()
    {
        // Goes through the copy constructor, so the clone gets its own parameter objects and also
        // carries IsWeak.
        return new UAMonitoredItemArguments(this);
    }

    /// <summary>
    /// Sets <see cref="SubscriptionParameters"/> to its default (empty) value.
    /// </summary>
    [ThrowsNothing]
    private void ResetSubscriptionParameters()
    {
        // Clearing the field makes the next read recreate the value through
        // CreateSubscriptionParameters. Like ShouldSerializeSubscriptionParameters, this is found
        // by name through System.ComponentModel reflection, which is why it can stay private.
        this._subscriptionParameters = null;
    }

    /// <summary>
    /// Determines whether the subscription parameters should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeSubscriptionParameters()
    {
        // Found by the designer through the ShouldSerialize naming convention; it decides whether
        // the property is persisted and shown as changed.
        return this.SubscriptionParameters != DefaultSubscriptionParameters;
    }

    /// <summary>
    /// Sets <see cref="MonitoringParameters"/> to its default (empty) value.
    /// </summary>
    [ThrowsNothing]
    private void ResetMonitoringParameters()
    {
        // Clearing the field makes the next read recreate the value through
        // CreateMonitoringParameters.
        this._monitoringParameters = null;
    }

    /// <summary>
    /// Determines whether the parameters should be serialized.
    /// </summary>
    [ThrowsNothing]
    private bool ShouldSerializeMonitoringParameters()
    {
        // Found through the ShouldSerialize naming convention, like the subscription counterpart.
        return this.MonitoringParameters != DefaultMonitoringParameters;
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Null means not yet created; the MonitoringParameters getter fills it on first read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private UAMonitoringParameters _monitoringParameters;

    /// <summary>
    /// Null means not yet created; the SubscriptionParameters getter fills it on first read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private UASubscriptionParameters _subscriptionParameters;

    /// <summary>
    /// Used only as a lock target; it is readonly so every thread locks the same object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new object();

    /// <summary>
    /// Backing field for AutoConditionRefresh. Construct sets it to true, and the deserializing
    /// constructor sets it from the stored data.
    /// </summary>
    private bool _autoConditionRefresh;

    #endregion
}
