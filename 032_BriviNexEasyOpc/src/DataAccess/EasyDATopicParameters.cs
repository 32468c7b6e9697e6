/*
 * Wraps a raw DA topic-parameter object, and each of the fourteen public properties reads and
 * writes straight through to _raw, so the class keeps no values of its own. Every constructor
 * funnels into the raw-object constructor: the default one through CreateRaw, and the copy and
 * deserialization ones through the default one. GetObjectData writes the fourteen values by name,
 * Equals compares the same fourteen, and the == operator settles null before calling Equals. The
 * ResetX and ShouldSerializeX pairs compare each property with DefaultRaw, and the component model
 * finds them by name for property grids and designer serialization.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.EasyOpcRaw.DataAccess;


namespace BriviNex.EasyOpc.DataAccess
{
    #region Interface

    // ------------------------------------------------------

    [Serializable]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDATopicParameters : ISerializable
    {
        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDATopicParameters()
            : this(CreateRaw())
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDATopicParameters([NotNull] EasyDATopicParameters topicParameters)
            : this()
        {
            // The this() chain has already run through CreateRaw and the raw constructor before
            // this check, so a null argument is rejected only after that work. The argument's
            // values are not read in this body.
            ContractUtils.RequiresNotNull(topicParameters, "topicParameters");
        }

        /// <summary>
        /// Constructor with raw CRW DA topic parameters.
        /// </summary>
        public EasyDATopicParameters([NotNull] IRawEasyDATopicParameters raw)
        {
            // Every other constructor ends up here, so this is the one place where a raw object
            // enters the class.
            ContractUtils.RequiresNotNull(raw, "raw");
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDATopicParameters([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            // This runs after the this() chain has default-constructed the object. Only info is
            // checked, and context is not used.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Type

        private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDATopicParameters";

        #endregion

        #region Instance Fields

        /// <summary>
        /// Declared non-null and required non-null by ObjectInvariant. The Reset and
        /// ShouldSerialize methods do not read this field; they go through DefaultRaw instead.
        /// </summary>
        [NotNull]
        private readonly IRawEasyDATopicParameters _defaultRaw;

        /// <summary>
        /// Backing store for all fourteen public properties. Every getter and setter passes
        /// straight through, so two wrappers over one raw object would see each other's changes.
        /// </summary>
        [NotNull]
        private readonly IRawEasyDATopicParameters _raw;

        #endregion

        #region Public Data Members

        /// <summary>
        /// Default settings. Provides retrieval all factory-default values in all parameters of this object.
        /// </summary>
        [NotNull]
        public static EasyDATopicParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDATopicParameters>();
                return null;
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Tests two EasyDaTopicParameter objects for equality.
        /// </summary>
        /// <returns>Result of the operation.</returns>
        /// <remarks>
        /// Returns true if all complex sub-parameters are equal, and all leaf-level parameters are equal.
        /// Otherwise returns false.
        /// </remarks>
        public static bool operator ==([CanBeNull] EasyDATopicParameters topicParameters1,
            [CanBeNull] EasyDATopicParameters topicParameters2)
        {
            // The identity check comes first. It covers two references to one object and also two
            // nulls, so null == null is true.
            if (ReferenceEquals(topicParameters1, topicParameters2))
            {
                return true;
            }

            // This is reached only when the references differ, so at most one side can be null.
            // Either side being null makes the result false.
            if (ReferenceEquals(topicParameters1, null))
            {
                return false;
            }

            if (ReferenceEquals(topicParameters2, null))
            {
                return false;
            }

            // Both sides are non-null here, so the virtual Equals decides by comparing all
            // fourteen values.
            return (topicParameters1.Equals(topicParameters2));
        }

        /// <summary>
        /// Tests two EasyDaTopicParameter objects for difference.
        /// </summary>
        /// <returns>Result of the operation.</returns>
        public static bool operator !=([CanBeNull] EasyDATopicParameters topicParameters1,
            [CanBeNull] EasyDATopicParameters topicParameters2)
        {
            // Defined as the negation of ==, so the two operators always agree, including on null
            // operands.
            return !(topicParameters1 == topicParameters2);
        }

        #endregion

        /// <summary>
        /// Supplies the raw parameters object for the default constructor's chain, and its
        /// postcondition declares a non-null result.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private static IRawEasyDATopicParameters CreateRaw()
        {
            ContractUtils.EnsuresNotNullResult<IRawEasyDATopicParameters>();
            return null;
        }

        #region Implementation of ISerializable

        /// <summary>
        /// Serializes the object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // SerializationInfo is keyed by name, so the order of these calls does not matter, but
            // each name must match what the reading side asks for. The int, float and bool values
            // are stored with their own types.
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

        /// <summary>
        /// Topic retrial delay. Number of milliseconds.
        /// </summary>
        [Description("Topic retrial delay. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, "
                + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int TopicRetrialDelay
        {
            get
            {
                // A pure pass-through: no conversion or caching happens, and the value is read
                // from _raw on every access.
                return _raw.TopicRetrialDelay;
            }
            set
            {
                // The value goes straight into _raw, so the change shows at once in Equals,
                // GetHashCode and GetObjectData.
                _raw.TopicRetrialDelay = value;
            }
        }

        /// <summary>
        /// Hysteresis for negative update rate changes. In percent, between 0.0 and 100.0.
        /// </summary>
        [Description("Hysteresis for negative update rate changes. In percent, between 0.0 and 100.0.")]
        public float UpdateRateNegativeHysteresis
        {
            get
            {
                return _raw.UpdateRateNegativeHysteresis;
            }
            set
            {
                // The value is forwarded without checking the 0.0 to 100.0 range given in the
                // description.
                _raw.UpdateRateNegativeHysteresis = value;
            }
        }

        /// <summary>
        /// Hysteresis for positive update rate changes. In percent, between 0.0 and 100.0.
        /// </summary>
        [Description("Hysteresis for positive update rate changes. In percent, between 0.0 and 100.0.")]
        public float UpdateRatePositiveHysteresis
        {
            get
            {
                return _raw.UpdateRatePositiveHysteresis;
            }
            set
            {
                _raw.UpdateRatePositiveHysteresis = value;
            }
        }

        /// <summary>
        /// Abandon interval minimum. Number of milliseconds.
        /// </summary>
        [Description("Abandon interval minimum. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, "
                + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int AbandonIntervalMinimum
        {
            get
            {
                return _raw.AbandonIntervalMinimum;
            }
            set
            {
                // Any int, negative included, is forwarded unchanged.
                _raw.AbandonIntervalMinimum = value;
            }
        }

        /// <summary>
        /// Abandon rate multiplier. Must be greater than 1.0.
        /// </summary>
        [Description("Abandon rate multiplier. Must be greater than 1.0.")]
        public float AbandonRateMultiplier
        {
            get
            {
                return _raw.AbandonRateMultiplier;
            }
            set
            {
                // The value is forwarded as is; this wrapper does not check the greater-than-1.0
                // rule.
                _raw.AbandonRateMultiplier = value;
            }
        }

        /// <summary>
        /// Speed-up weight. Must be greater than 0.0.
        /// </summary>
        [Description("Speed-up weight. Must be greater than 0.0.")]
        public float SpeedupWeight
        {
            get
            {
                return _raw.SpeedupWeight;
            }
            set
            {
                // Forwarded as is; this wrapper does not check the greater-than-0.0 rule.
                _raw.SpeedupWeight = value;
            }
        }

        /// <summary>
        /// Slow-down weight. Must be greater than 0.0.
        /// </summary>
        [Description("Slow-down weight. Must be greater than 0.0.")]
        public float SlowdownWeight
        {
            get
            {
                return _raw.SlowdownWeight;
            }
            set
            {
                _raw.SlowdownWeight = value;
            }
        }

        /// <summary>
        /// Fastest automatic update rate. Number of milliseconds.
        /// </summary>
        [Description("Fastest automatic update rate. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, "
                + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int FastestAutomaticUpdateRate
        {
            get
            {
                return _raw.FastestAutomaticUpdateRate;
            }
            set
            {
                // The setter forwards any int, including 0, and does not compare it with
                // SlowestAutomaticUpdateRate.
                _raw.FastestAutomaticUpdateRate = value;
            }
        }

        /// <summary>
        /// Slowest automatic update rate. Number of milliseconds.
        /// </summary>
        [Description("Slowest automatic update rate. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, "
                + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int SlowestAutomaticUpdateRate
        {
            get
            {
                return _raw.SlowestAutomaticUpdateRate;
            }
            set
            {
                _raw.SlowestAutomaticUpdateRate = value;
            }
        }

        /// <summary>
        /// Fastest manual update rate. Number of milliseconds.
        /// </summary>
        [Description("Fastest manual update rate. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, "
                + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int FastestManualUpdateRate
        {
            get
            {
                return _raw.FastestManualUpdateRate;
            }
            set
            {
                // The setter forwards any int and does not compare it with
                // SlowestManualUpdateRate; the two are set independently.
                _raw.FastestManualUpdateRate = value;
            }
        }

        /// <summary>
        /// Slowest manual update rate. Number of milliseconds.
        /// </summary>
        [Description("Slowest manual update rate. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, "
                + "Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int SlowestManualUpdateRate
        {
            get
            {
                return _raw.SlowestManualUpdateRate;
            }
            set
            {
                _raw.SlowestManualUpdateRate = value;
            }
        }

        /// <summary>
        /// If your application specifies a percent deadband that is lower than the value of this property,
        /// the value of this property will be used instead.
        /// </summary>
        [Description("If your application specifies a percent deadband that is lower than the value of this property, "
                     + "the value of this property will be used instead.")]
        public float LowestManualPercentDeadband
        {
            get
            {
                return _raw.LowestManualPercentDeadband;
            }
            set
            {
                // Nothing here keeps this value at or below HighestManualPercentDeadband; each
                // deadband setter writes only its own value.
                _raw.LowestManualPercentDeadband = value;
            }
        }

        /// <summary>
        /// If your application specifies a percent deadband that is higher than the value of this property,
        /// the value of this property will be used instead.
        /// </summary>
        [Description("If your application specifies a percent deadband that is higher than the value of this property, "
                     + "the value of this property will be used instead.")]
        public float HighestManualPercentDeadband
        {
            get
            {
                return _raw.HighestManualPercentDeadband;
            }
            set
            {
                _raw.HighestManualPercentDeadband = value;
            }
        }

        /// <summary>
        /// When this setting is on, explicit item subscriptions honor the requested update rate precisely
        /// (without attempting to merge the neighboring rates into "buckets").
        /// </summary>
        [Description("When this setting is on, explicit item subscriptions honor the requested update rate precisely "
                     + "(without attempting to merge the neighboring rates into \"buckets\").")]
        public bool ExactManualGroupMatch
        {
            get
            {
                return _raw.ExactManualGroupMatch;
            }
            set
            {
                // Written straight to _raw like the other properties; a bool has no range to
                // respect.
                _raw.ExactManualGroupMatch = value;
            }
        }

        /// <summary>
        /// Copies all parameters from this object to another one.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDATopicParameters target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is unequal. Unlike the operator, no identity shortcut comes first,
            // so x.Equals(x) still compares all fourteen values.
            if (obj == null) { return false; }
            // An exact runtime-type match, so a derived instance never equals a base instance and
            // Equals stays symmetric.
            if (GetType() != obj.GetType()) { return false; }
            // The cast cannot fail here, because obj is non-null and has exactly this type.
            var other = (EasyDATopicParameters) obj;

            // Floats are compared with ==, so 0.0f equals -0.0f. A NaN in any float property makes
            // the result false, even when an object is compared with itself.
            return (other.AbandonIntervalMinimum == AbandonIntervalMinimum)
                   && (other.AbandonRateMultiplier == AbandonRateMultiplier)
                   && (other.ExactManualGroupMatch == ExactManualGroupMatch)
                   && (other.FastestAutomaticUpdateRate == FastestAutomaticUpdateRate)
                   && (other.FastestManualUpdateRate == FastestManualUpdateRate)
                   && (other.HighestManualPercentDeadband == HighestManualPercentDeadband)
                   && (other.LowestManualPercentDeadband == LowestManualPercentDeadband)
                   && (other.SlowdownWeight == SlowdownWeight)
                   && (other.SlowestAutomaticUpdateRate == SlowestAutomaticUpdateRate)
                   && (other.SlowestManualUpdateRate == SlowestManualUpdateRate)
                   && (other.SpeedupWeight == SpeedupWeight)
                   && (other.TopicRetrialDelay == TopicRetrialDelay)
                   && (other.UpdateRateNegativeHysteresis == UpdateRateNegativeHysteresis)
                   && (other.UpdateRatePositiveHysteresis == UpdateRatePositiveHysteresis);
        }

        /// <summary>
        /// Folds in 13 of the 14 values that Equals compares, so equal objects hash alike. XOR lets
        /// values that trade places between fields give the same hash, which is allowed but causes
        /// collisions.
        /// </summary>
        public override int GetHashCode()
        {
            // Int32.GetHashCode is the value itself and a bool hashes to 1 or 0, so equal terms
            // cancel. With FastestManualUpdateRate 100 and SlowestManualUpdateRate 100, those two
            // add 100 ^ 100 = 0 to the hash.
            return AbandonIntervalMinimum.GetHashCode()
                   ^ AbandonRateMultiplier.GetHashCode()
                   ^ ExactManualGroupMatch.GetHashCode()
                   ^ FastestAutomaticUpdateRate.GetHashCode()
                   ^ FastestManualUpdateRate.GetHashCode()
                   ^ HighestManualPercentDeadband.GetHashCode()
                   ^ SlowdownWeight.GetHashCode()
                   ^ SlowestAutomaticUpdateRate.GetHashCode()
                   ^ SlowestManualUpdateRate.GetHashCode()
                   ^ SpeedupWeight.GetHashCode()
                   ^ TopicRetrialDelay.GetHashCode()
                   ^ UpdateRateNegativeHysteresis.GetHashCode()
                   ^ UpdateRatePositiveHysteresis.GetHashCode();
        }

        #region Property Editor Support

        #region TopicRetrialDelay

        /// <summary>
        /// The component model finds ResetX and ShouldSerializeX by name through reflection. A
        /// property grid uses them to offer Reset, and a designer uses them to decide what to
        /// persist. Renaming either method silently breaks that link.
        /// </summary>
        protected void ResetTopicRetrialDelay()
        {
            // The reset goes through the public setter, so it reaches _raw exactly as a user edit
            // would.
            TopicRetrialDelay = DefaultRaw.TopicRetrialDelay;
        }

        protected bool ShouldSerializeTopicRetrialDelay()
        {
            // True only when the value differs from the factory default. An unchanged property
            // then shows non-bold and is left out of designer-generated code.
            return TopicRetrialDelay != DefaultRaw.TopicRetrialDelay;
        }

        #endregion

        #region UpdateRateNegativeHysteresis

        protected void ResetUpdateRateNegativeHysteresis()
        {
            UpdateRateNegativeHysteresis = DefaultRaw.UpdateRateNegativeHysteresis;
        }

        protected bool ShouldSerializeUpdateRateNegativeHysteresis()
        {
            // Float != is exact: 0.1f against a default of 0.1f counts as unchanged, but a
            // difference in the last bit counts as changed and is serialized.
            return UpdateRateNegativeHysteresis != DefaultRaw.UpdateRateNegativeHysteresis;
        }

        #endregion

        #region UpdateRatePositiveHysteresis

        protected void ResetUpdateRatePositiveHysteresis()
        {
            UpdateRatePositiveHysteresis = DefaultRaw.UpdateRatePositiveHysteresis;
        }

        protected bool ShouldSerializeUpdateRatePositiveHysteresis()
        {
            return UpdateRatePositiveHysteresis != DefaultRaw.UpdateRatePositiveHysteresis;
        }

        #endregion

        #region AbandonIntervalMinimum

        protected void ResetAbandonIntervalMinimum()
        {
            AbandonIntervalMinimum = DefaultRaw.AbandonIntervalMinimum;
        }

        protected bool ShouldSerializeAbandonIntervalMinimum()
        {
            // With a default of 1000 and a current value of 1000 this returns false and nothing is
            // persisted; setting 500 makes it true.
            return AbandonIntervalMinimum != DefaultRaw.AbandonIntervalMinimum;
        }

        #endregion

        #region AbandonRateMultiplier

        protected void ResetAbandonRateMultiplier()
        {
            AbandonRateMultiplier = DefaultRaw.AbandonRateMultiplier;
        }

        protected bool ShouldSerializeAbandonRateMultiplier()
        {
            // DefaultRaw is read afresh on every call, so changing the property never alters what
            // counts as the default.
            return AbandonRateMultiplier != DefaultRaw.AbandonRateMultiplier;
        }

        #endregion

        #region SpeedupWeight

        protected void ResetSpeedupWeight()
        {
            SpeedupWeight = DefaultRaw.SpeedupWeight;
        }

        protected bool ShouldSerializeSpeedupWeight()
        {
            // A weight set back to exactly its default value counts as unchanged again, with no
            // memory of the earlier edit.
            return SpeedupWeight != DefaultRaw.SpeedupWeight;
        }

        #endregion

        #region SlowdownWeight

        protected void ResetSlowdownWeight()
        {
            SlowdownWeight = DefaultRaw.SlowdownWeight;
        }

        protected bool ShouldSerializeSlowdownWeight()
        {
            return SlowdownWeight != DefaultRaw.SlowdownWeight;
        }

        #endregion

        #region FastestAutomaticUpdateRate

        protected void ResetFastestAutomaticUpdateRate()
        {
            FastestAutomaticUpdateRate = DefaultRaw.FastestAutomaticUpdateRate;
        }

        protected bool ShouldSerializeFastestAutomaticUpdateRate()
        {
            // Each ShouldSerializeX looks only at its own property, so one changed rate persists
            // alone while the other rates stay at their defaults.
            return FastestAutomaticUpdateRate != DefaultRaw.FastestAutomaticUpdateRate;
        }

        #endregion

        #region SlowestAutomaticUpdateRate

        protected void ResetSlowestAutomaticUpdateRate()
        {
            SlowestAutomaticUpdateRate = DefaultRaw.SlowestAutomaticUpdateRate;
        }

        protected bool ShouldSerializeSlowestAutomaticUpdateRate()
        {
            return SlowestAutomaticUpdateRate != DefaultRaw.SlowestAutomaticUpdateRate;
        }

        #endregion

        #region FastestManualUpdateRate

        protected void ResetFastestManualUpdateRate()
        {
            // After this reset, ShouldSerializeFastestManualUpdateRate returns false, because the
            // value now equals DefaultRaw's value.
            FastestManualUpdateRate = DefaultRaw.FastestManualUpdateRate;
        }

        protected bool ShouldSerializeFastestManualUpdateRate()
        {
            return FastestManualUpdateRate != DefaultRaw.FastestManualUpdateRate;
        }

        #endregion

        #region SlowestManualUpdateRate

        protected void ResetSlowestManualUpdateRate()
        {
            SlowestManualUpdateRate = DefaultRaw.SlowestManualUpdateRate;
        }

        protected bool ShouldSerializeSlowestManualUpdateRate()
        {
            return SlowestManualUpdateRate != DefaultRaw.SlowestManualUpdateRate;
        }

        #endregion

        #region LowestManualPercentDeadband

        protected void ResetLowestManualPercentDeadband()
        {
            LowestManualPercentDeadband = DefaultRaw.LowestManualPercentDeadband;
        }

        protected bool ShouldSerializeLowestManualPercentDeadband()
        {
            // The same exact float comparison as the other float properties applies here.
            return LowestManualPercentDeadband != DefaultRaw.LowestManualPercentDeadband;
        }

        #endregion

        #region HighestManualPercentDeadband

        protected void ResetHighestManualPercentDeadband()
        {
            // Resetting one deadband leaves the other untouched, even if the pair then crosses.
            HighestManualPercentDeadband = DefaultRaw.HighestManualPercentDeadband;
        }

        protected bool ShouldSerializeHighestManualPercentDeadband()
        {
            return HighestManualPercentDeadband != DefaultRaw.HighestManualPercentDeadband;
        }

        #endregion

        #region ExactManualGroupMatch

        protected void ResetExactManualGroupMatch()
        {
            ExactManualGroupMatch = DefaultRaw.ExactManualGroupMatch;
        }

        protected bool ShouldSerializeExactManualGroupMatch()
        {
            // For a bool, this is true exactly when the flag differs from its default.
            return ExactManualGroupMatch != DefaultRaw.ExactManualGroupMatch;
        }

        #endregion

        #endregion

        /// <summary>
        /// Factory-default source for every ResetX and ShouldSerializeX method, each of which reads
        /// it on every call. It declares a non-null result.
        /// </summary>
        [NotNull]
        private IRawEasyDATopicParameters DefaultRaw
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IRawEasyDATopicParameters>();
                return null;
            }
        }

        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // When runtime invariant checking is on, Code Contracts checks this after public
            // members run. Both raw references must never be null.
            Contract.Invariant(_defaultRaw != null);
            Contract.Invariant(_raw != null);
        }
    }

    #endregion

    // ------------------------------------------------------

}
