using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains current state information about an OPC condition instance.
    /// </summary>
    /// <seealso cref="EasyAEClient.GetConditionState(string, string, bool)"/>
    /// <seealso cref="EasyAEClient.GetConditionStates(string, string, bool)"/>
    /// <seealso cref="IEasyAEClient.Summaries"/>
    [BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEConditionStateInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    [KnownType(typeof (AEAttributeValueDictionary))]
    [KnownType(typeof (AESubconditionElement))]
    [KnownType(typeof (AESubconditionElementCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof (_AEConditionState))]
    [CLSCompliant(true)]
    [Guid("2FF5B789-FCF1-4321-A4D5-2D5BB2E0B341")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DisplayName("OPC-A&E Condition State")]
    [Description("Contains current state information about an OPC condition instance.")]
    public sealed class AEConditionState : Info, _AEConditionState
    {
        // ReSharper disable EmptyConstructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionState"/> class.
        /// </summary>
        public AEConditionState()
            : this(new AESubconditionElementCollection(), new AEAttributeValueDictionary(), null, false, false, false,
                DefaultQuality, default(DateTime), default(DateTime), default(DateTime), default(DateTime), "", "")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionState"/> class.
        /// </summary>
        /// <param name="conditionState">Object to copy.</param>
        /// <exception cref="ArgumentNullException"><paramref name="conditionState"/> is <b>null</b>.</exception>
        public AEConditionState([NotNull] AEConditionState conditionState)
            : this(new AESubconditionElementCollection(Always.PassThroughNonNull(conditionState, "conditionState").SubconditionElements),
                new AEAttributeValueDictionary(Always.PassThroughNonNull(conditionState, "conditionState").AttributeValues),
                Always.PassThroughNonNull(conditionState, "conditionState").ActiveSubcondition == null
                    ? null
                    : new AESubconditionElement(Always.PassThroughNonNull(conditionState, "conditionState").ActiveSubcondition),
                Always.PassThroughNonNull(conditionState, "conditionState").Enabled,
                Always.PassThroughNonNull(conditionState, "conditionState").Active,
                Always.PassThroughNonNull(conditionState, "conditionState").Acknowledged,
                Always.PassThroughNonNull(conditionState, "conditionState").Quality,
                Always.PassThroughNonNull(conditionState, "conditionState").ActiveTime,
                Always.PassThroughNonNull(conditionState, "conditionState").SubconditionActiveTime,
                Always.PassThroughNonNull(conditionState, "conditionState").InactiveTime,
                Always.PassThroughNonNull(conditionState, "conditionState").AcknowledgeTime,
                Always.PassThroughNonNull(conditionState, "conditionState").AcknowledgerId,
                Always.PassThroughNonNull(conditionState, "conditionState").Comment)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionState"/> class.
        /// </summary>
        /// <param name="subconditionElements">Sub-conditions defined for this condition.</param>
        /// <param name="attributeValues">Attributes associated with latest event notification for this
        /// condition. For server-provided condition-related notifications, the interpretation of this
        /// field is dependent on the category (standard event type) of the condition and on the condition
        /// type.</param>
        /// <param name="activeSubcondition">Currently active sub-condition, for multi-state conditions which are
        /// active. For a single-state condition, this contains the information about the condition itself. If
        /// the condition is inactive, this is <b>null</b>.</param>
        /// <param name="enabled">The condition is enabled.</param>
        /// <param name="active">The condition is active.</param>
        /// <param name="acknowledged">The condition is acknowledged.</param>
        /// <param name="quality">Quality associated with the condition state.</param>
        /// <param name="activeTime">Time of the most recent transition into the condition. There may be
        /// transitions among the sub-conditions which are more recent. In UTC.</param>
        /// <param name="subconditionActiveTime">Time of the most recent transition into active subcondition. This
        /// is the time value which must be specified when acknowledging the condition. In UTC.</param>
        /// <param name="inactiveTime">Time of the most recent transition out of this condition. In UTC.</param>
        /// <param name="acknowledgeTime">The time of the most recent acknowledgment of this condition (of any
        /// sub-condition). In UTC.</param>
        /// <param name="acknowledgerId">This is the ID of the client who last acknowledged this condition.</param>
        /// <param name="comment">The comment string passed in by the client who last acknowledged this condition.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="subconditionElements"/> is <b>null</b>.</para>
        /// <para>- or -</para>
        /// <para>an element in <paramref name="subconditionElements"/> is <b>null</b>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="attributeValues"/> is <b>null</b>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="quality"/> is <b>null</b>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="acknowledgerId"/> is <b>null</b>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="comment"/> is <b>null</b>.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <para><paramref name="activeTime"/> is <see cref="DateTimeKind.Local"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="activeTime"/> is <see cref="DateTimeKind.Unspecified"/>, is not equal to
        /// <see cref="DateTime.MinValue"/> or <see cref="DateTime.MaxValue"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="subconditionActiveTime"/> is <see cref="DateTimeKind.Local"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="subconditionActiveTime"/> is <see cref="DateTimeKind.Unspecified"/>, is not equal to
        /// <see cref="DateTime.MinValue"/> or <see cref="DateTime.MaxValue"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="inactiveTime"/> is <see cref="DateTimeKind.Local"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="inactiveTime"/> is <see cref="DateTimeKind.Unspecified"/>, is not equal to
        /// <see cref="DateTime.MinValue"/> or <see cref="DateTime.MaxValue"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="acknowledgeTime"/> is <see cref="DateTimeKind.Local"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="acknowledgeTime"/> is <see cref="DateTimeKind.Unspecified"/>, is not equal to
        /// <see cref="DateTime.MinValue"/> or <see cref="DateTime.MaxValue"/>.</para>
        /// </exception>
        public AEConditionState([NotNull] [ItemNotNull] AESubconditionElementCollection subconditionElements,
            [NotNull] AEAttributeValueDictionary attributeValues, [CanBeNull] AESubconditionElement activeSubcondition,
            bool enabled, bool active, bool acknowledged, [NotNull] DAQuality quality,
            DateTime activeTime, DateTime subconditionActiveTime, DateTime inactiveTime, DateTime acknowledgeTime,
            [NotNull] string acknowledgerId, [NotNull] string comment)
        {
            // Sanity checks
            Always.RequiresAllNotNull(subconditionElements, "subconditionElements");
            // Every reference and time is checked before any field is assigned, so a failed check
            // leaves no half-built object.
            Always.RequiresNotNull(attributeValues, "attributeValues");
            Always.RequiresNotNull(quality, "quality");
            // Times must be Utc, or Unspecified only at MinValue or MaxValue; Local throws
            // ArgumentException.
            AEUtilities.ValidateTime(activeTime, "activeTime");
            AEUtilities.ValidateTime(subconditionActiveTime, "subconditionActiveTime");
            AEUtilities.ValidateTime(inactiveTime, "inactiveTime");
            AEUtilities.ValidateTime(acknowledgeTime, "acknowledgeTime");
            Always.RequiresNotNull(acknowledgerId, "acknowledgerId");
            Always.RequiresNotNull(comment, "comment");

            // Body
            _subconditionElements = subconditionElements;
            // The caller's collection, dictionary and quality are stored by reference, not copied;
            // later changes the caller makes to them show through this object. The copy
            // constructor builds new collections before calling here.
            _attributeValues = attributeValues;
            // Null is allowed and means the condition is inactive.
            ActiveSubcondition = activeSubcondition;
            Enabled = enabled;
            Active = active;
            Acknowledged = acknowledged;
            _quality = quality;
            // Assigned through the property, so the time is validated a second time; harmless, but
            // the setter and these checks must agree.
            ActiveTime = activeTime;
            SubconditionActiveTime = subconditionActiveTime;
            InactiveTime = inactiveTime;
            AcknowledgeTime = acknowledgeTime;
            _acknowledgerId = acknowledgerId;
            _comment = comment;
        } // AEConditionState

        #region Construction with DataContract support

        // Deserialization constructor for ISerializable and data-contract formatters. The keys
        // read here must match the keys written in GetObjectData one for one, and the times must
        // be read with the roundtrip helper that wrote them, or the DateTimeKind would be lost and
        // the setters' kind checks would throw.
        AEConditionState([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
            // Fields are assigned directly here, skipping the setters' null checks;
            // GetObjectNotNull is what keeps the non-null rule for these members.
            _subconditionElements = info.GetObjectNotNull<AESubconditionElementCollection>("SubconditionElements");
            _attributeValues = info.GetObjectNotNull<AEAttributeValueDictionary>("AttributeValues");
            // ActiveSubcondition may be absent, because an inactive condition stores null.
            ActiveSubcondition = info.GetObject<AESubconditionElement>("ActiveSubcondition");
            Enabled = info.GetBoolean("Enabled");
            Active = info.GetBoolean("Active");
            Acknowledged = info.GetBoolean("Acknowledged");
            _quality = info.GetObjectNotNull<DAQuality>("Quality");
            // Assigned through the property so that ValidateTime still rejects a Local time, or an
            // Unspecified one other than the min and max values, coming from the stream.
            ActiveTime = info.GetRoundtripDateTime("ActiveTime");
            SubconditionActiveTime = info.GetRoundtripDateTime("SubconditionActiveTime");
            InactiveTime = info.GetRoundtripDateTime("InactiveTime");
            AcknowledgeTime = info.GetRoundtripDateTime("AcknowledgeTime");
            // Deserialized strings must not be null, the same rule the public setters enforce.
            _acknowledgerId = info.GetStringNotNull("AcknowledgerId");
            _comment = info.GetStringNotNull("Comment");
        } // AEConditionState

        #endregion

        /// <summary>
        /// Provides a default value for <see cref="AcknowledgeTime"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultAcknowledgeTime
        {
            // MinValue with Utc kind, the "no time" value for each UTC time and the value XML
            // omits.
            get { return DateTimeUtilities.MinValueUtc; }
        } // DefaultAcknowledgeTime

        /// <summary>
        /// Provides a default value for <see cref="ActiveTime"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultActiveTime
        {
            get { return DateTimeUtilities.MinValueUtc; }
        } // DefaultActiveTime

        /// <summary>
        /// Provides a default value for <see cref="InactiveTime"/> and <see cref="InactiveTimeDouble"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultInactiveTime
        {
            get { return DateTimeUtilities.MinValueUtc; }
        } // DefaultInactiveTime

        /// <summary>
        /// Provides a default value for <see cref="Quality"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAQuality DefaultQuality
        {
            // Returns a new instance on each call, so callers get an object they can change
            // without affecting other defaults.
            get { return new DAQuality(); }
        } // DefaultQuality

        /// <summary>
        /// Provides a default value for <see cref="SubconditionActiveTime"/> and
        /// <see cref="SubconditionActiveTimeDouble"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DateTime DefaultSubconditionActiveTime
        {
            get { return DateTimeUtilities.MinValueUtc; }
        } // DefaultSubconditionActiveTime

        #region Equality Operators

        /// <summary>
        /// Tests whether a condition state is equal to another condition state.
        /// </summary>
        /// <param name="left">The left-hand argument instance.</param>
        /// <param name="right">The right-hand argument instance.</param>
        /// <returns><b>true</b> if <paramref name="left"/> is Equal to <paramref name="right"/>.</returns>
        public static bool operator ==([CanBeNull] AEConditionState left, [CanBeNull] AEConditionState right)
        {
            // Same reference, including both null, is equal without looking at fields.
            if (ReferenceEquals(left, right))
                return true;

            // Exactly one side null is unequal; this check comes first so Equals is never called
            // on null.
            if ((left is null) || (right is null))
                return false;

            return left.Equals(right);
        } // operator ==

        /// <summary>
        /// Tests whether a condition state is not equal to another condition state.
        /// </summary>
        /// <param name="left">The left-hand argument instance.</param>
        /// <param name="right">The right-hand argument instance.</param>
        /// <returns><b>true</b> if <paramref name="left"/> is not Equal to <paramref name="right"/>.</returns>
        public static bool operator !=([CanBeNull] AEConditionState left, [CanBeNull] AEConditionState right)
        {
            // Defined through == so the two operators can never disagree.
            return (!(left == right));
        } // operator !=

        #endregion

        /// <summary>
        /// Provides a default value for <see cref="AcknowledgeTimeLocal"/> and <see cref="AcknowledgeTimeLocalDouble"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime DefaultAcknowledgeTimeLocal
        {
            // Local form of the default; ToLocalTimePreservingLimits keeps MinValue at MinValue
            // instead of shifting it by the zone offset, so it stays within the accepted
            // Unspecified or limit range.
            get { return DefaultAcknowledgeTime.ToLocalTimePreservingLimits(); }
        } // DefaultAcknowledgeTimeLocal

        /// <summary>
        /// Provides a default value for <see cref="ActiveTimeLocal"/> and <see cref="ActiveTimeLocalDouble"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime DefaultActiveTimeLocal
        {
            get { return DefaultActiveTime.ToLocalTimePreservingLimits(); }
        } // DefaultActiveTimeLocal

        /// <summary>
        /// Provides a default value for <see cref="InactiveTimeLocal"/> and <see cref="InactiveTimeLocalDouble"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime DefaultInactiveTimeLocal
        {
            get { return DefaultInactiveTime.ToLocalTimePreservingLimits(); }
        } // DefaultInactiveTimeLocal

        /// <summary>
        /// Provides a default value for <see cref="SubconditionActiveTimeLocal"/>
        /// and <see cref="SubconditionActiveTimeLocalDouble"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static DateTime DefaultSubconditionActiveTimeLocal
        {
            get { return DefaultSubconditionActiveTime.ToLocalTimePreservingLimits(); }
        } // DefaultSubconditionActiveTimeLocal

        #region Public Properties

        /// <summary>
        /// Sub-conditions defined for this condition.
        /// </summary>
        /// <value>
        /// Cannot be <b>null</b>.
        /// </value>
        [Description("Sub-conditions defined for this condition.")]
        [DisplayName("Subcondition Elements")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public AESubconditionElementCollection SubconditionElements
        {
            get { return _subconditionElements; }
            set
            {
                // Rejects null and any null element, the same rule the constructor applies.
                Always.RequiresAllNotNull(value, "value");
                _subconditionElements = value;
            }
        } // SubconditionElements

        /// <summary>
        /// Attributes associated with latest event notification for this condition. For server-provided
        /// condition-related notifications, the interpretation of this field is dependent on the category
        /// (standard event type) of the condition and on the condition type.
        /// </summary>
        /// <seealso cref="EasyAEClient.GetConditionState(string,string,bool)">EasyAEClient.GetConditionState</seealso>
        /// <value>
        /// Default value is a collection without items.
        /// Cannot be <b>null</b>.
        /// </value>
        [Description("Attributes associated with latest event notification for this condition.")]
        [DisplayName("Attribute Values")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(AEAttributeValueDictionary))]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public AEAttributeValueDictionary AttributeValues
        {
            get { return _attributeValues; }
            set
            {
                // Null is rejected; clearing is done with ResetAttributeValues, which empties the
                // dictionary in place.
                Always.RequiresNotNull(value, "value");
                _attributeValues = value;
            }
        } // AttributeValues

        /// <summary>
        /// Currently active sub-condition, for multi-state conditions which are active.
        /// For a single-state condition, this contains the information about the condition itself.
        /// If the condition is inactive, this is <b>null</b>.
        /// </summary>
        /// <value>The default value is <b>null</b>.</value>
        [DefaultValue(null)]
        [Description("Currently active sub-condition, for multi-state conditions which are active. For a " +
                     "single-state condition, this contains the information about the condition itself.")]
        [DisplayName("Active Subcondition")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.ValidValue(null)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public AESubconditionElement ActiveSubcondition
        {
            // No check: null is a valid value and marks an inactive condition.
            get;
            set;
        } // ActiveSubcondition

        /// <summary>
        /// The condition is enabled.
        /// </summary>
        [DefaultValue(false)]
        [Description("The condition is enabled.")]
        [DisplayName("Enabled")]
        [BriviNex.BaseLib.Testing.ValidValue(false)]
        [BriviNex.BaseLib.Testing.ValidValue(true)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public bool Enabled
        {
            get;
            set;
        } // Enabled

        /// <summary>
        /// The condition is active.
        /// </summary>
        [DefaultValue(false)]
        [Description("The condition is active.")]
        [DisplayName("Active")]
        [BriviNex.BaseLib.Testing.ValidValue(false)]
        [BriviNex.BaseLib.Testing.ValidValue(true)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public bool Active
        {
            get;
            set;
        } // Active

        /// <summary>
        /// The condition is acknowledged.
        /// </summary>
        [DefaultValue(false)]
        [Description("The condition is acknowledged.")]
        [DisplayName("Acknowledged")]
        [BriviNex.BaseLib.Testing.ValidValue(false)]
        [BriviNex.BaseLib.Testing.ValidValue(true)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public bool Acknowledged
        {
            get;
            set;
        } // Acknowledged

        /// <summary>
        /// Quality associated with the condition state.
        /// </summary>
        /// <value>
        /// Cannot be <b>null</b>.
        /// </value>
        [Description("Quality associated with the condition state.")]
        [DisplayName("Quality")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public DAQuality Quality
        {
            get { return _quality; }
            set
            {
                // Null is rejected; ResetQuality restores a fresh default instead.
                Always.RequiresNotNull(value, "value");
                _quality = value;
            }
        } // Quality

        /// <summary>
        /// Gets or sets the time of the most recent transition into the condition. There may be transitions
        /// among the sub-conditions which are more recent. In UTC.
        /// </summary>
        /// <value>Uses universal time (UTC) for <b>DateTime</b> instances, which have their <b>DateTime.Kind</b>
        /// property set to <see cref="DateTimeKind.Utc"/>. <b>DateTime</b> instances with their
        /// <b>DateTime.Kind</b> property set to <see cref="DateTimeKind.Unspecified"/> are only accepted
        /// if they contain the values equal to <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Local"/> are never accepted.</value>
        /// <exception cref="ArgumentException"><para><paramref name="value"/> is <see cref="DateTimeKind.Local"/>.
        /// </para><para>- or -</para><para><paramref name="value"/> is <see cref="DateTimeKind.Unspecified"/> and
        /// does not equal the values of <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.</para>
        /// </exception>
        [Description("Time of the most recent transition into the condition. There may be transitions among the " +
                     "sub-conditions which are more recent. In UTC.")]
        [DisplayName("Active Time")]
        [RefreshProperties(RefreshProperties.All)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public DateTime ActiveTime
        {
            get { return _activeTime; }
            set
            {
                // Only Utc values, or Unspecified at MinValue or MaxValue, are accepted; others
                // throw ArgumentException and leave the stored value unchanged.
                AEUtilities.ValidateTime(value, "value");
                _activeTime = value;
            }
        } // ActiveTime

        /// <summary>
        /// Gets or sets the time of the most recent transition into the condition.
        /// There may be transitions among the sub-conditions which are more recent.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition into the condition. There may be transitions among the " +
                     "sub-conditions which are more recent. In UTC, as double-precision floating-point number that " +
                     "contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Active Time Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [RefreshProperties(RefreshProperties.All)]
        [IgnoreDataMember]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [XmlIgnore]
        public double ActiveTimeDouble
        {
            // OLE Automation date, days since 1899-12-30 as a double; for example noon on
            // 1900-01-01 is 2.5. The UTC value is converted as stored, with no zone shift.
            get { return ActiveTime.ToOADate(); }
            // FromOADate returns an Unspecified kind, which ActiveTime's check rejects, so the
            // value is marked as UTC before it is set.
            set { ActiveTime = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc); }
        } // ActiveTimeDouble

        /// <summary>
        /// Gets or sets the time of the most recent transition into the condition.
        /// There may be transitions among the sub-conditions which are more recent.
        /// In local time.
        /// </summary>
        /// <value>Uses local time (returned by <see cref="DateTime.Now"/>) for <b>DateTime</b> instances,
        /// which have their <b>DateTime.Kind</b> property set to <see cref="DateTimeKind.Local"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Unspecified"/> are only accepted
        /// if they contain the values equal to <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Utc"/> are never accepted.</value>
        /// <exception cref="ArgumentException"><para><paramref name="value"/> is <see cref="DateTimeKind.Utc"/>.
        /// </para><para>- or -</para><para><paramref name="value"/> is <see cref="DateTimeKind.Unspecified"/> and
        /// does not equal the values of <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.</para>
        /// </exception>
        [Description("Time of the most recent transition into the condition. There may be transitions among the " +
                     "sub-conditions which are more recent. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Active Time Local")]
        [RefreshProperties(RefreshProperties.All)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(false)]
        [XmlIgnore]
        [IgnoreDataMember]
        public DateTime ActiveTimeLocal
        {
            // Converted on each read; only the UTC value is stored, so the local form follows the
            // current zone settings.
            get { return ActiveTime.ToLocalTimePreservingLimits(); }
            set
            {
                // Checked as local first, then converted to UTC and checked again by the UTC
                // setter.
                AEUtilities.ValidateTimeLocal(value, "value");
                // The limit-preserving conversion keeps MinValue and MaxValue from moving by the
                // zone offset.
                ActiveTime = value.ToUniversalTimePreservingLimits();
            }
        } // ActiveTimeLocal

        /// <summary>
        /// Gets or sets the time of the most recent transition into the condition.
        /// There may be transitions among the sub-conditions which are more recent.
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition into the condition. There may be transitions among the " +
                     "sub-conditions which are more recent. In local time, as double-precision floating-point " +
                     "number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Active Time Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [RefreshProperties(RefreshProperties.All)]
        [IgnoreDataMember]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [XmlIgnore]
        public double ActiveTimeLocalDouble
        {
            // Built from the local form, so the double depends on the machine's time zone.
            get { return ActiveTimeLocal.ToOADate(); }
            // FromOADate gives an Unspecified kind, which ValidateTimeLocal rejects, so the value
            // is marked as local before it is set.
            set { ActiveTimeLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local); }
        } // ActiveTimeLocalDouble

        /// <summary>
        /// Gets or sets the time of the most recent transition into active subcondition. This is the time
        /// value which must be specified when acknowledging the condition. In UTC.
        /// </summary>
        /// <value>Uses universal time (UTC) for <b>DateTime</b> instances, which have their <b>DateTime.Kind</b>
        /// property set to <see cref="DateTimeKind.Utc"/>. <b>DateTime</b> instances with their
        /// <b>DateTime.Kind</b> property set to <see cref="DateTimeKind.Unspecified"/> are only accepted
        /// if they contain the values equal to <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Local"/> are never accepted.</value>
        /// <exception cref="ArgumentException"><para><paramref name="value"/> is <see cref="DateTimeKind.Local"/>.
        /// </para><para>- or -</para><para><paramref name="value"/> is <see cref="DateTimeKind.Unspecified"/> and
        /// does not equal the values of <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.</para>
        /// </exception>
        [Description("Time of the most recent transition into active subcondition. This is the time value which " +
                     "must be specified when acknowledging the condition. In UTC.")]
        [DisplayName("Subcondition Active Time")]
        [RefreshProperties(RefreshProperties.All)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public DateTime SubconditionActiveTime
        {
            get { return _subconditionActiveTime; }
            set
            {
                // Same UTC rule as ActiveTime; this is the time to pass back when acknowledging.
                AEUtilities.ValidateTime(value, "value");
                _subconditionActiveTime = value;
            }
        } // SubconditionActiveTime

        /// <summary>
        /// Gets or sets the time of the most recent transition into active subcondition. This is the time
        /// value which must be specified when acknowledging the condition.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition into active subcondition. This is the time value which " +
                     "must be specified when acknowledging the condition. In UTC, as double-precision " +
                     "floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Subcondition Active Time Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [RefreshProperties(RefreshProperties.All)]
        [IgnoreDataMember]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [XmlIgnore]
        public double SubconditionActiveTimeDouble
        {
            // Same OLE conversion as ActiveTimeDouble, and the setter marks the value as UTC the
            // same way.
            get { return SubconditionActiveTime.ToOADate(); }
            set { SubconditionActiveTime = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc); }
        } // SubconditionActiveTimeDouble

        /// <summary>
        /// Gets or sets the time of the most recent transition into active subcondition.
        /// This is the time value which must be specified when acknowledging the condition.
        /// In local time.
        /// </summary>
        /// <value>Uses local time (returned by <see cref="DateTime.Now"/>) for <b>DateTime</b> instances,
        /// which have their <b>DateTime.Kind</b> property set to <see cref="DateTimeKind.Local"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Unspecified"/> are only accepted
        /// if they contain the values equal to <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Utc"/> are never accepted.</value>
        /// <exception cref="ArgumentException"><para><paramref name="value"/> is <see cref="DateTimeKind.Utc"/>.
        /// </para><para>- or -</para><para><paramref name="value"/> is <see cref="DateTimeKind.Unspecified"/> and
        /// does not equal the values of <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.</para>
        /// </exception>
        [Description("Time of the most recent transition into active subcondition. This is the time value which " +
                     "must be specified when acknowledging the condition. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Subcondition Active Time Local")]
        [RefreshProperties(RefreshProperties.All)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(false)]
        [XmlIgnore]
        [IgnoreDataMember]
        public DateTime SubconditionActiveTimeLocal
        {
            // Stored in UTC; the local value is derived on every read.
            get { return SubconditionActiveTime.ToLocalTimePreservingLimits(); }
            set
            {
                // Local-kind check, then conversion to UTC.
                AEUtilities.ValidateTimeLocal(value, "value");
                SubconditionActiveTime = value.ToUniversalTimePreservingLimits();
            }
        } // SubconditionActiveTimeLocal

        /// <summary>
        /// Gets or sets the time of the most recent transition into active subcondition.
        /// This is the time value which must be specified when acknowledging the condition.
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition into active subcondition. This is the time value which " +
                     "must be specified when acknowledging the condition. In local time, as double-precision " +
                     "floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Subcondition Active Time Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [RefreshProperties(RefreshProperties.All)]
        [IgnoreDataMember]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [XmlIgnore]
        public double SubconditionActiveTimeLocalDouble
        {
            // Local OLE form; depends on the current zone.
            get { return SubconditionActiveTimeLocal.ToOADate(); }
            set { SubconditionActiveTimeLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local); }
        } // SubconditionActiveTimeLocalDouble

        /// <summary>
        /// Gets or sets the time of the most recent transition out of this condition. In UTC.
        /// </summary>
        /// <value>Uses universal time (UTC) for <b>DateTime</b> instances, which have their <b>DateTime.Kind</b>
        /// property set to <see cref="DateTimeKind.Utc"/>. <b>DateTime</b> instances with their
        /// <b>DateTime.Kind</b> property set to <see cref="DateTimeKind.Unspecified"/> are only accepted
        /// if they contain the values equal to <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Local"/> are never accepted.</value>
        /// <exception cref="ArgumentException"><para><paramref name="value"/> is <see cref="DateTimeKind.Local"/>.
        /// </para><para>- or -</para><para><paramref name="value"/> is <see cref="DateTimeKind.Unspecified"/> and
        /// does not equal the values of <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.</para>
        /// </exception>
        [Description("Time of the most recent transition out of this condition. In UTC.")]
        [DisplayName("Inactive Time")]
        [RefreshProperties(RefreshProperties.All)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public DateTime InactiveTime
        {
            get { return _inactiveTime; }
            set
            {
                // Same UTC rule as the other stored times.
                AEUtilities.ValidateTime(value, "value");
                _inactiveTime = value;
            }
        } // InactiveTime

        /// <summary>
        /// Gets or sets the time of the most recent transition out of this condition.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition out of this condition. In UTC, as double-precision " +
                     "floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Inactive Time Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [RefreshProperties(RefreshProperties.All)]
        [IgnoreDataMember]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [XmlIgnore]
        public double InactiveTimeDouble
        {
            // UTC OLE form of InactiveTime.
            get { return InactiveTime.ToOADate(); }
            set { InactiveTime = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc); }
        } // InactiveTimeDouble

        /// <summary>
        /// Gets or sets the time of the most recent transition out of this condition.
        /// In local time.
        /// </summary>
        /// <value>Uses local time (returned by <see cref="DateTime.Now"/>) for <b>DateTime</b> instances,
        /// which have their <b>DateTime.Kind</b> property set to <see cref="DateTimeKind.Local"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Unspecified"/> are only accepted
        /// if they contain the values equal to <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Utc"/> are never accepted.</value>
        /// <exception cref="ArgumentException"><para><paramref name="value"/> is <see cref="DateTimeKind.Utc"/>.
        /// </para><para>- or -</para><para><paramref name="value"/> is <see cref="DateTimeKind.Unspecified"/> and
        /// does not equal the values of <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.</para>
        /// </exception>
        [Description("Time of the most recent transition out of this condition. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Inactive Time Local")]
        [RefreshProperties(RefreshProperties.All)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(false)]
        [XmlIgnore]
        [IgnoreDataMember]
        public DateTime InactiveTimeLocal
        {
            // Local view derived from the stored UTC value.
            get { return InactiveTime.ToLocalTimePreservingLimits(); }
            set
            {
                // Local-kind check, then conversion to UTC.
                AEUtilities.ValidateTimeLocal(value, "value");
                InactiveTime = value.ToUniversalTimePreservingLimits();
            }
        } // InactiveTimeLocal

        /// <summary>
        /// Gets or sets the time of the most recent transition out of this condition.
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("Time of the most recent transition out of this condition. In local time, as double-precision " +
                     "floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Inactive Time Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [RefreshProperties(RefreshProperties.All)]
        [IgnoreDataMember]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [XmlIgnore]
        public double InactiveTimeLocalDouble
        {
            // Local OLE form of InactiveTime.
            get { return InactiveTimeLocal.ToOADate(); }
            set { InactiveTimeLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local); }
        } // InactiveTimeLocalDouble

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC.
        /// </summary>
        /// <value>Uses universal time (UTC) for <b>DateTime</b> instances, which have their <b>DateTime.Kind</b>
        /// property set to <see cref="DateTimeKind.Utc"/>. <b>DateTime</b> instances with their
        /// <b>DateTime.Kind</b> property set to <see cref="DateTimeKind.Unspecified"/> are only accepted
        /// if they contain the values equal to <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Local"/> are never accepted.</value>
        /// <exception cref="ArgumentException"><para><paramref name="value"/> is <see cref="DateTimeKind.Local"/>.
        /// </para><para>- or -</para><para><paramref name="value"/> is <see cref="DateTimeKind.Unspecified"/> and
        /// does not equal the values of <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.</para>
        /// </exception>
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC.")]
        [DisplayName("Acknowledge Time")]
        [RefreshProperties(RefreshProperties.All)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public DateTime AcknowledgeTime
        {
            get { return _acknowledgeTime; }
            set
            {
                // Same UTC rule as the other stored times.
                AEUtilities.ValidateTime(value, "value");
                _acknowledgeTime = value;
            }
        } // AcknowledgeTime

        /// <summary>
        /// Gets or sets the time of the most recent acknowledgment of this condition (of any sub-condition).
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC, " +
                     "as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Acknowledge Time Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [RefreshProperties(RefreshProperties.All)]
        [IgnoreDataMember]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [XmlIgnore]
        public double AcknowledgeTimeDouble
        {
            // UTC OLE form of AcknowledgeTime.
            get { return AcknowledgeTime.ToOADate(); }
            set { AcknowledgeTime = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc); }
        } // AcknowledgeTimeDouble

        /// <summary>
        /// Gets or sets the time of the most recent acknowledgment of this condition (of any sub-condition).
        /// In local time.
        /// </summary>
        /// <value>Uses local time (returned by <see cref="DateTime.Now"/>) for <b>DateTime</b> instances,
        /// which have their <b>DateTime.Kind</b> property set to <see cref="DateTimeKind.Local"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Unspecified"/> are only accepted
        /// if they contain the values equal to <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.
        /// <b>DateTime</b> instances with their <b>DateTime.Kind</b> property set to
        /// <see cref="DateTimeKind.Utc"/> are never accepted.</value>
        /// <exception cref="ArgumentException"><para><paramref name="value"/> is <see cref="DateTimeKind.Utc"/>.
        /// </para><para>- or -</para><para><paramref name="value"/> is <see cref="DateTimeKind.Unspecified"/> and
        /// does not equal the values of <see cref="DateTime.MinValue"/> and <see cref="DateTime.MaxValue"/>.</para>
        /// </exception>
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In " +
                     "local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Acknowledge Time Local")]
        [RefreshProperties(RefreshProperties.All)]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(false)]
        [XmlIgnore]
        [IgnoreDataMember]
        public DateTime AcknowledgeTimeLocal
        {
            // Local view derived from the stored UTC value.
            get { return AcknowledgeTime.ToLocalTimePreservingLimits(); }
            set
            {
                // Local-kind check, then conversion to UTC.
                AEUtilities.ValidateTimeLocal(value, "value");
                AcknowledgeTime = value.ToUniversalTimePreservingLimits();
            }
        } // AcknowledgeTimeLocal

        /// <summary>
        /// Gets or sets the time of the most recent acknowledgment of this condition (of any sub-condition).
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        [Browsable(false)]
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In " +
                     "local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Acknowledge Time Local Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [RefreshProperties(RefreshProperties.All)]
        [IgnoreDataMember]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [XmlIgnore]
        public double AcknowledgeTimeLocalDouble
        {
            // Local OLE form of AcknowledgeTime.
            get { return AcknowledgeTimeLocal.ToOADate(); }
            set { AcknowledgeTimeLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local); }
        } // AcknowledgeTimeLocalDouble

        /// <summary>
        /// This is the ID of the client who last acknowledged this condition.
        /// </summary>
        /// <value>
        /// Default value is an empty <see cref="String">string</see>.
        /// Cannot be <b>null</b>.
        /// </value>
        [DefaultValue("")]
        [Description("This is the ID of the client who last acknowledged this condition.")]
        [DisplayName("Acknowledger ID")]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public string AcknowledgerId
        {
            get { return _acknowledgerId; }
            set
            {
                // Null is rejected; an empty string is the "not set" value, and XML omits it.
                Always.RequiresNotNull(value, "value");
                _acknowledgerId = value;
            }
        } // AcknowledgerId

        /// <summary>
        /// The comment string passed in by the client who last acknowledged this condition.
        /// </summary>
        /// <value>
        /// Default value is an empty <see cref="String">string</see>.
        /// Cannot be <b>null</b>.
        /// </value>
        [DefaultValue("")]
        [Description("The comment string passed in by the client who last acknowledged this condition.")]
        [DisplayName("Comment")]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public string Comment
        {
            get { return _comment; }
            set
            {
                // Null is rejected; an empty string is the default.
                Always.RequiresNotNull(value, "value");
                _comment = value;
            }
        } // Comment

        #endregion

        #region Overrides of object

        /// <summary>
        /// Determines whether the specified <see cref="Object">object</see> is equal to the this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object">object</see> to compare with the this instance.</param>
        /// <returns><b>true</b> if the specified <see cref="Object">object</see> is equal to this instance;
        /// otherwise, <b>false</b>.</returns>
        public override bool Equals(object obj)
        {
            // If parameter is null, return false.
            if (obj is null)
                return false;

            // If run-time types are not exactly the same, return false.
            if (GetType() != obj.GetType())
                return false;

            // The cast is safe because the exact runtime type was matched above; that exact-type
            // rule keeps Equals symmetric.
            AEConditionState c = (AEConditionState) obj;
            return Equals(c);
        } // Equals

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for the current <see cref="Object">object</see>.</returns>
        public override int GetHashCode()
        {
            // XOR of the per-field hashes, with the collections hashed through their elements so
            // that equal content gives an equal hash. Every field used in Equals must also feed
            // this hash, or equal objects could hash differently. The three booleans hash to 1 or
            // 0 each, so two set flags cancel out; that only weakens the spread and never breaks
            // the hash contract.
            return SubconditionElements.HashCodeOfElements() ^
                AttributeValues.HashCodeOfElements() ^
                (ActiveSubcondition?.GetHashCode() ?? 0) ^
                Enabled.GetHashCode() ^
                Active.GetHashCode() ^
                Acknowledged.GetHashCode() ^
                Quality.GetHashCode() ^
                ActiveTime.GetHashCode() ^
                SubconditionActiveTime.GetHashCode() ^
                InactiveTime.GetHashCode() ^
                AcknowledgeTime.GetHashCode() ^
                AcknowledgerId.GetHashCode() ^
                Comment.GetHashCode()^
                0;
        } // GetHashCode

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, which copies the collections and the active
            // sub-condition into new objects.
            return DeepClone();
        } // Clone

        #endregion

        #region IObjectWithXmlNamespace interface implementation

        /// <summary>
        /// Gets the static XML namespace.
        /// </summary>
        /// <value>The static XML namespace.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Namespace taken from the type's data contract, used for every element so that reads
            // and writes match.
            get { return ObjectUtilities.DataContractStaticNamespace<AEConditionState>(this); }
        } // XmlNs

        #endregion

        #region IXamlSerializable Members

        /// <summary>Implements <see cref="GetObjectData">ISerializable.GetObjectData</see> for XAML serialization
        /// support.</summary>
        /// <param name="info">Serialization Info.</param>
        /// <param name="context">Streaming Context</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Write order and key names must match the serialization constructor; renaming a key
            // breaks reading of existing streams.
            Always.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            info.AddValue("SubconditionElements", SubconditionElements);
            info.AddValue("AttributeValues", AttributeValues);
            info.AddValue("ActiveSubcondition", ActiveSubcondition);
            info.AddValue("Enabled", Enabled);
            info.AddValue("Active", Active);
            info.AddValue("Acknowledged", Acknowledged);
            info.AddValue("Quality", Quality);
            // Times are written with the roundtrip helper so their DateTimeKind survives and the
            // reading side passes ValidateTime.
            info.AddRoundtripValue("ActiveTime", ActiveTime);
            info.AddRoundtripValue("SubconditionActiveTime", SubconditionActiveTime);
            info.AddRoundtripValue("InactiveTime", InactiveTime);
            info.AddRoundtripValue("AcknowledgeTime", AcknowledgeTime);
            info.AddValue("AcknowledgerId", AcknowledgerId);
            info.AddValue("Comment", Comment);
        } // GetObjectData

        #endregion

        #region _AEConditionState Members

        // Note: These members are hidden, but not Browsable(false), as they are a secondary syntax of existing properties.

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEConditionState.DisplayString
        {
            // The COM display string is whatever ToString returns for this instance.
            get { return ToString(); }
        } // _AEConditionState.DisplayString

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEConditionState.AcknowledgerId
        {
            get { return AcknowledgerId; }
            // COM clients may pass a null string; it is mapped to an empty string because the
            // managed setter throws ArgumentNullException on null.
            set { AcknowledgerId = value ?? ""; }
        } // _AEConditionState.AcknowledgerId

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.ActiveTime
        {
            // COM callers see times as OLE Automation dates. Give and Take convert the stored
            // value for that boundary, and Take assigns the DateTimeKind that matches the managed
            // property's check: Utc here, Local for the *Local variants. Taking any other kind
            // would make the property setter reject the value.
            get { return OADateRoundtrip.Give(ActiveTime); }
            set { ActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        } // _AEConditionState.ActiveTime

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.ActiveTimeLocal
        {
            get { return OADateRoundtrip.Give(ActiveTimeLocal); }
            // The Local kind is required because ActiveTimeLocal validates with ValidateTimeLocal,
            // which refuses Utc values.
            set { ActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        } // _AEConditionState.ActiveTimeLocal

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.SubconditionActiveTime
        {
            get { return OADateRoundtrip.Give(SubconditionActiveTime); }
            set { SubconditionActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        } // _AEConditionState.SubconditionActiveTime

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.SubconditionActiveTimeLocal
        {
            get { return OADateRoundtrip.Give(SubconditionActiveTimeLocal); }
            set { SubconditionActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        } // _AEConditionState.SubconditionActiveTimeLocal

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.InactiveTime
        {
            get { return OADateRoundtrip.Give(InactiveTime); }
            set { InactiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        } // _AEConditionState.InactiveTime

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.InactiveTimeLocal
        {
            get { return OADateRoundtrip.Give(InactiveTimeLocal); }
            set { InactiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        } // _AEConditionState.InactiveTimeLocal

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.AcknowledgeTime
        {
            get { return OADateRoundtrip.Give(AcknowledgeTime); }
            set { AcknowledgeTime = OADateRoundtrip.Take(value, DateTimeKind.Utc); }
        } // _AEConditionState.AcknowledgeTime

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DateTime _AEConditionState.AcknowledgeTimeLocal
        {
            get { return OADateRoundtrip.Give(AcknowledgeTimeLocal); }
            set { AcknowledgeTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local); }
        } // _AEConditionState.AcknowledgeTimeLocal

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEConditionState.Comment
        {
            get { return Comment; }
            // Same null-to-empty mapping as AcknowledgerId, since Comment rejects null.
            set { Comment = value ?? ""; }
        } // _AEConditionState.Comment

        // Exposes the runtime type to COM clients, which cannot call the managed GetType directly.
        Type _AEConditionState.GetType()
        {
            return base.GetType();
        } // _AEConditionState.GetType

        #endregion

        #region IXmlSerializable implementation

        /// <summary>
        /// Called by <see cref="Read"/> to do the actual reading.
        /// </summary>
        /// <param name="reader"><see cref="XmlReader"/> to read from.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Collections are written only when they are non-empty, so a missing element means
            // empty. The existing instance is cleared rather than replaced, which keeps the object
            // reused across reads in a consistent state.
            if (reader.IsStartElement("SubconditionElements", XmlNs))
                SubconditionElements =
                    reader.DeserializeNotNull<AESubconditionElementCollection>("SubconditionElements", XmlNs);
            else
                SubconditionElements.Clear();
            if (reader.IsStartElement("AttributeValues", XmlNs))
                AttributeValues = reader.DeserializeNotNull<AEAttributeValueDictionary>("AttributeValues", XmlNs);
            else
                AttributeValues.Clear();
            // Absent element yields null, matching how WriteXmlElement skips a null
            // ActiveSubcondition.
            ActiveSubcondition = reader.DeserializeIfPresent<AESubconditionElement>("ActiveSubcondition", XmlNs);
            // Each element is optional and falls back to the same default that WriteXmlElement
            // uses to omit it. Elements must be read in the order they are written, since
            // IsStartElement only looks at the current node.
            Enabled = reader.ReadElementContentAsBooleanWithDefault("Enabled", XmlNs, false);
            Active = reader.ReadElementContentAsBooleanWithDefault("Active", XmlNs, false);
            Acknowledged = reader.ReadElementContentAsBooleanWithDefault("Acknowledged", XmlNs, false);
            // A missing Quality becomes a fresh default DAQuality.
            Quality = reader.DeserializeWithDefault("Quality", XmlNs, DefaultQuality);
            // A missing time is restored to MinValue with Utc kind, the value the writer omits.
            ActiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, DefaultActiveTime);
            SubconditionActiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("SubconditionActiveTime",
                XmlNs, DefaultSubconditionActiveTime);
            InactiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("InactiveTime", XmlNs,
                DefaultInactiveTime);
            AcknowledgeTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("AcknowledgeTime", XmlNs,
                DefaultAcknowledgeTime);
            // A missing string element yields an empty string, keeping the non-null rule.
            AcknowledgerId = reader.ReadElementContentAsStringWithDefault("AcknowledgerId", XmlNs, "");
            Comment = reader.ReadElementContentAsStringWithDefault("Comment", XmlNs, "");
        } // ReadXmlElement

        /// <summary>
        /// Called by <see cref="WriteXml"/> to do the actual writing.
        /// </summary>
        /// <param name="writer"><see cref="XmlWriter"/> to write to.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Element order here sets the order ReadXmlElement expects; adding or moving a member
            // needs the same change in both methods.
            base.WriteXmlElement(writer);
            // An empty collection is not written, so the output stays minimal; the reader clears
            // the collection when the element is missing.
            if (ShouldSerializeSubconditionElements())
                writer.Serialize("SubconditionElements", XmlNs, SubconditionElements);
            if (ShouldSerializeAttributeValues())
                writer.Serialize("AttributeValues", XmlNs, AttributeValues);
            writer.SerializeIfNotNull("ActiveSubcondition", XmlNs, ActiveSubcondition);
            writer.WriteElementStringAsBooleanWithDefault("Enabled", XmlNs, Enabled, false);
            writer.WriteElementStringAsBooleanWithDefault("Active", XmlNs, Active, false);
            writer.WriteElementStringAsBooleanWithDefault("Acknowledged", XmlNs, Acknowledged, false);
            // Quality is omitted when it equals a new default DAQuality, which relies on
            // DAQuality's value equality.
            writer.SerializeWithDefault("Quality", XmlNs, Quality, DefaultQuality);
            // A time equal to MinValue in UTC is omitted; the reader puts the same default back.
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, ActiveTime, DefaultActiveTime);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("SubconditionActiveTime", XmlNs,
                SubconditionActiveTime, DefaultSubconditionActiveTime);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("InactiveTime", XmlNs, InactiveTime,
                DefaultInactiveTime);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("AcknowledgeTime", XmlNs, AcknowledgeTime,
                DefaultAcknowledgeTime);
            writer.WriteElementStringWithDefault("AcknowledgerId", XmlNs, AcknowledgerId, "");
            writer.WriteElementStringWithDefault("Comment", XmlNs, Comment, "");
        } // WriteXmlElement

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns a deep copy of this object.
        /// </summary>
        [NotNull]
        private AEConditionState DeepClone()
        {
            // The copy constructor builds new sub-condition and attribute containers, but Quality
            // and the strings are passed by reference.
            return new AEConditionState(this);
        } // DeepClone

        #endregion

        #region Private and Protected Methods

        // Compares all thirteen state fields; the collections, the dictionary, the sub-condition
        // and the quality are compared with their own == operators, so their equality rules decide
        // the result. Callers must pass a non-null instance of this exact type, which the public
        // Equals overload checks first.
        private bool Equals([NotNull] AEConditionState other)
        {
            return (other.SubconditionElements == SubconditionElements) &&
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
        } // Equals

        // Kept for the analysis tools through UsedImplicitly; it holds no checks, so the non-null
        // rules live only in the setters and constructors.
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        } // ObjectInvariant

        #endregion

        #region Hide Browsable(true) but not-useful properties with Resettable/ShouldSerialize

        /// <summary>Resets the AcknowledgeTime value to the default (empty).</summary>
        private void ResetAcknowledgeTime()
        {
            // These private Reset and ShouldSerialize methods are found by name by the component
            // model designers; renaming them breaks the reset and bold-value behaviour in property
            // grids.
            AcknowledgeTime = DefaultAcknowledgeTime;
        } // ResetAcknowledgeTime

        /// <summary>Determines whether AcknowledgeTime should be serialized.</summary>
        private bool ShouldSerializeAcknowledgeTime()
        {
            // Non-default means anything other than MinValue in UTC.
            return AcknowledgeTime != DefaultAcknowledgeTime;
        } // ShouldSerializeAcknowledgeTime

        /// <summary>Resets the AcknowledgeTimeDouble value to the default (empty).</summary>
        private void ResetAcknowledgeTimeDouble()
        {
            // The Double, Local and LocalDouble variants all work on the same stored field, so
            // resetting any one resets them all.
            AcknowledgeTime = DefaultAcknowledgeTime;
        } // ResetAcknowledgeTimeDouble

        /// <summary>Determines whether AcknowledgeTimeDouble should be serialized.</summary>
        private bool ShouldSerializeAcknowledgeTimeDouble()
        {
            return AcknowledgeTime != DefaultAcknowledgeTime;
        } // ShouldSerializeAcknowledgeTimeDouble

        /// <summary>Resets the AcknowledgeTimeLocal value to the default (empty).</summary>
        private void ResetAcknowledgeTimeLocal()
        {
            // Reset through the local setter; the limit-preserving default converts back to the
            // same UTC MinValue.
            AcknowledgeTimeLocal = DefaultAcknowledgeTimeLocal;
        } // ResetAcknowledgeTimeLocal

        /// <summary>Determines whether AcknowledgeTimeLocal should be serialized.</summary>
        private bool ShouldSerializeAcknowledgeTimeLocal()
        {
            // Compares local forms; both are derived with the same conversion, so this matches the
            // UTC comparison.
            return AcknowledgeTimeLocal != DefaultAcknowledgeTimeLocal;
        } // ShouldSerializeAcknowledgeTimeLocal

        /// <summary>Resets the AcknowledgeTimeLocalDouble value to the default (empty).</summary>
        private void ResetAcknowledgeTimeLocalDouble()
        {
            AcknowledgeTimeLocal = DefaultAcknowledgeTimeLocal;
        } // ResetAcknowledgeTimeLocalDouble

        /// <summary>Determines whether AcknowledgeTimeLocalDouble should be serialized.</summary>
        private bool ShouldSerializeAcknowledgeTimeLocalDouble()
        {
            return AcknowledgeTimeLocal != DefaultAcknowledgeTimeLocal;
        } // ShouldSerializeAcknowledgeTimeLocalDouble

        /// <summary>Resets the ActiveTime value to the default (empty).</summary>
        private void ResetActiveTime()
        {
            ActiveTime = DefaultActiveTime;
        } // ResetActiveTime

        /// <summary>Determines whether ActiveTime should be serialized.</summary>
        private bool ShouldSerializeActiveTime()
        {
            return ActiveTime != DefaultActiveTime;
        } // ShouldSerializeActiveTime

        /// <summary>Resets the ActiveTimeDouble value to the default (empty).</summary>
        private void ResetActiveTimeDouble()
        {
            ActiveTime = DefaultActiveTime;
        } // ResetActiveTimeDouble

        /// <summary>Determines whether ActiveTimeDouble should be serialized.</summary>
        private bool ShouldSerializeActiveTimeDouble()
        {
            return ActiveTime != DefaultActiveTime;
        } // ShouldSerializeActiveTimeDouble

        /// <summary>Resets the ActiveTimeLocal value to the default (empty).</summary>
        private void ResetActiveTimeLocal()
        {
            ActiveTimeLocal = DefaultActiveTimeLocal;
        } // ResetActiveTimeLocal

        /// <summary>Determines whether ActiveTimeLocal should be serialized.</summary>
        private bool ShouldSerializeActiveTimeLocal()
        {
            return ActiveTimeLocal != DefaultActiveTimeLocal;
        } // ShouldSerializeActiveTimeLocal

        /// <summary>Resets the ActiveTimeLocalDouble value to the default (empty).</summary>
        private void ResetActiveTimeLocalDouble()
        {
            ActiveTimeLocal = DefaultActiveTimeLocal;
        } // ResetActiveTimeLocalDouble

        /// <summary>Determines whether ActiveTimeLocalDouble should be serialized.</summary>
        private bool ShouldSerializeActiveTimeLocalDouble()
        {
            return ActiveTimeLocal != DefaultActiveTimeLocal;
        } // ShouldSerializeActiveTimeLocalDouble

        /// <summary>Resets the AttributeValues value to the default (empty).</summary>
        private void ResetAttributeValues()
        {
            // Clears in place, so any other holder of this dictionary reference also sees it
            // emptied.
            AttributeValues.Clear();
        } // ResetAttributeValues

        /// <summary>Determines whether AttributeValues should be serialized.</summary>
        private bool ShouldSerializeAttributeValues()
        {
            // An empty dictionary counts as the default.
            return AttributeValues.Count != 0;
        } // ShouldSerializeAttributeValues

        /// <summary>Resets the InactiveTime value to the default (empty).</summary>
        private void ResetInactiveTime()
        {
            InactiveTime = DefaultInactiveTime;
        } // ResetInactiveTime

        /// <summary>Determines whether InactiveTime should be serialized.</summary>
        private bool ShouldSerializeInactiveTime()
        {
            return InactiveTime != DefaultInactiveTime;
        } // ShouldSerializeInactiveTime

        /// <summary>Resets the InactiveTimeDouble value to the default (empty).</summary>
        private void ResetInactiveTimeDouble()
        {
            InactiveTime = DefaultInactiveTime;
        } // ResetInactiveTimeDouble

        /// <summary>Determines whether InactiveTimeDouble should be serialized.</summary>
        private bool ShouldSerializeInactiveTimeDouble()
        {
            return InactiveTime != DefaultInactiveTime;
        } // ShouldSerializeInactiveTimeDouble

        /// <summary>Resets the InactiveTimeLocal value to the default (empty).</summary>
        private void ResetInactiveTimeLocal()
        {
            InactiveTimeLocal = DefaultInactiveTimeLocal;
        } // ResetInactiveTimeLocal

        /// <summary>Determines whether InactiveTimeLocal should be serialized.</summary>
        private bool ShouldSerializeInactiveTimeLocal()
        {
            return InactiveTimeLocal != DefaultInactiveTimeLocal;
        } // ShouldSerializeInactiveTimeLocal

        /// <summary>Resets the InactiveTimeLocalDouble value to the default (empty).</summary>
        private void ResetInactiveTimeLocalDouble()
        {
            InactiveTimeLocal = DefaultInactiveTimeLocal;
        } // ResetInactiveTimeLocalDouble

        /// <summary>Determines whether InactiveTimeLocalDouble should be serialized.</summary>
        private bool ShouldSerializeInactiveTimeLocalDouble()
        {
            return InactiveTimeLocal != DefaultInactiveTimeLocal;
        } // ShouldSerializeInactiveTimeLocalDouble

        /// <summary>Resets the Quality value to the default (empty).</summary>
        private void ResetQuality()
        {
            // Assigns a new default instance rather than modifying the current one.
            Quality = DefaultQuality;
        } // ResetQuality

        /// <summary>Determines whether Quality should be serialized.</summary>
        private bool ShouldSerializeQuality()
        {
            // Relies on DAQuality's != comparing by value; a default-valued but separate instance
            // counts as default.
            return Quality != DefaultQuality;
        } // ShouldSerializeQuality

        /// <summary>Resets the SubconditionActiveTime value to the default (empty).</summary>
        private void ResetSubconditionActiveTime()
        {
            SubconditionActiveTime = DefaultSubconditionActiveTime;
        } // ResetSubconditionActiveTime

        /// <summary>Determines whether SubconditionActiveTime should be serialized.</summary>
        private bool ShouldSerializeSubconditionActiveTime()
        {
            return SubconditionActiveTime != DefaultSubconditionActiveTime;
        } // ShouldSerializeSubconditionActiveTime

        /// <summary>Resets the SubconditionActiveTimeDouble value to the default (empty).</summary>
        private void ResetSubconditionActiveTimeDouble()
        {
            SubconditionActiveTime = DefaultSubconditionActiveTime;
        } // ResetSubconditionActiveTimeDouble

        /// <summary>Determines whether SubconditionActiveTimeDouble should be serialized.</summary>
        private bool ShouldSerializeSubconditionActiveTimeDouble()
        {
            return SubconditionActiveTime != DefaultSubconditionActiveTime;
        } // ShouldSerializeSubconditionActiveTimeDouble

        /// <summary>Resets the SubconditionActiveTimeLocal value to the default (empty).</summary>
        private void ResetSubconditionActiveTimeLocal()
        {
            SubconditionActiveTimeLocal = DefaultSubconditionActiveTimeLocal;
        } // ResetSubconditionActiveTimeLocal

        /// <summary>Determines whether SubconditionActiveTimeLocal should be serialized.</summary>
        private bool ShouldSerializeSubconditionActiveTimeLocal()
        {
            return SubconditionActiveTimeLocal != DefaultSubconditionActiveTimeLocal;
        } // ShouldSerializeSubconditionActiveTimeLocal

        /// <summary>Resets the SubconditionActiveTimeLocalDouble value to the default (empty).</summary>
        private void ResetSubconditionActiveTimeLocalDouble()
        {
            SubconditionActiveTimeLocal = DefaultSubconditionActiveTimeLocal;
        } // ResetSubconditionActiveTimeLocalDouble

        /// <summary>Determines whether SubconditionActiveTimeLocalDouble should be serialized.</summary>
        private bool ShouldSerializeSubconditionActiveTimeLocalDouble()
        {
            return SubconditionActiveTimeLocal != DefaultSubconditionActiveTimeLocal;
        } // ShouldSerializeSubconditionActiveTimeLocalDouble

        /// <summary>Resets the SubconditionElements value to the default (empty).</summary>
        private void ResetSubconditionElements()
        {
            // Clears in place, shared with any other holder of the reference.
            SubconditionElements.Clear();
        } // ResetSubconditionElements

        /// <summary>Determines whether SubconditionElements should be serialized.</summary>
        private bool ShouldSerializeSubconditionElements()
        {
            // An empty collection counts as the default and is not serialized.
            return SubconditionElements.Count != 0;
        } // ShouldSerializeSubconditionElements

        #endregion

        #region Instance Fields

        // Backing fields are hidden from the debugger so it shows only the properties.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _activeTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _subconditionActiveTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _inactiveTime;

        // Never null after construction or deserialization; every write path checks it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _acknowledgerId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _acknowledgeTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AEAttributeValueDictionary _attributeValues;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _comment;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAQuality _quality;

        // Neither the collection nor its elements may be null; only the constructor and
        // SubconditionElements replace it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private AESubconditionElementCollection _subconditionElements;

        #endregion
    } // AEConditionState
} // BriviNex.EasyOpc.AlarmsAndEvents
