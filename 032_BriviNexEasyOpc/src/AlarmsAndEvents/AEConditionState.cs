/*
 * Holds a snapshot of one alarms-and-events condition: its flags, quality, four timestamps,
 * acknowledgement data, sub-condition elements and attribute values. Each time is kept in a single
 * UTC field; the UTC property validates and stores the value as given, while the paired Local
 * property converts on every get and set. The public constructor is the one place that checks and
 * assigns every member, and the copy constructor, default constructor and DeepClone all route
 * through it. Equality, hashing, binary serialization and the XML read/write pair each visit the
 * same thirteen members, so a new member must be added to all of them. The explicit
 * _AEConditionState members adapt the class for COM callers by turning null strings into empty
 * ones and passing times through OADateRoundtrip.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains current state information about an OPC condition instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEConditionState))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("Contains current state information about an OPC condition instance.")]
    [Testing.Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEConditionStateInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Guid("2FF5B789-FCF1-4321-A4D5-2D5BB2E0B341")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [KnownType(typeof(AEAttributeValueDictionary))]
    [KnownType(typeof(AESubconditionElement))]
    [KnownType(typeof(AESubconditionElementCollection))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class AEConditionState : Info, _AEConditionState
    {
        // Backing field shared by ActiveTime and ActiveTimeLocal; it holds the UTC form, and the
        // Local property converts on each access. Hiding it from the debugger leaves only the
        // properties on display.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _activeTime;

        // Backing field shared by SubconditionActiveTime and SubconditionActiveTimeLocal, stored
        // in UTC form like the other time fields.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _subconditionActiveTime;

        // Backing field shared by InactiveTime and InactiveTimeLocal, stored in UTC form.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _inactiveTime;

        // Backing field for AcknowledgerId; the constructor and the setter both require non-null,
        // and ObjectInvariant restates that rule.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _acknowledgerId;

        // Backing field shared by AcknowledgeTime and AcknowledgeTimeLocal, stored in UTC form.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _acknowledgeTime;

        // Backing field for Comment; like _acknowledgerId it is kept non-null by the constructor
        // and setter and is listed in ObjectInvariant.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _comment;

        // Copy constructor: it hands the chained constructor new collections and a new active
        // sub-condition built by their copy constructors, so adding or removing elements in the
        // copy leaves the source untouched. Quality, flags, times and strings are passed as they
        // are. Because it chains to the full constructor, the copied times go through the same
        // validation as fresh ones. ContractVerification(false) turns off static contract checking
        // for this member only.
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AEConditionState([NotNull] AEConditionState conditionState) : this(
            new AESubconditionElementCollection(conditionState.SubconditionElements),
            new AEAttributeValueDictionary(conditionState.AttributeValues),
            (conditionState.ActiveSubcondition == null) ? null : new AESubconditionElement(conditionState.ActiveSubcondition),
            conditionState.Enabled,
            conditionState.Active,
            conditionState.Acknowledged,
            conditionState.Quality,
            conditionState.ActiveTime,
            conditionState.SubconditionActiveTime,
            conditionState.InactiveTime,
            conditionState.AcknowledgeTime,
            conditionState.AcknowledgerId,
            conditionState.Comment)
        {
            // Runs after the chained constructor has already read every property of
            // conditionState, because constructor-initializer arguments are evaluated before the
            // body.
            ContractUtils.RequiresNotNull(conditionState, nameof(conditionState));

            // Code Contracts preconditions stating that the source's attribute dictionary,
            // sub-condition collection, quality and both strings are non-null; each has the form
            // "source is null or member is non-null", so the null-source case is left to the check
            // above.
            Contract.Requires<ArgumentException>((conditionState == null) || (conditionState.AttributeValues != null));
            Contract.Requires<ArgumentException>((conditionState == null) || (conditionState.SubconditionElements != null));
            Contract.Requires<ArgumentException>((conditionState == null) || (conditionState.Quality != null));
            Contract.Requires<ArgumentException>((conditionState == null) || (conditionState.AcknowledgerId != null));
            Contract.Requires<ArgumentException>((conditionState == null) || (conditionState.Comment != null));
        }

        // Builds an empty state: empty collections, no active sub-condition, all three flags
        // false, DefaultQuality, zero-tick times and empty strings. default(DateTime) has Kind
        // Unspecified, but DateTime equality compares ticks only, so these times still equal the
        // Utc-kind Default*Time values and the ShouldSerialize*Time methods report false for them.
        public AEConditionState() : this(
            new AESubconditionElementCollection(),
            new AEAttributeValueDictionary(),
            null,
            false,
            false,
            false,
            DefaultQuality,
            default(DateTime),
            default(DateTime),
            default(DateTime),
            default(DateTime),
            "",
            "")
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="subconditionElements">
        /// The sub-conditions defined for this condition.
        /// </param>
        /// <param name="activeSubcondition">
        /// The currently active sub-condition of a multi-state condition.
        /// </param>
        /// <param name="attributeValues">
        /// The attributes which accompanied the latest event notification for this condition.
        /// </param>
        /// <param name="enabled">
        /// Whether the condition is enabled.
        /// </param>
        /// <param name="active">
        /// Whether the condition is active.
        /// </param>
        /// <param name="acknowledged">
        /// Whether the condition is acknowledged.
        /// </param>
        /// <param name="quality">
        /// The condition state quality.
        /// </param>
        /// <param name="activeTime">
        /// The time of the most recent transition into the condition. This may be either a transition into or within the condition. In UTC.
        /// </param>
        /// <param name="subconditionActiveTime">
        /// The time of the most recent transition into the active sub-condition. In UTC.
        /// </param>
        /// <param name="inactiveTime">
        /// The time of the most recent transition out of this condition. In UTC.
        /// </param>
        /// <param name="acknowledgeTime">
        /// The time of the most recent acknowledgment of this condition. In UTC.
        /// </param>
        /// <param name="acknowledgerId">
        /// The ID of the client who last acknowledged this condition.
        /// </param>
        /// <param name="comment">
        /// The comment string passed in by the client who last acknowledged this condition.
        /// </param>
        public AEConditionState(
            [NotNull] AESubconditionElementCollection subconditionElements,
            [NotNull] AEAttributeValueDictionary attributeValues,
            [CanBeNull] AESubconditionElement activeSubcondition,
            bool enabled,
            bool active,
            bool acknowledged,
            [NotNull] DAQuality quality,
            DateTime activeTime,
            DateTime subconditionActiveTime,
            DateTime inactiveTime,
            DateTime acknowledgeTime,
            [NotNull] string acknowledgerId,
            [NotNull] string comment)
        {
            // All checks run before any assignment, so a rejected argument throws before this
            // instance's members are set.
            ContractUtils.RequiresNotNull(subconditionElements, nameof(subconditionElements));
            ContractUtils.RequiresNotNull(attributeValues, nameof(attributeValues));
            ContractUtils.RequiresNotNull(quality, nameof(quality));
            // Each time goes through the same AEUtilities.ValidateTime check used by the UTC
            // property setters, which keeps the constructor and the setters consistent with the
            // invariant that every stored time passes AEUtilities.IsValidTime.
            AEUtilities.ValidateTime(activeTime, nameof(activeTime));
            AEUtilities.ValidateTime(subconditionActiveTime, nameof(subconditionActiveTime));
            AEUtilities.ValidateTime(inactiveTime, nameof(inactiveTime));
            AEUtilities.ValidateTime(acknowledgeTime, nameof(acknowledgeTime));
            // The strings are checked last among the arguments; empty strings are accepted, and
            // the default constructor relies on that.
            ContractUtils.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            ContractUtils.RequiresNotNull(comment, nameof(comment));

            // The collections and Quality are stored by reference through their auto-property
            // setters, so a caller that keeps the passed collection and changes it also changes
            // this state; the copy constructor and DeepClone pass freshly built collections to
            // avoid that.
            SubconditionElements = subconditionElements;
            AttributeValues = attributeValues;
            ActiveSubcondition = activeSubcondition;
            Enabled = enabled;
            Active = active;
            Acknowledged = acknowledged;
            // Assigned through the auto-property, which has no check of its own; the non-null rule
            // for Quality comes from the check above.
            Quality = quality;
            // Times are written straight to the backing fields, because the values were validated
            // above and the setters would only repeat that check.
            _activeTime = activeTime;
            _subconditionActiveTime = subconditionActiveTime;
            _inactiveTime = inactiveTime;
            _acknowledgeTime = acknowledgeTime;
            _acknowledgerId = acknowledgerId;
            _comment = comment;
        }

        // Deserialization constructor called by the runtime formatter for this [Serializable]
        // type; it passes info and context to the Info base constructor. Being private is allowed,
        // since the formatter finds it by reflection.
        private AEConditionState([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Placed after the base call because a constructor body always runs after its
            // initializer, so the check cannot run before the base has already received info.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        // ReSharper disable once InconsistentNaming
        public static DateTime DefaultAcknowledgeTime
        {
            // Zero ticks with Kind Utc, that is 0001-01-01 00:00 UTC; a new value is built on each
            // get. It is the fallback for a missing AcknowledgeTime element in ReadXmlElement, the
            // value ResetAcknowledgeTime restores, and the reference value for
            // ShouldSerializeAcknowledgeTime.
            get { return new DateTime(0, DateTimeKind.Utc); }
        }

        // ReSharper disable once InconsistentNaming
        public static DateTime DefaultActiveTime
        {
            // Same zero-tick UTC value as the other Default*Time properties, used for ActiveTime
            // by ReadXmlElement, WriteXmlElement, ResetActiveTime and ShouldSerializeActiveTime.
            get { return new DateTime(0, DateTimeKind.Utc); }
        }

        // ReSharper disable once InconsistentNaming
        public static DateTime DefaultInactiveTime
        {
            // Zero-tick UTC default for InactiveTime, playing the same part for that time as
            // DefaultActiveTime does for ActiveTime.
            get { return new DateTime(0, DateTimeKind.Utc); }
        }

        // ReSharper disable once InconsistentNaming
        [NotNull]
        public static DAQuality DefaultQuality
        {
            // Each get returns the result of a new DAQuality.Good() call; ReadXmlElement,
            // WriteXmlElement, ResetQuality and ShouldSerializeQuality all compare with or fall
            // back to this value.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAQuality>();
                // The default constructor also starts from this value, so a fresh instance and a
                // reset instance agree on Quality.
                return DAQuality.Good();
            }
        }

        // ReSharper disable once InconsistentNaming
        public static DateTime DefaultSubconditionActiveTime
        {
            // Zero-tick UTC default for SubconditionActiveTime, used the same way as the other
            // time defaults.
            get { return new DateTime(0, DateTimeKind.Utc); }
        }

        // Value equality operator: two nulls or the same reference are equal, a single null is
        // not, and everything else goes to Equals(object).
        public static bool operator ==([CanBeNull] AEConditionState left, [CanBeNull] AEConditionState right)
        {
            // ReferenceEquals also makes the two-null case true, which the check below would
            // otherwise report as unequal.
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            // The casts to object make these plain reference comparisons; comparing two
            // AEConditionState values with == here would call this operator again and recurse.
            if ((object) left == null || (object) right == null)
            {
                return false;
            }
            // left is known to be non-null here, so calling Equals on it cannot throw a
            // NullReferenceException.
            return left.Equals(right);
        }

        // Defined as the exact negation of ==, so the two operators can never both be true or both
        // false for the same pair.
        public static bool operator !=([CanBeNull] AEConditionState left, [CanBeNull] AEConditionState right)
        {
            return (!(left == right));
        }

        // Local form of DefaultAcknowledgeTime, used only by ResetAcknowledgeTimeLocal and
        // ShouldSerializeAcknowledgeTimeLocal. At UTC+2 it is 0001-01-01 02:00 with Kind Local;
        // for zones behind UTC, ToLocalTime cannot go below DateTime.MinValue and returns that
        // minimum instead.
        private static DateTime DefaultAcknowledgeTimeLocal
        {
            get { return DefaultAcknowledgeTime.ToLocalTime(); }
        }

        // Local form of DefaultActiveTime, built with the same ToLocalTime conversion the
        // ActiveTimeLocal getter uses, so the ShouldSerialize comparison matches like with like.
        private static DateTime DefaultActiveTimeLocal
        {
            get { return DefaultActiveTime.ToLocalTime(); }
        }

        // Local form of DefaultInactiveTime, paired with InactiveTimeLocal in its reset and
        // should-serialize methods.
        private static DateTime DefaultInactiveTimeLocal
        {
            get { return DefaultInactiveTime.ToLocalTime(); }
        }

        // Local form of DefaultSubconditionActiveTime, paired with SubconditionActiveTimeLocal in
        // its reset and should-serialize methods.
        private static DateTime DefaultSubconditionActiveTimeLocal
        {
            get { return DefaultSubconditionActiveTime.ToLocalTime(); }
        }

        /// <summary>
        /// Sub-conditions defined for this condition.
        /// </summary>
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Sub-conditions defined for this condition.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [Testing.PropertyBehavior(true)]
        public AESubconditionElementCollection SubconditionElements { get; set; }

        /// <summary>
        /// Attributes associated with latest event notification for this condition.
        /// </summary>
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Attributes associated with latest event notification for this condition.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [Testing.ValidValues(typeof(AEAttributeValueDictionary))]
        [Testing.PropertyBehavior(true)]
        public AEAttributeValueDictionary AttributeValues { get; set; }

        /// <summary>
        /// Currently active sub-condition, for multi-state conditions which are active.
        /// For a single-state condition, this contains the information about the condition itself.
        /// </summary>
        [DefaultValue((string) null)]
        [Description(
            "Currently active sub-condition, for multi-state conditions which are active. For a single-state condition, this contains the information about the condition itself."
            )]
        [Testing.ValidValue(null)]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public AESubconditionElement ActiveSubcondition { get; set; }

        /// <summary>
        /// Whether the condition is enabled.
        /// </summary>
        [DefaultValue(false)]
        [Description("The condition is enabled.")]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValue(false)]
        [Testing.ValidValue(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Whether the condition is active.
        /// </summary>
        [DefaultValue(false)]
        [Description("The condition is active.")]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValue(false)]
        [Testing.ValidValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Whether the condition is acknowledged.
        /// </summary>
        [DefaultValue(false)]
        [Description("The condition is acknowledged.")]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValue(false)]
        [Testing.ValidValue(true)]
        public bool Acknowledged { get; set; }

        /// <summary>
        /// The condition state quality.
        /// </summary>
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Quality associated with the condition state.")]
        [Testing.PropertyBehavior(true)]
        public DAQuality Quality { get; set; }

        /// <summary>
        /// The time of the most recent transition into the condition. There may be transitions among the sub-conditions
        /// which are more recent. In UTC.<br/>
        /// In the native and serialized form, any values are converted to UTC and their Kind attribute is always Utc.
        /// </summary>
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Description(
            @"Time of the most recent transition into the condition. There may be transitions among the sub-conditions which are more recent. In UTC."
            )]
        [RefreshProperties(RefreshProperties.All)]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DateTime ActiveTime
        {
            // Returns the stored value unchanged, so the caller gets whatever Kind was stored: Utc
            // if it was set through this property or through ActiveTimeLocal.
            get { return _activeTime; }
            set
            {
                // Validation runs before the write, so if the check throws, _activeTime keeps its
                // previous value.
                AEUtilities.ValidateTime(value, nameof(value));
                _activeTime = value;
            }
        }

        /// <summary>
        /// The time of the most recent transition into the condition. There may be transitions among the sub-conditions
        /// which are more recent. In local time.
        /// </summary>
        /// <remarks>
        /// This property is equivalent to the <see cref="ActiveTime"/> property, but it returns and accepts time with the Kind attribute set to Local.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description(
            @"Time of the most recent transition into the condition. There may be transitions among the sub-conditions which are more recent. In local time."
            )]
        [XmlIgnore]
        public DateTime ActiveTimeLocal
        {
            // Converts on every read; ToLocalTime returns Kind Local and uses the machine's
            // current time-zone rules, so the same stored value can read differently on machines
            // set to different zones.
            get { return _activeTime.ToLocalTime(); }
            set
            {
                // Validated with the local-time check, not the UTC one, before conversion; a value
                // rejected here leaves _activeTime unchanged.
                AEUtilities.ValidateTimeLocal(value, nameof(value));
                // Stores the UTC form, which ActiveTime then returns. For example, at UTC+2,
                // setting 10:00 local stores 08:00 with Kind Utc.
                _activeTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Time of the most recent transition into active subcondition. This is the time value which must be
        /// specified when acknowledging the condition. In UTC.<br/>
        /// In the native and serialized form, any values are converted to UTC and their Kind attribute is always Utc.
        /// </summary>
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Description(
            @"Time of the most recent transition into active subcondition. This is the time value which must be specified when acknowledging the condition. In UTC."
            )]
        [RefreshProperties(RefreshProperties.All)]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DateTime SubconditionActiveTime
        {
            // Returns the stored UTC-form value; this is the same field
            // SubconditionActiveTimeLocal converts to local time on each read.
            get { return _subconditionActiveTime; }
            set
            {
                // If the check throws, the stored sub-condition time is left as it was.
                AEUtilities.ValidateTime(value, nameof(value));
                _subconditionActiveTime = value;
            }
        }

        /// <summary>
        /// Time of the most recent transition into active subcondition. This is the time value which must be
        /// specified when acknowledging the condition. In local time.
        /// </summary>
        /// <remarks>
        /// This property is equivalent to the <see cref="SubconditionActiveTime"/> property, but it returns and accepts time 
        /// with the Kind attribute set to Local.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        // ReSharper disable once InconsistentNaming
        [Description(
            @"Time of the most recent transition into active subcondition. This is the time value which must be specified when acknowledging the condition. In local time."
            )]
        [XmlIgnore]
        public DateTime SubconditionActiveTimeLocal
        {
            // Reads the shared UTC field and converts it to Kind Local on each call.
            get { return _subconditionActiveTime.ToLocalTime(); }
            set
            {
                // Checks the value as a local time, then stores its UTC form, so
                // SubconditionActiveTime always reads back the converted value.
                AEUtilities.ValidateTimeLocal(value, nameof(value));
                _subconditionActiveTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Time of the most recent transition out of this condition. In UTC.<br/>
        /// In the native and serialized form, any values are converted to UTC and their Kind attribute is always Utc.
        /// </summary>
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Description("Time of the most recent transition out of this condition. In UTC.")]
        [RefreshProperties(RefreshProperties.All)]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DateTime InactiveTime
        {
            // Returns the stored UTC-form value shared with InactiveTimeLocal.
            get { return _inactiveTime; }
            set
            {
                AEUtilities.ValidateTime(value, nameof(value));
                _inactiveTime = value;
            }
        }

        /// <summary>
        /// Time of the most recent transition out of this condition. In local time.
        /// </summary>
        /// <remarks>
        /// This property is equivalent to the <see cref="InactiveTime"/> property, but it returns and accepts time with the Kind attribute set to Local.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Time of the most recent transition out of this condition. In local time.")]
        [XmlIgnore]
        public DateTime InactiveTimeLocal
        {
            // Local view of the inactive time; setting it stores value.ToUniversalTime() after the
            // local-time check, so both properties keep describing one instant.
            get { return _inactiveTime.ToLocalTime(); }
            set
            {
                AEUtilities.ValidateTimeLocal(value, nameof(value));
                _inactiveTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC.<br/>
        /// In the native and serialized form, any values are converted to UTC and their Kind attribute is always Utc.
        /// </summary>
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC.")]
        [RefreshProperties(RefreshProperties.All)]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DateTime AcknowledgeTime
        {
            // Returns the stored UTC-form value shared with AcknowledgeTimeLocal; the setter
            // validates before writing, like the other UTC time setters.
            get { return _acknowledgeTime; }
            set
            {
                AEUtilities.ValidateTime(value, nameof(value));
                _acknowledgeTime = value;
            }
        }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition). In local time.
        /// </summary>
        /// <remarks>
        /// This property is equivalent to the <see cref="AcknowledgeTime"/> property, but it returns and accepts time
        /// with the Kind property always set to local.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Testing.PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In local time.")]
        [XmlIgnore]
        public DateTime AcknowledgeTimeLocal
        {
            // Local view of the acknowledge time, converted on each get; the setter checks the
            // value as local time and stores its UTC form.
            get { return _acknowledgeTime.ToLocalTime(); }
            set
            {
                AEUtilities.ValidateTimeLocal(value, nameof(value));
                _acknowledgeTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// The ID of the client who last acknowledged this condition.
        /// </summary>
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [NotNull]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues(typeof(string))]
        [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("This is the ID of the client who last acknowledged this condition.")]
        public string AcknowledgerId
        {
            // The getter only states the non-null guarantee; that guarantee holds because every
            // assignment to _acknowledgerId goes through a non-null check.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _acknowledgerId;
            }
            set
            {
                // An empty string is allowed and is also the default; the COM setter below turns
                // null into an empty string before it reaches this check.
                ContractUtils.RequiresNotNull(value, nameof(value));

                _acknowledgerId = value;
            }
        }

        /// <summary>
        /// The comment string passed in by the client who last acknowledged this condition.
        /// </summary>
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [NotNull]
        [Testing.PropertyBehavior(true)]
        [Testing.ValidValues(typeof(string))]
        [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("The comment string passed in by the client who last acknowledged this condition.")]
        public string Comment
        {
            // Same pattern as AcknowledgerId: the returned field is non-null because the
            // constructor and setter both reject null.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _comment;
            }
            set
            {
                // The COM-facing Comment setter turns null into an empty string first, so only
                // .NET callers can reach this check with null.
                ContractUtils.RequiresNotNull(value, nameof(value));

                _comment = value;
            }
        }

        // Equal only to a non-null object of exactly the same runtime type, then compared member
        // by member in the private Equals. The exact type check keeps the test symmetric even
        // though the class is sealed.
        [ContractVerification(false)]
        public override bool Equals(object obj)
        {
            // A null argument is never equal; this comparison is on object, so it does not go
            // through the overloaded operator.
            if (obj == null)
                return false;
            // Comparing GetType() results, not using is or as, rejects any other type outright; a
            // boxed or unrelated object returns false here.
            if (GetType() != obj.GetType())
                return false;
            var other = (AEConditionState) obj;
            // The cast cannot fail after the type check, and overload resolution picks the private
            // Equals(AEConditionState) because that is the better match.
            return Equals(other);
        }

        // XOR-combines a hash of every member that the private Equals compares, so equal states
        // produce equal hashes; a member added to Equals must be added here too.
        public override int GetHashCode()
        {
            // XOR lets equal contributions cancel: Enabled and Active both true give 1 ^ 1 = 0,
            // the same as both false. This only affects how hashes spread out, since Equals makes
            // the final decision. A null ActiveSubcondition contributes 0 instead of being
            // dereferenced.
            return
                0
                ^ SubconditionElements.HashCodeOfElements() ^ AttributeValues.HashCodeOfElements()
                ^ ((ActiveSubcondition == null) ? 0 : ActiveSubcondition.GetHashCode())
                ^ Enabled.GetHashCode() ^ Active.GetHashCode() ^ Acknowledged.GetHashCode() ^ Quality.GetHashCode()
                ^ ActiveTime.GetHashCode() ^ SubconditionActiveTime.GetHashCode() ^ InactiveTime.GetHashCode()
                ^ AcknowledgeTime.GetHashCode() ^ AcknowledgerId.GetHashCode() ^ Comment.GetHashCode();
        }

        // Cloning is always deep for the collections and the active sub-condition; see DeepClone.
        public override object Clone()
        {
            return DeepClone();
        }

        // Writes this type's members after the base class data, each keyed by its property name
        // via nameof, so renaming a property also changes its key.
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // Base data is added first so the keys from Info and from this class end up in one
            // SerializationInfo.
            base.GetObjectData(info, context);
            // The collections and ActiveSubcondition are added as objects, so the formatter
            // serializes them as part of the object graph; ActiveSubcondition may be null here.
            info.AddValue(nameof(SubconditionElements), SubconditionElements);
            info.AddValue(nameof(AttributeValues), AttributeValues);
            info.AddValue(nameof(ActiveSubcondition), ActiveSubcondition);
            info.AddValue(nameof(Enabled), Enabled);
            info.AddValue(nameof(Active), Active);
            info.AddValue(nameof(Acknowledged), Acknowledged);
            info.AddValue(nameof(Quality), Quality);
            info.AddValue(nameof(ActiveTime), ActiveTime);
            info.AddValue(nameof(SubconditionActiveTime), SubconditionActiveTime);
            info.AddValue(nameof(InactiveTime), InactiveTime);
            info.AddValue(nameof(AcknowledgeTime), AcknowledgeTime);
            info.AddValue(nameof(AcknowledgerId), AcknowledgerId);
            info.AddValue(nameof(Comment), Comment);
        }


        // COM-facing display text; it returns whatever ToString gives for this instance.
        string _AEConditionState.DisplayString
        {
            get { return ToString(); }
        }

        // COM wrapper over AcknowledgerId that accepts null.
        string _AEConditionState.AcknowledgerId
        {
            get { return AcknowledgerId; }
            // A null from the COM side becomes an empty string, because the public setter requires
            // a non-null value.
            set { AcknowledgerId = value ?? ""; }
        }

        // COM wrapper for ActiveTime: the getter passes the value through OADateRoundtrip.Give,
        // and the setter passes the incoming value through OADateRoundtrip.Take with the expected
        // Kind before the property's own validation runs.
        DateTime _AEConditionState.ActiveTime
        {
            get { return OADateRoundtrip.Give(ActiveTime); }
            // The Utc kind given to Take matches what the ActiveTime setter expects, so the value
            // reaching the setter carries the kind it validates against.
            set { ActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        // Local-time counterpart for COM: Take is given Kind Local because the value then goes
        // through ActiveTimeLocal, which checks it as a local time and stores its UTC form.
        DateTime _AEConditionState.ActiveTimeLocal
        {
            get { return OADateRoundtrip.Give(ActiveTimeLocal); }
            set { ActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        DateTime _AEConditionState.SubconditionActiveTime
        {
            get { return OADateRoundtrip.Give(SubconditionActiveTime); }
            set { SubconditionActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        // COM wrapper for SubconditionActiveTimeLocal, built like the ActiveTimeLocal one: Give on
        // read, Take with Kind Local on write.
        DateTime _AEConditionState.SubconditionActiveTimeLocal
        {
            get { return OADateRoundtrip.Give(SubconditionActiveTimeLocal); }
            // ReSharper disable once InconsistentNaming
            set { SubconditionActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        // COM wrapper for InactiveTime; Take is given Kind Utc, and the InactiveTime setter then
        // validates the result.
        DateTime _AEConditionState.InactiveTime
        {
            get { return OADateRoundtrip.Give(InactiveTime); }
            set { InactiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        DateTime _AEConditionState.InactiveTimeLocal
        {
            get { return OADateRoundtrip.Give(InactiveTimeLocal); }
            set { InactiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        // COM wrapper for AcknowledgeTime, using the same Give/Take pairing with Kind Utc.
        DateTime _AEConditionState.AcknowledgeTime
        {
            get { return OADateRoundtrip.Give(AcknowledgeTime); }
            set { AcknowledgeTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        // COM wrapper for AcknowledgeTimeLocal; Take uses Kind Local to match the local-time
        // setter it feeds.
        DateTime _AEConditionState.AcknowledgeTimeLocal
        {
            get { return OADateRoundtrip.Give(AcknowledgeTimeLocal); }
            set { AcknowledgeTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        // COM wrapper over Comment; as with AcknowledgerId, a null from the COM side is stored as
        // an empty string.
        string _AEConditionState.Comment
        {
            get { return Comment; }
            set { Comment = value ?? ""; }
        }

        /// <summary>
        /// Type of the object.
        /// </summary>
        /// <returns>
        /// Type of the object.
        /// </returns>
        Type _AEConditionState.GetType()
        {
            // Calls object.GetType() on this instance, so the result is the runtime type
            // AEConditionState.
            return GetType();
        }

        /// <summary>
        /// Reads from XML.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader" />.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Reads this type's elements in a fixed order after the base class has read its own,
            // and each element must appear in the same order WriteXmlElement writes it. A missing
            // optional element resets that member to its default.
            NoContract.RequiresNotNull(reader, nameof(reader));

            // The base elements come first in the stream, so the base must consume them before the
            // checks below look at the current element.
            base.ReadXmlElement(reader);
            // IsStartElement also moves past whitespace and tells whether the next element is
            // SubconditionElements in this type's namespace; when it is absent, the existing
            // collection is cleared rather than replaced.
            if (reader.IsStartElement(nameof(SubconditionElements), XmlNs))
            {
                SubconditionElements = reader.DeserializeNotNull<AESubconditionElementCollection>(nameof(SubconditionElements), XmlNs);
            }
            else
            {
                // Clearing in place keeps the same collection instance, so a reused instance does
                // not carry sub-conditions from before the read into the new state.
                SubconditionElements.Clear();
            }
            if (reader.IsStartElement(nameof(AttributeValues), XmlNs))
            {
                AttributeValues = reader.DeserializeNotNull<AEAttributeValueDictionary>(nameof(AttributeValues), XmlNs);
            }
            else
            {
                AttributeValues.Clear();
            }
            // ActiveSubcondition becomes null when its element is absent, which matches the writer
            // skipping it when it is null.
            ActiveSubcondition = reader.DeserializeIfPresent<AESubconditionElement>(nameof(ActiveSubcondition), XmlNs);
            Enabled = reader.ReadElementContentAsBooleanWithDefault(nameof(Enabled), XmlNs, false);
            Active = reader.ReadElementContentAsBooleanWithDefault(nameof(Active), XmlNs, false);
            Acknowledged = reader.ReadElementContentAsBooleanWithDefault(nameof(Acknowledged), XmlNs, false);
            // Each scalar read gives the same fallback its write counterpart uses as the default,
            // so a value equal to its default comes back the same whether or not its element was
            // present.
            Quality = reader.DeserializeWithDefault<DAQuality>(nameof(Quality), XmlNs, DefaultQuality);
            // The time is assigned through the ActiveTime setter, so a value read from XML gets
            // the same validation as one set in code and can throw here.
            ActiveTime = reader.ReadElementContentAsDateTimeWithDefault(nameof(ActiveTime), XmlNs, DefaultActiveTime);
            SubconditionActiveTime = reader.ReadElementContentAsDateTimeWithDefault(nameof(SubconditionActiveTime), XmlNs,
                DefaultSubconditionActiveTime);
            InactiveTime = reader.ReadElementContentAsDateTimeWithDefault(nameof(InactiveTime), XmlNs, DefaultInactiveTime);
            AcknowledgeTime = reader.ReadElementContentAsDateTimeWithDefault(nameof(AcknowledgeTime), XmlNs,
                DefaultAcknowledgeTime);
            // An absent AcknowledgerId or Comment element gives an empty string, which is also the
            // default passed to the writer.
            AcknowledgerId = reader.ReadElementContentAsStringWithDefault(nameof(AcknowledgerId), XmlNs, "");
            Comment = reader.ReadElementContentAsStringWithDefault(nameof(Comment), XmlNs, "");
        }

        // Writes this type's elements after the base data, in exactly the order ReadXmlElement
        // expects them; members that are empty or null, or equal to their defaults, go through the
        // helper calls that take a default.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            // Base elements are written first because the reader consumes them first.
            base.WriteXmlElement(writer);
            // An empty collection is not written at all; on read, the missing element clears the
            // target's collection, so empty round-trips as empty.
            if (ShouldSerializeSubconditionElements())
            {
                writer.Serialize(nameof(SubconditionElements), XmlNs, SubconditionElements);
            }
            if (ShouldSerializeAttributeValues())
            {
                writer.Serialize(nameof(AttributeValues), XmlNs, AttributeValues);
            }
            // Nothing is written for a null ActiveSubcondition; the reader turns the missing
            // element back into null.
            writer.SerializeIfNotNull(nameof(ActiveSubcondition), XmlNs, ActiveSubcondition);
            writer.WriteElementStringAsBooleanWithDefault(nameof(Enabled), XmlNs, Enabled, false);
            writer.WriteElementStringAsBooleanWithDefault(nameof(Active), XmlNs, Active, false);
            writer.WriteElementStringAsBooleanWithDefault(nameof(Acknowledged), XmlNs, Acknowledged, false);
            writer.SerializeWithDefault(nameof(Quality), XmlNs, Quality, DefaultQuality);
            // XmlDateTimeSerializationMode.Utc writes the instant as UTC text, and the same
            // Default*Time value the reader falls back to is passed as the default.
            writer.WriteElementStringAsDateTimeWithDefault(nameof(ActiveTime), XmlNs, ActiveTime, XmlDateTimeSerializationMode.Utc,
                DefaultActiveTime);
            writer.WriteElementStringAsDateTimeWithDefault(nameof(SubconditionActiveTime), XmlNs, SubconditionActiveTime,
                XmlDateTimeSerializationMode.Utc, DefaultSubconditionActiveTime);
            writer.WriteElementStringAsDateTimeWithDefault(nameof(InactiveTime), XmlNs, InactiveTime, XmlDateTimeSerializationMode.Utc,
                DefaultInactiveTime);
            writer.WriteElementStringAsDateTimeWithDefault(nameof(AcknowledgeTime), XmlNs, AcknowledgeTime,
                XmlDateTimeSerializationMode.Utc, DefaultAcknowledgeTime);
            // The strings use an empty-string default, matching the reader's fallback and the
            // default constructor.
            writer.WriteElementStringWithDefault(nameof(AcknowledgerId), XmlNs, AcknowledgerId, "");
            writer.WriteElementStringWithDefault(nameof(Comment), XmlNs, Comment, "");
        }

        // Namespace used for every element this class reads and writes, taken from the XmlElement
        // attribute name of the runtime type. It is recomputed on each access, so the reader and
        // writer always agree on it.
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Because GetType() is the runtime type, the namespace comes from
                // AEConditionState's own attribute, not from the base class.
                return XmlUtility.GetElementNamespace(XmlUtility.GetXmlElementAttributeName(GetType()));
            }
        }

        // Builds an independent copy through the public constructor: new collections and a new
        // active sub-condition come from their copy constructors, while Quality, flags, times and
        // strings are passed as they are.
        [NotNull]
        private AEConditionState DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<AEConditionState>();

            // Going through the full constructor means the copy's times and strings are checked
            // again, so a clone can never hold values the constructor would reject.
            return new AEConditionState(
                new AESubconditionElementCollection(SubconditionElements),
                new AEAttributeValueDictionary(AttributeValues),
                (ActiveSubcondition == null) ? null : new AESubconditionElement(ActiveSubcondition),
                Enabled,
                Active,
                Acknowledged,
                Quality,
                ActiveTime,
                SubconditionActiveTime,
                InactiveTime,
                AcknowledgeTime,
                AcknowledgerId,
                Comment
                );
        }

        // Member-by-member comparison used by Equals(object); it covers the same thirteen members
        // as GetHashCode, GetObjectData and the XML methods.
        private bool Equals([NotNull] AEConditionState other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // SequenceEqual compares elements in enumeration order, so two collections holding the
            // same elements in a different order are unequal; for the attribute dictionary it
            // compares key/value pairs in the order the dictionary enumerates them. Times compare
            // by ticks only, and strings compare by ordinal value.
            return SubconditionElements.SequenceEqual(other.SubconditionElements)
                   && AttributeValues.SequenceEqual(other.AttributeValues)
                   && ActiveSubcondition == other.ActiveSubcondition
                   && ((Enabled == other.Enabled) && (Active == other.Active) && (Acknowledged == other.Acknowledged)
                       && (Quality == other.Quality))
                   && ((ActiveTime == other.ActiveTime) && (SubconditionActiveTime == other.SubconditionActiveTime)
                       && (InactiveTime == other.InactiveTime) && (AcknowledgeTime == other.AcknowledgeTime)
                       && (AcknowledgerId == other.AcknowledgerId) && (Comment == other.Comment));
        }

        // Code Contracts object invariant: both strings are non-null and every stored time passes
        // AEUtilities.IsValidTime. The constructor and setters keep these true by validating
        // before each field write.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The invariant checks the raw fields, not the properties, so it covers any path that
            // writes to them.
            Contract.Invariant(_acknowledgerId != null);
            Contract.Invariant(AEUtilities.IsValidTime(_acknowledgeTime));
            Contract.Invariant(AEUtilities.IsValidTime(_activeTime));
            Contract.Invariant(AEUtilities.IsValidTime(_inactiveTime));
            Contract.Invariant(_comment != null);
            Contract.Invariant(AEUtilities.IsValidTime(_subconditionActiveTime));
        }

        // ReSharper disable once IdentifierTypo
        private void ResetAcknowledgeTime()
        {
            // Name-based hook that System.ComponentModel finds by reflection to reset
            // AcknowledgeTime to its zero-tick UTC default, for example from a property grid's
            // Reset command.
            AcknowledgeTime = DefaultAcknowledgeTime;
        }

        // ReSharper disable once IdentifierTypo
        private bool ShouldSerializeAcknowledgeTime()
        {
            // Reports a change only when the ticks differ from zero; because DateTime equality
            // ignores Kind, an Unspecified zero-tick value also counts as default.
            return (AcknowledgeTime != DefaultAcknowledgeTime);
        }

        // ReSharper disable once IdentifierTypo
        private void ResetAcknowledgeTimeLocal()
        {
            // Resets through the Local property; the value is DefaultAcknowledgeTime converted to
            // local time, and the setter converts it back to UTC before storing it.
            AcknowledgeTimeLocal = DefaultAcknowledgeTimeLocal;
        }

        // ReSharper disable once IdentifierTypo
        private bool ShouldSerializeAcknowledgeTimeLocal()
        {
            // Compares the two values after the same ToLocalTime conversion, so in most zones the
            // result matches ShouldSerializeAcknowledgeTime.
            return (AcknowledgeTimeLocal != DefaultAcknowledgeTimeLocal);
        }

        // Reflection-found reset for ActiveTime, restoring the zero-tick UTC default through the
        // validating setter.
        private void ResetActiveTime()
        {
            ActiveTime = DefaultActiveTime;
        }

        private bool ShouldSerializeActiveTime()
        {
            // True once ActiveTime holds any tick count other than zero.
            return (ActiveTime != DefaultActiveTime);
        }

        private void ResetActiveTimeLocal()
        {
            ActiveTimeLocal = DefaultActiveTimeLocal;
        }

        private bool ShouldSerializeActiveTimeLocal()
        {
            // Local counterpart of ShouldSerializeActiveTime; both sides go through ToLocalTime,
            // so the comparison is made in the same zone.
            return (ActiveTimeLocal != DefaultActiveTimeLocal);
        }

        private void ResetAttributeValues()
        {
            // Resets by clearing the existing dictionary, not by assigning a new one, so callers
            // holding a reference to it see it emptied.
            AttributeValues.Clear();
        }

        private bool ShouldSerializeAttributeValues()
        {
            // Also used by WriteXmlElement to decide whether the AttributeValues element is
            // written at all.
            return (AttributeValues.Count != 0);
        }

        // ReSharper disable once InconsistentNaming
        private void ResetInactiveTime()
        {
            InactiveTime = DefaultInactiveTime;
        }

        // ReSharper disable once InconsistentNaming
        private bool ShouldSerializeInactiveTime()
        {
            return (InactiveTime != DefaultInactiveTime);
        }

        // ReSharper disable once InconsistentNaming
        private void ResetInactiveTimeLocal()
        {
            InactiveTimeLocal = DefaultInactiveTimeLocal;
        }

        // ReSharper disable once InconsistentNaming
        private bool ShouldSerializeInactiveTimeLocal()
        {
            return (InactiveTimeLocal != DefaultInactiveTimeLocal);
        }

        private void ResetQuality()
        {
            // Restores the quality returned by DAQuality.Good(), the same value the default
            // constructor uses.
            Quality = DefaultQuality;
        }

        private bool ShouldSerializeQuality()
        {
            // Uses DAQuality's != operator against a freshly built default; the result depends on
            // how that operator compares two DAQuality values.
            return (Quality != DefaultQuality);
        }

        // ReSharper disable once InconsistentNaming
        private void ResetSubconditionActiveTime()
        {
            SubconditionActiveTime = DefaultSubconditionActiveTime;
        }

        // ReSharper disable once InconsistentNaming
        private bool ShouldSerializeSubconditionActiveTime()
        {
            return (SubconditionActiveTime != DefaultSubconditionActiveTime);
        }

        // ReSharper disable once InconsistentNaming
        private void ResetSubconditionActiveTimeLocal()
        {
            // Resets through the Local property, which stores the UTC form of the converted
            // default.
            SubconditionActiveTimeLocal = DefaultSubconditionActiveTimeLocal;
        }

        // ReSharper disable once InconsistentNaming
        private bool ShouldSerializeSubconditionActiveTimeLocal()
        {
            // Compares local forms produced by the same conversion, in line with
            // ShouldSerializeSubconditionActiveTime.
            return (SubconditionActiveTimeLocal != DefaultSubconditionActiveTimeLocal);
        }

        private void ResetSubconditionElements()
        {
            // Clears the current collection in place, as ReadXmlElement does when the element is
            // missing.
            SubconditionElements.Clear();
        }

        private bool ShouldSerializeSubconditionElements()
        {
            // Also used by WriteXmlElement, so an empty collection is left out of both designer
            // serialization and the XML output.
            return (SubconditionElements.Count != 0);
        }
    }
}
