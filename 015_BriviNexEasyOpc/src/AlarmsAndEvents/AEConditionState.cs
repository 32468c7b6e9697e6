/*
 * Holds the current state of one alarms-and-events condition instance as a mutable value object.
 * The state is a sub-condition collection, an attribute dictionary, an optional active
 * sub-condition, three flags, a quality, four timestamps, an acknowledger id and a comment. Each
 * timestamp is stored once, in UTC, and every Local, Double, LocalDouble and COM variant converts
 * and then writes through the UTC property's setter, so that one validation call guards each time.
 * Equality and hashing cover all thirteen stored values. The same values travel through three
 * paths that must stay in step by key names and element order: the ISerializable constructor with
 * GetObjectData, the XML read and write overrides, and the copy constructor used by Clone. Private
 * Reset and ShouldSerialize methods give component-model designers per-property default handling.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.DataAccess;

// ReSharper disable InconsistentNaming
#pragma warning disable 618

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Information type - contains current state information about an OPC condition instance.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEConditionState))]
    [ComVisible(true)]
    [Description("Contains current state information about an OPC condition instance.")]
    [Designable]
    [DisplayName("OPC-A&E Condition State")]
    [GuidAttribute("2FF5B789-FCF1-4321-A4D5-2D5BB2E0B341")]
    [InstancesAttribute("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEConditionStateInstances, BriviNex.EasyOpcFactory")]
    [KnownType(typeof(AEAttributeValueDictionary))]
    [KnownType(typeof(AESubconditionElement))]
    [KnownType(typeof(AESubconditionElementCollection))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class AEConditionState : Info, _AEConditionState
    {
        // == PRIVATE FIELDS ==

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull, NotNull]
        private AESubconditionElementCollection _subconditionElements;
        // The attribute dictionary, like the sub-condition collection above it, is held by
        // reference: the main constructor and the property setter store the caller's instance, so
        // later changes the caller makes to that instance show through this object.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AEAttributeValueDictionary _attributeValues;
        // This field and the other three time fields below hold UTC values that have passed
        // AEUtilities.ValidateTime; every write path, including constructors, XML reading and the
        // local, double and COM forms, reaches them only through the matching UTC property setter.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _activeTime;
        // Read and written independently of _activeTime; no code in this class keeps the two in
        // any order relative to each other.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _subconditionActiveTime;
        // Not checked against _activeTime or the Active flag; any value accepted by the
        // InactiveTime setter is stored as is.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _inactiveTime;
        // Independent of the Acknowledged flag; changing the flag leaves this time untouched, and
        // changing this time leaves the flag untouched.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _acknowledgeTime;
        // Never null: the main constructor and the public setter reject null, the serialization
        // constructor reads it with the non-null string getter, and the COM setter turns null into
        // an empty string first.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _acknowledgerId;
        // Follows the same non-null rule as _acknowledgerId, with an empty string as its default
        // in XML and in the default constructor.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _comment;
        // Non-null; when a default is needed, DefaultQuality supplies a freshly constructed
        // DAQuality.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAQuality _quality;

        // == CONSTRUCTORS ==

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AEConditionState() :
            this(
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
        /// Copy constructor.
        /// </summary>
        /// <param name="conditionState">An instance of type <see cref="AEConditionState"/>, from which all attributes are
        /// copied to the newly constructed instance.</param>
        /// <exception cref="ArgumentNullException"><paramref name="conditionState"/> is <see langword="null" />.</exception>
        public AEConditionState([NotNull] AEConditionState conditionState)
            : this(
                new AESubconditionElementCollection(Always.PassThroughNonNull(conditionState, nameof(conditionState)).SubconditionElements),
                new AEAttributeValueDictionary(conditionState.AttributeValues),
                conditionState.ActiveSubcondition == null
                    ? null
                    : new AESubconditionElement(conditionState.ActiveSubcondition),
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
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AEConditionState(
            [ElementsNotNull, NotNull] AESubconditionElementCollection subconditionElements,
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
            // Every argument is checked before any field is assigned, so an invalid argument
            // throws before any state is set; RequiresAllNotNull covers the collection's elements
            // as well as the collection, matching the ElementsNotNull rule on the field.
            Always.RequiresAllNotNull(subconditionElements, nameof(subconditionElements));
            Always.RequiresNotNull(attributeValues, nameof(attributeValues));
            Always.RequiresNotNull(quality, nameof(quality));
            // Each timestamp is validated here and again by its property setter below; because
            // this check runs first, a bad time reports the constructor parameter name such as
            // activeTime rather than the setter's value.
            AEUtilities.ValidateTime(activeTime, nameof(activeTime));
            AEUtilities.ValidateTime(subconditionActiveTime, nameof(subconditionActiveTime));
            AEUtilities.ValidateTime(inactiveTime, nameof(inactiveTime));
            AEUtilities.ValidateTime(acknowledgeTime, nameof(acknowledgeTime));
            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            Always.RequiresNotNull(comment, nameof(comment));

            // The collection and dictionary are kept as given, not copied; fresh containers come
            // only from the copy constructor, which builds new ones before calling this
            // constructor.
            _subconditionElements = subconditionElements;
            _attributeValues = attributeValues;
            // ActiveSubcondition is an unchecked auto-property, so null is accepted and stands for
            // no active sub-condition.
            ActiveSubcondition = activeSubcondition;
            Enabled = enabled;
            Active = active;
            Acknowledged = acknowledged;
            _quality = quality;
            // Times are assigned through their properties, which repeat ValidateTime; the already
            // checked strings and quality go straight to their fields.
            ActiveTime = activeTime;
            SubconditionActiveTime = subconditionActiveTime;
            InactiveTime = inactiveTime;
            AcknowledgeTime = acknowledgeTime;
            _acknowledgerId = acknowledgerId;
            _comment = comment;
        }

        // == CONSTRUCTION SUPPORT ==

        private AEConditionState([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Rebuilds state from the keys written by GetObjectData, after the base constructor
            // has restored the inherited part; the Check call in the initializer rejects a null
            // info before the base uses it, and each key string here must match the one written
            // there exactly.
            _subconditionElements = info.GetObjectNotNull<AESubconditionElementCollection>("SubconditionElements");
            _attributeValues = info.GetObjectNotNull<AEAttributeValueDictionary>("AttributeValues");
            // The only object read without a non-null requirement, because GetObjectData adds
            // ActiveSubcondition even when it is null.
            ActiveSubcondition = info.GetObject<AESubconditionElement>("ActiveSubcondition");
            Enabled = info.GetBoolean("Enabled");
            Active = info.GetBoolean("Active");
            Acknowledged = info.GetBoolean("Acknowledged");
            _quality = info.GetObjectNotNull<DAQuality>("Quality");
            // Times are read with the roundtrip getter that pairs with AddRoundtripValue and then
            // pass through the validating setters, so a stream holding a time that ValidateTime
            // refuses makes this constructor throw.
            ActiveTime = info.GetRoundtripDateTime("ActiveTime");
            SubconditionActiveTime = info.GetRoundtripDateTime("SubconditionActiveTime");
            InactiveTime = info.GetRoundtripDateTime("InactiveTime");
            AcknowledgeTime = info.GetRoundtripDateTime("AcknowledgeTime");
            // Strings are read through the non-null getter, keeping the rule that these two fields
            // are never null.
            _acknowledgerId = info.GetStringNotNull("AcknowledgerId");
            _comment = info.GetStringNotNull("Comment");
        }

        // == STATIC PROPERTIES ==

        /// <summary>
        /// Gets default value of the <see cref="AcknowledgeTime"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultAcknowledgeTime
        {
            // All four time defaults return DateTimeUtilities.MinValueUtc; ReadXmlElement
            // substitutes them for missing elements, WriteXmlElement compares against them, and
            // the Reset and ShouldSerialize methods use them.
            get { return DateTimeUtilities.MinValueUtc; }
        }

        /// <summary>
        /// Gets default value of the <see cref="ActiveTime"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultActiveTime
        {
            // Each time property has its own named default, currently the same value as the other
            // three.
            get { return DateTimeUtilities.MinValueUtc; }
        }

        /// <summary>
        /// Gets default value of the <see cref="InactiveTime"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultInactiveTime
        {
            // Used by ResetInactiveTime, ShouldSerializeInactiveTime and the XML reader and writer
            // for the inactive time.
            get { return DateTimeUtilities.MinValueUtc; }
        }

        /// <summary>
        /// Gets default value of the <see cref="Quality"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAQuality DefaultQuality
        {
            // A new DAQuality is built on every call, so no default instance is shared between
            // callers; ShouldSerializeQuality's != and the XML writer's default comparison can
            // only see the value as equal to the default when DAQuality's equality compares
            // contents.
            get { return new DAQuality(); }
        }

        /// <summary>
        /// Gets default value of the <see cref="SubconditionActiveTime"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultSubconditionActiveTime
        {
            // Default for the sub-condition's own active time, kept separate from
            // DefaultActiveTime though equal in value.
            get { return DateTimeUtilities.MinValueUtc; }
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// <see langword="true"/> if the operands are equal, <see langword="false"/> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] AEConditionState left, [CanBeNull] AEConditionState right)
        {
            // Same instance, including both operands null, gives true without calling Equals.
            if (ReferenceEquals(left, right))
                return true;
            // Exactly one null operand gives false; past this point both are non-null, so
            // left.Equals has a valid receiver.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            // Goes through the virtual Equals(object), which also requires the runtime types to
            // match before comparing the values.
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// <see langword="false"/> if the operands are equal, <see langword="true"/> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] AEConditionState left, [CanBeNull] AEConditionState right)
        {
            // Defined as the negation of ==, so the two operators can never disagree.
            return !(left == right);
        }

        // The private local defaults convert the UTC defaults with the same
        // ToLocalTimePreservingLimits call that the *Local getters use, so ShouldSerialize*Local
        // compares two values produced by one conversion.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime DefaultAcknowledgeTimeLocal
        {
            get { return DefaultAcknowledgeTime.ToLocalTimePreservingLimits(); }
        }

        // Used by ResetActiveTimeLocal, ResetActiveTimeLocalDouble and their ShouldSerialize
        // partners.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime DefaultActiveTimeLocal
        {
            get { return DefaultActiveTime.ToLocalTimePreservingLimits(); }
        }

        // Used by the Reset and ShouldSerialize methods of InactiveTimeLocal and
        // InactiveTimeLocalDouble.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime DefaultInactiveTimeLocal
        {
            get { return DefaultInactiveTime.ToLocalTimePreservingLimits(); }
        }

        // Used by the Reset and ShouldSerialize methods of SubconditionActiveTimeLocal and
        // SubconditionActiveTimeLocalDouble.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime DefaultSubconditionActiveTimeLocal
        {
            get { return DefaultSubconditionActiveTime.ToLocalTimePreservingLimits(); }
        }

        // == PROPERTIES ==

        /// <summary>
        /// Sub-conditions defined for this condition.
        /// </summary>
        [Description("Sub-conditions defined for this condition.")]
        [DisplayName("Subcondition Elements")]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public AESubconditionElementCollection SubconditionElements
        {
            // Returns the stored collection itself, so callers can add or remove elements in
            // place; ResetSubconditionElements and ReadXmlElement rely on this by calling Clear on
            // it.
            get { return _subconditionElements; }
            set
            {
                // Rejects a null collection and one holding null elements, as passed in; the new
                // collection replaces the old one by reference without copying.
                Always.RequiresAllNotNull(value, nameof(value));
                _subconditionElements = value;
            }
        }

        /// <summary>
        /// Attributes associated with latest event notification for this condition.
        /// </summary>
        [Description("Attributes associated with latest event notification for this condition.")]
        [DisplayName("Attribute Values")]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcFactory")]
        [ValidValues(typeof(AEAttributeValueDictionary))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public AEAttributeValueDictionary AttributeValues
        {
            // Returns the stored dictionary itself; ResetAttributeValues and ReadXmlElement clear
            // it in place through this getter.
            get { return _attributeValues; }
            set
            {
                // Only null is refused; the dictionary passed in is stored by reference.
                Always.RequiresNotNull(value, nameof(value));
                _attributeValues = value;
            }
        }

        /// <summary>
        /// Currently active sub-condition, for multi-state conditions which are active.
        /// For a single-state condition, this contains the information about the condition itself.
        /// </summary>
        [Description("Currently active sub-condition, for multi-state conditions which are active. For a single-state condition, this contains the information about the condition itself.")]
        [DisplayName("Active Subcondition")]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcFactory")]
        [ValidValue(null)]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        public AESubconditionElement ActiveSubcondition { get; set; }

        /// <summary>
        /// The condition is enabled.
        /// </summary>
        [Description("The condition is enabled.")]
        [DisplayName("Enabled")]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(false)]
        [PropertyBehavior(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// The condition is active.
        /// </summary>
        [Description("The condition is active.")]
        [DisplayName("Active")]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(false)]
        [PropertyBehavior(true)]
        public bool Active { get; set; }

        /// <summary>
        /// The condition is acknowledged.
        /// </summary>
        [Description("The condition is acknowledged.")]
        [DisplayName("Acknowledged")]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(false)]
        [PropertyBehavior(true)]
        public bool Acknowledged { get; set; }

        /// <summary>
        /// Quality associated with the condition state.
        /// </summary>
        [Description("Quality associated with the condition state.")]
        [DisplayName("Quality")]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public DAQuality Quality
        {
            // Returns the stored quality instance, never null.
            get { return _quality; }
            set
            {
                // Null throws ArgumentNullException, as the InvalidValue attribute on this
                // property records.
                Always.RequiresNotNull(value, nameof(value));
                _quality = value;
            }
        }

        /// <summary>
        /// Time of the most recent transition into the condition.
        /// There may be transitions among the sub-conditions which are more recent.
        /// In UTC.
        /// </summary>
        [Description("Time of the most recent transition into the condition. There may be transitions among the sub-conditions which are more recent. In UTC.")]
        [DisplayName("Active Time")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime ActiveTime
        {
            // Returns the stored UTC value unchanged; the local and double forms derive from this
            // getter on each read.
            get { return _activeTime; }
            set
            {
                // Every write of the active time ends at this ValidateTime call, which makes it
                // the single gate; per the attributes, UTC and boundary values are accepted, while
                // local and ordinary unspecified-kind values raise ArgumentException.
                AEUtilities.ValidateTime(value, nameof(value));
                _activeTime = value;
            }
        }

        /// <summary>
        /// Time of the most recent transition into the condition.
        /// There may be transitions among the sub-conditions which are more recent.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition into the condition. There may be transitions among the sub-conditions which are more recent. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Active Time Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public double ActiveTimeDouble
        {
            // ToOADate expresses the time as days in the whole part and time of day in the
            // fraction, so a fraction of 0.25 is six hours after midnight; the double carries no
            // DateTimeKind.
            get { return ActiveTime.ToOADate(); }
            // FromOADate rebuilds a DateTime from the double, which then goes through the
            // ActiveTime setter and its ValidateTime check.
            set { ActiveTime = DateTime.FromOADate(value); }
        }

        /// <summary>
        /// Time of the most recent transition into the condition.
        /// There may be transitions among the sub-conditions which are more recent.
        /// In local time.
        /// </summary>
        [Description("Time of the most recent transition into the condition. There may be transitions among the sub-conditions which are more recent. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Active Time Local")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [XmlIgnore]
        public DateTime ActiveTimeLocal
        {
            // Computed from the stored UTC value on every read; no local value is stored.
            get { return ActiveTime.ToLocalTimePreservingLimits(); }
            set
            {
                // A local input passes two checks: ValidateTimeLocal on the value as given, then
                // ValidateTime inside the ActiveTime setter after conversion to UTC, so it must
                // satisfy both.
                AEUtilities.ValidateTimeLocal(value, nameof(value));
                ActiveTime = value.ToUniversalTimePreservingLimits();
            }
        }

        /// <summary>
        /// Time of the most recent transition into the condition.
        /// There may be transitions among the sub-conditions which are more recent.
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition into the condition. There may be transitions among the sub-conditions which are more recent. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Active Time Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public double ActiveTimeLocalDouble
        {
            // Chains two conversions, UTC to local through ActiveTimeLocal and then local to an
            // OLE Automation date; the setter runs them in reverse, from the double through the
            // ActiveTimeLocal setter and on to UTC.
            get { return ActiveTimeLocal.ToOADate(); }
            set { ActiveTimeLocal = DateTime.FromOADate(value); }
        }

        /// <summary>
        /// Time of the most recent transition into active subcondition.
        /// This is the time value which must be specified when acknowledging the condition.
        /// In UTC.
        /// </summary>
        [Description("Time of the most recent transition into active subcondition. This is the time value which must be specified when acknowledging the condition. In UTC.")]
        [DisplayName("Subcondition Active Time")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime SubconditionActiveTime
        {
            // Returns the stored UTC value of the sub-condition's active time.
            get { return _subconditionActiveTime; }
            set
            {
                // Same single gate as ActiveTime: constructors, XML, serialization and all derived
                // forms write through this check.
                AEUtilities.ValidateTime(value, nameof(value));
                _subconditionActiveTime = value;
            }
        }

        /// <summary>
        /// Time of the most recent transition into active subcondition.
        /// This is the time value which must be specified when acknowledging the condition.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition into active subcondition. This is the time value which must be specified when acknowledging the condition. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Subcondition Active Time Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public double SubconditionActiveTimeDouble
        {
            // UTC time of the active sub-condition as an OLE Automation date; the setter converts
            // back with FromOADate and validates through SubconditionActiveTime.
            get { return SubconditionActiveTime.ToOADate(); }
            set { SubconditionActiveTime = DateTime.FromOADate(value); }
        }

        /// <summary>
        /// Time of the most recent transition into active subcondition.
        /// This is the time value which must be specified when acknowledging the condition.
        /// In local time.
        /// </summary>
        [Description("Time of the most recent transition into active subcondition. This is the time value which must be specified when acknowledging the condition. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Subcondition Active Time Local")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [XmlIgnore]
        public DateTime SubconditionActiveTimeLocal
        {
            // Derived on each read from the stored UTC value.
            get { return SubconditionActiveTime.ToLocalTimePreservingLimits(); }
            set
            {
                // Checked as a local value first, then converted to UTC and checked again by the
                // SubconditionActiveTime setter.
                AEUtilities.ValidateTimeLocal(value, nameof(value));
                SubconditionActiveTime = value.ToUniversalTimePreservingLimits();
            }
        }

        /// <summary>
        /// Time of the most recent transition into active subcondition.
        /// This is the time value which must be specified when acknowledging the condition.
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition into active subcondition. This is the time value which must be specified when acknowledging the condition. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Subcondition Active Time Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public double SubconditionActiveTimeLocalDouble
        {
            // Local time as an OLE Automation date; the setter passes the rebuilt DateTime through
            // the SubconditionActiveTimeLocal setter, so both of its checks apply.
            get { return SubconditionActiveTimeLocal.ToOADate(); }
            set { SubconditionActiveTimeLocal = DateTime.FromOADate(value); }
        }

        /// <summary>
        /// Time of the most recent transition out of this condition.
        /// In UTC.
        /// </summary>
        [Description("Time of the most recent transition out of this condition. In UTC.")]
        [DisplayName("Inactive Time")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime InactiveTime
        {
            // Returns the stored UTC inactive time.
            get { return _inactiveTime; }
            set
            {
                // Every write of the inactive time passes this check, including those from
                // InactiveTimeLocal, the double forms and the COM interface.
                AEUtilities.ValidateTime(value, nameof(value));
                _inactiveTime = value;
            }
        }

        /// <summary>
        /// Time of the most recent transition out of this condition.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition out of this condition. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Inactive Time Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public double InactiveTimeDouble
        {
            // Double form of the UTC inactive time; reading uses ToOADate and writing uses
            // FromOADate followed by the InactiveTime setter.
            get { return InactiveTime.ToOADate(); }
            set { InactiveTime = DateTime.FromOADate(value); }
        }

        /// <summary>
        /// Time of the most recent transition out of this condition.
        /// In local time.
        /// </summary>
        [Description("Time of the most recent transition out of this condition. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Inactive Time Local")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [XmlIgnore]
        public DateTime InactiveTimeLocal
        {
            // Converted from the stored UTC value on each read.
            get { return InactiveTime.ToLocalTimePreservingLimits(); }
            set
            {
                // Local check first, then conversion to UTC and the InactiveTime setter's own
                // check.
                AEUtilities.ValidateTimeLocal(value, nameof(value));
                InactiveTime = value.ToUniversalTimePreservingLimits();
            }
        }

        /// <summary>
        /// Time of the most recent transition out of this condition.
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition out of this condition. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Inactive Time Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public double InactiveTimeLocalDouble
        {
            // Reads through InactiveTimeLocal and writes back through its setter, so a double
            // written here is treated as local time.
            get { return InactiveTimeLocal.ToOADate(); }
            set { InactiveTimeLocal = DateTime.FromOADate(value); }
        }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition).
        /// In UTC.
        /// </summary>
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC.")]
        [DisplayName("Acknowledge Time")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime AcknowledgeTime
        {
            // Returns the stored UTC acknowledgement time.
            get { return _acknowledgeTime; }
            set
            {
                // Single gate for the acknowledgement time; every derived form and both
                // deserialization paths end here.
                AEUtilities.ValidateTime(value, nameof(value));
                _acknowledgeTime = value;
            }
        }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition).
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Acknowledge Time Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public double AcknowledgeTimeDouble
        {
            // Double form of the UTC acknowledgement time, converted with ToOADate and FromOADate.
            get { return AcknowledgeTime.ToOADate(); }
            set { AcknowledgeTime = DateTime.FromOADate(value); }
        }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition).
        /// In local time.
        /// </summary>
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Acknowledge Time Local")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory", typeof(ArgumentException))]
        [XmlIgnore]
        public DateTime AcknowledgeTimeLocal
        {
            // Local view of the stored UTC time, derived on each read.
            get { return AcknowledgeTime.ToLocalTimePreservingLimits(); }
            set
            {
                // The value must pass ValidateTimeLocal as given and ValidateTime after conversion
                // to UTC.
                AEUtilities.ValidateTimeLocal(value, nameof(value));
                AcknowledgeTime = value.ToUniversalTimePreservingLimits();
            }
        }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition).
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Acknowledge Time Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public double AcknowledgeTimeLocalDouble
        {
            // Reads through AcknowledgeTimeLocal and writes back through its setter, so a double
            // written here is treated as local time.
            get { return AcknowledgeTimeLocal.ToOADate(); }
            set { AcknowledgeTimeLocal = DateTime.FromOADate(value); }
        }

        /// <summary>
        /// This is the ID of the client who last acknowledged this condition.
        /// </summary>
        [Description("This is the ID of the client who last acknowledged this condition.")]
        [DefaultValue("")]
        [DisplayName("Acknowledger ID")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string AcknowledgerId
        {
            // Never null; an empty string is the default and is omitted from XML output.
            get { return _acknowledgerId; }
            set
            {
                // Null throws; the COM interface member maps null to an empty string before
                // reaching this setter.
                Always.RequiresNotNull(value, nameof(value));
                _acknowledgerId = value;
            }
        }

        /// <summary>
        /// The comment string passed in by the client who last acknowledged this condition.
        /// </summary>
        [Description("The comment string passed in by the client who last acknowledged this condition.")]
        [DefaultValue("")]
        [DisplayName("Comment")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string Comment
        {
            // Never null; an empty string is the default and is omitted from XML output.
            get { return _comment; }
            set
            {
                // Null throws here; the COM interface member maps null to an empty string before
                // reaching this setter.
                Always.RequiresNotNull(value, nameof(value));
                _comment = value;
            }
        }

        // == METHODS ==

        // ReSharper disable BaseObjectEqualsIsObjectEquals
        // ReSharper disable ThrowInConstructor

        /// Inherited from <see cref="Object"/>.
        public override bool Equals(object obj)
        {
            // Requires the exact runtime type; the class is sealed, so this matches a type test,
            // and null gives false.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            // The cast cannot fail after the type check, and the call binds to the private
            // Equals(AEConditionState) because that overload is more specific, so this method does
            // not recurse.
            var other = (AEConditionState)obj;
            return Equals(other);
        }

        /// Inherited from <see cref="Object"/>.
        public override int GetHashCode()
        {
            // XORs the hashes of all thirteen stored values, taking HashCodeOfElements for the
            // collection and dictionary and 0 for a null ActiveSubcondition; because XOR cancels
            // equal parts, Enabled and Active both true give 1 ^ 1 = 0, the same as both false,
            // and the trailing ^ 0 changes nothing; the hash follows every property change, so an
            // instance must not change while it is a key in a hash-based collection.
            return
                SubconditionElements.HashCodeOfElements()
                ^ AttributeValues.HashCodeOfElements()
                ^ (ActiveSubcondition?.GetHashCode() ?? 0)
                ^ Enabled.GetHashCode()
                ^ Active.GetHashCode()
                ^ Acknowledged.GetHashCode()
                ^ Quality.GetHashCode()
                ^ ActiveTime.GetHashCode()
                ^ SubconditionActiveTime.GetHashCode()
                ^ InactiveTime.GetHashCode()
                ^ AcknowledgeTime.GetHashCode()
                ^ AcknowledgerId.GetHashCode()
                ^ Comment.GetHashCode()
                ^ 0;
        }

        /// Inherited from <see cref="ICloneable"/>.
        public override object Clone()
        {
            // Returns a new instance built by the copy constructor, which gives it new containers
            // and a new ActiveSubcondition element.
            return DeepClone();
        }

        /// Inherited from <see cref="ISerializable"/>.
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before the base writes into it; base data goes first, then
            // each value under the key the serialization constructor reads back.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue("SubconditionElements", SubconditionElements);
            info.AddValue("AttributeValues", AttributeValues);
            // Added even when null; the serialization constructor reads it with GetObject, which
            // accepts null.
            info.AddValue("ActiveSubcondition", ActiveSubcondition);
            info.AddValue("Enabled", Enabled);
            info.AddValue("Active", Active);
            info.AddValue("Acknowledged", Acknowledged);
            info.AddValue("Quality", Quality);
            // Times use the roundtrip form that pairs with GetRoundtripDateTime in the
            // serialization constructor.
            info.AddRoundtripValue("ActiveTime", ActiveTime);
            info.AddRoundtripValue("SubconditionActiveTime", SubconditionActiveTime);
            info.AddRoundtripValue("InactiveTime", InactiveTime);
            info.AddRoundtripValue("AcknowledgeTime", AcknowledgeTime);
            // Both strings are non-null here, which the constructor's non-null string getter
            // expects.
            info.AddValue("AcknowledgerId", AcknowledgerId);
            info.AddValue("Comment", Comment);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEConditionState.DisplayString
        {
            // Calls ToString through object, so the virtual override in effect for this instance
            // is used.
            get { return ((object)this).ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEConditionState.AcknowledgerId
        {
            get { return AcknowledgerId; }
            // COM callers may pass null; it becomes an empty string so that the non-null check in
            // AcknowledgerId does not throw.
            set { AcknowledgerId = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.ActiveTime
        {
            // The COM getter passes the UTC value through OADateRoundtrip.Give; the setter passes
            // the incoming value to OADateRoundtrip.Take with DateTimeKind.Utc, so what reaches
            // ActiveTime is tagged as UTC, the kind that property accepts.
            get { return OADateRoundtrip.Give(ActiveTime); }
            set { ActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.ActiveTimeLocal
        {
            get { return OADateRoundtrip.Give(ActiveTimeLocal); }
            // Same pattern for the local view, tagged DateTimeKind.Local so that the value reaches
            // ActiveTimeLocal with the kind its ValidateTimeLocal check accepts.
            set { ActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.SubconditionActiveTime
        {
            get { return OADateRoundtrip.Give(SubconditionActiveTime); }
            // UTC kind is given to Take, matching the SubconditionActiveTime setter's validation.
            set { SubconditionActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.SubconditionActiveTimeLocal
        {
            get { return OADateRoundtrip.Give(SubconditionActiveTimeLocal); }
            // Local kind is given to Take, matching the SubconditionActiveTimeLocal setter.
            set { SubconditionActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.InactiveTime
        {
            get { return OADateRoundtrip.Give(InactiveTime); }
            // UTC kind is given to Take, matching the InactiveTime setter.
            set { InactiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.InactiveTimeLocal
        {
            get { return OADateRoundtrip.Give(InactiveTimeLocal); }
            // Local kind is given to Take, matching the InactiveTimeLocal setter.
            set { InactiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.AcknowledgeTime
        {
            get { return OADateRoundtrip.Give(AcknowledgeTime); }
            // UTC kind is given to Take, matching the AcknowledgeTime setter.
            set { AcknowledgeTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.AcknowledgeTimeLocal
        {
            get { return OADateRoundtrip.Give(AcknowledgeTimeLocal); }
            // Local kind is given to Take, matching the AcknowledgeTimeLocal setter.
            set { AcknowledgeTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEConditionState.Comment
        {
            get { return Comment; }
            // As with AcknowledgerId, a null from COM becomes an empty string before the non-null
            // check.
            set { Comment = value ?? ""; }
        }

        /// Overridden from <see cref="Info"/>.
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base content is read first, then each element in the same fixed order
            // WriteXmlElement uses; each step looks only at the current element, so reading
            // depends on elements arriving in that order.
            base.ReadXmlElement(reader);
            // If the element is missing, the existing collection is cleared in place rather than
            // replaced, giving the empty state that the writer leaves out.
            if (reader.IsStartElement("SubconditionElements", XmlNs))
                SubconditionElements = reader.DeserializeNotNull<AESubconditionElementCollection>("SubconditionElements", XmlNs);
            else
                SubconditionElements.Clear();
            // The dictionary follows the same rule: replaced when present, cleared in place when
            // absent.
            if (reader.IsStartElement("AttributeValues", XmlNs))
                AttributeValues = reader.DeserializeNotNull<AEAttributeValueDictionary>("AttributeValues", XmlNs);
            else
                AttributeValues.Clear();
            // A missing element yields null, matching the writer's omission of a null
            // ActiveSubcondition.
            ActiveSubcondition = reader.DeserializeIfPresent<AESubconditionElement>("ActiveSubcondition", XmlNs);
            // Missing flags read as false, the value the writer omits.
            Enabled = reader.ReadElementContentAsBooleanWithDefault("Enabled", XmlNs, false);
            Active = reader.ReadElementContentAsBooleanWithDefault("Active", XmlNs, false);
            Acknowledged = reader.ReadElementContentAsBooleanWithDefault("Acknowledged", XmlNs, false);
            // A missing quality becomes a fresh DefaultQuality, missing times become their
            // Default*Time and missing strings become empty; every value passes its property
            // setter, so XML input gets the same validation as code.
            Quality = reader.DeserializeWithDefault<DAQuality>("Quality", XmlNs, DefaultQuality);
            ActiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, DefaultActiveTime);
            SubconditionActiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("SubconditionActiveTime", XmlNs, DefaultSubconditionActiveTime);
            InactiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("InactiveTime", XmlNs, DefaultInactiveTime);
            AcknowledgeTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("AcknowledgeTime", XmlNs, DefaultAcknowledgeTime);
            AcknowledgerId = reader.ReadElementContentAsStringWithDefault("AcknowledgerId", XmlNs, "");
            Comment = reader.ReadElementContentAsStringWithDefault("Comment", XmlNs, "");
        }

        /// Overridden from <see cref="Info"/>.
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Base content first, then elements in the order ReadXmlElement expects; each value
            // travels with its default so that a value equal to the default can be left out, and
            // the reader restores the same default.
            base.WriteXmlElement(writer);
            // Empty containers are not written, and the reader clears the container when the
            // element is missing, so an empty state round-trips.
            if (ShouldSerializeSubconditionElements())
                writer.Serialize("SubconditionElements", XmlNs, SubconditionElements);
            if (ShouldSerializeAttributeValues())
                writer.Serialize("AttributeValues", XmlNs, AttributeValues);
            // Written only when an active sub-condition is set; the reader turns its absence into
            // null.
            writer.SerializeIfNotNull("ActiveSubcondition", XmlNs, ActiveSubcondition);
            writer.WriteElementStringAsBooleanWithDefault("Enabled", XmlNs, Enabled, false);
            writer.WriteElementStringAsBooleanWithDefault("Active", XmlNs, Active, false);
            writer.WriteElementStringAsBooleanWithDefault("Acknowledged", XmlNs, Acknowledged, false);
            // Compared against a new DefaultQuality, so omission depends on DAQuality comparing by
            // content.
            writer.SerializeWithDefault("Quality", XmlNs, Quality, DefaultQuality);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, ActiveTime, DefaultActiveTime);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("SubconditionActiveTime", XmlNs, SubconditionActiveTime, DefaultSubconditionActiveTime);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("InactiveTime", XmlNs, InactiveTime, DefaultInactiveTime);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("AcknowledgeTime", XmlNs, AcknowledgeTime, DefaultAcknowledgeTime);
            writer.WriteElementStringWithDefault("AcknowledgerId", XmlNs, AcknowledgerId, "");
            writer.WriteElementStringWithDefault("Comment", XmlNs, Comment, "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Every element name uses the data contract namespace of this type, recomputed on each
            // access.
            get { return ObjectUtilities.DataContractStaticNamespace<AEConditionState>(this); }
        }

        [NotNull]
        private AEConditionState DeepClone()
        {
            // All copying is done by the copy constructor, so any new stored value must be added
            // there as well as in Equals, GetHashCode, both serialization paths and the XML
            // methods.
            return new AEConditionState(this);
        }

        private bool Equals([NotNull] AEConditionState other)
        {
            // Compares all thirteen values with ==. For bool, DateTime and string this compares
            // values, and DateTime == compares ticks only, ignoring Kind. For the collection,
            // dictionary, quality and element types it is whatever == those types define, which
            // must agree with GetHashCode's element-based hashing.
            return
                (other.SubconditionElements == SubconditionElements) &&
                (other.AttributeValues == AttributeValues) &&
                (other.ActiveSubcondition == ActiveSubcondition) &&
                (other.Enabled == Enabled) &&
                (other.Active == Active) &&
                (other.Acknowledged == Acknowledged) &&
                (other.Quality == Quality) &&
                (other.ActiveTime == ActiveTime) &&
                (other.SubconditionActiveTime == SubconditionActiveTime) &&
                (other.InactiveTime == InactiveTime) &&
                (other.AcknowledgeTime == AcknowledgeTime) &&
                (other.AcknowledgerId == AcknowledgerId) &&
                (other.Comment == Comment);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // ReSharper restore ThrowInConstructor
        // ReSharper restore BaseObjectEqualsIsObjectEquals

        // methods for default values

        private void ResetAcknowledgeTime()
        {
            // Found by name through System.ComponentModel for AcknowledgeTime: designers call
            // Reset to restore the default, and ShouldSerialize tells them whether the value
            // differs from it.
            AcknowledgeTime = DefaultAcknowledgeTime;
        }

        private bool ShouldSerializeAcknowledgeTime()
        {
            // False only when the time equals DefaultAcknowledgeTime.
            return AcknowledgeTime != DefaultAcknowledgeTime;
        }

        private void ResetAcknowledgeTimeDouble()
        {
            // The double form has no storage of its own, so resetting it resets the underlying UTC
            // time.
            AcknowledgeTime = DefaultAcknowledgeTime;
        }

        private bool ShouldSerializeAcknowledgeTimeDouble()
        {
            // Judged on the UTC time, since the double is only a view of it.
            return AcknowledgeTime != DefaultAcknowledgeTime;
        }

        private void ResetAcknowledgeTimeLocal()
        {
            // Assigns the local default through the local setter, which converts it back to UTC.
            AcknowledgeTimeLocal = DefaultAcknowledgeTimeLocal;
        }

        private bool ShouldSerializeAcknowledgeTimeLocal()
        {
            // Compares local to local, both produced by ToLocalTimePreservingLimits.
            return AcknowledgeTimeLocal != DefaultAcknowledgeTimeLocal;
        }

        private void ResetAcknowledgeTimeLocalDouble()
        {
            // Resets through the local property, like ResetAcknowledgeTimeLocal.
            AcknowledgeTimeLocal = DefaultAcknowledgeTimeLocal;
        }

        private bool ShouldSerializeAcknowledgeTimeLocalDouble()
        {
            // Same comparison as for AcknowledgeTimeLocal, since the local double is a view of it.
            return AcknowledgeTimeLocal != DefaultAcknowledgeTimeLocal;
        }

        private void ResetActiveTime()
        {
            // Restores DefaultActiveTime through the validating setter.
            ActiveTime = DefaultActiveTime;
        }

        private bool ShouldSerializeActiveTime()
        {
            // False only when ActiveTime equals DefaultActiveTime.
            return ActiveTime != DefaultActiveTime;
        }

        private void ResetActiveTimeDouble()
        {
            // Resets the underlying UTC time, as the double form stores nothing itself.
            ActiveTime = DefaultActiveTime;
        }

        private bool ShouldSerializeActiveTimeDouble()
        {
            // Judged on the UTC time that the double form reflects.
            return ActiveTime != DefaultActiveTime;
        }

        private void ResetActiveTimeLocal()
        {
            // Assigns the local default through the local setter and its checks.
            ActiveTimeLocal = DefaultActiveTimeLocal;
        }

        private bool ShouldSerializeActiveTimeLocal()
        {
            // Local comparison, both sides converted the same way.
            return ActiveTimeLocal != DefaultActiveTimeLocal;
        }

        private void ResetActiveTimeLocalDouble()
        {
            // Resets through the local property.
            ActiveTimeLocal = DefaultActiveTimeLocal;
        }

        private bool ShouldSerializeActiveTimeLocalDouble()
        {
            // Same test as ShouldSerializeActiveTimeLocal.
            return ActiveTimeLocal != DefaultActiveTimeLocal;
        }

        private void ResetAttributeValues()
        {
            // Clears in place instead of assigning a new dictionary, so anyone holding the same
            // instance sees it emptied.
            AttributeValues.Clear();
        }

        private bool ShouldSerializeAttributeValues()
        {
            // Count != 0 is also the test WriteXmlElement applies before writing AttributeValues.
            return AttributeValues.Count != 0;
        }

        private void ResetInactiveTime()
        {
            // Restores DefaultInactiveTime through the validating setter.
            InactiveTime = DefaultInactiveTime;
        }

        private bool ShouldSerializeInactiveTime()
        {
            // False only at DefaultInactiveTime.
            return InactiveTime != DefaultInactiveTime;
        }

        private void ResetInactiveTimeDouble()
        {
            // Resets the UTC time behind the double view.
            InactiveTime = DefaultInactiveTime;
        }

        private bool ShouldSerializeInactiveTimeDouble()
        {
            // Judged on the UTC time behind the double view.
            return InactiveTime != DefaultInactiveTime;
        }

        private void ResetInactiveTimeLocal()
        {
            // Resets through the local setter using the converted default.
            InactiveTimeLocal = DefaultInactiveTimeLocal;
        }

        private bool ShouldSerializeInactiveTimeLocal()
        {
            // Local comparison with the converted default.
            return InactiveTimeLocal != DefaultInactiveTimeLocal;
        }

        private void ResetInactiveTimeLocalDouble()
        {
            // Resets through the local property.
            InactiveTimeLocal = DefaultInactiveTimeLocal;
        }

        private bool ShouldSerializeInactiveTimeLocalDouble()
        {
            // Same test as ShouldSerializeInactiveTimeLocal.
            return InactiveTimeLocal != DefaultInactiveTimeLocal;
        }

        private void ResetQuality()
        {
            // Assigns a newly constructed default instance.
            Quality = DefaultQuality;
        }

        private bool ShouldSerializeQuality()
        {
            // Compares against a new instance, so the result depends on DAQuality's != comparing
            // contents.
            return Quality != DefaultQuality;
        }

        private void ResetSubconditionActiveTime()
        {
            // Restores DefaultSubconditionActiveTime through the validating setter.
            SubconditionActiveTime = DefaultSubconditionActiveTime;
        }

        private bool ShouldSerializeSubconditionActiveTime()
        {
            // False only at DefaultSubconditionActiveTime.
            return SubconditionActiveTime != DefaultSubconditionActiveTime;
        }

        private void ResetSubconditionActiveTimeDouble()
        {
            // Resets the UTC time behind the double view.
            SubconditionActiveTime = DefaultSubconditionActiveTime;
        }

        private bool ShouldSerializeSubconditionActiveTimeDouble()
        {
            // Judged on the UTC time behind the double view.
            return SubconditionActiveTime != DefaultSubconditionActiveTime;
        }

        private void ResetSubconditionActiveTimeLocal()
        {
            // Resets through the local setter using the converted default.
            SubconditionActiveTimeLocal = DefaultSubconditionActiveTimeLocal;
        }

        private bool ShouldSerializeSubconditionActiveTimeLocal()
        {
            // Local comparison with the converted default.
            return SubconditionActiveTimeLocal != DefaultSubconditionActiveTimeLocal;
        }

        private void ResetSubconditionActiveTimeLocalDouble()
        {
            // Resets through the local property.
            SubconditionActiveTimeLocal = DefaultSubconditionActiveTimeLocal;
        }

        private bool ShouldSerializeSubconditionActiveTimeLocalDouble()
        {
            // Same test as ShouldSerializeSubconditionActiveTimeLocal.
            return SubconditionActiveTimeLocal != DefaultSubconditionActiveTimeLocal;
        }

        private void ResetSubconditionElements()
        {
            // Clears the existing collection in place rather than replacing it.
            SubconditionElements.Clear();
        }

        private bool ShouldSerializeSubconditionElements()
        {
            // Count != 0 is also the test WriteXmlElement applies before writing
            // SubconditionElements.
            return SubconditionElements.Count != 0;
        }

        Type _AEConditionState.GetType()
        {
            // The unqualified call binds to object.GetType, not to this explicit interface member,
            // so it returns the runtime type without recursing.
            return GetType();
        }
    }
} // namespace
