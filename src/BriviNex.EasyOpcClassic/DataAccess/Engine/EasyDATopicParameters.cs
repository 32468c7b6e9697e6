/*
 * Holds fourteen tuning values: retrial delay, update-rate hysteresis, abandon timing, speed-up
 * and slow-down weights, automatic and manual update-rate bounds, manual percent-deadband bounds
 * and an exact-match flag. Each value starts from its public Default constant. Every property
 * setter here skips an unchanged value and otherwise stores it and raises PropertyChanged through
 * OnPropertyChanged. The same fourteen values travel through paths that must stay in step: CopyTo
 * (used by the copy constructor and Clone), Equals and GetHashCode, binary serialization by key
 * name in GetObjectData and the deserialization constructor, and XML in WriteXmlElement and
 * ReadXmlElement after the base class's own elements. ObjectInvariant states the range each
 * numeric field is expected to keep.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

// ReSharper disable DoNotCallOverridableMethodsInConstructor
// ReSharper disable PossibleNullReferenceException

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    #region Class EasyDATopicParameters

    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC item.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyDATopicParameters))]
    [ComVisible(true)]
    [Description("Contains parameters that influence operations that target a specific OPC item.")]
    [Guid("14C5FA83-225D-4606-9EF5-B8310659C232")]
#pragma warning disable CS0618 // Type or member is obsolete
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDATopicParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#pragma warning restore CS0618 // Type or member is obsolete
    [Instances(typeof(EasyDATopicParameters))]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public class EasyDATopicParameters : Parameters, _EasyDATopicParameters, ICloneable, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Contains the default value of the <c>AbandonIntervalMinimum</c> property.
        /// </summary>
        public const int DefaultAbandonIntervalMinimum = 50000;

        /// <summary>
        /// Contains the default value of the <c>AbandonRateMultiplier</c> property.
        /// </summary>
        public const float DefaultAbandonRateMultiplier = 5.0f;

        /// <summary>
        /// Contains the default value of the <c>ExactManualGroupMatch</c> property.
        /// </summary>
        public const bool DefaultExactManualGroupMatch = true;

        /// <summary>
        /// Contains the default value of the <c>FastestAutomaticUpdateRate</c> property.
        /// </summary>
        public const int DefaultFastestAutomaticUpdateRate = 50;

        /// <summary>
        /// Contains the default value of the <c>FastestManualUpdateRate</c> property.
        /// </summary>
        public const int DefaultFastestManualUpdateRate = 20;

        /// <summary>
        /// Contains the default value of the <c>HighestManualPercentDeadband</c> property.
        /// </summary>
        public const float DefaultHighestManualPercentDeadband = 100.0f;

        /// <summary>
        /// Contains the default value of the <c>LowestManualPercentDeadband</c> property.
        /// </summary>
        public const float DefaultLowestManualPercentDeadband = 0.0f;

        /// <summary>
        /// Contains the default value of the <c>SlowdownWeight</c> property.
        /// </summary>
        public const float DefaultSlowdownWeight = 1.0f;

        /// <summary>
        /// Contains the default value of the <c>SlowestAutomaticUpdateRate</c> property.
        /// </summary>
        public const int DefaultSlowestAutomaticUpdateRate = 30 * 60 * 1000; // 30 mins

        /// <summary>
        /// Contains the default value of the <c>SlowestManualUpdateRate</c> property.
        /// </summary>
        public const int DefaultSlowestManualUpdateRate = 24 * 60 * 60 * 1000; // 24 hours

        /// <summary>
        /// Contains the default value of the <c>SpeedupWeight</c> property.
        /// </summary>
        public const float DefaultSpeedupWeight = 2.0f;

        /// <summary>
        /// Contains the default value of the <c>TopicRetrialDelay</c> property.
        /// </summary>
        public const int DefaultTopicRetrialDelay = 60000; // 1 minute

        /// <summary>
        /// Contains the default value of the <c>UpdateRateNegativeHysteresis</c> property.
        /// </summary>
        public const float DefaultUpdateRateNegativeHysteresis = 29.0f;

        /// <summary>
        /// Contains the default value of the <c>UpdateRatePositiveHysteresis</c> property.
        /// </summary>
        public const float DefaultUpdateRatePositiveHysteresis = 67.0f;

        #endregion

        #region Instance Fields

        /// <summary>
        /// Like most fields below, this starts from its Default constant, so a new instance already
        /// holds the same values that the XML helpers receive as defaults.
        /// </summary>
        private int _abandonIntervalMinimum = DefaultAbandonIntervalMinimum;
        private float _abandonRateMultiplier = DefaultAbandonRateMultiplier;
        /// <summary>
        /// Hides the next field from debugger variable windows; the value is still visible through
        /// the ExactManualGroupMatch property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _exactManualGroupMatch = DefaultExactManualGroupMatch;
        private int _fastestAutomaticUpdateRate = DefaultFastestAutomaticUpdateRate;
        private int _fastestManualUpdateRate = DefaultFastestManualUpdateRate;
        private float _highestManualPercentDeadband = DefaultHighestManualPercentDeadband;
        /// <summary>
        /// Has no initializer; the C# default of 0.0f is the same as
        /// DefaultLowestManualPercentDeadband, so the starting value matches the constant anyway.
        /// </summary>
        private float _lowestManualPercentDeadband;
        private float _slowdownWeight = DefaultSlowdownWeight;
        /// <summary>
        /// Starts at 30 * 60 * 1000 = 1,800,000 milliseconds.
        /// </summary>
        private int _slowestAutomaticUpdateRate = DefaultSlowestAutomaticUpdateRate;
        /// <summary>
        /// Starts at 24 * 60 * 60 * 1000 = 86,400,000 milliseconds, about 4% of Int32.MaxValue
        /// (2,147,483,647), so the constant expression does not overflow.
        /// </summary>
        private int _slowestManualUpdateRate = DefaultSlowestManualUpdateRate;
        private float _speedupWeight = DefaultSpeedupWeight;
        private int _topicRetrialDelay = DefaultTopicRetrialDelay;
        /// <summary>
        /// This field and the next are percentages; their defaults of 29.0 and 67.0 lie inside the
        /// 0.0 to 100.0 range that ObjectInvariant states for both.
        /// </summary>
        private float _updateRateNegativeHysteresis = DefaultUpdateRateNegativeHysteresis;
        private float _updateRatePositiveHysteresis = DefaultUpdateRatePositiveHysteresis;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor. Initializes a new instance of the <see cref="EasyDATopicParameters"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDATopicParameters()
        {
        }

        /// <summary>
        /// Copy constructor. Initializes a new instance of the <see cref="EasyDATopicParameters"/> class.
        /// </summary>
        /// <param name="topicParameters">
        /// An instance of <see cref="EasyDATopicParameters"/> to copy from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDATopicParameters([NotNull] EasyDATopicParameters topicParameters)
        {
            // The source is checked for null before the CopyTo call below dereferences it.
            ContractUtils.RequiresNotNull(topicParameters, "topicParameters");

            // Field initializers have already set every default, so CopyTo's setters store and
            // announce only values that differ. No handler can be attached yet, but a derived
            // class's OnPropertyChanged override would run here before that derived constructor's
            // body. Only the fourteen values declared in this class are copied.
            topicParameters.CopyTo(this);
        }

        /// <summary>
        /// Deserialization constructor. Initializes a new instance of the <see cref="EasyDATopicParameters"/> class.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDATopicParameters([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            // Field initializers have already set every default before this point; the reads below
            // overwrite all fourteen of them.
            ContractUtils.RequiresNotNull(info, "info");
            // Each key must match the name GetObjectData adds. SerializationInfo looks values up
            // by name, so the reads need not follow the write order. A name that is absent makes
            // the Get call throw SerializationException.
            _topicRetrialDelay = info.GetInt32("TopicRetrialDelay");
            _updateRateNegativeHysteresis = info.GetSingle("UpdateRateNegativeHysteresis");
            _updateRatePositiveHysteresis = info.GetSingle("UpdateRatePositiveHysteresis");
            // These assignments go straight to the fields and bypass the setters, so
            // deserialization raises no PropertyChanged.
            _abandonIntervalMinimum = info.GetInt32("AbandonIntervalMinimum");
            _abandonRateMultiplier = info.GetSingle("AbandonRateMultiplier");
            _speedupWeight = info.GetSingle("SpeedupWeight");
            _slowdownWeight = info.GetSingle("SlowdownWeight");
            _fastestAutomaticUpdateRate = info.GetInt32("FastestAutomaticUpdateRate");
            _slowestAutomaticUpdateRate = info.GetInt32("SlowestAutomaticUpdateRate");
            _fastestManualUpdateRate = info.GetInt32("FastestManualUpdateRate");
            _slowestManualUpdateRate = info.GetInt32("SlowestManualUpdateRate");
            _lowestManualPercentDeadband = info.GetSingle("LowestManualPercentDeadband");
            _highestManualPercentDeadband = info.GetSingle("HighestManualPercentDeadband");
            _exactManualGroupMatch = info.GetBoolean("ExactManualGroupMatch");
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Gets the default parameters instance.
        /// </summary>
        [NotNull]
        public static EasyDATopicParameters Default
        {
            // Builds a new instance on every read, so a caller can change the returned object
            // without affecting later reads of Default.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDATopicParameters>();
                // ReSharper disable once ArrangeStaticMemberQualifier
                return new EasyDATopicParameters();
            }
        }

        #endregion

        #region Object's Public Methods

        /// <summary>
        /// Retrieves a value indicating whether two instances of <see cref="EasyDATopicParameters"/> class are equal.
        /// </summary>
        /// <param name="topicParameters1">
        /// An instance of <see cref="EasyDATopicParameters"/> to compare.
        /// </param>
        /// <param name="topicParameters2">
        /// Another instance of <see cref="EasyDATopicParameters"/> to compare.
        /// </param>
        /// <returns>
        /// <b>True</b> if both instances are equal; <b>false</b> if they are not equal.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyDATopicParameters topicParameters1, [CanBeNull] EasyDATopicParameters topicParameters2)
        {
#pragma warning disable 252, 253
            // A reference match covers both the same instance and two nulls. The object casts keep
            // this comparison from calling this operator again recursively.
            if ((object)topicParameters1 == (object)topicParameters2) // Only reference equality here
                return true;
#pragma warning restore 252, 253
            // After the reference test, at most one side can be null. For example, (null, x)
            // returns false here without calling Equals on a null.
            if ((object)topicParameters1 == null || (object)topicParameters2 == null)
                return false;

            // Dispatches to the virtual Equals(object), which also requires both runtime types to
            // be identical.
            return topicParameters1.Equals(topicParameters2);
        }

        /// <summary>
        /// Retrieves a value indicating whether two instances of <see cref="EasyDATopicParameters"/> class are different.
        /// </summary>
        /// <param name="topicParameters1">
        /// An instance of <see cref="EasyDATopicParameters"/> to compare.
        /// </param>
        /// <param name="topicParameters2">
        /// Another instance of <see cref="EasyDATopicParameters"/> to compare.
        /// </param>
        /// <returns>
        /// <b>True</b> if the instances are different; <b>false</b> if they are equal.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyDATopicParameters topicParameters1, [CanBeNull] EasyDATopicParameters topicParameters2)
        {
            // Defined as the negation of ==, so both operators agree in every case, including
            // nulls.
            return !(topicParameters1 == topicParameters2);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Topic retrial delay. Number of milliseconds.
        /// </summary>
        [DataMember, DefaultValue(DefaultTopicRetrialDelay)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [Description("Topic retrial delay. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int TopicRetrialDelay
        {
            // Milliseconds. ObjectInvariant expects zero or more, and the attributes above list -1
            // and Int32.MinValue as invalid.
            get { return _topicRetrialDelay; }
            set
            {
                // An equal value returns before any change, so assigning the current value raises
                // no PropertyChanged. CopyTo and ReadXmlElement therefore notify only for values
                // that actually differ.
                if (value == _topicRetrialDelay)
                    return;
                // The field is written before the event is raised, so a handler that reads the
                // property sees the new value.
                _topicRetrialDelay = value;
                // CallerMemberName supplies "TopicRetrialDelay" as the name, so the event always
                // names the property being set without a string literal here.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Hysteresis for negative update rate changes. In percent, between 0.0 and 100.0.
        /// </summary>
        [DataMember, DefaultValue(DefaultUpdateRateNegativeHysteresis)]
        [InvalidValue(-1F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1E-45F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(100.001F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0.0F)]
        [ValidValue(1E-45F)]
        [ValidValue(0.001F)]
        [ValidValue(55.5555F)]
        [ValidValue(99.9999F)]
        [ValidValue(100.0F)]
        [Description("Hysteresis for negative update rate changes. In percent, between 0.0 and 100.0.")]
        public float UpdateRateNegativeHysteresis
        {
            // A percentage that ObjectInvariant expects to stay within 0.0 to 100.0 inclusive. The
            // attribute lists mark values such as 100.001, infinities and NaN as out of range.
            get { return _updateRateNegativeHysteresis; }
            set
            {
                // Float equality here is exact. NaN never equals itself, so assigning NaN while
                // NaN is already stored still takes the change path and raises the event.
                if (value == _updateRateNegativeHysteresis)
                    return;
                _updateRateNegativeHysteresis = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Hysteresis for positive update rate changes. In percent, between 0.0 and 100.0.
        /// </summary>
        [DataMember, DefaultValue(DefaultUpdateRatePositiveHysteresis)]
        [InvalidValue(-1F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1E-45F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(100.001F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0.0F)]
        [ValidValue(1E-45F)]
        [ValidValue(0.001F)]
        [ValidValue(55.5555F)]
        [ValidValue(99.9999F)]
        [ValidValue(100.0F)]
        [Description("Hysteresis for positive update rate changes. In percent, between 0.0 and 100.0.")]
        public float UpdateRatePositiveHysteresis
        {
            // Has the same 0.0 to 100.0 percent range as the negative hysteresis. The two are
            // stored, copied and compared independently.
            get { return _updateRatePositiveHysteresis; }
            set
            {
                // -0.0f and 0.0f compare equal, so switching between them stores nothing and
                // raises no event.
                if (value == _updateRatePositiveHysteresis)
                    return;
                _updateRatePositiveHysteresis = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Abandon interval minimum. Number of milliseconds.
        /// </summary>
        [DataMember, DefaultValue(DefaultAbandonIntervalMinimum)]
        [InvalidValue(-2147483648, typeof(ArgumentException))]
        [InvalidValue(-4444, typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [Description("Abandon interval minimum. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int AbandonIntervalMinimum
        {
            // Milliseconds. Unlike the four update rates, which use IsNonzeroTimeout,
            // ObjectInvariant checks this with TimeoutUtilities.IsValidTimeout, and the attribute
            // list accepts 0 as well as -1.
            get { return _abandonIntervalMinimum; }
            set
            {
                if (value == _abandonIntervalMinimum)
                    return;
                _abandonIntervalMinimum = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Abandon rate multiplier. Must be greater than or equal to 1.0.
        /// </summary>
        [DataMember, DefaultValue(DefaultAbandonRateMultiplier)]
        [InvalidValue(-1F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0.99999F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1.0F)]
        [ValidValue(100.0F)]
        [ValidValue(222222F)]
        [ValidValue(3.4028235E+38F)]
        [Description("Abandon rate multiplier. Must be greater than or equal to 1.0.")]
        public float AbandonRateMultiplier
        {
            // ObjectInvariant keeps this multiplier at 1.0 or more. For example, 0.99999 is listed
            // as invalid while 1.0 is the smallest listed valid value.
            get { return _abandonRateMultiplier; }
            set
            {
                if (value == _abandonRateMultiplier)
                    return;
                _abandonRateMultiplier = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Speed-up weight. Must be greater than or equal to 0.0.
        /// </summary>
        [DataMember, DefaultValue(DefaultSpeedupWeight)]
        [InvalidValue(-1F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1E-45F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1E-45F)]
        [ValidValue(100.0F)]
        [ValidValue(222222F)]
        [ValidValue(3.4028235E+38F)]
        [ValidValue(0.0F)] // (slightly odd) means not caring at all about the magnitude of the rate change
        [Description("Speed-up weight. Must be greater than or equal to 0.0.")]
        public float SpeedupWeight
        {
            // ObjectInvariant requires 0.0 or more. The largest finite float is listed as valid,
            // while positive infinity and NaN are not.
            get { return _speedupWeight; }
            set
            {
                if (value == _speedupWeight)
                    return;
                _speedupWeight = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Slow-down weight. Must be greater than or equal to 0.0.
        /// </summary>
        [DataMember, DefaultValue(DefaultSlowdownWeight)]
        [InvalidValue(-1F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1E-45F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1E-45F)]
        [ValidValue(100.0F)]
        [ValidValue(222222F)]
        [ValidValue(3.4028235E+38F)]
        [ValidValue(0.0F)] // (slightly odd) means not caring at all about the magnitude of the rate change
        [Description("Slow-down weight. Must be greater than or equal to 0.0.")]
        public float SlowdownWeight
        {
            // Kept apart from SpeedupWeight, with a default of 1.0 against 2.0; both share the
            // same zero-or-more invariant.
            get { return _slowdownWeight; }
            set
            {
                if (value == _slowdownWeight)
                    return;
                _slowdownWeight = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Fastest automatic update rate. Number of milliseconds.
        /// </summary>
        [DataMember, DefaultValue(DefaultFastestAutomaticUpdateRate)]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [Description("Fastest automatic update rate. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int FastestAutomaticUpdateRate
        {
            // Milliseconds. ObjectInvariant checks it with IsNonzeroTimeout, and the attributes
            // list 0 as invalid and -1 as valid.
            get { return _fastestAutomaticUpdateRate; }
            set
            {
                if (value == _fastestAutomaticUpdateRate)
                    return;
                _fastestAutomaticUpdateRate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Slowest automatic update rate. Number of milliseconds.
        /// </summary>
        [DataMember, DefaultValue(DefaultSlowestAutomaticUpdateRate)]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [Description("Slowest automatic update rate. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int SlowestAutomaticUpdateRate
        {
            // The default of 1,800,000 ms is 36,000 times the fastest automatic default of 50 ms.
            get { return _slowestAutomaticUpdateRate; }
            set
            {
                if (value == _slowestAutomaticUpdateRate)
                    return;
                _slowestAutomaticUpdateRate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fastest manual update rate. Number of milliseconds.
        /// </summary>
        [DataMember, DefaultValue(DefaultFastestManualUpdateRate)]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [Description("Fastest manual update rate. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int FastestManualUpdateRate
        {
            // The manual bounds are separate from the automatic ones: the default is 20 ms here
            // against 50 ms for FastestAutomaticUpdateRate.
            get { return _fastestManualUpdateRate; }
            set
            {
                if (value == _fastestManualUpdateRate)
                    return;
                _fastestManualUpdateRate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Slowest manual update rate. Number of milliseconds.
        /// </summary>
        [DataMember, DefaultValue(DefaultSlowestManualUpdateRate)]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [Description("Slowest manual update rate. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int SlowestManualUpdateRate
        {
            // Defaults to 86,400,000 ms. Like the other three rates, ObjectInvariant checks it
            // with IsNonzeroTimeout.
            get { return _slowestManualUpdateRate; }
            set
            {
                if (value == _slowestManualUpdateRate)
                    return;
                _slowestManualUpdateRate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// If your application specifies a percent deadband that is lower than the value
        /// of this property, the value of this property will be used instead.
        /// </summary>
        [DataMember, DefaultValue(DefaultLowestManualPercentDeadband)]
        [InvalidValue(-1F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1E-45F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(100.001F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0.0F)]
        [ValidValue(1E-45F)]
        [ValidValue(0.001F)]
        [ValidValue(55.5555F)]
        [ValidValue(99.9999F)]
        [ValidValue(100.0F)]
        [Description("If your application specifies a percent deadband that is lower than the value of this property, the value of this property will be used instead.")]
        public float LowestManualPercentDeadband
        {
            // The lower manual deadband bound, 0.0 by default, must stay inside the 0.0 to 100.0
            // range that ObjectInvariant states.
            get { return _lowestManualPercentDeadband; }
            set
            {
                if (value == _lowestManualPercentDeadband)
                    return;
                _lowestManualPercentDeadband = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// If your application specifies a percent deadband that is higher than the value
        /// of this property, the value of this property will be used instead.
        /// </summary>
        [DataMember, DefaultValue(DefaultHighestManualPercentDeadband)]
        [InvalidValue(-1F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1E-45F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(100.001F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(3.4028235E+38F, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0.0F)]
        [ValidValue(1E-45F)]
        [ValidValue(0.001F)]
        [ValidValue(55.5555F)]
        [ValidValue(99.9999F)]
        [ValidValue(100.0F)]
        [Description("If your application specifies a percent deadband that is higher than the value of this property, the value of this property will be used instead.")]
        public float HighestManualPercentDeadband
        {
            // The upper counterpart, 100.0 by default, so the default pair of 0.0 and 100.0 spans
            // the whole percent range.
            get { return _highestManualPercentDeadband; }
            set
            {
                if (value == _highestManualPercentDeadband)
                    return;
                _highestManualPercentDeadband = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// When this setting is on, explicit item subscriptions
        /// honor the requested update rate precisely
        /// (without attempting to merge the neighboring rates into "buckets").
        /// </summary>
        [DataMember, DefaultValue(DefaultExactManualGroupMatch)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Description("When this setting is on, explicit item subscriptions honor the requested update rate precisely (without attempting to merge the neighboring rates into \"buckets\").")]
        public bool ExactManualGroupMatch
        {
            // A plain Boolean with no range rule; the setter still skips unchanged values like the
            // others.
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

        #region ICloneable Members

        /// <summary>
        /// An explicit implementation, so this Clone is reachable only through an ICloneable
        /// reference; it returns a new instance built by the copy constructor.
        /// </summary>
        object ICloneable.Clone()
        {
            // Inside the class the explicit interface member cannot be called by simple name, so
            // this resolves to the private typed Clone rather than recursing.
            return Clone();
        }

        #endregion

        #region INotifyPropertyChanged Implementation

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        // ReSharper disable once InconsistentNaming
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"><c>SerializationInfo</c> to populate with data.</param>
        /// <param name="context"><c>StreamingContext</c> that specifies the destination for this serialization.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "context");

            // The base class adds its own entries first. AddValue throws on a duplicate name, so
            // the keys below must not repeat any base key, and each must match a read in the
            // deserialization constructor.
            base.GetObjectData(info, context);
            // Values are taken through the properties, which return the fields unchanged, so what
            // is stored matches what the constructor later assigns straight back to the fields.
            info.AddValue("TopicRetrialDelay", TopicRetrialDelay);
            info.AddValue("UpdateRateNegativeHysteresis", UpdateRateNegativeHysteresis);
            info.AddValue("UpdateRatePositiveHysteresis", UpdateRatePositiveHysteresis);
            info.AddValue("AbandonIntervalMinimum", AbandonIntervalMinimum);
            info.AddValue("AbandonRateMultiplier", AbandonRateMultiplier);
            info.AddValue("SpeedupWeight", SpeedupWeight);
            info.AddValue("SlowdownWeight", SlowdownWeight);
            info.AddValue("FastestAutomaticUpdateRate", FastestAutomaticUpdateRate);
            info.AddValue("SlowestAutomaticUpdateRate", SlowestAutomaticUpdateRate);
            info.AddValue("FastestManualUpdateRate", FastestManualUpdateRate);
            info.AddValue("SlowestManualUpdateRate", SlowestManualUpdateRate);
            info.AddValue("LowestManualPercentDeadband", LowestManualPercentDeadband);
            info.AddValue("HighestManualPercentDeadband", HighestManualPercentDeadband);
            info.AddValue("ExactManualGroupMatch", ExactManualGroupMatch);
        }

        #endregion

        #region Virtual Member Stubs

        /// <summary>
        /// Forwards to the base class's _Parameters implementation, so the COM-visible interface
        /// reports the same display text as the base.
        /// </summary>
        [NotNull]
        string _EasyDATopicParameters.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ((_Parameters)this).DisplayString;
            }
        }

        /// <summary>
        /// Both the getter and the setter delegate to _Parameters, so the name lives in base state
        /// and this class keeps no storage of its own for it.
        /// </summary>
        [NotNull]
        string _EasyDATopicParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// Exposes the runtime type to COM callers. base.GetType() is object.GetType, which returns
        /// the actual, possibly derived, type rather than this class.
        /// </summary>
        Type _EasyDATopicParameters.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Public or Protected Methods

        /// <summary>
        /// Copies all parameter values of this instance to the specified target instance.
        /// </summary>
        /// <param name="target">The instance to copy to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDATopicParameters target)
        {
            // The null check comes before any assignment to the target.
            ContractUtils.RequiresNotNull(target, "target");

            // Assigns through the target's setters, so the target raises PropertyChanged once for
            // each differing value, in this alphabetical order. For example, copying onto a
            // default instance whose only difference is TopicRetrialDelay raises one event. Values
            // held by the base class are not part of this copy.
            target.AbandonIntervalMinimum = AbandonIntervalMinimum;
            target.AbandonRateMultiplier = AbandonRateMultiplier;
            target.ExactManualGroupMatch = ExactManualGroupMatch;
            target.FastestAutomaticUpdateRate = FastestAutomaticUpdateRate;
            target.FastestManualUpdateRate = FastestManualUpdateRate;
            target.HighestManualPercentDeadband = HighestManualPercentDeadband;
            target.LowestManualPercentDeadband = LowestManualPercentDeadband;
            target.SlowdownWeight = SlowdownWeight;
            target.SlowestAutomaticUpdateRate = SlowestAutomaticUpdateRate;
            target.SlowestManualUpdateRate = SlowestManualUpdateRate;
            target.SpeedupWeight = SpeedupWeight;
            target.TopicRetrialDelay = TopicRetrialDelay;
            target.UpdateRateNegativeHysteresis = UpdateRateNegativeHysteresis;
            target.UpdateRatePositiveHysteresis = UpdateRatePositiveHysteresis;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        public override bool Equals(object obj)
        {
            // Requires identical runtime types, so a derived-class instance never equals a plain
            // EasyDATopicParameters even with matching values. This keeps a.Equals(b) and
            // b.Equals(a) in agreement.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            // The cast cannot fail after the type check above.
            var topicParameters = (EasyDATopicParameters)obj;
            // Overload resolution picks the protected typed Equals, which does the value
            // comparison.
            return Equals(topicParameters);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyDATopicParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Compares all fourteen values with exact == and stops at the first mismatch. Float
            // fields use IEEE comparison, so 0.0 and -0.0 match and NaN matches nothing. Values
            // held by the base class are not compared.
            return
                (AbandonIntervalMinimum == other.AbandonIntervalMinimum) &&
                (AbandonRateMultiplier == other.AbandonRateMultiplier) &&
                (ExactManualGroupMatch == other.ExactManualGroupMatch) &&
                (FastestAutomaticUpdateRate == other.FastestAutomaticUpdateRate) &&
                (FastestManualUpdateRate == other.FastestManualUpdateRate) &&
                (HighestManualPercentDeadband == other.HighestManualPercentDeadband) &&
                (LowestManualPercentDeadband == other.LowestManualPercentDeadband) &&
                (SlowdownWeight == other.SlowdownWeight) &&
                (SlowestAutomaticUpdateRate == other.SlowestAutomaticUpdateRate) &&
                (SlowestManualUpdateRate == other.SlowestManualUpdateRate) &&
                (SpeedupWeight == other.SpeedupWeight) &&
                (TopicRetrialDelay == other.TopicRetrialDelay) &&
                (UpdateRateNegativeHysteresis == other.UpdateRateNegativeHysteresis) &&
                (UpdateRatePositiveHysteresis == other.UpdateRatePositiveHysteresis);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="GetHashCode"/> is suitable for use in
        /// hashing algorithms and data structures like a hash table.
        /// </summary>
        public override int GetHashCode()
        {
            // XORs the fourteen hashes. Int32 hashes are the values themselves, so swapping values
            // between two int fields leaves the hash unchanged; for example, 50 ^ 20 = 38
            // whichever rate field holds which. The trailing ^ 0 has no effect. Every value is
            // mutable, so changing a property changes the hash, and an instance used as a
            // dictionary key must not be modified.
            return
                AbandonIntervalMinimum.GetHashCode() ^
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
                0;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">A value that identifies the property that was changed.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The delegate is copied to a local before the test, so a handler removed on another
            // thread between the test and the call cannot cause a null invocation. The method is
            // virtual, so a derived class can intercept every setter's notification.
            var handler = PropertyChanged;
            // ReSharper disable once UseNullPropagation OldCSharp
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// <b>ReadXmlElement</b> is a typical supporting member of <see cref="IXmlSerializable"/> interface.
        /// </summary>
        /// <param name="reader"><see cref="XmlReader"/> to read from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // The base class reads its elements first, matching WriteXmlElement, which writes the
            // base elements before these.
            base.ReadXmlElement(reader);
            // Reads follow the same alphabetical order that WriteXmlElement writes, and an
            // XmlReader moves forward only, so both lists must change together when a property is
            // added. The last argument is the same Default constant the writer passes for that
            // element.
            AbandonIntervalMinimum = reader.ReadElementContentAsIntWithDefault("AbandonIntervalMinimum", XmlNs, DefaultAbandonIntervalMinimum);
            // Each value is assigned through its setter, so reading raises PropertyChanged for
            // every value that differs from the current one.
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

        /// <summary>
        /// <b>WriteXmlElement</b> is a typical supporting member of <see cref="IXmlSerializable"/> interface.
        /// </summary>
        /// <param name="writer"><see cref="XmlWriter"/> to write to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            // Base elements go out first, which the read side expects.
            base.WriteXmlElement(writer);
            // Each call passes the current value together with its Default constant; the same
            // constant appears on the matching line in ReadXmlElement.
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

        #region Private or Internal Methods

        /// <summary>
        /// Reader and writer share this namespace, so both sides name elements in the same
        /// namespace; the value is derived by ObjectUtilities from this object.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        /// <summary>
        /// Backs ICloneable.Clone. The copy constructor yields a separate instance carrying the
        /// fourteen values, and the new instance starts with no PropertyChanged subscribers.
        /// </summary>
        [NotNull]
        private EasyDATopicParameters Clone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDATopicParameters>();
            return new EasyDATopicParameters(this);
        }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// States a range for every field except the Boolean _exactManualGroupMatch. The
        /// ContractInvariantMethod attribute marks it for the Code Contracts tooling, and nothing
        /// in this class calls it directly.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The abandon interval uses IsValidTimeout, while the four update rates below use
            // IsNonzeroTimeout. This matches the attributes, which list 0 as valid here but
            // invalid for the rates.
            Contract.Invariant(TimeoutUtilities.IsValidTimeout(_abandonIntervalMinimum));
            // The floor is inclusive: 1.0 passes and 0.99999 fails.
            Contract.Invariant(_abandonRateMultiplier >= 1.0f);
            Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_fastestAutomaticUpdateRate));
            Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_fastestManualUpdateRate));
            Contract.Invariant((0.0f <= _highestManualPercentDeadband) && (_highestManualPercentDeadband <= 100.0f));
            Contract.Invariant((0.0f <= _lowestManualPercentDeadband) && (_lowestManualPercentDeadband <= 100.0f));
            // Weights may be zero but not negative. NaN also fails, because any comparison with
            // NaN is false.
            Contract.Invariant(_slowdownWeight >= 0.0f);
            Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_slowestAutomaticUpdateRate));
            Contract.Invariant(TimeoutUtilities.IsNonzeroTimeout(_slowestManualUpdateRate));
            Contract.Invariant(_speedupWeight >= 0.0f);
            // A zero retrial delay is allowed; only negative values break this rule.
            Contract.Invariant(_topicRetrialDelay >= 0);
            // This is the same closed 0.0 to 100.0 check used for the deadbands; for example,
            // 100.0 passes and 100.001 fails.
            Contract.Invariant((0.0f <= _updateRateNegativeHysteresis) && (_updateRateNegativeHysteresis <= 100.0f));
            Contract.Invariant((0.0f <= _updateRatePositiveHysteresis) && (_updateRatePositiveHysteresis <= 100.0f));
        }
        #endregion
    }

    #endregion
}
