using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
#region Component

/// <summary>
/// Contains parameters that influence the behavior of the component on the subscription level.
/// </summary>

[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAClientSubscriptionParameters))]
[ComVisible(true)]
[DesignableAttribute]
[SuppressMessage("ReSharper", "UnusedMember.Global")]
[SuppressMessage("ReSharper", "UnusedType.Global")]
[SuppressMessage("ReSharper", "UnusedMemberInSuper.Global")]
[Description("Contains parameters that influence the behavior of the component on the subscription level.")]
[DisplayName("OPC-UA Client Subscription Parameters")]
[Guid("E35F93F4-7F3C-4787-95D5-AF8FE737531D")]
[Instances("BriviNex.EasyOpcFactory.UA.Engine.UAClientSubscriptionParametersInstances, " + AssemblyRef.EasyOpcFactoryAssemblyRef)]
[Instances(typeof(UAClientSubscriptionParameters))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, " + AssemblyRef.UnitTestLibAssemblyRef)]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class UAClientSubscriptionParameters :
    Parameters,
    _UAClientSubscriptionParameters
{
    #region Public Constants

    /// <summary>
    /// When a value equals its Default constant, the XML reader and writer treat it as the default.
    /// If an element is missing on read, this constant is used. Changing a constant changes the
    /// meaning of stored XML that relies on it.
    /// </summary>
    public const bool DefaultAllowPublishTimeAhead = true;
    public const bool DefaultAllowPublishTimeStale = true;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int DefaultAssumedMinimumKeepAliveCount = 2;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int DefaultAssumedMinimumLifetimeCount = 6;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const int DefaultAssumedMinimumPublishingInterval = 100; // ms
    public const bool DefaultCheckSubscriptionId = false;
    /// <summary>
    /// 5000 ms × 3 = 15000 ms gives DefaultFastestLifetimeInterval, which keeps the lifetime at
    /// three times the keep-alive.
    /// </summary>
    public const int DefaultFastestKeepAliveInterval = 5000; // ms
    /// <summary>
    /// 86400000 ms is 24 hours. This longer interval applies when a debugger is attached, so
    /// pausing at breakpoints does not end the subscription.
    /// </summary>
    public const int DefaultFastestKeepAliveIntervalDebug = 86400000; // ms
    public const int DefaultFastestLifetimeInterval = 15000; // ms
    /// <summary>
    /// 259200000 ms is 72 hours, three times the 24-hour debug keep-alive interval.
    /// </summary>
    public const int DefaultFastestLifetimeIntervalDebug = 259200000; // ms
    /// <summary>
    /// 10 × 3 = 30 is well below 1000, so the default lifetime count stays far above three times
    /// the keep-alive count.
    /// </summary>
    public const int DefaultKeepAliveCount = 10;
    public const int DefaultLifetimeCount = 1000;
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public const double DefaultMaximumLifetimeDueTime = 2147483646d;
    /// <summary>
    /// This setter accepts any value TimeoutUtilities.IsValidTimeout allows. Its attributes list -1
    /// and 0 as valid and -2 as invalid.
    /// </summary>
    public const int DefaultPublishingHaltedProbationaryPeriod = 5000; // ms
    public const int DefaultPublishStatusChangedQueueLimit = 100;
    public const bool DefaultRequireMinimumRevisedLifetimeCount = false;
    public const int DefaultRetrialDelay = 3000; // ms

    #endregion

    #region Private Fields

    bool _allowPublishTimeAhead;
    bool _allowPublishTimeStale;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _assumedMinimumKeepAliveCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _assumedMinimumLifetimeCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _assumedMinimumPublishingInterval;
    bool _checkSubscriptionId;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _fastestKeepAliveInterval;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _fastestKeepAliveIntervalDebug;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _fastestLifetimeInterval;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _fastestLifetimeIntervalDebug;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _keepAliveCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _lifetimeCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _maximumLifetimeDueTime;
    /// <summary>
    /// These three chunk sizes start at 500 from their initializers. They have no range check, and
    /// Reset does not touch them.
    /// </summary>
    private int _createMonitoredItemsChunkSize = 500;
    private int _deleteMonitoredItemsChunkSize = 500;
    private int _modifyMonitoredItemsChunkSize = 500;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _publishingHaltedProbationaryPeriod;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _publishStatusChangedQueueLimit;
    bool _requireMinimumRevisedLifetimeCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _retrialDelay;

    #endregion

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    [ThrowsNothing]
    public UAClientSubscriptionParameters()
    {
        // All defaults are set through the validated setters. Before this call the bool fields are
        // false and the int fields are 0, which several setters would reject, so every constructor
        // path must assign every property.
        Reset();
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="clientSubscriptionParameters">
    /// Instance to use as source of values to use in the constructed instance.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="clientSubscriptionParameters"/> is a null reference
    /// (<c>Nothing</c> in Visual Basic).
    /// </para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAClientSubscriptionParameters([NotNull] UAClientSubscriptionParameters clientSubscriptionParameters)
        : base(Always.PassThroughNonNull(clientSubscriptionParameters, "clientSubscriptionParameters"))
    {
        // This throws ArgumentNullException before any value is read from the source.
        Always.RequiresNotNull(clientSubscriptionParameters, "clientSubscriptionParameters");

        // Each value goes through its setter again. Because the source already holds values that
        // passed the same checks, no range exception is expected here.
        AllowPublishTimeAhead = clientSubscriptionParameters.AllowPublishTimeAhead;
        AllowPublishTimeStale = clientSubscriptionParameters.AllowPublishTimeStale;
        AssumedMinimumKeepAliveCount = clientSubscriptionParameters.AssumedMinimumKeepAliveCount;
        AssumedMinimumLifetimeCount = clientSubscriptionParameters.AssumedMinimumLifetimeCount;
        AssumedMinimumPublishingInterval = clientSubscriptionParameters.AssumedMinimumPublishingInterval;
        CheckSubscriptionId = clientSubscriptionParameters.CheckSubscriptionId;
        CreateMonitoredItemsChunkSize = clientSubscriptionParameters.CreateMonitoredItemsChunkSize;
        DeleteMonitoredItemsChunkSize = clientSubscriptionParameters.DeleteMonitoredItemsChunkSize;
        FastestKeepAliveInterval = clientSubscriptionParameters.FastestKeepAliveInterval;
        FastestKeepAliveIntervalDebug = clientSubscriptionParameters.FastestKeepAliveIntervalDebug;
        FastestLifetimeInterval = clientSubscriptionParameters.FastestLifetimeInterval;
        FastestLifetimeIntervalDebug = clientSubscriptionParameters.FastestLifetimeIntervalDebug;
        KeepAliveCount = clientSubscriptionParameters.KeepAliveCount;
        LifetimeCount = clientSubscriptionParameters.LifetimeCount;
        MaximumLifetimeDueTime = clientSubscriptionParameters.MaximumLifetimeDueTime;
        ModifyMonitoredItemsChunkSize = clientSubscriptionParameters.ModifyMonitoredItemsChunkSize;
        PublishingHaltedProbationaryPeriod = clientSubscriptionParameters.PublishingHaltedProbationaryPeriod;
        PublishStatusChangedQueueLimit = clientSubscriptionParameters.PublishStatusChangedQueueLimit;
        RequireMinimumRevisedLifetimeCount = clientSubscriptionParameters.RequireMinimumRevisedLifetimeCount;
        RetrialDelay = clientSubscriptionParameters.RetrialDelay;
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">
    ///    Deserialized info.
    /// </param>
    /// <param name="context">
    ///    Serialization context.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="info"/> is a null reference (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">
    /// <para>Data retrieval failed.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected UAClientSubscriptionParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, "info"), context)
    {
        // Values go through the property setters, not the fields, so the range checks apply to
        // deserialized data. A stored value such as a zero RetrialDelay throws
        // ArgumentOutOfRangeException, and no half-built instance is returned.
        AllowPublishTimeAhead = info.GetBoolean("AllowPublishTimeAhead");
        AllowPublishTimeStale = info.GetBoolean("AllowPublishTimeStale");
        AssumedMinimumKeepAliveCount = info.GetInt32("AssumedMinimumKeepAliveCount");
        AssumedMinimumLifetimeCount = info.GetInt32("AssumedMinimumLifetimeCount");
        AssumedMinimumPublishingInterval = info.GetInt32("AssumedMinimumPublishingInterval");
        CheckSubscriptionId = info.GetBoolean("CheckSubscriptionId");
        FastestKeepAliveInterval = info.GetInt32("FastestKeepAliveInterval");
        FastestKeepAliveIntervalDebug = info.GetInt32("FastestKeepAliveIntervalDebug");
        FastestLifetimeInterval = info.GetInt32("FastestLifetimeInterval");
        FastestLifetimeIntervalDebug = info.GetInt32("FastestLifetimeIntervalDebug");
        KeepAliveCount = info.GetInt32("KeepAliveCount");
        LifetimeCount = info.GetInt32("LifetimeCount");
        // The stored key is "MaxLifetimeDueTime", not the property name. GetObjectData and the XML
        // reader and writer use the same key, so renaming it in one place without the others
        // breaks round-trips and makes data saved earlier unreadable.
        MaximumLifetimeDueTime = info.GetDouble("MaxLifetimeDueTime");
        PublishingHaltedProbationaryPeriod = info.GetInt32("PublishingHaltedProbationaryPeriod");
        PublishStatusChangedQueueLimit = info.GetInt32("PublishStatusChangedQueueLimit");
        RequireMinimumRevisedLifetimeCount = info.GetBoolean("RequireMinimumRevisedLifetimeCount");
        RetrialDelay = info.GetInt32("RetrialDelay");
    }

    #endregion

    #region Properties

    /// <summary>
    /// Returns default value of <see cref="UAClientSubscriptionParameters" />.
    /// </summary>
    /// <value>
    /// Default value of <see cref="UAClientSubscriptionParameters" />.
    /// </value>
    /// <remarks>
    /// <para>The returned instance is writable.
    /// </para>
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAClientSubscriptionParameters Default
    {
        // Each access creates a new instance. Callers may change what they get back without
        // affecting later callers.
        [ThrowsNothing]
        get { return new UAClientSubscriptionParameters(); }
    }

    /// <summary>
    /// Returns client subscription parameters that conform to the OPC specification.
    /// </summary>
    /// <value>
    /// Client subscription parameters that conform to the OPC specification.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAClientSubscriptionParameters OpcCompliance
    {
        // The initializer runs after the constructor has applied Reset. Only the four listed flags
        // differ from Default, and every other value keeps its default. Each access returns a new
        // instance.
        [ThrowsNothing]
        get { return new UAClientSubscriptionParameters()
            {
                AllowPublishTimeAhead = false,
                AllowPublishTimeStale = false,
                CheckSubscriptionId = true,
                RequireMinimumRevisedLifetimeCount = true
            };
        }
    }

    #endregion

    #region Operators

    /// <summary>
    /// Determines whether two specified properties are equal.
    /// </summary>
    /// <param name="left">
    /// The left value.
    /// </param>
    /// <param name="right">
    /// The right value.
    /// </param>
    /// <returns>
    /// <para>
    /// <c>true</c> if two specified properties are equal; otherwise, <c>false</c>.
    /// </para>
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull]UAClientSubscriptionParameters left, [CanBeNull]UAClientSubscriptionParameters right)
    {
        // The static object.Equals returns true when both sides are null, false when only one is,
        // and otherwise calls the virtual Equals(object). This operator therefore never throws on
        // null.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified properties are unequal.
    /// </summary>
    /// <param name="left">
    /// The left value.
    /// </param>
    /// <param name="right">
    /// The right value.
    /// </param>
    /// <returns>
    /// <para>True if two specified properties are unequal; otherwise, false.</para>
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull]UAClientSubscriptionParameters left, [CanBeNull]UAClientSubscriptionParameters right)
    {
        // This is the negation of the == operator and shares its null handling.
        return !Equals(left, right);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Determines whether notification messages with publish time that is too much ahead
    /// will be accepted for processing.
    /// </summary>
    /// <value>
    /// <para>
    /// <c>true</c> if notification messages with publish time that is too much ahead
    /// will be accepted for processing; otherwise, <c>false</c>.
    /// </para>
    /// </value>
    /// <remarks>
    /// <para>The default value of the property is <c>true</c>.
    /// </para>
    /// </remarks>
    [DefaultValue(true)]
    [Description("Determines whether notification messages with publish time that is too much ahead " +
        "will be accepted for processing.")]

    [DisplayName("Allow Publish Time Ahead")]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]

    public bool AllowPublishTimeAhead
    {
        [Pure]
        get { return _allowPublishTimeAhead; }
        // Any bool is accepted. The OpcCompliance preset sets this to false.
        set { _allowPublishTimeAhead = value; }
    }

    /// <summary>
    /// Determines whether notification messages with publish time that is too much stale
    /// will be accepted for processing.
    /// </summary>
    /// <value>
    /// <para>
    /// <c>true</c> if notification messages with publish time that is too much stale
    /// will be accepted for processing; otherwise, <c>false</c>.
    /// </para>
    /// </value>
    /// <remarks>
    /// <para>The default value of the property is <c>true</c>.
    /// </para>
    /// </remarks>
    [DefaultValue(true)]
    [Description("Determines whether notification messages with publish time that is too much stale " +
        "will be accepted for processing.")]

    [DisplayName("Allow Publish Time Stale")]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]

    public bool AllowPublishTimeStale
    {
        [Pure]
        get { return _allowPublishTimeStale; }
        // Any bool is accepted. The OpcCompliance preset sets this to false.
        set { _allowPublishTimeStale = value; }
    }

    /// <summary>
    /// Assumed minimum keep-alive count.
    /// </summary>
    /// <value>
    /// Assumed minimum keep-alive count.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>The assigned value is equal or less than zero.</para>
    /// </exception>
    /// <remarks>
    /// <para>The default value of the property is
    /// <see cref="DefaultAssumedMinimumKeepAliveCount" />.</para>
    /// </remarks>
    [Category("[Advanced]")]
    [DefaultValue(DefaultAssumedMinimumKeepAliveCount)]
    [Description("Assumed minimum publishing interval. For client overflow protection.")]

    [DisplayName("Assumed Minimum Keep-alive Count")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]

    public int AssumedMinimumKeepAliveCount
    {
        [Pure]
        [ThrowsNothing]
        get { return _assumedMinimumKeepAliveCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Zero and negative values throw ArgumentOutOfRangeException. The valid range is 1 to
            // Int32.MaxValue.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _assumedMinimumKeepAliveCount = value;
        }
    }

    /// <summary>
    /// Assumed minimum lifetime count.
    /// </summary>
    /// <value>
    /// Assumed minimum lifetime count.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>The assigned value is equal or less than zero.</para>
    /// </exception>
    /// <remarks>
    /// <para>The default value of the property is
    /// <see cref="DefaultAssumedMinimumLifetimeCount" />.</para>
    /// </remarks>
    [Category("[Advanced]")]
    [DefaultValue(DefaultAssumedMinimumLifetimeCount)]
    [Description("Assumed minimum publishing interval. For client overflow protection.")]

    [DisplayName("Assumed Minimum Lifetime Count")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]

    public int AssumedMinimumLifetimeCount
    {
        [Pure]
        [ThrowsNothing]
        get { return _assumedMinimumLifetimeCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Zero and negative values throw ArgumentOutOfRangeException. The valid range is 1 to
            // Int32.MaxValue.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _assumedMinimumLifetimeCount = value;
        }
    }

    /// <summary>
    /// Assumed minimum publishing interval.
    /// </summary>
    /// <value>
    /// Assumed minimum publishing interval.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>The assigned value is equal or less than zero.</para>
    /// </exception>
    /// <remarks>
    /// <para>The default value of the property is
    /// <see cref="DefaultAssumedMinimumPublishingInterval" />.</para>
    /// </remarks>
    [Category("[Advanced]")]
    [DefaultValue(DefaultAssumedMinimumPublishingInterval)]
    [Description("Assumed minimum publishing interval. For client overflow protection.")]

    [DisplayName("Assumed Minimum Publishing Interval")]
    [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, " + AssemblyRef.BaseLibFormsAssemblyRef, "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]
    public int AssumedMinimumPublishingInterval
    {
        [Pure]
        [ThrowsNothing]
        get { return _assumedMinimumPublishingInterval; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The value is in milliseconds and must be at least 1. Zero and negative values throw
            // ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _assumedMinimumPublishingInterval = value;
        }
    }

    /// <summary>
    /// Check the subscription ID.
    /// </summary>
    /// <value>
    /// <para>
    /// <c>true</c> if the subscription ID is checked; otherwise, <c>false</c>.
    /// </para>
    /// </value>
    /// <remarks>
    /// <para>The default value of the property is <c>false</c>.
    /// </para>
    /// </remarks>
    [DefaultValue(DefaultCheckSubscriptionId)]
    [Description("Check the subscription ID.")]

    [DisplayName("Check Subscription ID")]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]

    public bool CheckSubscriptionId
    {
        [Pure]
        get { return _checkSubscriptionId; }
        // Any bool is accepted. The OpcCompliance preset sets this to true.
        set { _checkSubscriptionId = value; }
    }

    /// <summary>
    /// The maximum number of monitored items to create in a single service call to the server.
    /// </summary>
    /// <value>
    /// The maximum number of monitored items to create in a single service call to the server.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(500)]
    [Description("The maximum number of monitored items to create in a single service call to the server.")]

    [DisplayName("Create Monitored Items Chunk Size")]
    [PropertyBehavior(rerunOnModification: true)]
    public int CreateMonitoredItemsChunkSize
    {
        [ThrowsNothing]
        get { return _createMonitoredItemsChunkSize; }
        [ThrowsNothing]
        set { _createMonitoredItemsChunkSize = value; }
    }

    /// <summary>
    /// The maximum number of monitored items to delete in a single service call to the server.
    /// </summary>
    /// <value>
    /// The maximum number of monitored items to delete in a single service call to the server.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(500)]
    [Description("The maximum number of monitored items to delete in a single service call to the server.")]

    [DisplayName("Delete Monitored Items Chunk Size")]
    [PropertyBehavior(rerunOnModification: true)]
    public int DeleteMonitoredItemsChunkSize
    {
        [ThrowsNothing]
        get { return _deleteMonitoredItemsChunkSize; }
        [ThrowsNothing]
        set { _deleteMonitoredItemsChunkSize = value; }
    }

    /// <summary>
    /// The fastest keep-alive interval that the client will request from the server.
    /// </summary>
    /// <value>
    /// The fastest keep-alive interval that the client will request from the server, [ms].
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>Assigned value is equal or less than zero.</para>
    /// </exception>
    [DefaultValue(DefaultFastestKeepAliveInterval)]
    [Description("The fastest keep-alive interval that the client will request from the server.")]

    [DisplayName("Fastest Keep-alive Interval")]
    [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, " + AssemblyRef.BaseLibFormsAssemblyRef, "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]
    public int FastestKeepAliveInterval
    {
        [Pure]
        [ThrowsNothing]
        get { return _fastestKeepAliveInterval; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The value is in milliseconds and must be at least 1. Zero and negative values throw.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _fastestKeepAliveInterval = value;
        }
    }

    /// <summary>
    /// The fastest keep-alive interval that the client will request from the server when a debugger is attached.
    /// </summary>
    /// <value>
    /// The fastest keep-alive interval that the client will request from the server when a debugger is attached.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>Assigned value is equal or less than zero.</para>
    /// </exception>
    [DefaultValue(DefaultFastestKeepAliveIntervalDebug)]
    [Description("The fastest keep-alive interval that the client will request from the server when a debugger is attached.")]

    [DisplayName("Fastest Keep-alive Interval Debug")]
    [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, " + AssemblyRef.BaseLibFormsAssemblyRef, "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]
    public int FastestKeepAliveIntervalDebug
    {
        [Pure]
        [ThrowsNothing]
        get { return _fastestKeepAliveIntervalDebug; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The value is in milliseconds and must be at least 1. This value is used instead of
            // FastestKeepAliveInterval when a debugger is attached.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _fastestKeepAliveIntervalDebug = value;
        }
    }

    /// <summary>
    /// The fastest lifetime interval that the client will request from the server.
    /// </summary>
    /// <value>
    /// The fastest lifetime interval that the client will request from the server, [ms].
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>Assigned value is equal or less than zero.</para>
    /// </exception>
    [DefaultValue(DefaultFastestLifetimeInterval)]
    [Description("The fastest lifetime interval that the client will request from the server.")]

    [DisplayName("Fastest Lifetime Interval")]
    [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, " + AssemblyRef.BaseLibFormsAssemblyRef, "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]
    public int FastestLifetimeInterval
    {
        [Pure]
        [ThrowsNothing]
        get { return _fastestLifetimeInterval; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The value is in milliseconds and must be at least 1. Zero and negative values throw.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _fastestLifetimeInterval = value;
        }
    }

    /// <summary>
    /// The fastest lifetime interval that the client will request from the server when a debugger is attached.
    /// </summary>
    /// <value>
    /// The fastest lifetime interval that the client will request from the server when a debugger is attached.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>Assigned value is equal or less than zero.</para>
    /// </exception>
    [DefaultValue(DefaultFastestLifetimeIntervalDebug)]
    [Description("The fastest lifetime interval that the client will request from the server when a debugger is attached.")]

    [DisplayName("Fastest Lifetime Interval Debug")]
    [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, " + AssemblyRef.BaseLibFormsAssemblyRef, "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]
    public int FastestLifetimeIntervalDebug
    {
        [Pure]
        [ThrowsNothing]
        get { return _fastestLifetimeIntervalDebug; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The value is in milliseconds and must be at least 1. This value is used instead of
            // FastestLifetimeInterval when a debugger is attached.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _fastestLifetimeIntervalDebug = value;
        }
    }

    /// <summary>
    /// Number of empty publishing cycles before the server returns a keep-alive message.
    /// </summary>
    /// <value>
    /// Number of empty publishing cycles before the server returns a keep-alive message.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>Assigned value is less than zero.</para>
    /// </exception>
    [DefaultValue(DefaultKeepAliveCount)]
    [Description("Number of empty publishing cycles before the server returns a keep-alive message.")]

    [DisplayName("Keep-alive Count")]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(1000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(0, Int32.MaxValue)]
    public int KeepAliveCount
    {
        [Pure]
        [ThrowsNothing]
        get { return _keepAliveCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Unlike the other counts, 0 is accepted here. Only negative values throw.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");
            _keepAliveCount = value;
        }
    }

    /// <summary>
    /// Number of missing publishing cycles before the server closes the subscription.
    /// </summary>
    /// <value>
    /// Number of missing publishing cycles before the server closes the subscription.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>Assigned value is equal or less than zero.</para>
    /// </exception>
    [Category("[Advanced]")]
    [DefaultValue(DefaultLifetimeCount)]
    [Description("Number of missing publishing cycles before the server closes the subscription.")]

    [DisplayName("Lifetime Count")]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(1)]
    [ValidValue(1000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]
    public int LifetimeCount
    {
        [Pure]
        [ThrowsNothing]
        get { return _lifetimeCount; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The value must be at least 1. Zero and negative values throw
            // ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _lifetimeCount = value;
        }
    }

    /// <summary>
    /// Maximum lifetime due time, [ms].
    /// </summary>
    /// <value>
    /// Lifetime due time beyond which a stale notification messages will be discarded, [ms].
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>Assigned value is equal or less than zero.</para>
    /// </exception>
    [DefaultValue(DefaultMaximumLifetimeDueTime)]
    [Description("Maximum lifetime due time. For server overflow protection.")]

    [DisplayName("Maximum Lifetime Due Time")]
    [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsDoubleEditor, " + AssemblyRef.BaseLibFormsAssemblyRef, "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [InvalidValue(Double.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000d, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1d, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-Double.Epsilon, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0d, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(1d)]
    [ValidValue(Double.Epsilon)]
    [ValidValue(2000d)]
    [ValidValue((double)Int32.MaxValue)]
    [ValidValue((double)Int32.MaxValue + 0.001)]
    [ValidValue(Double.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]
    public double MaximumLifetimeDueTime
    {
        [Pure]
        [ThrowsNothing]
        get { return _maximumLifetimeDueTime; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // NaN fails the > comparison and is rejected along with zero and negative values.
            // Positive infinity, Double.Epsilon and values above Int32.MaxValue pass this check.
            Always.Requires<ArgumentOutOfRangeException>(value > 0d, "value");
            _maximumLifetimeDueTime = value;
        }
    }

    /// <summary>
    /// The maximum number of monitored items to modify in a single service call to the server.
    /// </summary>
    /// <value>
    /// The maximum number of monitored items to modify in a single service call to the server.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(500)]
    [Description("The maximum number of monitored items to modify in a single service call to the server.")]

    [DisplayName("Modify Monitored Items Chunk Size")]
    [PropertyBehavior(rerunOnModification: true)]
    public int ModifyMonitoredItemsChunkSize
    {
        [ThrowsNothing]
        get { return _modifyMonitoredItemsChunkSize; }
        [ThrowsNothing]
        set { _modifyMonitoredItemsChunkSize = value; }
    }

    /// <summary>
    /// The period before a subscription with stopped publishing is considered halted, [ms].
    /// </summary>
    /// <value>
    /// The period before a subscription with stopped publishing is considered halted, [ms].
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>Assigned value is not a valid timeout.</para>
    /// </exception>
    [DefaultValue(DefaultPublishingHaltedProbationaryPeriod)]
    [Description("The period before a subscription with stopped publishing is considered halted.")]

    [DisplayName("Publishing Halted Probationary Period")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, " + AssemblyRef.BaseLibFormsAssemblyRef, "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(Int32.MinValue, typeof(ArgumentException))]
    [InvalidValue(-2000, typeof(ArgumentException))]
    [InvalidValue(-2, typeof(ArgumentException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(-1)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(-1, Int32.MaxValue)]
    public int PublishingHaltedProbationaryPeriod
    {
        [Pure]
        [ThrowsNothing]
        get { return _publishingHaltedProbationaryPeriod; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The validity rule comes from TimeoutUtilities.IsValidTimeout, not from a plain range
            // test. According to the attributes, -1 is accepted and -2 is not. A rejected value
            // throws ArgumentOutOfRangeException.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value), "value");
            _publishingHaltedProbationaryPeriod = value;
        }
    }

    /// <summary>
    /// Capacity of the queue that holds publish status changes.
    /// </summary>
    /// <value>
    /// The capacity of the queue that holds publish status changes.
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>Assigned value is equal or less than zero.</para>
    /// </exception>
    [DefaultValue(DefaultPublishStatusChangedQueueLimit)]
    [Description("Capacity of the queue that holds publish status changes.")]

    [DisplayName("Publish Status Changed Queue Limit")]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]
    public int PublishStatusChangedQueueLimit
    {
        [Pure]
        [ThrowsNothing]
        get { return _publishStatusChangedQueueLimit; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The value must be at least 1, so the queue always has room for one entry. Zero and
            // negative values throw.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _publishStatusChangedQueueLimit = value;
        }
    }

    /// <summary>
    /// Enforces that the revised lifetime count returned by the server is at least 3 times
    /// the revised keep alive count.
    /// </summary>
    /// <value>
    /// Enforces that the revised lifetime count returned by the server is at least 3 times
    /// the revised keep alive count.
    /// </value>
    [DefaultValue(DefaultRequireMinimumRevisedLifetimeCount)]
    [Description("Enforces that the revised lifetime count returned by the server is at least 3 times " +
        "the revised keep alive count.")]

    [DisplayName("Require Minimum Revised Lifetime Count")]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [ThrowsNothing]
    [ValidValue(false)]
    [ValidValue(true)]

    public bool RequireMinimumRevisedLifetimeCount
    {
        [Pure]
        get { return _requireMinimumRevisedLifetimeCount; }
        // Any bool is accepted. When true, the server-revised lifetime count must be at least
        // three times the revised keep-alive count, for example at least 30 for a keep-alive of
        // 10.
        set { _requireMinimumRevisedLifetimeCount = value; }
    }

    /// <summary>
    /// A delay before the component will try to recreate the subscription.
    /// </summary>
    /// <value>
    /// A delay before the component will try to recreate the subscription, [ms].
    /// </value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>Assigned value is equal or less than zero.</para>
    /// </exception>
    [DefaultValue(DefaultRetrialDelay)]
    [Description("A delay before the component will try to recreate the subscription (in milliseconds).")]

    [DisplayName("Retrial Delay")]
    [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, " + AssemblyRef.BaseLibFormsAssemblyRef, "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(rerunOnModification: true)]
    [RefreshProperties(RefreshProperties.All)]
    [UnitOfMeasure("ms")]
    [ValidValue(1)]
    [ValidValue(2000)]
    [ValidValue(Int32.MaxValue)]
    [ValueLimits(1, Int32.MaxValue)]
    public int RetrialDelay
    {
        [Pure]
        [ThrowsNothing]
        get { return _retrialDelay; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // The value is in milliseconds and must be at least 1, so there is always some delay
            // before the subscription is recreated.
            Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
            _retrialDelay = value;
        }
    }

    #endregion

    #region Object Type Impedance Matching

    /// <summary>
    /// Determines whether two contained values are equal.
    /// </summary>
    /// <param name="obj">
    /// The instance to check for equality.
    /// </param>
    /// <returns>
    /// <para><c>true</c> if the instances have the same contained values; otherwise, <c>false</c>.</para>
    /// </returns>
    [ThrowsNothing]
    public override bool Equals([CanBeNull]object obj)
    {
        // A null argument is never equal to this instance. This check also keeps the typed Equals,
        // which throws on null, from being reached with null.
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The exact runtime types must match. A derived instance is therefore never equal to a
        // base instance, even when all shared values agree, which keeps equality symmetric.
        if (obj.GetType() != GetType())
            return false;
        return Equals((UAClientSubscriptionParameters)obj);
    }

    /// <summary>
    /// Returns hash code of the instance.
    /// </summary>
    /// <returns>
    /// <para>Hash code of the instance.</para>
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Overflow is expected and wraps around. The unchecked block keeps this from throwing in a
        // build that checks arithmetic by default.
        unchecked
        {
            // 397 is an odd multiplier, so each step spreads the earlier bits before the next
            // value is XORed in. That makes the result depend on field order as well as on the
            // values.
            const int hashingMultiplier = 397;

            // Starting from the base hash keeps the result consistent with Equals, which also
            // compares the base values first.
            int hashCode = base.GetHashCode();

            hashCode = (hashCode * hashingMultiplier) ^ AllowPublishTimeAhead.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ AllowPublishTimeStale.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ AssumedMinimumKeepAliveCount.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ AssumedMinimumLifetimeCount.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ AssumedMinimumPublishingInterval.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ CheckSubscriptionId.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ FastestKeepAliveInterval.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ FastestKeepAliveIntervalDebug.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ FastestLifetimeInterval.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ FastestLifetimeIntervalDebug.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ KeepAliveCount.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ LifetimeCount.GetHashCode();
            // This hashes the double. Equals compares it with ==, which treats 0.0 and -0.0 as
            // equal, but the setter rejects both, so the two stay in step.
            hashCode = (hashCode * hashingMultiplier) ^ MaximumLifetimeDueTime.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ PublishingHaltedProbationaryPeriod.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ PublishStatusChangedQueueLimit.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ RequireMinimumRevisedLifetimeCount.GetHashCode();
            hashCode = (hashCode * hashingMultiplier) ^ RetrialDelay.GetHashCode();

            return hashCode;
        }
    }

    /// <summary>
    /// Resets the contained values to their default values, if any.
    /// </summary>
    [ThrowsNothing]
    public void Reset()
    {
        // This sets every validated property to its Default constant, and each constant lies
        // inside its setter's accepted range. If a constant is changed to a value the setter
        // rejects, the default constructor throws, even though it is marked as throwing nothing.
        AllowPublishTimeAhead = true;
        AllowPublishTimeStale = true;
        AssumedMinimumKeepAliveCount = DefaultAssumedMinimumKeepAliveCount;
        AssumedMinimumLifetimeCount = DefaultAssumedMinimumLifetimeCount;
        AssumedMinimumPublishingInterval = DefaultAssumedMinimumPublishingInterval;
        CheckSubscriptionId = DefaultCheckSubscriptionId;
        FastestKeepAliveInterval = DefaultFastestKeepAliveInterval;
        FastestKeepAliveIntervalDebug = DefaultFastestKeepAliveIntervalDebug;
        FastestLifetimeInterval = DefaultFastestLifetimeInterval;
        FastestLifetimeIntervalDebug = DefaultFastestLifetimeIntervalDebug;
        KeepAliveCount = DefaultKeepAliveCount;
        LifetimeCount = DefaultLifetimeCount;
        MaximumLifetimeDueTime = DefaultMaximumLifetimeDueTime;
        PublishingHaltedProbationaryPeriod = DefaultPublishingHaltedProbationaryPeriod;
        PublishStatusChangedQueueLimit = DefaultPublishStatusChangedQueueLimit;
        RequireMinimumRevisedLifetimeCount = DefaultRequireMinimumRevisedLifetimeCount;
        RetrialDelay = DefaultRetrialDelay;
    }

    /// <summary>
    /// Returns a string that represents the current <see cref="UAClientSubscriptionParameters"/> object.
    /// </summary>
    /// <returns>
    /// <para>A string that represents the current <see cref="UAClientSubscriptionParameters"/> object.</para>
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public override string ToString()
    {
        // Formatting uses the current culture. The literal braces are doubled, so the output reads
        // like {RetrialDelay=3000}.
        return string.Format(CultureInfo.CurrentCulture, "{{RetrialDelay={0}}}", RetrialDelay);
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// Returns a clone of the object.
    /// </summary>
    /// <returns>
    /// <para>A clone of the object.</para>
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // This returns a new, separate instance built by the copy constructor. Changing the clone
        // does not change this object.
        return DeepClone();
    }

    #endregion

    #region ISerializable Members

    /// <summary>
    /// Serialization method.
    /// </summary>
    /// <param name="info">
    ///    Serialization info.
    /// </param>
    /// <param name="context">
    ///    Serialization context.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="info"/> is a null reference (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    /// <exception cref="System.Runtime.Serialization.SerializationException">
    /// <para>Data set could not be serialized.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, "info");

        // The base values are added first. Each key here must be unique across the base and this
        // class, because SerializationInfo rejects a duplicate name.
        base.GetObjectData(info, context);
        // Each key must match the name read in the deserialization constructor.
        info.AddValue("AllowPublishTimeAhead", AllowPublishTimeAhead);
        info.AddValue("AllowPublishTimeStale", AllowPublishTimeStale);
        info.AddValue("AssumedMinimumKeepAliveCount", AssumedMinimumKeepAliveCount);
        info.AddValue("AssumedMinimumLifetimeCount", AssumedMinimumLifetimeCount);
        info.AddValue("AssumedMinimumPublishingInterval", AssumedMinimumPublishingInterval);
        info.AddValue("CheckSubscriptionId", CheckSubscriptionId);
        info.AddValue("FastestKeepAliveInterval", FastestKeepAliveInterval);
        info.AddValue("FastestKeepAliveIntervalDebug", FastestKeepAliveIntervalDebug);
        info.AddValue("FastestLifetimeInterval", FastestLifetimeInterval);
        info.AddValue("FastestLifetimeIntervalDebug", FastestLifetimeIntervalDebug);
        info.AddValue("KeepAliveCount", KeepAliveCount);
        info.AddValue("LifetimeCount", LifetimeCount);
        // This key must stay "MaxLifetimeDueTime" to match the deserialization constructor and the
        // XML element name. Changing it makes data saved earlier unreadable.
        info.AddValue("MaxLifetimeDueTime", MaximumLifetimeDueTime);
        info.AddValue("PublishingHaltedProbationaryPeriod", PublishingHaltedProbationaryPeriod);
        info.AddValue("PublishStatusChangedQueueLimit", PublishStatusChangedQueueLimit);
        info.AddValue("RequireMinimumRevisedLifetimeCount", RequireMinimumRevisedLifetimeCount);
        info.AddValue("RetrialDelay", RetrialDelay);
    }

    #endregion

    #region _IUAClientSubscriptionParameters Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _UAClientSubscriptionParameters.DisplayString
    {
        // The COM display string is the same text as ToString.
        get { return ToString(); }
    }

    /// <summary>
    /// IgnoreDataMember keeps this COM-only alias out of the data contract, so the value is not
    /// stored twice.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _UAClientSubscriptionParameters.StandardName
    {
        [ThrowsNothing]
        get { return ((_Parameters)this).StandardName; }
        [Throws(typeof(ArgumentException))]
        set { ((_Parameters)this).StandardName = value; }
    }

    Type _UAClientSubscriptionParameters.GetType()
    {
        // This returns the runtime type, which for a subclass is the derived type. COM callers get
        // the same result as object.GetType.
        return base.GetType();
    }

    #endregion

    #region Auxiliary Methods

    /// <summary>
    /// Determines whether this instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">
    /// The other instance to compare.
    /// </param>
    /// <returns>
    /// <para>
    /// <b>true</b> if this instance is equal to the <i>other</i> parameter; otherwise, <b>false</b>.
    /// </para>
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="other"/> is a null reference (<b>Nothing</b> in Visual Basic).</para>
    /// </exception>
    [Throws(typeof (ArgumentNullException))]
    protected bool Equals([NotNull] UAClientSubscriptionParameters other)
    {
        // This throws ArgumentNullException on null. Equals(object) filters out null before
        // calling here.
        Always.RequiresNotNull(other, "other");

        // Compares every value this class holds, including the three chunk sizes, after the base
        // values. Any property added to the class needs a clause here, in GetHashCode, in the copy
        // constructor and in both serialization paths, or instances that differ in it will compare
        // equal.
        return
            base.Equals(other) &&
            AllowPublishTimeAhead == other.AllowPublishTimeAhead &&
            AllowPublishTimeStale == other.AllowPublishTimeStale &&
            AssumedMinimumKeepAliveCount == other.AssumedMinimumKeepAliveCount &&
            AssumedMinimumLifetimeCount == other.AssumedMinimumLifetimeCount &&
            AssumedMinimumPublishingInterval == other.AssumedMinimumPublishingInterval &&
            CheckSubscriptionId == other.CheckSubscriptionId &&
            CreateMonitoredItemsChunkSize == other.CreateMonitoredItemsChunkSize &&
            DeleteMonitoredItemsChunkSize == other.DeleteMonitoredItemsChunkSize &&
            FastestKeepAliveInterval == other.FastestKeepAliveInterval &&
            FastestKeepAliveIntervalDebug == other.FastestKeepAliveIntervalDebug &&
            FastestLifetimeInterval == other.FastestLifetimeInterval &&
            FastestLifetimeIntervalDebug == other.FastestLifetimeIntervalDebug &&
            KeepAliveCount == other.KeepAliveCount &&
            LifetimeCount == other.LifetimeCount &&
            MaximumLifetimeDueTime == other.MaximumLifetimeDueTime &&
            ModifyMonitoredItemsChunkSize == other.ModifyMonitoredItemsChunkSize &&
            PublishingHaltedProbationaryPeriod == other.PublishingHaltedProbationaryPeriod &&
            PublishStatusChangedQueueLimit == other.PublishStatusChangedQueueLimit &&
            RequireMinimumRevisedLifetimeCount == other.RequireMinimumRevisedLifetimeCount &&
            RetrialDelay == other.RetrialDelay;
    }

    /// <summary>
    /// Reads the XML element.
    /// </summary>
    /// <param name="reader">The <see cref="XmlReader" /> being read.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="reader"/> is a null reference (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    /// <exception cref="ArgumentException">
    ///   <para>Not all of the needed XML data was found in the expected XML element.</para>
    /// </exception>
    /// <exception cref="XmlException">
    ///   <para>Error during instance read.</para>
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement([NotNull] XmlReader reader)
    {
        Always.RequiresNotNull(reader, "reader");

        // The base element content is read first. This must mirror WriteXmlElement, because the
        // reader moves forward through the elements in the order they were written.
        base.ReadXmlElement(reader);

        // The elements are read in the same order WriteXmlElement writes them. If they are
        // reordered in only one of the two methods, a value can land in the wrong property or fall
        // back to its default. A missing element takes the matching Default constant, and each
        // value still passes through its setter's range check.
        AllowPublishTimeAhead = reader.ReadElementContentAsBooleanWithDefault("AllowPublishTimeAhead", XmlNs, DefaultAllowPublishTimeAhead);
        AllowPublishTimeStale = reader.ReadElementContentAsBooleanWithDefault("AllowPublishTimeStale", XmlNs, DefaultAllowPublishTimeStale);
        AssumedMinimumKeepAliveCount = reader.ReadElementContentAsIntWithDefault("AssumedMinimumKeepAliveCount", XmlNs, DefaultAssumedMinimumKeepAliveCount);
        AssumedMinimumLifetimeCount = reader.ReadElementContentAsIntWithDefault("AssumedMinimumLifetimeCount", XmlNs, DefaultAssumedMinimumLifetimeCount);
        AssumedMinimumPublishingInterval = reader.ReadElementContentAsIntWithDefault("AssumedMinimumPublishingInterval", XmlNs, DefaultAssumedMinimumPublishingInterval);
        CheckSubscriptionId = reader.ReadElementContentAsBooleanWithDefault("CheckSubscriptionId", XmlNs, DefaultCheckSubscriptionId);
        FastestKeepAliveInterval = reader.ReadElementContentAsIntWithDefault("FastestKeepAliveInterval", XmlNs, DefaultFastestKeepAliveInterval);
        FastestKeepAliveIntervalDebug = reader.ReadElementContentAsIntWithDefault("FastestKeepAliveIntervalDebug", XmlNs, DefaultFastestKeepAliveIntervalDebug);
        FastestLifetimeInterval = reader.ReadElementContentAsIntWithDefault("FastestLifetimeInterval", XmlNs, DefaultFastestLifetimeInterval);
        FastestLifetimeIntervalDebug = reader.ReadElementContentAsIntWithDefault("FastestLifetimeIntervalDebug", XmlNs, DefaultFastestLifetimeIntervalDebug);
        KeepAliveCount = reader.ReadElementContentAsIntWithDefault("KeepAliveCount", XmlNs, DefaultKeepAliveCount);
        LifetimeCount = reader.ReadElementContentAsIntWithDefault("LifetimeCount", XmlNs, DefaultLifetimeCount);
        // The element name is "MaxLifetimeDueTime", as in the binary form. If the element is
        // absent, the default is used.
        MaximumLifetimeDueTime = reader.ReadElementContentAsDoubleWithDefault("MaxLifetimeDueTime", XmlNs, DefaultMaximumLifetimeDueTime);
        PublishingHaltedProbationaryPeriod = reader.ReadElementContentAsIntWithDefault("PublishingHaltedProbationaryPeriod", XmlNs, DefaultPublishingHaltedProbationaryPeriod);
        PublishStatusChangedQueueLimit = reader.ReadElementContentAsIntWithDefault("PublishStatusChangedQueueLimit", XmlNs, DefaultPublishStatusChangedQueueLimit);
        RequireMinimumRevisedLifetimeCount = reader.ReadElementContentAsBooleanWithDefault("RequireMinimumRevisedLifetimeCount", XmlNs, DefaultRequireMinimumRevisedLifetimeCount);
        RetrialDelay = reader.ReadElementContentAsIntWithDefault("RetrialDelay", XmlNs, DefaultRetrialDelay);
    }

    /// <summary>
    /// Writes the XML element.
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter" /> to write to.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="writer"/> is a null reference (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// <para>An XML serialization error occurred.</para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement([NotNull] XmlWriter writer)
    {
        Always.RequiresNotNull(writer, "writer");

        // The base content is written first so that ReadXmlElement, which reads the base first,
        // finds it at the front.
        base.WriteXmlElement(writer);

        // The order and element names here must match ReadXmlElement exactly.
        writer.WriteElementStringAsBooleanWithDefault("AllowPublishTimeAhead", XmlNs, AllowPublishTimeAhead, DefaultAllowPublishTimeAhead);
        writer.WriteElementStringAsBooleanWithDefault("AllowPublishTimeStale", XmlNs, AllowPublishTimeStale, DefaultAllowPublishTimeStale);
        writer.WriteElementStringAsIntWithDefault("AssumedMinimumKeepAliveCount", XmlNs, AssumedMinimumKeepAliveCount, DefaultAssumedMinimumKeepAliveCount);
        writer.WriteElementStringAsIntWithDefault("AssumedMinimumLifetimeCount", XmlNs, AssumedMinimumLifetimeCount, DefaultAssumedMinimumLifetimeCount);
        writer.WriteElementStringAsIntWithDefault("AssumedMinimumPublishingInterval", XmlNs, AssumedMinimumPublishingInterval, DefaultAssumedMinimumPublishingInterval);
        writer.WriteElementStringAsBooleanWithDefault("CheckSubscriptionId", XmlNs, CheckSubscriptionId, DefaultCheckSubscriptionId);
        writer.WriteElementStringAsIntWithDefault("FastestKeepAliveInterval", XmlNs, FastestKeepAliveInterval, DefaultFastestKeepAliveInterval);
        writer.WriteElementStringAsIntWithDefault("FastestKeepAliveIntervalDebug", XmlNs, FastestKeepAliveIntervalDebug, DefaultFastestKeepAliveIntervalDebug);
        writer.WriteElementStringAsIntWithDefault("FastestLifetimeInterval", XmlNs, FastestLifetimeInterval, DefaultFastestLifetimeInterval);
        writer.WriteElementStringAsIntWithDefault("FastestLifetimeIntervalDebug", XmlNs, FastestLifetimeIntervalDebug, DefaultFastestLifetimeIntervalDebug);
        writer.WriteElementStringAsIntWithDefault("KeepAliveCount", XmlNs, KeepAliveCount, DefaultKeepAliveCount);
        writer.WriteElementStringAsIntWithDefault("LifetimeCount", XmlNs, LifetimeCount, DefaultLifetimeCount);
        writer.WriteElementStringAsDoubleWithDefault("MaxLifetimeDueTime", XmlNs, MaximumLifetimeDueTime, DefaultMaximumLifetimeDueTime);
        writer.WriteElementStringAsIntWithDefault("PublishingHaltedProbationaryPeriod", XmlNs, PublishingHaltedProbationaryPeriod, DefaultPublishingHaltedProbationaryPeriod);
        writer.WriteElementStringAsIntWithDefault("PublishStatusChangedQueueLimit", XmlNs, PublishStatusChangedQueueLimit, DefaultPublishStatusChangedQueueLimit);
        writer.WriteElementStringAsBooleanWithDefault("RequireMinimumRevisedLifetimeCount", XmlNs, RequireMinimumRevisedLifetimeCount, DefaultRequireMinimumRevisedLifetimeCount);
        writer.WriteElementStringAsIntWithDefault("RetrialDelay", XmlNs, RetrialDelay, DefaultRetrialDelay);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ThrowsNothing]
        get { return ObjectUtilities.DataContractStaticNamespace(this); }
    }

    [NotNull]
    [ThrowsNothing]
    private UAClientSubscriptionParameters DeepClone()
    {
        // All copied values are value types, so the new instance shares no state with this one.
        return new UAClientSubscriptionParameters(this);
    }

    #endregion
}

#endregion

}
