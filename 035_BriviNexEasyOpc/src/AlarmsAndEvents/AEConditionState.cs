using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.DataAccess;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <content>
    /// Contains the class definition.
    /// </content>
    // NOTE: The following part is maintained manually.
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_AEConditionState))]
    [ComVisible(true)]
    [Description("Contains current state information about an OPC condition instance.")]
    [Designable]
    [Guid("2FF5B789-FCF1-4321-A4D5-2D5BB2E0B341")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEConditionStateInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [KnownType(typeof(AEAttributeValueDictionary))]
    [KnownType(typeof(AESubconditionElement))]
    [KnownType(typeof(AESubconditionElementCollection))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed partial class AEConditionState : Info, _AEConditionState, ICloneable
    {
        #region Private fields

        /// <summary>
        /// Field corresponding to property <see cref="ActiveTime"/> (in UTC).
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _activeTime;

        /// <summary>
        /// Field corresponding to property <see cref="SubconditionActiveTime"/> (in UTC).
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _subconditionActiveTime;

        /// <summary>
        /// Field corresponding to property <see cref="InactiveTime"/> (in UTC).
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _inactiveTime;

        /// <summary>
        /// Field corresponding to property <see cref="AcknowledgerId"/>.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _acknowledgerId;

        /// <summary>
        /// Field corresponding to property <see cref="AcknowledgeTime"/> (in UTC).
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _acknowledgeTime;

        /// <summary>
        /// Field corresponding to property <see cref="Comment"/>.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _comment;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public AEConditionState() : this(
            new AESubconditionElementCollection(),
            new AEAttributeValueDictionary(),
            default,
            false,
            false,
            false,
            DefaultQuality,
            /* activeTime */ default,
            /* subconditionActiveTime */ default,
            /* inactiveTime */ default,
            /* acknowledgeTime */ default,
            /* acknowledgerId */ "",
            /* comment */ ""
        )
        {
        }

        /// <summary>
        /// Initializes a new instance of this class from an existing instance.
        /// </summary>
        /// <param name="conditionState">
        /// An <see cref="AEConditionState"/> instance from which to create this copy.
        /// </param>
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AEConditionState([NotNull] AEConditionState conditionState) : this(
            new AESubconditionElementCollection(conditionState.SubconditionElements),
            new AEAttributeValueDictionary(conditionState.AttributeValues),
            conditionState.ActiveSubcondition is null ? null : new AESubconditionElement(conditionState.ActiveSubcondition),
            conditionState.Enabled,
            conditionState.Active,
            conditionState.Acknowledged,
            conditionState.Quality,
            conditionState.ActiveTime,
            conditionState.SubconditionActiveTime,
            conditionState.InactiveTime,
            conditionState.AcknowledgeTime,
            conditionState.AcknowledgerId,
            conditionState.Comment
        )
        {
            // These checks state the copy's preconditions: the source and its non-null members
            // must be present. Each member is also checked again by the chained constructor.
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(conditionState, nameof(conditionState));

            Contract.Requires<ArgumentException>((conditionState is null) || (conditionState.AttributeValues is not null));
            Contract.Requires<ArgumentException>((conditionState is null) || (conditionState.SubconditionElements is not null));
            Contract.Requires<ArgumentException>((conditionState is null) || (conditionState.Quality is not null));
            Contract.Requires<ArgumentException>((conditionState is null) || (conditionState.AcknowledgerId is not null));
            Contract.Requires<ArgumentException>((conditionState is null) || (conditionState.Comment is not null));
        }

        /// <summary>
        /// Initializes a new instance of this class by parameter values.
        /// </summary>
        /// <param name="subconditionElements">
        /// A value to initialize the <see cref="SubconditionElements"/> property with.
        /// </param>
        /// <param name="attributeValues">
        /// A value to initialize the <see cref="AttributeValues"/> property with.
        /// </param>
        /// <param name="activeSubcondition">
        /// A value to initialize the <see cref="ActiveSubcondition"/> property with.
        /// </param>
        /// <param name="enabled">
        /// A value to initialize the <see cref="Enabled"/> property with.
        /// </param>
        /// <param name="active">
        /// A value to initialize the <see cref="Active"/> property with.
        /// </param>
        /// <param name="acknowledged">
        /// A value to initialize the <see cref="Acknowledged"/> property with.
        /// </param>
        /// <param name="quality">
        /// A value to initialize the <see cref="Quality"/> property with.
        /// </param>
        /// <param name="activeTime">
        /// A value to initialize the <see cref="_activeTime"/> field with.
        /// </param>
        /// <param name="subconditionActiveTime">
        /// A value to initialize the <see cref="_subconditionActiveTime"/> field with.
        /// </param>
        /// <param name="inactiveTime">
        /// A value to initialize the <see cref="_inactiveTime"/> field with.
        /// </param>
        /// <param name="acknowledgeTime">
        /// A value to initialize the <see cref="_acknowledgeTime"/> field with.
        /// </param>
        /// <param name="acknowledgerId">
        /// A value to initialize the <see cref="_acknowledgerId"/> field with.
        /// </param>
        /// <param name="comment">
        /// A value to initialize the <see cref="_comment"/> field with.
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
            [NotNull] string comment
        )
        {
            // All arguments are checked before any member is assigned. Each time must pass
            // AEUtilities.ValidateTime, the same rule the property setters and the object
            // invariant enforce.
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(subconditionElements, nameof(subconditionElements));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(attributeValues, nameof(attributeValues));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(quality, nameof(quality));
            AEUtilities.ValidateTime(activeTime, nameof(activeTime));
            AEUtilities.ValidateTime(subconditionActiveTime, nameof(subconditionActiveTime));
            AEUtilities.ValidateTime(inactiveTime, nameof(inactiveTime));
            AEUtilities.ValidateTime(acknowledgeTime, nameof(acknowledgeTime));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(comment, nameof(comment));

            // The collections and ActiveSubcondition are stored by reference, not copied. Later
            // changes the caller makes to them are visible through this instance. The copy
            // constructor makes its own copies before calling here.
            this.SubconditionElements = subconditionElements;
            this.AttributeValues = attributeValues;
            this.ActiveSubcondition = activeSubcondition;
            this.Enabled = enabled;
            this.Active = active;
            this.Acknowledged = acknowledged;
            this.Quality = quality;
            this._activeTime = activeTime;
            this._subconditionActiveTime = subconditionActiveTime;
            this._inactiveTime = inactiveTime;
            this._acknowledgeTime = acknowledgeTime;
            this._acknowledgerId = acknowledgerId;
            this._comment = comment;
        }

        /// <summary>
        /// Initializes a new instance of this class from serialization data.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object containing the serialization information.
        /// </param>
        /// <param name="context">
        /// A <see cref="StreamingContext"/> object containing the serialization context.
        /// </param>
        private AEConditionState([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, nameof(info));

            this.SubconditionElements = (AESubconditionElementCollection)info.GetValue("SubconditionElements", typeof(AESubconditionElementCollection));
            this.AttributeValues = (AEAttributeValueDictionary)info.GetValue("AttributeValues", typeof(AEAttributeValueDictionary));
            this.ActiveSubcondition = (AESubconditionElement)info.GetValue("ActiveSubcondition", typeof(AESubconditionElement));
            this.Enabled = info.GetBoolean("Enabled");
            this.Active = info.GetBoolean("Active");
            this.Acknowledged = info.GetBoolean("Acknowledged");
            this.Quality = (DAQuality)info.GetValue("Quality", typeof(DAQuality));
            this._activeTime = info.GetDateTime("ActiveTime");
            this._subconditionActiveTime = info.GetDateTime("SubconditionActiveTime");
            this._inactiveTime = info.GetDateTime("InactiveTime");
            this._acknowledgeTime = info.GetDateTime("AcknowledgeTime");
            this._acknowledgerId = info.GetString("AcknowledgerId");
            this._comment = info.GetString("Comment");
        }

        #endregion

        #region Default constant values and values

        /// <summary>
        /// Gets the default value of the <see cref="AcknowledgeTime"/> property.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="AcknowledgeTime"/> property.
        /// </value>
        public static DateTime DefaultAcknowledgeTime => new(0, DateTimeKind.Utc);

        /// <summary>
        /// Gets the default value of the <see cref="ActiveTime"/> property.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="ActiveTime"/> property.
        /// </value>
        public static DateTime DefaultActiveTime => new(0, DateTimeKind.Utc);

        /// <summary>
        /// Gets the default value of the <see cref="InactiveTime"/> property.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="InactiveTime"/> property.
        /// </value>
        public static DateTime DefaultInactiveTime => new(0, DateTimeKind.Utc);

        /// <summary>
        /// Gets the default value of the <see cref="Quality"/> property.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="Quality"/> property.
        /// </value>
        [NotNull]
        public static DAQuality DefaultQuality
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAQuality>();

                DAQuality result = default;
                return result;
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="SubconditionActiveTime"/> property.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="SubconditionActiveTime"/> property.
        /// </value>
        public static DateTime DefaultSubconditionActiveTime => new(0, DateTimeKind.Utc);

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">
        /// Left-side operand.
        /// </param>
        /// <param name="right">
        /// Right-side operand.
        /// </param>
        /// <returns>
        /// <b>True</b> if both objects have equal values,
        /// <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] AEConditionState left, [CanBeNull] AEConditionState right)
        {
            // This returns true for two null references or for the same instance, without calling
            // Equals.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // Exactly one operand is null here, and the operands count as unequal.
            if (left is null || right is null)
            {
                return false;
            }

            return left.Equals(right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">
        /// Left-side operand.
        /// </param>
        /// <param name="right">
        /// Right-side operand.
        /// </param>
        /// <returns>
        /// <b>True</b> if values of both objects are not equal,
        /// <b>false</b> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] AEConditionState left, [CanBeNull] AEConditionState right)
        {
            // This is defined through == so that the two operators always give opposite answers.
            return !(left == right);
        }

        #endregion

        #region Private and protected properties

        /// <summary>
        /// Gets the default value of the <see cref="AcknowledgeTime"/> property, in local time.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="AcknowledgeTime"/> property, in local time.
        /// </value>
        private static DateTime DefaultAcknowledgeTimeLocal => DefaultAcknowledgeTime.ToLocalTime();

        /// <summary>
        /// Gets the default value of the <see cref="ActiveTime"/> property, in local time.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="ActiveTime"/> property, in local time.
        /// </value>
        private static DateTime DefaultActiveTimeLocal => DefaultActiveTime.ToLocalTime();

        /// <summary>
        /// Gets the default value of the <see cref="InactiveTime"/> property, in local time.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="InactiveTime"/> property, in local time.
        /// </value>
        private static DateTime DefaultInactiveTimeLocal => DefaultInactiveTime.ToLocalTime();

        /// <summary>
        /// Gets the default value of the <see cref="SubconditionActiveTime"/> property, in local time.
        /// </summary>
        /// <value>
        /// The default value of the <see cref="SubconditionActiveTime"/> property, in local time.
        /// </value>
        private static DateTime DefaultSubconditionActiveTimeLocal => DefaultSubconditionActiveTime.ToLocalTime();

        #endregion

        #region Public and internal properties

        /// <summary>
        /// Sub-conditions defined for this condition.
        /// </summary>
        /// <value>The value of the property.</value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [Description("Sub-conditions defined for this condition.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public AESubconditionElementCollection SubconditionElements { get; set; }

        /// <summary>
        /// Attributes associated with latest event notification for this condition.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// </value>
        // ReSharper disable once InconsistentNaming
        [Description("Attributes associated with latest event notification for this condition.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEAttributeValueDictionaryInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(AEAttributeValueDictionary))]
        public AEAttributeValueDictionary AttributeValues { get; set; }

        /// <summary>
        /// Currently active sub-condition, for multi-state conditions which are active.
        /// For a single-state condition, this contains the information about the condition itself.
        /// </summary>
        /// <value>The value of the property.</value>
        [PropertyBehavior(true)]
        [DefaultValue(null)]
        [Description("Currently active sub-condition, for multi-state conditions which are active." +
            " For a single-state condition, this contains the information about the condition itself.")]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public AESubconditionElement ActiveSubcondition { get; set; }

        /// <summary>
        /// The condition is enabled.
        /// </summary>
        /// <value>The value of the property.</value>
        [PropertyBehavior(true)]
        [DefaultValue(false)]
        [Description("The condition is enabled.")]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// The condition is active.
        /// </summary>
        /// <value>The value of the property.</value>
        [PropertyBehavior(true)]
        [DefaultValue(false)]
        [Description("The condition is active.")]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// The condition is acknowledged.
        /// </summary>
        /// <value>The value of the property.</value>
        [PropertyBehavior(true)]
        [DefaultValue(false)]
        [Description("The condition is acknowledged.")]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Acknowledged { get; set; }

        /// <summary>
        /// Quality associated with the condition state.
        /// </summary>
        /// <value>The value of the property.</value>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Quality associated with the condition state.")]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAQualityInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DAQuality Quality { get; set; }

        /// <summary>
        /// Time of the most recent transition into the condition. There may be transitions
        /// among the sub-conditions which are more recent. In UTC.
        /// </summary>
        /// <value>The value of the property.</value>
        /// <remarks>
        /// <para>
        /// The time is of type <see cref="DateTimeKind.Utc"/>.
        /// </para>
        /// <para>
        /// Exceptions:
        /// <list type="table">
        /// <listheader>
        /// <term>Exception type</term>
        /// <description>Condition</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ArgumentException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// <item>
        /// <term><see cref="ArgumentNullException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        [PropertyBehavior(true)]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [Description("Time of the most recent transition into the condition." +
            " There may be transitions among the sub-conditions which are more recent. In UTC.")]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        // ReSharper disable once ConvertToAutoProperty
        public DateTime ActiveTime
        {
            get => this._activeTime;
            set
            {
                // This check keeps the invariant that the field only ever holds a time accepted by
                // AEUtilities.IsValidTime. The attributes list local and unspecified-kind values
                // as invalid here.
                AEUtilities.ValidateTime(value, nameof(value));

                this._activeTime = value;
            }
        }

        /// <summary>
        /// Time of the most recent transition into the condition. There may be transitions
        /// among the sub-conditions which are more recent. In local time.
        /// </summary>
        /// <value>The value of the property.</value>
        /// <remarks>
        /// <para>
        /// The time is of type <see cref="DateTimeKind.Local"/>.
        /// </para>
        /// <para>
        /// Exceptions:
        /// <list type="table">
        /// <listheader>
        /// <term>Exception type</term>
        /// <description>Condition</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ArgumentException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// <item>
        /// <term><see cref="ArgumentNullException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [Description("Time of the most recent transition into the condition." +
            " There may be transitions among the sub-conditions which are more recent. In local time.")]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [XmlIgnore]
        public DateTime ActiveTimeLocal
        {
            // The field always holds UTC. The local view is converted on every get, so it follows
            // the current time zone of the machine. For example, in a UTC+2 zone a stored 10:00
            // UTC reads back as 12:00 local.
            get => this._activeTime.ToLocalTime();
            set
            {
                // The value is checked as a local time before conversion. The field then stores
                // the UTC equivalent, so 12:00 local in a UTC+2 zone is stored as 10:00 UTC.
                AEUtilities.ValidateTimeLocal(value, nameof(value));

                this._activeTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Time of the most recent transition into active subcondition. This is the time value which
        /// must be specified when acknowledging the condition. In UTC.
        /// </summary>
        /// <value>The value of the property.</value>
        /// <remarks>
        /// <para>
        /// The time is of type <see cref="DateTimeKind.Utc"/>.
        /// </para>
        /// <para>
        /// Exceptions:
        /// <list type="table">
        /// <listheader>
        /// <term>Exception type</term>
        /// <description>Condition</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ArgumentException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// <item>
        /// <term><see cref="ArgumentNullException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [Description("Time of the most recent transition into active subcondition." +
        " This is the time value which must be specified when acknowledging the condition. In UTC.")]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        // ReSharper disable once ConvertToAutoProperty
        public DateTime SubconditionActiveTime
        {
            get => this._subconditionActiveTime;
            set
            {
                // The same validation as ActiveTime applies, so the UTC field invariant holds.
                AEUtilities.ValidateTime(value, nameof(value));

                this._subconditionActiveTime = value;
            }
        }

        /// <summary>
        /// Time of the most recent transition into active subcondition. This is the time value which
        /// must be specified when acknowledging the condition. In local time.
        /// </summary>
        /// <value>The value of the property.</value>
        /// <remarks>
        /// <para>
        /// The time is of type <see cref="DateTimeKind.Local"/>.
        /// </para>
        /// <para>
        /// Exceptions:
        /// <list type="table">
        /// <listheader>
        /// <term>Exception type</term>
        /// <description>Condition</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ArgumentException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// <item>
        /// <term><see cref="ArgumentNullException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [Description("Time of the most recent transition into active subcondition." +
        " This is the time value which must be specified when acknowledging the condition. In local time.")]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [XmlIgnore]
        public DateTime SubconditionActiveTimeLocal
        {
            // This works the same way as ActiveTimeLocal. The value is converted from the UTC
            // field on each read.
            get => this._subconditionActiveTime.ToLocalTime();
            set
            {
                // The value is validated as local, then stored as UTC, so the field invariant on
                // UTC times holds.
                AEUtilities.ValidateTimeLocal(value, nameof(value));

                this._subconditionActiveTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Time of the most recent transition out of this condition. In UTC.
        /// </summary>
        /// <value>The value of the property.</value>
        /// <remarks>
        /// <para>
        /// The time is of type <see cref="DateTimeKind.Utc"/>.
        /// </para>
        /// <para>
        /// Exceptions:
        /// <list type="table">
        /// <listheader>
        /// <term>Exception type</term>
        /// <description>Condition</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ArgumentException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// <item>
        /// <term><see cref="ArgumentNullException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [Description("Time of the most recent transition out of this condition. In UTC.")]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        // ReSharper disable once ConvertToAutoProperty
        public DateTime InactiveTime
        {
            get => this._inactiveTime;
            set
            {
                // The same validation as ActiveTime applies, so the UTC field invariant holds.
                AEUtilities.ValidateTime(value, nameof(value));

                this._inactiveTime = value;
            }
        }

        /// <summary>
        /// Time of the most recent transition out of this condition. In local time.
        /// </summary>
        /// <value>The value of the property.</value>
        /// <remarks>
        /// <para>
        /// The time is of type <see cref="DateTimeKind.Local"/>.
        /// </para>
        /// <para>
        /// Exceptions:
        /// <list type="table">
        /// <listheader>
        /// <term>Exception type</term>
        /// <description>Condition</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ArgumentException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// <item>
        /// <term><see cref="ArgumentNullException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [Description("Time of the most recent transition out of this condition. In local time.")]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [XmlIgnore]
        public DateTime InactiveTimeLocal
        {
            // This is a local view of the UTC field, recomputed on every read.
            get => this._inactiveTime.ToLocalTime();
            set
            {
                // The value is validated as local and stored converted to UTC.
                AEUtilities.ValidateTimeLocal(value, nameof(value));

                this._inactiveTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC.
        /// </summary>
        /// <value>The value of the property.</value>
        /// <remarks>
        /// <para>
        /// The time is of type <see cref="DateTimeKind.Utc"/>.
        /// </para>
        /// <para>
        /// Exceptions:
        /// <list type="table">
        /// <listheader>
        /// <term>Exception type</term>
        /// <description>Condition</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ArgumentException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// <item>
        /// <term><see cref="ArgumentNullException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC.")]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        // ReSharper disable once ConvertToAutoProperty
        public DateTime AcknowledgeTime
        {
            get => this._acknowledgeTime;
            set
            {
                // The same validation as ActiveTime applies, so the UTC field invariant holds.
                AEUtilities.ValidateTime(value, nameof(value));

                this._acknowledgeTime = value;
            }
        }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition). In local time.
        /// </summary>
        /// <value>The value of the property.</value>
        /// <remarks>
        /// <para>
        /// The time is of type <see cref="DateTimeKind.Local"/>.
        /// </para>
        /// <para>
        /// Exceptions:
        /// <list type="table">
        /// <listheader>
        /// <term>Exception type</term>
        /// <description>Condition</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ArgumentException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// <item>
        /// <term><see cref="ArgumentNullException"/></term>
        /// <description>The supplied value is invalid.</description>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [Description("The time of the most recent acknowledgment of this condition (of any sub-condition). In local time.")]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [XmlIgnore]
        public DateTime AcknowledgeTimeLocal
        {
            // This is a local view of the UTC field, recomputed on every read.
            get => this._acknowledgeTime.ToLocalTime();
            set
            {
                // The value is validated as local and stored converted to UTC.
                AEUtilities.ValidateTimeLocal(value, nameof(value));

                this._acknowledgeTime = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// This is the ID of the client who last acknowledged this condition.
        /// </summary>
        /// <value>The value of the property.</value>
        /// <remarks>
        /// <para>
        /// Exceptions:
        /// <list type="table">
        /// <listheader>
        /// <term>Exception type</term>
        /// <description>Condition</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ArgumentNullException"/></term>
        /// <description>The supplied <paramref name="value"/> is a <b>null</b> reference.</description>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        /// <seealso cref="Comment"/>
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [Description("This is the ID of the client who last acknowledged this condition.")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string AcknowledgerId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return this._acknowledgerId;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                this._acknowledgerId = value;
            }
        }

        /// <summary>
        /// The comment string passed in by the client who last acknowledged this condition.
        /// </summary>
        /// <value>The value of the property.</value>
        /// <remarks>
        /// <para>
        /// Exceptions:
        /// <list type="table">
        /// <listheader>
        /// <term>Exception type</term>
        /// <description>Condition</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ArgumentNullException"/></term>
        /// <description>The supplied <paramref name="value"/> is a <b>null</b> reference.</description>
        /// </item>
        /// </list>
        /// </para>
        /// </remarks>
        /// <seealso cref="AcknowledgerId"/>
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [Description("The comment string passed in by the client who last acknowledged this condition.")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Comment
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return this._comment;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                this._comment = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The <see cref="object"/> to compare with the current object.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current
        /// object; otherwise, <c>false</c>.
        /// </returns>
        [ContractVerification(false)]
        public override bool Equals(object obj)
        {
            // A type comparison is used instead of "is". The class is sealed, so this accepts
            // exactly AEConditionState and rejects null and every other type.
            if (obj is null || GetType() != obj.GetType())
            {
                return false;
            }

            // The cast cannot fail, because the type was matched above.
            var conditionState = (AEConditionState)obj;
            return this.Equals(conditionState);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash is the XOR of every member that Equals compares, so equal objects always
            // get equal hashes. XOR lets equal parts cancel each other out. For example, Enabled =
            // true and Active = true give the same contribution as both being false, because 1 ^ 1
            // == 0 ^ 0. Such collisions are allowed; they only make hashing less selective.
            int hashCode = 0;

            // The collections are hashed by their elements, to match EqualsByElements in Equals.
            // Hashing the collection reference instead would give two equal states different
            // hashes.
            hashCode ^= this.SubconditionElements.HashCodeOfElements();
            hashCode ^= this.AttributeValues.HashCodeOfElements();

            // ActiveSubcondition may be null. A null value contributes 0, which leaves the hash
            // unchanged.
            hashCode ^= this.ActiveSubcondition?.GetHashCode() ?? 0;
            hashCode ^= this.Enabled.GetHashCode();
            hashCode ^= this.Active.GetHashCode();
            hashCode ^= this.Acknowledged.GetHashCode();
            hashCode ^= this.Quality.GetHashCode();
            hashCode ^= this.ActiveTime.GetHashCode();
            hashCode ^= this.SubconditionActiveTime.GetHashCode();
            hashCode ^= this.InactiveTime.GetHashCode();
            hashCode ^= this.AcknowledgeTime.GetHashCode();
            hashCode ^= this.AcknowledgerId.GetHashCode();
            hashCode ^= this.Comment.GetHashCode();

            return hashCode;
        }

        /// <summary>
        /// Clones this instance. Explicitly implementing the <see cref="ICloneable"/> interface.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        object ICloneable.Clone()
        {
            // The public ICloneable method returns object. The private Clone gives the strongly
            // typed copy.
            return this.Clone();
        }

        #endregion

        #region ISerializable methods

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> for this serialization.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            NoContract.RequiresNotNull(info, nameof(info));
#pragma warning restore CS0618 // Type or member is obsolete

            // The base data is added first, so the base class's values are present alongside the
            // members of this class.
            base.GetObjectData(info, context);

            // The names used here are the keys stored in the serialized data. Renaming one breaks
            // reading of data that was already serialized under the old name.
            info.AddValue("SubconditionElements", this.SubconditionElements);
            info.AddValue("AttributeValues", this.AttributeValues);
            info.AddValue("ActiveSubcondition", this.ActiveSubcondition);
            info.AddValue("Enabled", this.Enabled);
            info.AddValue("Active", this.Active);
            info.AddValue("Acknowledged", this.Acknowledged);
            info.AddValue("Quality", this.Quality);
            info.AddValue("ActiveTime", this.ActiveTime);
            info.AddValue("SubconditionActiveTime", this.SubconditionActiveTime);
            info.AddValue("InactiveTime", this.InactiveTime);
            info.AddValue("AcknowledgeTime", this.AcknowledgeTime);
            info.AddValue("AcknowledgerId", this.AcknowledgerId);
            info.AddValue("Comment", this.Comment);
        }

        /// <summary>
        /// Display string.
        /// </summary>
        string _AEConditionState.DisplayString => this.ToString();

        /// <summary>
        /// This is the ID of the client who last acknowledged this condition.
        /// </summary>
        string _AEConditionState.AcknowledgerId
        {
            get => this.AcknowledgerId;
            // A COM client may pass null. Through this interface, null is stored as an empty
            // string instead of reaching the public setter, which throws on null.
            set => this.AcknowledgerId = value ?? "";
        }

        /// <summary>
        /// Time of the most recent transition into the condition. There may be transitions
        /// among the sub-conditions which are more recent. In UTC, pre-rounded for OPC.
        /// </summary>
        DateTime _AEConditionState.ActiveTime
        {
            // The COM view passes the time through OADateRoundtrip on the way out and on the way
            // in. The inbound value is given an explicit UTC kind before the validating setter
            // sees it.
            get => OADateRoundtrip.Give(this.ActiveTime);
            set => this.ActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc);
        }

        /// <summary>
        /// Time of the most recent transition into the condition. There may be transitions
        /// among the sub-conditions which are more recent. In local time, pre-rounded for OPC.
        /// </summary>
        DateTime _AEConditionState.ActiveTimeLocal
        {
            get => OADateRoundtrip.Give(this.ActiveTimeLocal);
            // Values coming in through COM are tagged as local before reaching ActiveTimeLocal,
            // whose validation requires a local time.
            set => this.ActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
        }

        /// <summary>
        /// Time of the most recent transition into active subcondition. This is the time value which
        /// must be specified when acknowledging the condition. In UTC, pre-rounded for OPC.
        /// </summary>
        DateTime _AEConditionState.SubconditionActiveTime
        {
            get => OADateRoundtrip.Give(this.SubconditionActiveTime);
            // The inbound value is tagged as UTC so that the UTC validation in
            // SubconditionActiveTime accepts it.
            set => this.SubconditionActiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc);
        }

        /// <summary>
        /// Time of the most recent transition into active subcondition. This is the time value which
        /// must be specified when acknowledging the condition. In local time, pre-rounded for OPC.
        /// </summary>
        DateTime _AEConditionState.SubconditionActiveTimeLocal
        {
            get => OADateRoundtrip.Give(this.SubconditionActiveTimeLocal);
            // The inbound value is tagged as local to satisfy the local-time validation.
            set => this.SubconditionActiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
        }

        /// <summary>
        /// Time of the most recent transition out of this condition. In UTC, pre-rounded for OPC.
        /// </summary>
        DateTime _AEConditionState.InactiveTime
        {
            get => OADateRoundtrip.Give(this.InactiveTime);
            // The inbound value is tagged as UTC before validation.
            set => this.InactiveTime = OADateRoundtrip.Take(value, DateTimeKind.Utc);
        }

        /// <summary>
        /// Time of the most recent transition out of this condition. In local time, pre-rounded for OPC.
        /// </summary>
        DateTime _AEConditionState.InactiveTimeLocal
        {
            get => OADateRoundtrip.Give(this.InactiveTimeLocal);
            // The inbound value is tagged as local before validation.
            set => this.InactiveTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
        }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition). In UTC, pre-rounded for OPC.
        /// </summary>
        DateTime _AEConditionState.AcknowledgeTime
        {
            get => OADateRoundtrip.Give(this.AcknowledgeTime);
            // The inbound value is tagged as UTC before validation.
            set => this.AcknowledgeTime = OADateRoundtrip.Take(value, DateTimeKind.Utc);
        }

        /// <summary>
        /// The time of the most recent acknowledgment of this condition (of any sub-condition). In local time, pre-rounded for OPC.
        /// </summary>
        DateTime _AEConditionState.AcknowledgeTimeLocal
        {
            get => OADateRoundtrip.Give(this.AcknowledgeTimeLocal);
            // The inbound value is tagged as local before validation.
            set => this.AcknowledgeTimeLocal = OADateRoundtrip.Take(value, DateTimeKind.Local);
        }

        /// <summary>
        /// The comment string passed in by the client who last acknowledged this condition.
        /// </summary>
        string _AEConditionState.Comment
        {
            get => this.Comment;
            // As with AcknowledgerId, null from COM becomes an empty string, so the non-null
            // invariant on the comment holds.
            set => this.Comment = value ?? "";
        }

        #endregion

        #region Protected code

        /// <summary>
        /// Reads the value of an XML element.
        /// </summary>
        /// <param name="reader">
        /// The <see cref="XmlReader"/> to read the XML element value from. Must not be <b>null</b>.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);

            // This method reads elements in the same fixed order in which WriteXmlElement writes
            // them. IsStartElement only looks at the current element, so reordering either method
            // makes later elements read as absent.
            if (reader.IsStartElement("SubconditionElements", this.XmlNs))
            {
                this.SubconditionElements = reader.DeserializeNotNull<AESubconditionElementCollection>("SubconditionElements", this.XmlNs);
            }
            else
            {
                // When the element is absent, the existing collection is cleared in place rather
                // than kept. This happens because the writer skips empty collections, so absence
                // means empty. Without the Clear, reading into a reused instance would keep stale
                // elements.
                this.SubconditionElements.Clear();
            }

            if (reader.IsStartElement("AttributeValues", this.XmlNs))
            {
                this.AttributeValues = reader.DeserializeNotNull<AEAttributeValueDictionary>("AttributeValues", this.XmlNs);
            }
            else
            {
                this.AttributeValues.Clear();
            }

            // Every value below falls back to its default when the element is missing, matching
            // the writer, which omits values equal to their default. A read after a write
            // therefore restores the same state.
            this.ActiveSubcondition = reader.DeserializeIfPresent<AESubconditionElement>("ActiveSubcondition", this.XmlNs);
            this.Enabled = reader.ReadElementContentAsBooleanWithDefault("Enabled", this.XmlNs, false);
            this.Active = reader.ReadElementContentAsBooleanWithDefault("Active", this.XmlNs, false);
            this.Acknowledged = reader.ReadElementContentAsBooleanWithDefault("Acknowledged", this.XmlNs, false);
            // A missing Quality element falls back to DefaultQuality, matching the writer, which
            // omits a value equal to it.
            this.Quality = reader.DeserializeWithDefault("Quality", this.XmlNs, DefaultQuality);
            // Values read here go through the validating setters. A time that fails
            // AEUtilities.ValidateTime throws during reading instead of being stored.
            this.ActiveTime = reader.ReadElementContentAsDateTimeWithDefault(nameof(this.ActiveTime), this.XmlNs, DefaultActiveTime);
            this.SubconditionActiveTime = reader.ReadElementContentAsDateTimeWithDefault(nameof(this.SubconditionActiveTime), this.XmlNs, DefaultSubconditionActiveTime);
            this.InactiveTime = reader.ReadElementContentAsDateTimeWithDefault(nameof(this.InactiveTime), this.XmlNs, DefaultInactiveTime);
            this.AcknowledgeTime = reader.ReadElementContentAsDateTimeWithDefault(nameof(this.AcknowledgeTime), this.XmlNs, DefaultAcknowledgeTime);
            // A missing identifier or comment becomes an empty string, never null, which keeps the
            // string invariants.
            this.AcknowledgerId = reader.ReadElementContentAsStringWithDefault(nameof(this.AcknowledgerId), this.XmlNs, "");
            this.Comment = reader.ReadElementContentAsStringWithDefault("Comment", this.XmlNs, "");
        }

        /// <summary>
        /// Writes the value of an XML element.
        /// </summary>
        /// <param name="writer">
        /// The <see cref="XmlWriter"/> to write the value into. Must not be <b>null</b>.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            // Empty collections are not written. The reader turns a missing element back into an
            // empty collection.
            if (this.ShouldSerializeSubconditionElements())
            {
                writer.Serialize<AESubconditionElementCollection>("SubconditionElements", this.XmlNs, this.SubconditionElements);
            }

            if (this.ShouldSerializeAttributeValues())
            {
                writer.Serialize<AEAttributeValueDictionary>("AttributeValues", this.XmlNs, this.AttributeValues);
            }

            // ActiveSubcondition is written only when it is not null, and the reader sets null
            // when the element is absent.
            writer.SerializeIfNotNull("ActiveSubcondition", this.XmlNs, this.ActiveSubcondition);
            writer.WriteElementStringAsBooleanWithDefault("Enabled", this.XmlNs, this.Enabled, false);
            writer.WriteElementStringAsBooleanWithDefault("Active", this.XmlNs, this.Active, false);
            writer.WriteElementStringAsBooleanWithDefault("Acknowledged", this.XmlNs, this.Acknowledged, false);
            writer.SerializeWithDefault("Quality", this.XmlNs, this.Quality, DefaultQuality);
            // Times are written in UTC serialization mode, in line with the UTC backing fields. A
            // value equal to its default of zero ticks is omitted.
            writer.WriteElementStringAsDateTimeWithDefault(nameof(this.ActiveTime), this.XmlNs, this.ActiveTime, XmlDateTimeSerializationMode.Utc, DefaultActiveTime);
            writer.WriteElementStringAsDateTimeWithDefault(nameof(this.SubconditionActiveTime), this.XmlNs, this.SubconditionActiveTime, XmlDateTimeSerializationMode.Utc, DefaultSubconditionActiveTime);
            writer.WriteElementStringAsDateTimeWithDefault(nameof(this.InactiveTime), this.XmlNs, this.InactiveTime, XmlDateTimeSerializationMode.Utc, DefaultInactiveTime);
            writer.WriteElementStringAsDateTimeWithDefault(nameof(this.AcknowledgeTime), this.XmlNs, this.AcknowledgeTime, XmlDateTimeSerializationMode.Utc, DefaultAcknowledgeTime);
            // Empty strings are omitted, and the reader restores them as empty.
            writer.WriteElementStringWithDefault(nameof(this.AcknowledgerId), this.XmlNs, this.AcknowledgerId, "");
            writer.WriteElementStringWithDefault(nameof(this.Comment), this.XmlNs, this.Comment, "");
        }

        #endregion

        #region Private and internal properties

        /// <summary>
        /// The XML namespace used for this class.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Every element this class reads or writes uses this namespace. Changing the
                // string makes existing XML documents unreadable by this class, because
                // IsStartElement then no longer matches their elements.
                return "http://schemas.example/EasyOpc/AlarmsAndEvents/AEConditionState";
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Clones this instance into a new one.
        /// </summary>
        /// <returns>
        /// A newly created copy of this instance.
        /// </returns>
        [NotNull]
        private AEConditionState Clone()
        {
            ContractUtils.EnsuresNotNullResult<AEConditionState>();
            // Cloning goes through the copy constructor. The clone therefore owns separate
            // collections and compares equal to this instance.
            return new AEConditionState(this);
        }

        /// <summary>
        /// Determines whether two instances have equal values.
        /// </summary>
        /// <param name="other">
        /// Other object to compare for equality with this object.
        /// </param>
        /// <returns>
        /// <b>True</b> if the objects have equal values, <b>false</b> otherwise.
        /// </returns>
        private bool Equals([NotNull] AEConditionState other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Two states are equal only when every listed member matches. The collections are
            // compared element by element, not by reference, so a copy made by the copy
            // constructor compares equal to its source. Any member added to this comparison must
            // also be added to GetHashCode, or equal objects could hash differently.
            return this.SubconditionElements.EqualsByElements(other.SubconditionElements) &&
                this.AttributeValues.EqualsByElements(other.AttributeValues) &&
                Equals(this.ActiveSubcondition, other.ActiveSubcondition) &&
                this.Enabled.Equals(other.Enabled) &&
                this.Active.Equals(other.Active) &&
                this.Acknowledged.Equals(other.Acknowledged) &&
                this.Quality.Equals(other.Quality) &&
                this.ActiveTime.Equals(other.ActiveTime) &&
                this.SubconditionActiveTime.Equals(other.SubconditionActiveTime) &&
                this.InactiveTime.Equals(other.InactiveTime) &&
                this.AcknowledgeTime.Equals(other.AcknowledgeTime) &&
                this.AcknowledgerId.Equals(other.AcknowledgerId) &&
                this.Comment.Equals(other.Comment);
        }

        // Code Contracts binds this method by its attribute. It is checked at run time only when
        // contract checking is enabled.
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants hold after every public member, because each setter and constructor
            // validates before it assigns. Both strings are never null, and all four times are
            // valid UTC times.
            Contract.Invariant(this._acknowledgerId is not null);
            Contract.Invariant(AEUtilities.IsValidTime(this._acknowledgeTime));
            Contract.Invariant(AEUtilities.IsValidTime(this._activeTime));
            Contract.Invariant(AEUtilities.IsValidTime(this._inactiveTime));
            Contract.Invariant(this._comment is not null);
            Contract.Invariant(AEUtilities.IsValidTime(this._subconditionActiveTime));
        }

        #region Property Reset*/ShouldSerialize* accessors

        /// <summary>
        /// Resets the XML serialization value of the <see cref="AcknowledgeTime"/> property to its default value.
        /// </summary>
        private void ResetAcknowledgeTime()
        {
            this.AcknowledgeTime = DefaultAcknowledgeTime;
        }

        /// <summary>
        /// Determines whether the <see cref="AcknowledgeTime"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="AcknowledgeTime"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeAcknowledgeTime()
        {
            // Designers find these Reset* and ShouldSerialize* methods by their naming convention.
            // The comparison is against the zero-tick UTC default.
            return this.AcknowledgeTime != DefaultAcknowledgeTime;
        }

        /// <summary>
        /// Resets the XML serialization value of the <see cref="AcknowledgeTimeLocal"/> property to its default value.
        /// </summary>
        private void ResetAcknowledgeTimeLocal()
        {
            // Setting the local default converts back to the same zero-tick UTC value, which the
            // UTC validation accepts.
            this.AcknowledgeTimeLocal = DefaultAcknowledgeTimeLocal;
        }

        /// <summary>
        /// Determines whether the <see cref="AcknowledgeTimeLocal"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="AcknowledgeTimeLocal"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeAcknowledgeTimeLocal()
        {
            // The local default is computed on the same machine as the local value, so both sides
            // use the same time zone and the comparison stays consistent with the UTC form.
            return this.AcknowledgeTimeLocal != DefaultAcknowledgeTimeLocal;
        }

        /// <summary>
        /// Resets the XML serialization value of the <see cref="ActiveTime"/> property to its default value.
        /// </summary>
        private void ResetActiveTime()
        {
            this.ActiveTime = DefaultActiveTime;
        }

        /// <summary>
        /// Determines whether the <see cref="ActiveTime"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="ActiveTime"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeActiveTime()
        {
            return this.ActiveTime != DefaultActiveTime;
        }

        /// <summary>
        /// Resets the XML serialization value of the <see cref="ActiveTimeLocal"/> property to its default value.
        /// </summary>
        private void ResetActiveTimeLocal()
        {
            this.ActiveTimeLocal = DefaultActiveTimeLocal;
        }

        /// <summary>
        /// Determines whether the <see cref="ActiveTimeLocal"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="ActiveTimeLocal"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeActiveTimeLocal()
        {
            return this.ActiveTimeLocal != DefaultActiveTimeLocal;
        }

        /// <summary>
        /// Resets the XML serialization value of the <see cref="AttributeValues"/> property to its default value.
        /// </summary>
        private void ResetAttributeValues()
        {
            // The default of a collection is empty, so a reset clears it in place rather than
            // replacing the instance.
            this.AttributeValues.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="AttributeValues"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="AttributeValues"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeAttributeValues()
        {
            // An empty dictionary counts as the default and is not serialized.
            return this.AttributeValues.Count != 0;
        }

        /// <summary>
        /// Resets the XML serialization value of the <see cref="InactiveTime"/> property to its default value.
        /// </summary>
        private void ResetInactiveTime()
        {
            this.InactiveTime = DefaultInactiveTime;
        }

        /// <summary>
        /// Determines whether the <see cref="InactiveTime"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="InactiveTime"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeInactiveTime()
        {
            return this.InactiveTime != DefaultInactiveTime;
        }

        /// <summary>
        /// Resets the XML serialization value of the <see cref="InactiveTimeLocal"/> property to its default value.
        /// </summary>
        private void ResetInactiveTimeLocal()
        {
            this.InactiveTimeLocal = DefaultInactiveTimeLocal;
        }

        /// <summary>
        /// Determines whether the <see cref="InactiveTimeLocal"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="InactiveTimeLocal"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeInactiveTimeLocal()
        {
            return this.InactiveTimeLocal != DefaultInactiveTimeLocal;
        }

        /// <summary>
        /// Resets the XML serialization value of the <see cref="Quality"/> property to its default value.
        /// </summary>
        private void ResetQuality()
        {
            this.Quality = DefaultQuality;
        }

        /// <summary>
        /// Determines whether the <see cref="Quality"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="Quality"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeQuality()
        {
            return this.Quality != DefaultQuality;
        }

        /// <summary>
        /// Resets the XML serialization value of the <see cref="SubconditionActiveTime"/> property to its default value.
        /// </summary>
        private void ResetSubconditionActiveTime()
        {
            this.SubconditionActiveTime = DefaultSubconditionActiveTime;
        }

        /// <summary>
        /// Determines whether the <see cref="SubconditionActiveTime"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="SubconditionActiveTime"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeSubconditionActiveTime()
        {
            return this.SubconditionActiveTime != DefaultSubconditionActiveTime;
        }

        /// <summary>
        /// Resets the XML serialization value of the <see cref="SubconditionActiveTimeLocal"/> property to its default value.
        /// </summary>
        private void ResetSubconditionActiveTimeLocal()
        {
            this.SubconditionActiveTimeLocal = DefaultSubconditionActiveTimeLocal;
        }

        /// <summary>
        /// Determines whether the <see cref="SubconditionActiveTimeLocal"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="SubconditionActiveTimeLocal"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeSubconditionActiveTimeLocal()
        {
            return this.SubconditionActiveTimeLocal != DefaultSubconditionActiveTimeLocal;
        }

        /// <summary>
        /// Resets the XML serialization value of the <see cref="SubconditionElements"/> property to its default value.
        /// </summary>
        private void ResetSubconditionElements()
        {
            // The collection is cleared in place, so references held to it elsewhere see the
            // reset.
            this.SubconditionElements.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="SubconditionElements"/> property should be XML serialized.
        /// This is to be used for special purposes only.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the value of <see cref="SubconditionElements"/> is different from its default value, otherwise <b>false</b>.
        /// </returns>
        private bool ShouldSerializeSubconditionElements()
        {
            // An empty collection counts as the default. WriteXmlElement relies on this to skip
            // the element.
            return this.SubconditionElements.Count != 0;
        }

        #endregion

        #endregion

        #region MarshalByRefObject methods

        /// <summary>
        /// Gets the type reference.
        /// </summary>
        System.Type _AEConditionState.GetType()
        {
            // ReSharper disable once CompilerWarningForMissingSequentialLayoutOnComInterop
            return base.GetType();
        }

        #endregion
    }
}
