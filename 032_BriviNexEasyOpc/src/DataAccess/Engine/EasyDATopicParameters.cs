using JetBrains.Annotations;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC item.
    /// </summary>
    [Serializable]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyDATopicParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("14C5FA83-225D-4606-9EF5-B8310659C232")]
    [Description("Contains parameters that influence operations that target a specific OPC item.")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Instances(typeof(EasyDATopicParameters))]
    [BriviNex.BaseLib.Annotations.DesignableAttribute]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [BriviNex.BaseLib.Testing.InstancesAttribute("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDATopicParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BaseLib.ComTypes._Parameters))]
    public sealed class EasyDATopicParameters : Parameters, _EasyDATopicParameters, INotifyPropertyChanged
    {

#region Public constants

#region DefaultAbandonIntervalMinimum constant
    /// <summary>
    /// Default value (50,000, i.e. 50 seconds) of the <see cref="AbandonIntervalMinimum"/> property.
    /// </summary>
    public const Int32 DefaultAbandonIntervalMinimum = 50000;
#endregion
#region DefaultAbandonRateMultiplier constant
    /// <summary>
    /// Default value (5.0) of the <see cref="AbandonRateMultiplier"/> property.
    /// </summary>
    public const Single DefaultAbandonRateMultiplier = 5.0F;
#endregion
#region DefaultExactManualGroupMatch constant
    /// <summary>
    /// Default value of the <see cref="ExactManualGroupMatch"/> property.
    /// </summary>
    public const Boolean DefaultExactManualGroupMatch = true;

#endregion
#region DefaultFastestAutomaticUpdateRate constant
    /// <summary>
    /// Default value (50 milliseconds) of the <see cref="FastestAutomaticUpdateRate"/> property.
    /// </summary>
    public const Int32 DefaultFastestAutomaticUpdateRate = 50;
#endregion
#region DefaultFastestManualUpdateRate constant
    /// <summary>
    /// Default value (20 milliseconds) of the <see cref="FastestManualUpdateRate"/> property.
    /// </summary>
    public const Int32 DefaultFastestManualUpdateRate = 20;
#endregion
#region DefaultHighestManualPercentDeadband constant
    /// <summary>
    /// Default value (100.0%, meaning the highest setting) of the <see cref="HighestManualPercentDeadband"/> property.
    /// </summary>
    public const Single DefaultHighestManualPercentDeadband = 100.0F;
#endregion
#region DefaultLowestManualPercentDeadband constant
    /// <summary>
    /// Default value (0.0) of the <see cref="LowestManualPercentDeadband"/> property.
    /// </summary>
    public const Single DefaultLowestManualPercentDeadband = 0.0F;
#endregion
#region DefaultSlowdownWeight constant
    /// <summary>
    /// Default value (1.0) of the <see cref="SlowdownWeight"/> property.
    /// </summary>
    public const Single DefaultSlowdownWeight = 1.0F;
#endregion
#region DefaultSlowestAutomaticUpdateRate constant
    /// <summary>
    /// Default value (1,800,000 milliseconds, i.e. 1800 seconds or 30 minutes) of the <see cref="SlowestAutomaticUpdateRate"/> property.
    /// </summary>
    public const Int32 DefaultSlowestAutomaticUpdateRate = 1800000;
#endregion
#region DefaultSlowestManualUpdateRate constant
    /// <summary>
    /// Default value (86,400,000 milliseconds, i.e. 86,400 seconds or 24 hours) of the <see cref="SlowestManualUpdateRate"/> property.
    /// </summary>
    public const Int32 DefaultSlowestManualUpdateRate = 86400000;
#endregion
#region DefaultSpeedupWeight constant
    /// <summary>
    /// Default value (2.0) of the <see cref="SpeedupWeight"/> property.
    /// </summary>
    public const Single DefaultSpeedupWeight = 2.0F;
#endregion
#region DefaultTopicRetrialDelay constant
    /// <summary>
    /// Default value (60,000 milliseconds, i.e. 60 seconds or 1 minute) of the <see cref="TopicRetrialDelay"/> property.
    /// </summary>
    public const Int32 DefaultTopicRetrialDelay = 60000;
#endregion
#region DefaultUpdateRateNegativeHysteresis constant
    /// <summary>
    /// Default value (29.0 percent) of the <see cref="UpdateRateNegativeHysteresis"/> property.
    /// </summary>
    public const Single DefaultUpdateRateNegativeHysteresis = 29.0F;
#endregion
#region DefaultUpdateRatePositiveHysteresis constant
    /// <summary>
    /// Default value (67.0 percent) of the <see cref="UpdateRatePositiveHysteresis"/> property.
    /// </summary>
    public const Single DefaultUpdateRatePositiveHysteresis = 67.0F;
#endregion

#endregion

#region Public constructors
#region EasyDATopicParameters constructor (no parameters)
    /// <overloads>
    /// Initializes a new instance of the <see cref = "EasyDATopicParameters" /> class.
    /// </overloads>
    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDATopicParameters"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public EasyDATopicParameters() {}
#endregion
#region EasyDATopicParameters constructor (EasyDATopicParameters)
    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDATopicParameters"/> class.
    /// </summary>
    /// <param name="topicParameters">The <see cref="EasyDATopicParameters"/> from which are the properties copied.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDATopicParameters([NotNull] EasyDATopicParameters topicParameters)
    {
        // A null source is rejected. The instance has already received every Default constant
        // through the field initializers.
        ContractUtils.RequiresNotNull(topicParameters, nameof(topicParameters));
    }
#endregion
#endregion

#region Private constructors
#region EasyDATopicParameters constructor (SerializationInfo, StreamingContext)
    /// <summary>
    /// Initializes a new instance of the <see cref="EasyDATopicParameters"/> class.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The streaming context.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    private EasyDATopicParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // By the time this check runs, the base constructor has already received info, because a
        // constructor initializer executes before the body.
        ContractUtils.RequiresNotNull(info, nameof(info));
    }
#endregion
#endregion

#region Public properties
#region Default property
    /// <summary>
    /// Gets a system-wide default <see cref="EasyDATopicParameters" />.
    /// </summary>
    /// <value>
    /// A system-wide default <see cref="EasyDATopicParameters" />.
    /// </value>
    [NotNull]
    public static EasyDATopicParameters Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDATopicParameters>();
            return default;
        }
    }
#endregion

#region Operators
    /// <summary>
    /// Tests whether two values are equal.
    /// </summary>
    /// <param name="topicParameters1">The first value.</param>
    /// <param name="topicParameters2"> The second value.</param>
    /// <returns>True if the values are equal or both null, false otherwise.</returns>
    public static bool operator ==([CanBeNull] EasyDATopicParameters topicParameters1, [CanBeNull] EasyDATopicParameters topicParameters2)
    {
        // Two references to the same instance, or two nulls, are equal without calling Equals.
        // When the left side is null and the right is not, the null-conditional call yields null,
        // and "== true" turns that into false. For example, null == x is false and x == null falls
        // through to Equals(null), which returns false.
        return ReferenceEquals(topicParameters1, topicParameters2)
               || topicParameters1?.Equals(topicParameters2) == true;
    }

    /// <summary>
    /// Tests whether two values are not equal.
    /// </summary>
    /// <param name="topicParameters1">The first value.</param>
    /// <param name="topicParameters2"> The second value.</param>
    /// <returns>True if the values are not equal, false if they are equal or both null.</returns>
    public static bool operator !=([CanBeNull] EasyDATopicParameters topicParameters1, [CanBeNull] EasyDATopicParameters topicParameters2)
    {
        // Defined as the negation of == so the two operators can never disagree, including for
        // null operands.
        return (!(topicParameters1 == topicParameters2));
    }
#endregion

#region TopicRetrialDelay property

    /// <summary>
    /// The field initializer runs in every constructor of this class, including the serialization
    /// one. Each instance therefore starts at the Default constants before anything else is
    /// assigned. The DefaultValue attribute on the property must name the same constant.
    /// </summary>
    private Int32 _topicRetrialDelay = DefaultTopicRetrialDelay;

    /// <summary>
    /// Gets or sets the topic retrial delay.
    /// </summary>
    /// <value>
    /// The topic retrial delay, in milliseconds, between 0 and 2147483647.
    /// </value>
    [DataMember]
    [DefaultValue(DefaultTopicRetrialDelay)]
    [Description("Topic retrial delay. Number of milliseconds.")]
    [DisplayName("Topics Retrial Delay")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]

    [BriviNex.BaseLib.Testing.ValidValue(0)]
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(2147483647)]
    [BriviNex.BaseLib.Testing.InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Int32 TopicRetrialDelay
    {
        get { return _topicRetrialDelay; }

        set
        {
            // Assigning the current value returns early, so no PropertyChanged event is raised for
            // a no-op.
            if (value == _topicRetrialDelay)
                return;
            _topicRetrialDelay = value;
            // CallerMemberName inside a property setter supplies the property name, so the event
            // carries "TopicRetrialDelay" without a string literal.
            OnPropertyChanged();
        }
    }
#endregion

#region UpdateRateNegativeHysteresis property

    /// <summary>
    /// Worked example from the remarks: current rate 1000 ms, second best permissible rate 500 ms,
    /// hysteresis 29. The difference is 500, and 29 percent of it is 145. The item moves to the
    /// faster topic only when its average rate drops below 500 − 145 = 355 ms. With 0.0, the
    /// threshold is exactly 500 ms.
    /// </summary>
    private Single _updateRateNegativeHysteresis = DefaultUpdateRateNegativeHysteresis;

    /// <summary>
    /// Gets or sets the update rate negative hysteresis.
    /// </summary>
    /// <value>
    /// The update rate negative hysteresis, in percent, between 0.0 and 100.0.
    /// (0.0 means no hysteresis on the negative side.)
    /// </value>
    /// <remarks>
    /// <para>Update rate hysteresis applies to the transition between internal update rates.
    /// On negative side, the item will be transferred to a faster topic only if its average update
    /// rate is lower than the second best permissible update rate minus <b>UpdateRateNegativeHysteresis</b>
    /// percent of its difference from the current update rate.</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultUpdateRateNegativeHysteresis)]
    [Description("Hysteresis for negative update rate changes. In percent, between 0.0 and 100.0.")]
    [DisplayName("Update Rate Negative Hysteresis")]

    [BriviNex.BaseLib.Testing.ValidValue(0.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(0.000000000000000000000000000000000000000000001401298f)]
    [BriviNex.BaseLib.Testing.ValidValue(0.001f)]
    [BriviNex.BaseLib.Testing.ValidValue(55.5555f)]
    [BriviNex.BaseLib.Testing.ValidValue(99.9999f)]
    [BriviNex.BaseLib.Testing.ValidValue(100.0f)]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-0.000000000000000000000000000000000000000000001401298f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(100.001f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Single UpdateRateNegativeHysteresis
    {
        get { return _updateRateNegativeHysteresis; }

        set
        {
            // Single comparison: NaN never equals the stored value, so assigning NaN always passes
            // this check and raises the event. 0.0 and -0.0 count as equal, so switching between
            // them is silent.
            if (value == _updateRateNegativeHysteresis)
                return;
            _updateRateNegativeHysteresis = value;
            OnPropertyChanged();
        }
    }
#endregion

#region UpdateRatePositiveHysteresis property

    /// <summary>
    /// Worked example from the remarks: current rate 1000 ms, second best permissible rate 2000 ms,
    /// hysteresis 67. The difference is 1000, and 67 percent of it is 670. The item moves to the
    /// slower topic only when its average rate exceeds 2000 + 670 = 2670 ms.
    /// </summary>
    private Single _updateRatePositiveHysteresis = DefaultUpdateRatePositiveHysteresis;

    /// <summary>
    /// Gets or sets the update rate positive hysteresis.
    /// </summary>
    /// <value>
    /// The update rate positive hysteresis, in percent, between 0.0 and 100.0.
    /// (0.0 means no hysteresis on the positive side.)
    /// </value>
    /// <remarks>
    /// <para>Update rate hysteresis applies to the transition between internal update rates.
    /// On positive side, the item will be transferred to a slower topic only if its average update
    /// rate is higher than the second best permissible update rate plus <b>UpdateRatePositiveHysteresis</b>
    /// percent of its difference from the current update rate.</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultUpdateRatePositiveHysteresis)]
    [Description("Hysteresis for positive update rate changes. In percent, between 0.0 and 100.0.")]
    [DisplayName("Update Rate Positive Hysteresis")]

    [BriviNex.BaseLib.Testing.ValidValue(0.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(0.000000000000000000000000000000000000000000001401298f)]
    [BriviNex.BaseLib.Testing.ValidValue(0.001f)]
    [BriviNex.BaseLib.Testing.ValidValue(55.5555f)]
    [BriviNex.BaseLib.Testing.ValidValue(99.9999f)]
    [BriviNex.BaseLib.Testing.ValidValue(100.0f)]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-0.000000000000000000000000000000000000000000001401298f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(100.001f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Single UpdateRatePositiveHysteresis
    {
        get { return _updateRatePositiveHysteresis; }

        set
        {
            if (value == _updateRatePositiveHysteresis)
                return;
            _updateRatePositiveHysteresis = value;
            OnPropertyChanged();
        }
    }
#endregion

#region AbandonIntervalMinimum property

    /// <summary>
    /// Worked example from the remarks, with the defaults of 50,000 ms and multiplier 5.0. With an
    /// average update interval of 20 s, 5 × 20 s = 100 s is longer than 50 s, so 100 s is used.
    /// With 2 s, 5 × 2 s = 10 s, so the 50 s minimum applies instead.
    /// </summary>
    private Int32 _abandonIntervalMinimum = DefaultAbandonIntervalMinimum;

    /// <summary>
    /// Gets or sets the abandon interval minimum.
    /// </summary>
    /// <value>
    /// The abandon interval minimum, in milliseconds, between −1 and 2147483647.
    /// </value>
    /// <remarks>
    /// <para>Number of milliseconds which must elapse after no updates of an item associated with a run-time topic,
    /// until OnAbandonedItem notification is issued. If this parameter is greater than <b>AbandonRateMultiplier</b>
    /// multiplied by the item's average update interval (1 / average update rate),
    /// the greater value is used instead.</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultAbandonIntervalMinimum)]
    [Description("Abandon interval minimum. Number of milliseconds.")]
    [DisplayName("Abandon Interval Minimum")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]

    [BriviNex.BaseLib.Testing.ValidValue(-1)]
    [BriviNex.BaseLib.Testing.ValidValue(0)]
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(2147483647)]
    [BriviNex.BaseLib.Testing.InvalidValue(-2147483648, typeof(ArgumentException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-4444, typeof(ArgumentException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Int32 AbandonIntervalMinimum
    {
        get { return _abandonIntervalMinimum; }

        set
        {
            if (value == _abandonIntervalMinimum)
                return;
            _abandonIntervalMinimum = value;
            OnPropertyChanged();
        }
    }
#endregion

#region AbandonRateMultiplier property

    /// <summary>
    /// The multiplier scales the average update interval. An item updating every 4 s with the
    /// default 5.0 gives 20 s, which the default 50 s minimum then overrides.
    /// </summary>
    private Single _abandonRateMultiplier = DefaultAbandonRateMultiplier;

    /// <summary>
    /// Gets or sets the abandon rate multiplier.
    /// </summary>
    /// <value>
    /// The abandon rate multiplier, a value greater than or equal to 1.0.
    /// </value>
    /// <remarks>
    /// <para>Multiple of item's average update interval (1 / average update rate) after which
    /// OnAbandonedItem notification is issued (as long as the interval is longer than
    /// the <b>AbandonIntervalMinimum</b> property.)</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultAbandonRateMultiplier)]
    [Description("Abandon rate multiplier. Must be greater than or equal to 1.0.")]
    [DisplayName("Abandon Rate Multiplier")]

    [BriviNex.BaseLib.Testing.ValidValue(1.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(100.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(222222.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(3.402823466385E+38f)]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(0.0f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(0.99999f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Single AbandonRateMultiplier
    {
        get { return _abandonRateMultiplier; }

        set
        {
            if (value == _abandonRateMultiplier)
                return;
            _abandonRateMultiplier = value;
            OnPropertyChanged();
        }
    }
#endregion

#region SpeedupWeight property

    /// <summary>
    /// Per the remarks, 1.0 treats faster and slower permissible rates as equally favorable. The
    /// default 2.0 differs from SlowdownWeight's default of 1.0, so speeding up and slowing down
    /// are weighed differently by default.
    /// </summary>
    private Single _speedupWeight = DefaultSpeedupWeight;

    /// <summary>
    /// Gets or sets the speed-up weight.
    /// </summary>
    /// <value>
    /// The speed-up weight, a value greater than or equal to 0.0.
    /// </value>
    /// <remarks>
    /// <para>Speed-up weight determines the internal update rate when speeding up.
    /// In all cases, faster update rate is permissible, so at least this update rate is permissible
    /// (and used as fallback). Normally, speed-up action can involve internal update rates which are
    /// faster than the specified one (according to <b>ExactAutomaticUpdateRate</b> or <b>ExactManualGroupMatch</b>,
    /// depending on group type). In that case, this property sets how are the permissible internal
    /// update rates considered; 1.0 means that the faster and slower update rates are considered equally
    /// favorable.
    /// </para>
    /// <para>Valid values are non-negative real numbers (0.0 and up).</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultSpeedupWeight)]
    [Description("Speed-up weight. Must be greater than or equal to 0.0.")]
    [DisplayName("Speed-up Weight")]

    [BriviNex.BaseLib.Testing.ValidValue(0.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(0.000000000000000000000000000000000000000000001401298f)]
    [BriviNex.BaseLib.Testing.ValidValue(100.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(222222.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(3.402823466385E+38f)]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-0.000000000000000000000000000000000000000000001401298f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Single SpeedupWeight
    {
        get { return _speedupWeight; }

        set
        {
            if (value == _speedupWeight)
                return;
            _speedupWeight = value;
            OnPropertyChanged();
        }
    }
#endregion

#region SlowdownWeight property

    /// <summary>
    /// Per the remarks, 1.0 treats faster and slower permissible rates as equally favorable. The
    /// default is 1.0.
    /// </summary>
    private Single _slowdownWeight = DefaultSlowdownWeight;

    /// <summary>
    /// Gets or sets the slow-down weight.
    /// </summary>
    /// <value>
    /// The slow-down weight, a value greater than or equal to 0.0.
    /// </value>
    /// <remarks>
    /// <para>Slow-down weight determines the internal update rate when slowing down.
    /// In all cases, slower update rate is permissible, so at least this update rate is permissible
    /// (and used as fallback). Normally, slow-down action can involve internal update rates which are
    /// slower than the specified one (according to <b>ExactAutomaticUpdateRate</b> or <b>ExactManualGroupMatch</b>,
    /// depending on group type). In that case, this property sets how are the permissible internal
    /// update rates considered; 1.0 means that the faster and slower update rates are considered equally
    /// favorable.
    /// </para>
    /// <para>Valid values are non-negative real numbers (0.0 and up).</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultSlowdownWeight)]
    [Description("Slow-down weight. Must be greater than or equal to 0.0.")]
    [DisplayName("Slow-down Weight")]

    [BriviNex.BaseLib.Testing.ValidValue(0.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(0.000000000000000000000000000000000000000000001401298f)]
    [BriviNex.BaseLib.Testing.ValidValue(100.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(222222.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(3.402823466385E+38f)]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-0.000000000000000000000000000000000000000000001401298f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Single SlowdownWeight
    {
        get { return _slowdownWeight; }

        set
        {
            if (value == _slowdownWeight)
                return;
            _slowdownWeight = value;
            OnPropertyChanged();
        }
    }
#endregion

#region FastestAutomaticUpdateRate property

    /// <summary>
    /// Automatic allocation defaults to 50 ms through 1,800,000 ms (30 minutes). This sits inside
    /// the manual defaults of 20 ms through 86,400,000 ms (24 hours).
    /// </summary>
    private Int32 _fastestAutomaticUpdateRate = DefaultFastestAutomaticUpdateRate;

    /// <summary>
    /// Gets or sets the fastest automatic update rate.
    /// </summary>
    /// <value>
    /// The fastest automatic update rate, in milliseconds, between 1 and 2147483647.
    /// </value>
    /// <remarks>
    /// <para>The fastest (shortest) update rate that can be allocated automatically (i.e. not because
    /// it has been explicitly specified) to a new group used for subscribing an item. The purpose of this property
    /// is to set the “quality threshold” of update rate allocation.</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultFastestAutomaticUpdateRate)]
    [Description("Fastest automatic update rate. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [DisplayName("Fastest Automatic Update Rate")]
    [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]

    [BriviNex.BaseLib.Testing.ValidValue(-1)]
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(2147483647)]
    [BriviNex.BaseLib.Testing.InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Int32 FastestAutomaticUpdateRate
    {
        get { return _fastestAutomaticUpdateRate; }

        set
        {
            if (value == _fastestAutomaticUpdateRate)
                return;
            _fastestAutomaticUpdateRate = value;
            OnPropertyChanged();
        }
    }
#endregion

#region SlowestAutomaticUpdateRate property

    /// <summary>
    /// Counterpart of FastestAutomaticUpdateRate. The invariant only requires it to pass
    /// IsNonzeroTimeout, not to be at least the fastest automatic rate.
    /// </summary>
    private Int32 _slowestAutomaticUpdateRate = DefaultSlowestAutomaticUpdateRate;

    /// <summary>
    /// Gets or sets the slowest automatic update rate.
    /// </summary>
    /// <value>
    /// The slowest automatic update rate, in milliseconds, between 1 and 2147483647.
    /// </value>
    /// <remarks>
    /// <para>The slowest (longest) update rate that can be allocated automatically (i.e. not because
    /// it has been explicitly specified) to a new group used for subscribing an item. The purpose of this property
    /// is to set the “quality threshold” of update rate allocation.</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultSlowestAutomaticUpdateRate)]
    [Description("Slowest automatic update rate. Number of milliseconds.")]
    [DisplayName("Slowest Automatic Update Rate")]
    [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]

    [BriviNex.BaseLib.Testing.ValidValue(-1)]
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(2147483647)]
    [BriviNex.BaseLib.Testing.InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Int32 SlowestAutomaticUpdateRate
    {
        get { return _slowestAutomaticUpdateRate; }

        set
        {
            if (value == _slowestAutomaticUpdateRate)
                return;
            _slowestAutomaticUpdateRate = value;
            OnPropertyChanged();
        }
    }
#endregion

#region FastestManualUpdateRate property

    /// <summary>
    /// Applies only to subscriptions that give their own update rate. Its default of 20 ms is
    /// faster than the 50 ms automatic default.
    /// </summary>
    private Int32 _fastestManualUpdateRate = DefaultFastestManualUpdateRate;

    /// <summary>
    /// Gets or sets the fastest manual update rate.
    /// </summary>
    /// <value>
    /// The fastest manual update rate, in milliseconds, between 1 and 2147483647.
    /// </value>
    /// <remarks>
    /// <para>The fastest (shortest) update rate that can be used for explicit subscriptions
    /// (i.e. ones which provide the update rate explicitly).</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultFastestManualUpdateRate)]
    [Description("Fastest manual update rate. Number of milliseconds.")]
    [DisplayName("Fastest Manual Update Rate")]
    [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]

    [BriviNex.BaseLib.Testing.ValidValue(-1)]
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(2147483647)]
    [BriviNex.BaseLib.Testing.InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Int32 FastestManualUpdateRate
    {
        get { return _fastestManualUpdateRate; }

        set
        {
            if (value == _fastestManualUpdateRate)
                return;
            _fastestManualUpdateRate = value;
            OnPropertyChanged();
        }
    }
#endregion

#region SlowestManualUpdateRate property

    /// <summary>
    /// Per the remarks, this bounds every subscription, whether its rate was explicit or allocated
    /// automatically.
    /// </summary>
    private Int32 _slowestManualUpdateRate = DefaultSlowestManualUpdateRate;

    /// <summary>
    /// Gets or sets the slowest manual update rate.
    /// </summary>
    /// <value>
    /// The slowest manual update rate, in milliseconds, between 1 and 2147483647.
    /// </value>
    /// <remarks>
    /// <para>The slowest (longest) update rate that can be used for subscriptions (i.e. regardless whether explicitly specified
    /// or automatically allocated.</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultSlowestManualUpdateRate)]
    [Description("Slowest manual update rate. Number of milliseconds.")]
    [DisplayName("Slowest Manual Update Rate")]
    [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]

    [BriviNex.BaseLib.Testing.ValidValue(-1)]
    [BriviNex.BaseLib.Testing.ValidValue(1)]
    [BriviNex.BaseLib.Testing.ValidValue(2222)]
    [BriviNex.BaseLib.Testing.ValidValue(33333333)]
    [BriviNex.BaseLib.Testing.ValidValue(2147483647)]
    [BriviNex.BaseLib.Testing.InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(0, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Int32 SlowestManualUpdateRate
    {
        get { return _slowestManualUpdateRate; }

        set
        {
            if (value == _slowestManualUpdateRate)
                return;
            _slowestManualUpdateRate = value;
            OnPropertyChanged();
        }
    }
#endregion

#region LowestManualPercentDeadband property

    /// <summary>
    /// Together with HighestManualPercentDeadband, this bounds the requested deadband from both
    /// sides. For example, with a lowest of 5.0 and a highest of 100.0, a request of 2.0 becomes
    /// 5.0 and a request of 40.0 stays 40.0. The defaults of 0.0 and 100.0 leave every request in
    /// range unchanged.
    /// </summary>
    private Single _lowestManualPercentDeadband = DefaultLowestManualPercentDeadband;

    /// <summary>
    /// Gets or sets the lowest manual percent deadband.
    /// </summary>
    /// <value>
    /// The lowest manual percent deadband, in percent, between 0.0 and 100.0.
    /// </value>
    /// <remarks>
    /// <para>If your application specifies a percent deadband that is lower than the value of this property,
    /// the value of this property will be used instead.</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultLowestManualPercentDeadband)]
    [Description("If your application specifies a percent deadband that is lower than the value of this property, the value of this property will be used instead.")]
    [DisplayName("Lowest Manual Percent Deadband")]

    [BriviNex.BaseLib.Testing.ValidValue(0.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(0.000000000000000000000000000000000000000000001401298f)]
    [BriviNex.BaseLib.Testing.ValidValue(0.001f)]
    [BriviNex.BaseLib.Testing.ValidValue(55.5555f)]
    [BriviNex.BaseLib.Testing.ValidValue(99.9999f)]
    [BriviNex.BaseLib.Testing.ValidValue(100.0f)]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-0.000000000000000000000000000000000000000000001401298f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(100.001f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Single LowestManualPercentDeadband
    {
        get { return _lowestManualPercentDeadband; }

        set
        {
            if (value == _lowestManualPercentDeadband)
                return;
            _lowestManualPercentDeadband = value;
            OnPropertyChanged();
        }
    }
#endregion

#region HighestManualPercentDeadband property

    /// <summary>
    /// Upper bound paired with LowestManualPercentDeadband. With a highest of 50.0, a request of
    /// 80.0 becomes 50.0.
    /// </summary>
    private Single _highestManualPercentDeadband = DefaultHighestManualPercentDeadband;

    /// <summary>
    /// Gets or sets the highest manual percent deadband.
    /// </summary>
    /// <value>
    /// The highest manual percent deadband, in percent, between 0.0 and 100.0.
    /// </value>
    /// <remarks>
    /// <para>If your application specifies a percent deadband that is higher than the value of this property,
    /// the value of this property will be used instead.</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultHighestManualPercentDeadband)]
    [Description("If your application specifies a percent deadband that is higher than the value of this property, the value of this property will be used instead.")]
    [DisplayName("Highest Manual Percent Deadband")]

    [BriviNex.BaseLib.Testing.ValidValue(0.0f)]
    [BriviNex.BaseLib.Testing.ValidValue(0.000000000000000000000000000000000000000000001401298f)]
    [BriviNex.BaseLib.Testing.ValidValue(0.001f)]
    [BriviNex.BaseLib.Testing.ValidValue(55.5555f)]
    [BriviNex.BaseLib.Testing.ValidValue(99.9999f)]
    [BriviNex.BaseLib.Testing.ValidValue(100.0f)]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(-0.000000000000000000000000000000000000000000001401298f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(100.001f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(3.40282346638528859E+38f, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Single HighestManualPercentDeadband
    {
        get { return _highestManualPercentDeadband; }

        set
        {
            if (value == _highestManualPercentDeadband)
                return;
            _highestManualPercentDeadband = value;
            OnPropertyChanged();
        }
    }
#endregion

#region ExactManualGroupMatch property

    /// <summary>
    /// Hidden from debugger views, so only the ExactManualGroupMatch property appears there.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Boolean _exactManualGroupMatch = DefaultExactManualGroupMatch;

    /// <summary>
    /// Gets or sets the exact manual group match setting.
    /// </summary>
    /// <value>
    /// The exact manual group match setting, <b>true</b> meaning that the match is exact,
    /// <b>false</b> meaning that assignment into predefined “buckets” is applied.
    /// </value>
    /// <remarks>
    /// <para>When this setting is on, explicit item subscriptions honor the requested update rate
    /// precisely (without attempting to merge the neighboring rates into "buckets").</para>
    /// </remarks>
    [DataMember]
    [DefaultValue(DefaultExactManualGroupMatch)]
    [Description("When this setting is on, explicit item subscriptions honor the requested update rate precisely (without attempting to merge the neighboring rates into \"buckets\").")]
    [DisplayName("Exact Manual Group Match")]

    [BriviNex.BaseLib.Testing.ValidValue(false)]
    [BriviNex.BaseLib.Testing.ValidValue(true)]
    [BriviNex.BaseLib.Testing.PropertyBehavior(true)]

    public Boolean ExactManualGroupMatch
    {
        get { return _exactManualGroupMatch; }

        set
        {
            if (value == _exactManualGroupMatch)
                return;
            _exactManualGroupMatch = value;
            OnPropertyChanged();
        }
    }
#endregion

#endregion

#region Public methods

#region CopyTo method
    /// <summary>
    /// Copies all the properties of this instance to a target instance.
    /// </summary>
    /// <param name="target">Target instance to which the properties will be copied.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo([NotNull] EasyDATopicParameters target)
    {
        ContractUtils.RequiresNotNull(target, nameof(target));
    }
#endregion

#region Equals method
    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="other">Other object to compare.</param>
    /// <returns>
    /// True if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool Equals([CanBeNull] EasyDATopicParameters other)
    {
        // A null argument gives false rather than an exception. Comparing an instance with itself
        // goes through every property and returns true.
        if (other is null)
            return false;
        // Single properties are compared with ==, so a field holding NaN never equals anything,
        // not even the same instance's own value. 0.0 and -0.0 compare equal. Any property added
        // to this comparison must also be added to GetHashCode, or equal objects may hash
        // differently.
        return (other.AbandonIntervalMinimum == AbandonIntervalMinimum) &&
               (other.AbandonRateMultiplier == AbandonRateMultiplier) &&
               (other.ExactManualGroupMatch == ExactManualGroupMatch) &&
               (other.FastestAutomaticUpdateRate == FastestAutomaticUpdateRate) &&
               (other.FastestManualUpdateRate == FastestManualUpdateRate) &&
               (other.HighestManualPercentDeadband == HighestManualPercentDeadband) &&
               (other.LowestManualPercentDeadband == LowestManualPercentDeadband) &&
               (other.SlowdownWeight == SlowdownWeight) &&
               (other.SlowestAutomaticUpdateRate == SlowestAutomaticUpdateRate) &&
               (other.SlowestManualUpdateRate == SlowestManualUpdateRate) &&
               (other.SpeedupWeight == SpeedupWeight) &&
               (other.TopicRetrialDelay == TopicRetrialDelay) &&
               (other.UpdateRateNegativeHysteresis == UpdateRateNegativeHysteresis) &&
               (other.UpdateRatePositiveHysteresis == UpdateRatePositiveHysteresis);
    }
#endregion

#region Equals method (override)
    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">Other object to compare.</param>
    /// <returns>
    /// True if specified object is equal to the current object; otherwise, false.
    /// </returns>
    public override bool Equals(object obj)
    {
        // The exact type check rejects objects of any other type before the cast. The class is
        // sealed, so this only matches EasyDATopicParameters, and the cast below cannot fail.
        if (obj is null || GetType() != obj.GetType())
            return false;
        return Equals((EasyDATopicParameters)obj);
    }
#endregion

#region GetHashCode method (override)
    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current object.
    /// </returns>
    public override int GetHashCode()
    {
        // The hash is an XOR of each property's own hash. It must cover the same properties as
        // Equals, so that equal instances hash alike. The trailing "^ 0" does not change the
        // result and only lets every property line end the same way.
        return (AbandonIntervalMinimum.GetHashCode() ^
                AbandonRateMultiplier.GetHashCode() ^
                ExactManualGroupMatch.GetHashCode() ^
                FastestAutomaticUpdateRate.GetHashCode() ^
                FastestManualUpdateRate.GetHashCode() ^
                HighestManualPercentDeadband.GetHashCode() ^
                LowestManualPercentDeadband.GetHashCode() ^
                SlowdownWeight.GetHashCode() ^
                SlowestAutomaticUpdateRate.GetHashCode() ^
                SlowestManualUpdateRate.GetHashCode() ^
                SpeedupWeight.GetHashCode() ^
                TopicRetrialDelay.GetHashCode() ^
                UpdateRateNegativeHysteresis.GetHashCode() ^
                UpdateRatePositiveHysteresis.GetHashCode() ^
                0);
    }
#endregion

#region Clone method (override)
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override Object Clone()
    {
        // Clone returns whatever DeepClone produces, typed as Object to satisfy the base override.
        return DeepClone();
    }
#endregion

#endregion

#region Public events
#region PropertyChanged event
    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    [field: NonSerialized]
    [Description("Occurs when a property value changes.")]
    public event PropertyChangedEventHandler PropertyChanged;
#endregion

#endregion

#region Protected methods
#region GetObjectData method (override)
    /// <summary>
    /// These suppressions and attributes concern the serialization entry point. The body only adds
    /// values, after the base class has added its own.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [System.Security.SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, nameof(info));

        // The base data is added first, then one entry per property. Each entry is keyed by
        // nameof, so renaming a property also renames its key, and previously serialized data
        // would then carry keys under the old names.
        base.GetObjectData(info, context);
        info.AddValue(nameof(TopicRetrialDelay), TopicRetrialDelay);
        info.AddValue(nameof(UpdateRateNegativeHysteresis), UpdateRateNegativeHysteresis);
        info.AddValue(nameof(UpdateRatePositiveHysteresis), UpdateRatePositiveHysteresis);
        info.AddValue(nameof(AbandonIntervalMinimum), AbandonIntervalMinimum);
        info.AddValue(nameof(AbandonRateMultiplier), AbandonRateMultiplier);
        info.AddValue(nameof(SpeedupWeight), SpeedupWeight);
        info.AddValue(nameof(SlowdownWeight), SlowdownWeight);
        info.AddValue(nameof(FastestAutomaticUpdateRate), FastestAutomaticUpdateRate);
        info.AddValue(nameof(SlowestAutomaticUpdateRate), SlowestAutomaticUpdateRate);
        info.AddValue(nameof(FastestManualUpdateRate), FastestManualUpdateRate);
        info.AddValue(nameof(SlowestManualUpdateRate), SlowestManualUpdateRate);
        info.AddValue(nameof(LowestManualPercentDeadband), LowestManualPercentDeadband);
        info.AddValue(nameof(HighestManualPercentDeadband), HighestManualPercentDeadband);
        // ExactManualGroupMatch is stored as a Boolean. All other keys hold Int32 or Single
        // values, matching the property types.
        info.AddValue(nameof(ExactManualGroupMatch), ExactManualGroupMatch);
    }
#endregion
#endregion

#region Explicit interface implementation for _EasyDATopicParameters

    /// <summary>
    /// Exposes the ToString text as a property on the COM interface, since COM clients reach this
    /// object only through _EasyDATopicParameters.
    /// </summary>
    string _EasyDATopicParameters.DisplayString
    {
        get
        {
            return ToString();
        }
    }

    string _EasyDATopicParameters.StandardName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<String>();
            return default;
        }
        // The setter casts to the base COM interface, so the base class's explicit implementation
        // handles the value.
        set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
    }

    /// <summary>
    /// base.GetType() is Object.GetType, so COM callers receive the runtime type through the
    /// interface.
    /// </summary>
    Type _EasyDATopicParameters.GetType()
    {
        return base.GetType();
    }
    #endregion

#region Protected overridden methods
#region ReadXmlElement method (override)
    /// <summary>
    /// Reads the content of the XML element from the indicated XML reader.
    /// </summary>
    /// <param name="reader">The XML reader.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(reader, nameof(reader));

        // The base class reads its part first, matching the order in WriteXmlElement. The elements
        // below are read in the same alphabetical order in which WriteXmlElement writes them.
        // XmlReader moves forward only, so reordering one list without the other misaligns what is
        // read.
        base.ReadXmlElement(reader);
        // Each value is assigned through its property, so PropertyChanged fires for every value
        // that differs from the current one. The Default constants passed here must stay identical
        // to the ones passed in WriteXmlElement, or a round trip can change values.
        AbandonIntervalMinimum = reader.ReadElementContentAsIntWithDefault("AbandonIntervalMinimum", XmlNs, DefaultAbandonIntervalMinimum);
        AbandonRateMultiplier = reader.ReadElementContentAsFloatWithDefault("AbandonRateMultiplier", XmlNs, DefaultAbandonRateMultiplier);
        ExactManualGroupMatch = reader.ReadElementContentAsBooleanWithDefault("ExactManualGroupMatch", XmlNs, DefaultExactManualGroupMatch);
        FastestAutomaticUpdateRate = reader.ReadElementContentAsIntWithDefault("FastestAutomaticUpdateRate", XmlNs, DefaultFastestAutomaticUpdateRate);
        FastestManualUpdateRate = reader.ReadElementContentAsIntWithDefault("FastestManualUpdateRate", XmlNs, DefaultFastestManualUpdateRate);
        HighestManualPercentDeadband = reader.ReadElementContentAsFloatWithDefault("HighestManualPercentDeadband", XmlNs, DefaultHighestManualPercentDeadband);
        LowestManualPercentDeadband = reader.ReadElementContentAsFloatWithDefault("LowestManualPercentDeadband", XmlNs, DefaultLowestManualPercentDeadband);
        SlowdownWeight = reader.ReadElementContentAsFloatWithDefault("SlowdownWeight", XmlNs, DefaultSlowdownWeight);
        SlowestAutomaticUpdateRate = reader.ReadElementContentAsIntWithDefault("SlowestAutomaticUpdateRate", XmlNs, DefaultSlowestAutomaticUpdateRate);
        SlowestManualUpdateRate = reader.ReadElementContentAsIntWithDefault("SlowestManualUpdateRate", XmlNs, DefaultSlowestManualUpdateRate);
        SpeedupWeight = reader.ReadElementContentAsFloatWithDefault("SpeedupWeight", XmlNs, DefaultSpeedupWeight);
        TopicRetrialDelay = reader.ReadElementContentAsIntWithDefault("TopicRetrialDelay", XmlNs, DefaultTopicRetrialDelay);
        UpdateRateNegativeHysteresis = reader.ReadElementContentAsFloatWithDefault("UpdateRateNegativeHysteresis", XmlNs, DefaultUpdateRateNegativeHysteresis);
        UpdateRatePositiveHysteresis = reader.ReadElementContentAsFloatWithDefault("UpdateRatePositiveHysteresis", XmlNs, DefaultUpdateRatePositiveHysteresis);
    }
#endregion

#region WriteXmlElement method (override)
    /// <summary>
    /// Writes the element content to the indicated XML writer.
    /// </summary>
    /// <param name="writer">The XML writer.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(writer, nameof(writer));

        // The base part is written before this class's elements, the same order ReadXmlElement
        // expects.
        base.WriteXmlElement(writer);
        // Each element gets both the current value and its Default constant. The reader passes the
        // same constants for the same element names, so names and defaults on both sides must
        // change together.
        writer.WriteElementStringAsIntWithDefault("AbandonIntervalMinimum", XmlNs, AbandonIntervalMinimum, DefaultAbandonIntervalMinimum);
        writer.WriteElementStringAsFloatWithDefault("AbandonRateMultiplier", XmlNs, AbandonRateMultiplier, DefaultAbandonRateMultiplier);
        writer.WriteElementStringAsBooleanWithDefault("ExactManualGroupMatch", XmlNs, ExactManualGroupMatch, DefaultExactManualGroupMatch);
        writer.WriteElementStringAsIntWithDefault("FastestAutomaticUpdateRate", XmlNs, FastestAutomaticUpdateRate, DefaultFastestAutomaticUpdateRate);
        writer.WriteElementStringAsIntWithDefault("FastestManualUpdateRate", XmlNs, FastestManualUpdateRate, DefaultFastestManualUpdateRate);
        writer.WriteElementStringAsFloatWithDefault("HighestManualPercentDeadband", XmlNs, HighestManualPercentDeadband, DefaultHighestManualPercentDeadband);
        writer.WriteElementStringAsFloatWithDefault("LowestManualPercentDeadband", XmlNs, LowestManualPercentDeadband, DefaultLowestManualPercentDeadband);
        writer.WriteElementStringAsFloatWithDefault("SlowdownWeight", XmlNs, SlowdownWeight, DefaultSlowdownWeight);
        writer.WriteElementStringAsIntWithDefault("SlowestAutomaticUpdateRate", XmlNs, SlowestAutomaticUpdateRate, DefaultSlowestAutomaticUpdateRate);
        writer.WriteElementStringAsIntWithDefault("SlowestManualUpdateRate", XmlNs, SlowestManualUpdateRate, DefaultSlowestManualUpdateRate);
        writer.WriteElementStringAsFloatWithDefault("SpeedupWeight", XmlNs, SpeedupWeight, DefaultSpeedupWeight);
        writer.WriteElementStringAsIntWithDefault("TopicRetrialDelay", XmlNs, TopicRetrialDelay, DefaultTopicRetrialDelay);
        writer.WriteElementStringAsFloatWithDefault("UpdateRateNegativeHysteresis", XmlNs, UpdateRateNegativeHysteresis, DefaultUpdateRateNegativeHysteresis);
        writer.WriteElementStringAsFloatWithDefault("UpdateRatePositiveHysteresis", XmlNs, UpdateRatePositiveHysteresis, DefaultUpdateRatePositiveHysteresis);
    }
#endregion
#endregion

#region Private properties
#region XmlNs property
    /// <summary>
    /// The same namespace value is passed to every element in both ReadXmlElement and
    /// WriteXmlElement.
    /// </summary>
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<String>();
            return default;
        }
    }
#endregion
#endregion

#region Private methods
#region DeepClone method
    [NotNull]
    private EasyDATopicParameters DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<EasyDATopicParameters>();
        return default;
    }
#endregion
#endregion

#region Contract invariant method
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Code Contracts checks these invariants after public members when runtime checking is
        // enabled. The ranges are: the abandon interval must pass IsValidTimeout (the test
        // attributes accept −1 and 0). The multiplier must be at least 1.0. All four update rates
        // must pass IsNonzeroTimeout (the test attributes accept −1 and reject 0). Both deadbands
        // and both hysteresis values must lie from 0.0 to 100.0. Both weights must be at least
        // 0.0, and the retrial delay must be at least 0. Every comparison with NaN is false, so
        // NaN violates each Single invariant here.
        Contract.Invariant(BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(_abandonIntervalMinimum));
        // 1.0 is the smallest allowed multiplier. For example, 0.99999 breaks the invariant, while
        // 1.0 itself holds.
        Contract.Invariant(_abandonRateMultiplier >= 1.0f);
        Contract.Invariant(BaseLib.Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(_fastestAutomaticUpdateRate));
        Contract.Invariant(BaseLib.Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(_fastestManualUpdateRate));
        Contract.Invariant((0.0f <= _highestManualPercentDeadband) && (_highestManualPercentDeadband <= 100.0f));
        Contract.Invariant((0.0f <= _lowestManualPercentDeadband) && (_lowestManualPercentDeadband <= 100.0f));
        Contract.Invariant(_slowdownWeight >= 0.0f);
        Contract.Invariant(BaseLib.Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(_slowestAutomaticUpdateRate));
        Contract.Invariant(BaseLib.Threading.Utilities.TimeoutUtilities.IsNonzeroTimeout(_slowestManualUpdateRate));
        Contract.Invariant(_speedupWeight >= 0.0f);
        // Zero is within range. Only negative delays break the invariant.
        Contract.Invariant(_topicRetrialDelay >= 0);
        Contract.Invariant((0.0f <= _updateRateNegativeHysteresis) && (_updateRateNegativeHysteresis <= 100.0f));
        Contract.Invariant((0.0f <= _updateRatePositiveHysteresis) && (_updateRatePositiveHysteresis <= 100.0f));
    }
#endregion

#region OnPropertyChanged method
    /// <summary>
    /// propertyName is filled by the compiler from the calling member. A null or empty name, by the
    /// INotifyPropertyChanged convention, tells listeners that all properties may have changed.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    private void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
    {
        // The null-conditional reads the delegate once, so an instance with no subscribers raises
        // nothing. A handler removed by another thread between the check and the call cannot cause
        // a null dereference.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
#endregion
    } // class EasyDATopicParameters
} // namespace BriviNex.EasyOpc.DataAccess.Engine
