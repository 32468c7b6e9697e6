/*
 * Holds fourteen tuning values for an OPC-DA auto-subscribing client and carries them through COM,
 * designer property grids, binary serialization and XML. Each value starts at its Default constant
 * through a field initializer. Later writes from callers, the serialization constructor and
 * ReadXmlElement all pass through property setters that throw on out-of-range input, while the
 * copy constructor, which Clone uses, copies fields that were already checked. Equality compares
 * the base state and all fourteen values, and hashing uses a subset of them. GetObjectData and
 * WriteXmlElement produce what the serialization constructor and ReadXmlElement read back, keyed
 * by name and by element order respectively.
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
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.Optimization.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Optimization
{
    // ReSharper disable once ArrangeMissingOrIncorrectTypeMemberModifiersOrder
    /// <summary>
    ///   Contains parameters for OPC-DA auto-subscribing client.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("917424E6-8F8B-4583-A262-487DB5857892")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAAutoSubscribingParameters))]
    [Description("Contains parameters for OPC-DA auto-subscribing client.")]
    [DisplayName("OPC-DA Auto-Subscribing Parameters")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(DAAutoSubscribingParameters))]
    public class DAAutoSubscribingParameters : Parameters, _DAAutoSubscribingParameters
    {
        #region Public constants

        /// <summary>
        ///   Default value for the AbandonIntervalMinimum property.
        /// </summary>
        public const int DefaultAbandonIntervalMinimum = 50000;
        /// <summary>
        ///   Default value for the AbandonRateMultiplier property.
        /// </summary>
        public const float DefaultAbandonRateMultiplier = 5.0F;
        /// <summary>
        ///   Default value for the AutoAdjustmentPeriod property.
        /// </summary>
        public const int DefaultAutoAdjustmentPeriod = 500;
        /// <summary>
        ///   Default value for the FastestAutomaticUpdateRate property.
        /// </summary>
        public const int DefaultFastestAutomaticUpdateRate = 50;
        /// <summary>
        ///   Default value for the MaximumEffectiveValueAge property.
        /// </summary>
        public const int DefaultMaximumEffectiveValueAge = 86400000;
        /// <summary>
        ///   Default value for the MinimumEffectiveValueAge property.
        /// </summary>
        public const int DefaultMinimumEffectiveValueAge = 100;
        /// <summary>
        ///   Default value for the ReadIntervalAggregateMinimumValues property.
        /// </summary>
        public const int DefaultReadIntervalAggregateMinimumValues = 5;
        /// <summary>
        ///   Default value for the ReadIntervalAggregateWindowSize property.
        /// </summary>
        public const int DefaultReadIntervalAggregateWindowSize = 10;
        /// <summary>
        ///   Default value for the RequestedUpdateRateFactor property.
        /// </summary>
        public const float DefaultRequestedUpdateRateFactor = 0.9F;
        /// <summary>
        ///   Default value for the SlowestAutomaticUpdateRate property.
        /// </summary>
        public const int DefaultSlowestAutomaticUpdateRate = 1800000;
        /// <summary>
        ///   Default value for the UpdateRateNegativeHysteresis property.
        /// </summary>
        public const float DefaultUpdateRateNegativeHysteresis = 29.0F;
        /// <summary>
        ///   Default value for the UpdateRatePositiveHysteresis property.
        /// </summary>
        public const float DefaultUpdateRatePositiveHysteresis = 67.0F;
        /// <summary>
        ///   Default value for the ValueAgeAggregateMinimumValues property.
        /// </summary>
        public const int DefaultValueAgeAggregateMinimumValues = 5;
        /// <summary>
        ///   Default value for the ValueAgeAggregateWindowSize property.
        /// </summary>
        public const int DefaultValueAgeAggregateWindowSize = 10;

        #endregion

        #region Public fields
        #endregion

        #region Public constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="DAAutoSubscribingParameters"/> class.
        /// </summary>
        public DAAutoSubscribingParameters()
        {
        }

        /// <summary>
        ///   Copy constructor. Uses another <see cref="DAAutoSubscribingParameters"/> instance to initialize
        ///   the new instance.
        /// </summary>
        /// <param name="autoSubscribingParameters">Another object to copy the value from.</param>
        public DAAutoSubscribingParameters([NotNull] DAAutoSubscribingParameters autoSubscribingParameters)
        : base(Always.PassThroughNonNull(autoSubscribingParameters, nameof(autoSubscribingParameters)))
        {
            // Copy all values from the original DAAutoSubscribingParameters object
            _abandonIntervalMinimum = autoSubscribingParameters.AbandonIntervalMinimum;
            // Fields are written directly rather than through the setters. The source's getters
            // return values that its own setters or field initializers already accepted, so
            // checking them again could not fail. The base constructor has already copied the
            // base-class state by this point.
            _abandonRateMultiplier = autoSubscribingParameters.AbandonRateMultiplier;
            _autoAdjustmentPeriod = autoSubscribingParameters.AutoAdjustmentPeriod;
            _fastestAutomaticUpdateRate = autoSubscribingParameters.FastestAutomaticUpdateRate;
            _maximumEffectiveValueAge = autoSubscribingParameters.MaximumEffectiveValueAge;
            _minimumEffectiveValueAge = autoSubscribingParameters.MinimumEffectiveValueAge;
            _readIntervalAggregateMinimumValues = autoSubscribingParameters.ReadIntervalAggregateMinimumValues;
            _readIntervalAggregateWindowSize = autoSubscribingParameters.ReadIntervalAggregateWindowSize;
            _requestedUpdateRateFactor = autoSubscribingParameters.RequestedUpdateRateFactor;
            _slowestAutomaticUpdateRate = autoSubscribingParameters.SlowestAutomaticUpdateRate;
            _updateRateNegativeHysteresis = autoSubscribingParameters.UpdateRateNegativeHysteresis;
            _updateRatePositiveHysteresis = autoSubscribingParameters.UpdateRatePositiveHysteresis;
            _valueAgeAggregateMinimumValues = autoSubscribingParameters.ValueAgeAggregateMinimumValues;
            // All fourteen backing fields are copied here. A property added to the class must be
            // copied here too, or a clone keeps the default for it and compares unequal to its
            // source through Equals.
            _valueAgeAggregateWindowSize = autoSubscribingParameters.ValueAgeAggregateWindowSize;
        }

        /// <summary>
        ///   Serialization constructor.
        /// </summary>
        /// <remarks>
        ///   Serialization code requires this in a non-public class.
        ///   It needs to call the corresponding constructor of base class(es).
        /// </remarks>
        protected DAAutoSubscribingParameters(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reads the values back under the same key names GetObjectData writes.
            // SerializationInfo.GetInt32 and GetSingle throw a SerializationException when a key
            // is missing, so a stream lacking any of these keys cannot be loaded. Values go
            // through the setters, so a stream holding, say, FastestAutomaticUpdateRate 0 throws
            // instead of storing it.
            AbandonIntervalMinimum = info.GetInt32("AbandonIntervalMinimum");
            // The four float properties are read with GetSingle, matching the float values
            // GetObjectData stores. The setter then rejects NaN and infinities, so a stored NaN
            // fails here.
            AbandonRateMultiplier = info.GetSingle("AbandonRateMultiplier");
            AutoAdjustmentPeriod = info.GetInt32("AutoAdjustmentPeriod");
            FastestAutomaticUpdateRate = info.GetInt32("FastestAutomaticUpdateRate");
            MaximumEffectiveValueAge = info.GetInt32("MaximumEffectiveValueAge");
            MinimumEffectiveValueAge = info.GetInt32("MinimumEffectiveValueAge");
            ReadIntervalAggregateMinimumValues = info.GetInt32("ReadIntervalAggregateMinimumValues");
            ReadIntervalAggregateWindowSize = info.GetInt32("ReadIntervalAggregateWindowSize");
            RequestedUpdateRateFactor = info.GetSingle("RequestedUpdateRateFactor");
            SlowestAutomaticUpdateRate = info.GetInt32("SlowestAutomaticUpdateRate");
            UpdateRateNegativeHysteresis = info.GetSingle("UpdateRateNegativeHysteresis");
            UpdateRatePositiveHysteresis = info.GetSingle("UpdateRatePositiveHysteresis");
            ValueAgeAggregateMinimumValues = info.GetInt32("ValueAgeAggregateMinimumValues");
            // Assignment order does not matter here because no setter reads another property, so
            // each value is checked on its own.
            ValueAgeAggregateWindowSize = info.GetInt32("ValueAgeAggregateWindowSize");
        }

        #endregion

        #region Public static properties

        /// <summary>
        ///   Get the default value for the <see cref="DAAutoSubscribingParameters" /> class.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAAutoSubscribingParameters Default => new DAAutoSubscribingParameters();

        #endregion

        #region Public static methods

        /// <summary>
        ///   Test for equality between the first and the second instance.
        /// </summary>
        public static bool operator ==([CanBeNull] DAAutoSubscribingParameters first, [CanBeNull] DAAutoSubscribingParameters second)
        {
            // Covers both arguments being the same instance and both being null, so two null
            // references compare equal without calling Equals.
            if (ReferenceEquals(first, second))
                return true;
            // Exactly one side is null at this point, since the both-null case already returned; a
            // null and a non-null instance are never equal.
            if ((first is null) || (second is null))
                return false;
            // Both are non-null here. The static type of second selects the typed Equals overload,
            // which compares the base state and all fourteen values.
            return first.Equals(second);
        }

        /// <summary>
        ///   Test for inequality between the first and the second instance.
        /// </summary>
        public static bool operator !=([CanBeNull] DAAutoSubscribingParameters first, [CanBeNull] DAAutoSubscribingParameters second)
        {
            // Defined as the negation of ==, so the null rules above carry over: null != null is
            // false, and null != instance is true.
            return !(first == second);
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Backing fields are hidden from the debugger so that only the property appears in watch
        /// windows. Each initializer sets the matching Default constant, which is how the
        /// parameterless constructor and the static Default property produce default values without
        /// code of their own. The same constant feeds the DefaultValue attribute and the XML
        /// writer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _abandonIntervalMinimum = DefaultAbandonIntervalMinimum;

        /// <summary>
        ///   Gets or sets the AbandonIntervalMinimum property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultAbandonIntervalMinimum)]
        [Description("Abandon interval minimum. Number of milliseconds.")]
        [DisplayName("Abandon Interval Minimum")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(int.MinValue, typeof(ArgumentException))]
        [InvalidValue(-4444, typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(-1, Int32.MaxValue)]
        public int AbandonIntervalMinimum
        {
            // Returns the stored value unchanged. The default is 50000, which by the property's
            // description is 50 seconds.
            get => _abandonIntervalMinimum;
            // The Throws attribute declares ArgumentOutOfRangeException for this setter, while the
            // InvalidValue attributes above list ArgumentException for the rejected test values.
            // The former derives from the latter, so both describe the same failure.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // The range is decided by TimeoutUtilities.IsValidTimeout rather than by a local
                // comparison. The test attributes on this property list -1, 0 and int.MaxValue as
                // accepted and -4444 and int.MinValue as rejected, so a changed check has to keep
                // those cases behaving the same.
                Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
                // Stored only after the check has passed, so a rejected value leaves the previous
                // one in place.
                _abandonIntervalMinimum = value;
            }
        }

        /// <summary>
        /// The default is 5.0. Unlike the integer fields this one is a float, so its test in Equals
        /// is an exact binary comparison.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float _abandonRateMultiplier = DefaultAbandonRateMultiplier;

        /// <summary>
        ///   Gets or sets the AbandonRateMultiplier property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultAbandonRateMultiplier)]
        [Description("Abandon rate multiplier. Must be greater than or equal to 1.0.")]
        [DisplayName("Abandon Rate Multiplier")]
        [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0.99999f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1.0f)]
        [ValidValue(100.0f)]
        [ValidValue(222222.0f)]
        [ValidValue(float.MaxValue)]
        [ValueLimits(1.0f, float.MaxValue)]
        public float AbandonRateMultiplier
        {
            get => _abandonRateMultiplier;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Two conditions are needed. IsInfinity catches positive infinity, which would
                // pass value >= 1.0 on its own, and NaN fails because every comparison with NaN is
                // false. For example, 1.0 and float.MaxValue pass, while 0.99999 and 0.0 throw.
                Always.Requires<ArgumentOutOfRangeException>(
                    (!float.IsInfinity(value)) && (value >= 1.0F),
                    nameof(value)
                );
                // Reached only for finite values of 1.0 or more.
                _abandonRateMultiplier = value;
            }
        }

        /// <summary>
        /// The default is 500, described as milliseconds, so half a second.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _autoAdjustmentPeriod = DefaultAutoAdjustmentPeriod;

        /// <summary>
        ///   Gets or sets the AutoAdjustmentPeriod property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultAutoAdjustmentPeriod)]
        [Description("Auto adjustment period. Number of milliseconds.")]
        [DisplayName("Auto Adjustment Period")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(int.MinValue, typeof(ArgumentException))]
        [InvalidValue(0, typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(-1, Int32.MaxValue)]
        public int AutoAdjustmentPeriod
        {
            get => _autoAdjustmentPeriod;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Called as a statement with the value stored right after it, so any rejection has
                // to leave this call as an exception. Per the test attributes, -1 is accepted,
                // while 0 and int.MinValue are rejected.
                TimeoutUtilities.ValidateNonzeroTimeout(value, nameof(value));
                // No local check precedes this line; the call above is the only guard.
                _autoAdjustmentPeriod = value;
            }
        }

        /// <summary>
        /// The default is 50 milliseconds. It is paired by name with SlowestAutomaticUpdateRate,
        /// whose default is 1800000 milliseconds.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _fastestAutomaticUpdateRate = DefaultFastestAutomaticUpdateRate;

        /// <summary>
        ///   Gets or sets the FastestAutomaticUpdateRate property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultFastestAutomaticUpdateRate)]
        [Description("Fastest automatic update rate. Number of milliseconds.")]
        [DisplayName("Fastest Automatic Update Rate")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, Int32.MaxValue)]
        public int FastestAutomaticUpdateRate
        {
            get => _fastestAutomaticUpdateRate;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Unlike AutoAdjustmentPeriod, -1 is not accepted here. Any value below 1,
                // including 0 and -1, throws, so the stored rate is a positive number of
                // milliseconds.
                Always.Requires<ArgumentOutOfRangeException>(
                    value >= 1,
                    nameof(value));
                _fastestAutomaticUpdateRate = value;
            }
        }

        /// <summary>
        /// The default is 86400000. Like the other age and count fields, it must stay at 1 or
        /// above.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maximumEffectiveValueAge = DefaultMaximumEffectiveValueAge;

        /// <summary>
        ///   Gets or sets the MaximumEffectiveValueAge property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultMaximumEffectiveValueAge)]
        [Description("The maximum effective value age in the Read request for it to be considered in auto-subscribing.")]
        [DisplayName("Maximum Effective Value Age")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, Int32.MaxValue)]
        public int MaximumEffectiveValueAge
        {
            get => _maximumEffectiveValueAge;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero and negative ages throw. The test attributes exercise 1 and int.MaxValue as
                // the accepted bounds.
                Always.Requires<ArgumentOutOfRangeException>(
                    value >= 1,
                    nameof(value));
                _maximumEffectiveValueAge = value;
            }
        }

        /// <summary>
        /// The default is 100, far below the maximum's default of 86400000.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _minimumEffectiveValueAge = DefaultMinimumEffectiveValueAge;

        /// <summary>
        ///   Gets or sets the MinimumEffectiveValueAge property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultMinimumEffectiveValueAge)]
        [Description("The minimum effective value age in the Read request for it to be considered in auto-subscribing.")]
        [DisplayName("Minimum Effective Value Age")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, Int32.MaxValue)]
        public int MinimumEffectiveValueAge
        {
            get => _minimumEffectiveValueAge;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Follows the same positive-only rule as MaximumEffectiveValueAge: -1 throws, and
                // 1 is the smallest accepted value.
                Always.Requires<ArgumentOutOfRangeException>(
                    value >= 1,
                    nameof(value));
                _minimumEffectiveValueAge = value;
            }
        }

        /// <summary>
        /// The default is 5, half of the default window size of 10 for the same aggregate.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _readIntervalAggregateMinimumValues = DefaultReadIntervalAggregateMinimumValues;

        /// <summary>
        ///   Gets or sets the ReadIntervalAggregateMinimumValues property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultReadIntervalAggregateMinimumValues)]
        [Description("The minimum count of data values in the read interval aggregate.")]
        [DisplayName("Read Interval Aggregate Minimum Values")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, Int32.MaxValue)]
        public int ReadIntervalAggregateMinimumValues
        {
            get => _readIntervalAggregateMinimumValues;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Described as a count of values, so the smallest accepted number is 1; 0 and
                // negative counts throw.
                Always.Requires<ArgumentOutOfRangeException>(
                    value >= 1,
                    nameof(value));
                _readIntervalAggregateMinimumValues = value;
            }
        }

        /// <summary>
        /// The default is 10.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _readIntervalAggregateWindowSize = DefaultReadIntervalAggregateWindowSize;

        /// <summary>
        ///   Gets or sets the ReadIntervalAggregateWindowSize property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultReadIntervalAggregateWindowSize)]
        [Description("The size of the window use by the read interval aggregate.")]
        [DisplayName("Read Interval Aggregate Window Size")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, Int32.MaxValue)]
        public int ReadIntervalAggregateWindowSize
        {
            get => _readIntervalAggregateWindowSize;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Window sizes of 0 or less throw. The check does not compare against
                // ReadIntervalAggregateMinimumValues, so either of the two may be set first.
                Always.Requires<ArgumentOutOfRangeException>(
                    value >= 1,
                    nameof(value));
                _readIntervalAggregateWindowSize = value;
            }
        }

        /// <summary>
        /// The default is 0.9, a float that Equals compares exactly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float _requestedUpdateRateFactor = DefaultRequestedUpdateRateFactor;

        /// <summary>
        ///   Gets or sets the RequestedUpdateRateFactor property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultRequestedUpdateRateFactor)]
        [Description("The factor used to calculate the requested update rate from the value age aggregate.")]
        [DisplayName("Requested Update Rate Factor")]
        [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0.999f)]
        [ValidValue(1.0f)]
        [ValidValue(100.0f)]
        [ValidValue(222222.0f)]
        [ValidValue(float.MaxValue)]
        [ValueLimits(0.0f, float.MaxValue)]
        public float RequestedUpdateRateFactor
        {
            get => _requestedUpdateRateFactor;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // The value must be strictly greater than zero, unlike AbandonRateMultiplier's >=
                // 1.0. So 0.999 and float.Epsilon are accepted, while 0.0 throws. NaN fails the
                // comparison and positive infinity is caught by IsInfinity, so only finite
                // positive values are stored.
                Always.Requires<ArgumentOutOfRangeException>(
                    (!float.IsInfinity(value)) && (value > 0.0F),
                    nameof(value)
                );
                _requestedUpdateRateFactor = value;
            }
        }

        /// <summary>
        /// The default is 1800000 milliseconds, that is, 30 minutes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _slowestAutomaticUpdateRate = DefaultSlowestAutomaticUpdateRate;

        /// <summary>
        ///   Gets or sets the SlowestAutomaticUpdateRate property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultSlowestAutomaticUpdateRate)]
        [Description("Slowest automatic update rate. Number of milliseconds.")]
        [DisplayName("Slowest Automatic Update Rate")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, Int32.MaxValue)]
        public int SlowestAutomaticUpdateRate
        {
            get => _slowestAutomaticUpdateRate;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Positive values only; -1 and 0 throw.
                Always.Requires<ArgumentOutOfRangeException>(
                    value >= 1,
                    nameof(value));
                _slowestAutomaticUpdateRate = value;
            }
        }

        /// <summary>
        /// The default is 29, which the description gives as a percentage.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float _updateRateNegativeHysteresis = DefaultUpdateRateNegativeHysteresis;

        /// <summary>
        ///   Gets or sets the UpdateRateNegativeHysteresis property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultUpdateRateNegativeHysteresis)]
        [Description("Hysteresis for negative update rate changes. In percent, between 0.0 and 100.0.")]
        [DisplayName("Update Rate Negative Hysteresis")]
        [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-float.Epsilon, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(100.001f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.MaxValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0.0f)]
        [ValidValue(float.Epsilon)]
        [ValidValue(0.001f)]
        [ValidValue(55.5555f)]
        [ValidValue(99.9999f)]
        [ValidValue(100.0f)]
        [ValueLimits(0.0f, 100.0f)]
        public float UpdateRateNegativeHysteresis
        {
            get => _updateRateNegativeHysteresis;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Closed range from 0.0 to 100.0, with both ends accepted. NaN fails both
                // comparisons, so it throws without a separate test. For example, float.Epsilon
                // passes, while -float.Epsilon and 100.001 throw.
                Always.Requires<ArgumentOutOfRangeException>(
                    (value >= 0.0F) && (value <= 100.0F),
                    nameof(value));
                _updateRateNegativeHysteresis = value;
            }
        }

        /// <summary>
        /// The default is 67 percent.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float _updateRatePositiveHysteresis = DefaultUpdateRatePositiveHysteresis;

        /// <summary>
        ///   Gets or sets the UpdateRatePositiveHysteresis property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultUpdateRatePositiveHysteresis)]
        [Description("Hysteresis for positive update rate changes. In percent, between 0.0 and 100.0.")]
        [DisplayName("Update Rate Positive Hysteresis")]
        [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1.0f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-float.Epsilon, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(100.001f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.MaxValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0.0f)]
        [ValidValue(float.Epsilon)]
        [ValidValue(0.001f)]
        [ValidValue(55.5555f)]
        [ValidValue(99.9999f)]
        [ValidValue(100.0f)]
        [ValueLimits(0.0f, 100.0f)]
        public float UpdateRatePositiveHysteresis
        {
            get => _updateRatePositiveHysteresis;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Uses the same closed range of 0 to 100 as the negative hysteresis. The two are
                // checked separately, so neither limits the other.
                Always.Requires<ArgumentOutOfRangeException>(
                    (value >= 0.0F) && (value <= 100.0F),
                    nameof(value));
                _updateRatePositiveHysteresis = value;
            }
        }

        /// <summary>
        /// The default is 5.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _valueAgeAggregateMinimumValues = DefaultValueAgeAggregateMinimumValues;

        /// <summary>
        ///   Gets or sets the ValueAgeAggregateMinimumValues property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultValueAgeAggregateMinimumValues)]
        [Description("The minimum count of data values in the value age aggregate.")]
        [DisplayName("Value Age Aggregate Minimum Values")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, Int32.MaxValue)]
        public int ValueAgeAggregateMinimumValues
        {
            get => _valueAgeAggregateMinimumValues;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Counts below 1 throw.
                Always.Requires<ArgumentOutOfRangeException>(
                    value >= 1,
                    nameof(value));
                _valueAgeAggregateMinimumValues = value;
            }
        }

        /// <summary>
        /// The default is 10.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _valueAgeAggregateWindowSize = DefaultValueAgeAggregateWindowSize;

        /// <summary>
        ///   Gets or sets the ValueAgeAggregateWindowSize property value.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultValueAgeAggregateWindowSize)]
        [Description("The size of the window use by the value age aggregate.")]
        [DisplayName("Value Age Aggregate Window Size")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-4444, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, Int32.MaxValue)]
        public int ValueAgeAggregateWindowSize
        {
            get => _valueAgeAggregateWindowSize;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // The last of the fourteen checks. Like the others, it throws before storing, so a
                // failed set keeps the old window size.
                Always.Requires<ArgumentOutOfRangeException>(
                    value >= 1,
                    nameof(value));
                _valueAgeAggregateWindowSize = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        ///   Determines whether the specified System.Object is equal to this instance.
        /// </summary>
        /// <param name="obj">The System.Object to compare with this instance.</param>
        /// <returns><c>true</c> if the specified System.Object is equal to this instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
           // A null argument is never equal. This check comes first so that obj.GetType below is
           // never called on null.
           if (ReferenceEquals(obj, null)) return false;
           // The same instance short-circuits without comparing any values.
           if (ReferenceEquals(this, obj)) return true;
           // An exact runtime type match is required. As a result, an instance of a derived class
           // never equals a plain DAAutoSubscribingParameters through this overload, and the cast
           // below cannot fail.
           if (obj.GetType() != GetType()) return false;
           // Hands off to the typed overload for the value comparison.
           return Equals((DAAutoSubscribingParameters) obj);
        }

        /// <summary>
        ///   Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///   <see langword="true"/> if the current object is equal to the <see
        ///   paramref="other"/> parameter; otherwise, <see langword="false"/>.
        /// </returns>
        public bool Equals([CanBeNull] DAAutoSubscribingParameters other)
        {
            // Null is handled here as well, because the typed overload is public and can be called
            // directly.
            if (other is null) return false;
            // Base-class state is compared first, and the && chain stops at the first mismatch.
            // The float properties use ==, which is reflexive here because the setters never store
            // NaN; for example, two instances that both hold 0.9 for RequestedUpdateRateFactor
            // compare equal.
            return base.Equals(other)
                && other.AbandonIntervalMinimum == AbandonIntervalMinimum
                && other.AbandonRateMultiplier == AbandonRateMultiplier
                && other.AutoAdjustmentPeriod == AutoAdjustmentPeriod
                && other.FastestAutomaticUpdateRate == FastestAutomaticUpdateRate
                && other.MaximumEffectiveValueAge == MaximumEffectiveValueAge
                && other.MinimumEffectiveValueAge == MinimumEffectiveValueAge
                && other.ReadIntervalAggregateMinimumValues == ReadIntervalAggregateMinimumValues
                && other.ReadIntervalAggregateWindowSize == ReadIntervalAggregateWindowSize
                && other.RequestedUpdateRateFactor == RequestedUpdateRateFactor
                && other.SlowestAutomaticUpdateRate == SlowestAutomaticUpdateRate
                && other.UpdateRateNegativeHysteresis == UpdateRateNegativeHysteresis
                && other.UpdateRatePositiveHysteresis == UpdateRatePositiveHysteresis
                && other.ValueAgeAggregateMinimumValues == ValueAgeAggregateMinimumValues
                && other.ValueAgeAggregateWindowSize == ValueAgeAggregateWindowSize
                ;
        }

        /// <summary>
        ///   Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // XOR of seven of the fourteen properties. Equal instances still hash equal, because
            // each hashed property is also compared in Equals. int.GetHashCode returns the value
            // itself, so the default AbandonIntervalMinimum contributes 50000 directly. XOR
            // cancels equal inputs: if AutoAdjustmentPeriod and FastestAutomaticUpdateRate were
            // both 500, their contributions would cancel to 0.
            return AbandonIntervalMinimum.GetHashCode()
                ^ AbandonRateMultiplier.GetHashCode()
                ^ AutoAdjustmentPeriod.GetHashCode()
                ^ FastestAutomaticUpdateRate.GetHashCode()
                ^ SlowestAutomaticUpdateRate.GetHashCode()
                ^ UpdateRateNegativeHysteresis.GetHashCode()
                ^ UpdateRatePositiveHysteresis.GetHashCode()
                ;
        }

        /// <summary>
        ///   Returns a string that represents the current object.
        /// </summary>
        /// <remarks>
        ///   This method most often works behind the scenes by the type
        ///   converter.
        /// </remarks>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString() => "DA Auto-Subscribing Parameters";

        /// <summary>
        ///   Creates and returns a copy (i.e. <i>clone</i>) of this object.
        /// </summary>
        /// <remarks>
        ///   It creates new, independent instance of <see cref="DAAutoSubscribingParameters" />.
        ///   All properties are set to the same values in the clone as they were in the original object.
        /// </remarks>
        /// <returns>A clone of this object.</returns>
        public override object Clone() => DeepClone();

        /// <summary>
        ///   Populates a <see cref="SerializationInfo"/> with the data needed to serialize
        ///   the target object.
        /// </summary>
        /// <param name="info">The object to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call, so a null info fails here.
            Always.RequiresNotNull(info, nameof(info));
            // Base state is added first. SerializationInfo looks values up by name, so the order
            // of the AddValue calls does not have to match the order in which the constructor
            // reads them.
            base.GetObjectData(info, context);
            // Each key string must match the one the serialization constructor passes to GetInt32
            // or GetSingle. Under a renamed key, that constructor's lookup finds no value and
            // throws.
            info.AddValue("AbandonIntervalMinimum", AbandonIntervalMinimum);
            // The float property is stored with the float overload of AddValue and read back with
            // GetSingle.
            info.AddValue("AbandonRateMultiplier", AbandonRateMultiplier);
            info.AddValue("AutoAdjustmentPeriod", AutoAdjustmentPeriod);
            info.AddValue("FastestAutomaticUpdateRate", FastestAutomaticUpdateRate);
            info.AddValue("MaximumEffectiveValueAge", MaximumEffectiveValueAge);
            info.AddValue("MinimumEffectiveValueAge", MinimumEffectiveValueAge);
            info.AddValue("ReadIntervalAggregateMinimumValues", ReadIntervalAggregateMinimumValues);
            info.AddValue("ReadIntervalAggregateWindowSize", ReadIntervalAggregateWindowSize);
            info.AddValue("RequestedUpdateRateFactor", RequestedUpdateRateFactor);
            info.AddValue("SlowestAutomaticUpdateRate", SlowestAutomaticUpdateRate);
            info.AddValue("UpdateRateNegativeHysteresis", UpdateRateNegativeHysteresis);
            info.AddValue("UpdateRatePositiveHysteresis", UpdateRatePositiveHysteresis);
            info.AddValue("ValueAgeAggregateMinimumValues", ValueAgeAggregateMinimumValues);
            // All fourteen values are written. A new property needs a line here and a read in the
            // serialization constructor, both under the same key.
            info.AddValue("ValueAgeAggregateWindowSize", ValueAgeAggregateWindowSize);
        }

        #endregion

        #region Explicit interface implementation

        /// <summary>
        /// COM-facing display text. It is the fixed string from ToString, not a summary of the
        /// values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DAAutoSubscribingParameters.DisplayString
        { get => ToString(); }

        /// <summary>
        /// IgnoreDataMember keeps this interface property out of data-contract serialization; its
        /// value is reached through _Parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _DAAutoSubscribingParameters.StandardName
        {
            // Casting this to _Parameters reaches the interface implementation of StandardName
            // there, so both accessors forward to that one member.
            get => ((_Parameters)this).StandardName;
            set => ((_Parameters)this).StandardName = value;
        }

        /// <summary>
        /// Explicit implementation so that the COM interface can expose GetType. It returns the
        /// runtime type, which for a derived instance is the derived type.
        /// </summary>
        Type _DAAutoSubscribingParameters.GetType() => GetType();

        #endregion

        #region Serialization/transfer supporting code

        /// <summary>
        ///   Reads the current state of the object from an XML reader.
        /// </summary>
        /// <param name="reader">The reader to read from.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Checked before the base class reads its own elements.
            Always.RequiresNotNull(reader, nameof(reader));
            // The base class reads its elements first. XmlReader only moves forward, so this order
            // has to match WriteXmlElement, which also writes the base elements first.
            base.ReadXmlElement(reader);
            // Each element is read in the same order it is written below. The result goes through
            // the property setter, so an out-of-range number in the XML throws instead of being
            // stored. The third argument pairs with the default that WriteXmlElement passes for
            // the same element.
            AbandonIntervalMinimum = reader.ReadElementContentAsIntWithDefault("AbandonIntervalMinimum", XmlNs, DefaultAbandonIntervalMinimum);
            // The literal 5.0F has the same value as DefaultAbandonRateMultiplier, which the
            // writer passes for this element. The two must stay equal for this element to read
            // back as written.
            AbandonRateMultiplier = reader.ReadElementContentAsFloatWithDefault("AbandonRateMultiplier", XmlNs, 5.0F);
            AutoAdjustmentPeriod = reader.ReadElementContentAsIntWithDefault("AutoAdjustmentPeriod", XmlNs, DefaultAutoAdjustmentPeriod);
            FastestAutomaticUpdateRate = reader.ReadElementContentAsIntWithDefault("FastestAutomaticUpdateRate", XmlNs, DefaultFastestAutomaticUpdateRate);
            MaximumEffectiveValueAge = reader.ReadElementContentAsIntWithDefault("MaximumEffectiveValueAge", XmlNs, DefaultMaximumEffectiveValueAge);
            MinimumEffectiveValueAge = reader.ReadElementContentAsIntWithDefault("MinimumEffectiveValueAge", XmlNs, DefaultMinimumEffectiveValueAge);
            ReadIntervalAggregateMinimumValues = reader.ReadElementContentAsIntWithDefault("ReadIntervalAggregateMinimumValues", XmlNs, DefaultReadIntervalAggregateMinimumValues);
            ReadIntervalAggregateWindowSize = reader.ReadElementContentAsIntWithDefault("ReadIntervalAggregateWindowSize", XmlNs, DefaultReadIntervalAggregateWindowSize);
            // Float elements use the float variant of the reader extension, matching the float
            // writer below.
            RequestedUpdateRateFactor = reader.ReadElementContentAsFloatWithDefault("RequestedUpdateRateFactor", XmlNs, DefaultRequestedUpdateRateFactor);
            SlowestAutomaticUpdateRate = reader.ReadElementContentAsIntWithDefault("SlowestAutomaticUpdateRate", XmlNs, DefaultSlowestAutomaticUpdateRate);
            UpdateRateNegativeHysteresis = reader.ReadElementContentAsFloatWithDefault("UpdateRateNegativeHysteresis", XmlNs, DefaultUpdateRateNegativeHysteresis);
            UpdateRatePositiveHysteresis = reader.ReadElementContentAsFloatWithDefault("UpdateRatePositiveHysteresis", XmlNs, DefaultUpdateRatePositiveHysteresis);
            ValueAgeAggregateMinimumValues = reader.ReadElementContentAsIntWithDefault("ValueAgeAggregateMinimumValues", XmlNs, DefaultValueAgeAggregateMinimumValues);
            // Ends the sequence begun by base.ReadXmlElement. A new property needs its element
            // read at the same position at which it is written.
            ValueAgeAggregateWindowSize = reader.ReadElementContentAsIntWithDefault("ValueAgeAggregateWindowSize", XmlNs, DefaultValueAgeAggregateWindowSize);
        }

        /// <summary>
        ///   Writes the object content when serializing to XML.
        /// </summary>
        /// <param name="writer">XML writer to write the data to.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The null check comes before the base writes anything, so a null writer produces no
            // output from this method.
            Always.RequiresNotNull(writer, nameof(writer));
            // Base elements go first, matching the read order in ReadXmlElement.
            base.WriteXmlElement(writer);
            // Each call gets both the current value and its Default constant; the same constant is
            // the fallback ReadXmlElement uses for this element.
            writer.WriteElementStringAsIntWithDefault("AbandonIntervalMinimum", XmlNs, AbandonIntervalMinimum, DefaultAbandonIntervalMinimum);
            // Passes DefaultAbandonRateMultiplier here, while the reader uses the literal 5.0F for
            // the same element.
            writer.WriteElementStringAsFloatWithDefault("AbandonRateMultiplier", XmlNs, AbandonRateMultiplier, DefaultAbandonRateMultiplier);
            writer.WriteElementStringAsIntWithDefault("AutoAdjustmentPeriod", XmlNs, AutoAdjustmentPeriod, DefaultAutoAdjustmentPeriod);
            writer.WriteElementStringAsIntWithDefault("FastestAutomaticUpdateRate", XmlNs, FastestAutomaticUpdateRate, DefaultFastestAutomaticUpdateRate);
            writer.WriteElementStringAsIntWithDefault("MaximumEffectiveValueAge", XmlNs, MaximumEffectiveValueAge, DefaultMaximumEffectiveValueAge);
            writer.WriteElementStringAsIntWithDefault("MinimumEffectiveValueAge", XmlNs, MinimumEffectiveValueAge, DefaultMinimumEffectiveValueAge);
            writer.WriteElementStringAsIntWithDefault("ReadIntervalAggregateMinimumValues", XmlNs, ReadIntervalAggregateMinimumValues, DefaultReadIntervalAggregateMinimumValues);
            writer.WriteElementStringAsIntWithDefault("ReadIntervalAggregateWindowSize", XmlNs, ReadIntervalAggregateWindowSize, DefaultReadIntervalAggregateWindowSize);
            // Float variant for the float property, paired with the float read in ReadXmlElement.
            writer.WriteElementStringAsFloatWithDefault("RequestedUpdateRateFactor", XmlNs, RequestedUpdateRateFactor, DefaultRequestedUpdateRateFactor);
            writer.WriteElementStringAsIntWithDefault("SlowestAutomaticUpdateRate", XmlNs, SlowestAutomaticUpdateRate, DefaultSlowestAutomaticUpdateRate);
            writer.WriteElementStringAsFloatWithDefault("UpdateRateNegativeHysteresis", XmlNs, UpdateRateNegativeHysteresis, DefaultUpdateRateNegativeHysteresis);
            writer.WriteElementStringAsFloatWithDefault("UpdateRatePositiveHysteresis", XmlNs, UpdateRatePositiveHysteresis, DefaultUpdateRatePositiveHysteresis);
            writer.WriteElementStringAsIntWithDefault("ValueAgeAggregateMinimumValues", XmlNs, ValueAgeAggregateMinimumValues, DefaultValueAgeAggregateMinimumValues);
            // Writes the last of the fourteen elements. The order here is the order ReadXmlElement
            // expects.
            writer.WriteElementStringAsIntWithDefault("ValueAgeAggregateWindowSize", XmlNs, ValueAgeAggregateWindowSize, DefaultValueAgeAggregateWindowSize);
        }

        #endregion
        #region Private properties

        /// <summary>
        ///   The root XML namespace.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion
        #region Private methods

        /// <summary>
        ///   Creates and returns a deep copy (i.e. <i>clone</i>) of the current <see cref="DAAutoSubscribingParameters" /> object.
        /// </summary>
        /// <returns>A clone of the current <see cref="DAAutoSubscribingParameters" /> object.</returns>
        [NotNull]
        private DAAutoSubscribingParameters DeepClone() => new DAAutoSubscribingParameters(this);

        #endregion
        #region Object invariant

        /// <summary>
        /// UsedImplicitly from JetBrains.Annotations marks the method as reached without a direct
        /// call in source. Its body is empty, so the range rules for this class live only in the
        /// property setters.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
