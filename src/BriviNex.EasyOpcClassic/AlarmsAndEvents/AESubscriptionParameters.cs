using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// The class representing the set of parameters of an event subscription.
    /// </summary>
    [Description("Contains event subscription parameters, such as the active flag, notification rate, filter, and selection of returned attributes.")]
    [DisplayName("OPC-A&E Subscription Parameters")]
    [Designable]
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0A7E4C59-37E4-477F-B977-775E362436F3")]
    [ComDefaultInterface(typeof(ComTypes._AESubscriptionParameters))]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AESubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(AESubscriptionParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [KnownType(typeof(AESubscriptionFilter))]
    [KnownType(typeof(AEAttributeSetDictionary))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    public sealed class AESubscriptionParameters :
        Parameters, ComTypes._AESubscriptionParameters
    {
        #region State and synchronization obligations

        /// <summary>
        /// The default subscription active some flag. The default value is <see langword="true"/>.
        /// </summary>
        public const bool DefaultActive = true;

        /// <summary>
        /// The default notification rate value. The default value is -1.
        /// </summary>
        public const int DefaultNotificationRate = -1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _notificationRate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AESubscriptionFilter _filter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsNotNull]
        private AEAttributeSetDictionary _returnedAttributesByCategory;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AESubscriptionParameters()
            : this(DefaultActive, DefaultNotificationRate, DefaultFilter, new AEAttributeSetDictionary())
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="subscriptionParameters">The object to be copied from.</param>
        public AESubscriptionParameters([NotNull] AESubscriptionParameters subscriptionParameters) : this(
            Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)).Active,
            Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)).NotificationRate,
            new AESubscriptionFilter(Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)).Filter),
            new AEAttributeSetDictionary(Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)).ReturnedAttributesByCategory))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="active">The initial value of the <see cref="Active"/> property.</param>
        /// <param name="notificationRate">The initial value of the <see cref="NotificationRate"/> property.</param>
        /// <param name="filter">The initial value of the <see cref="Filter"/> property.</param>
        /// <param name="returnedAttributesByCategory">The initial value of the <see cref="ReturnedAttributesByCategory"/> property.</param>
        public AESubscriptionParameters(
            bool active, int notificationRate, [NotNull] AESubscriptionFilter filter, [ElementsNotNull, NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
        {
            // The rate is checked here before any property is set, so an invalid rate fails with
            // the parameter name of this constructor rather than the name of the property setter's
            // argument.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            Always.RequiresNotNull(filter, nameof(filter));
            // This rejects a null dictionary. The property setter below repeats the check, so the
            // order of these guards only decides which parameter name the exception carries.
            Always.RequiresAllNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));

            Active = active;
            NotificationRate = notificationRate;
            Filter = filter;
            // The dictionary is stored by reference; the copy constructor passes in copies of the
            // source's dictionary and filter, so the copy and the source share neither.
            ReturnedAttributesByCategory = returnedAttributesByCategory;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="active"> The initial value of the <see cref="Active"/> property.</param>
        /// <param name="notificationRate"> The initial value of the <see cref="NotificationRate"/> property.</param>
        /// <param name="filter">The initial value of the <see cref="Filter"/> property.</param>
        public AESubscriptionParameters(bool active, int notificationRate, [NotNull] AESubscriptionFilter filter) : this(
            active, notificationRate, Always.PassThroughNonNull(filter, nameof(filter)), new AEAttributeSetDictionary())
        {
            // This repeats the check already made by the chained constructor. It adds no new
            // rejection, because the chained call runs first and throws on the same values.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="active"> The initial value of the <see cref="Active"/> property.</param>
        /// <param name="notificationRate"> The initial value of the <see cref="NotificationRate"/> property.</param>
        public AESubscriptionParameters(bool active, int notificationRate) : this(active, notificationRate, DefaultFilter, new AEAttributeSetDictionary())
        {
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="notificationRate"> The initial value of the <see cref="NotificationRate"/> property.</param>
        /// <param name="filter">The initial value of the <see cref="Filter"/> property.</param>
        /// <param name="returnedAttributesByCategory">The initial value of the <see cref="ReturnedAttributesByCategory"/> property.</param>
        public AESubscriptionParameters(
            int notificationRate, [NotNull] AESubscriptionFilter filter, [ElementsNotNull, NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
            : this(DefaultActive, notificationRate, Always.PassThroughNonNull(filter, nameof(filter)), Always.PassThroughAllNonNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory)))
        {
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="notificationRate"> The initial value of the <see cref="NotificationRate"/> property.</param>
        /// <param name="filter">The initial value of the <see cref="Filter"/> property.</param>
        public AESubscriptionParameters(int notificationRate, [NotNull] AESubscriptionFilter filter) : this(DefaultActive, notificationRate, Always.PassThroughNonNull(filter, nameof(filter)), new AEAttributeSetDictionary())
        {
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="notificationRate"> The initial value of the <see cref="NotificationRate"/> property.</param>
        public AESubscriptionParameters(int notificationRate) : this(DefaultActive, notificationRate, DefaultFilter, new AEAttributeSetDictionary())
        {
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">Serialization info to get the values from.</param>
        /// <param name="context">Streaming context.</param>
        private AESubscriptionParameters([NotNull] SerializationInfo info, StreamingContext context) : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The deserializing constructor writes the backing fields directly and skips the
            // property setters. A serialized stream is therefore not validated for rate range or
            // null filter beyond what GetObjectNotNull enforces.
            Active = info.GetBoolean("Active");
            // The name strings here must match the keys written in GetObjectData exactly. Renaming
            // one side alone breaks binary round-tripping.
            _notificationRate = info.GetInt32("NotificationRate");
            _filter = info.GetObjectNotNull<AESubscriptionFilter>("Filter");
            _returnedAttributesByCategory = info.GetObjectNotNull<AEAttributeSetDictionary>("ReturnedAttributesByCategory");
        }

        #endregion

        #region Default instance

        /// <summary>
        /// The default set of parameters of an event subscription. Do not modify any property of this object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static AESubscriptionParameters Default => new AESubscriptionParameters();

        /// <summary>
        /// The default event filter. Do not modify any property of this object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static AESubscriptionFilter DefaultFilter => new AESubscriptionFilter();

        #endregion

        #region Operators

        /// <summary>
        /// Compares for equality using the <see cref="Equals(AESubscriptionParameters)"/> method.
        /// </summary>
        /// <param name="left">The left-hand side object.</param>
        /// <param name="right">The right-hand side object.</param>
        /// <returns>True if the two objects are equal.</returns>
        public static bool operator ==([CanBeNull] AESubscriptionParameters left, [CanBeNull] AESubscriptionParameters right)
        {
            // Reference equality catches both-null and same-instance cases before any member is
            // touched. Because of this, the null test that follows only sees one-sided nulls.
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            if ((left is null) || (right is null))
            {
                return false;
            }
            // Equals is only reached with two non-null operands.
            return left.Equals(right);
        }

        /// <summary>
        /// Compares for inequality using the <see cref="Equals(AESubscriptionParameters)"/> method.
        /// </summary>
        /// <param name="left">The left-hand side object.</param>
        /// <param name="right">The right-hand side object.</param>
        /// <returns>True if the two objects are not equal.</returns>
        public static bool operator !=([CanBeNull] AESubscriptionParameters left, [CanBeNull] AESubscriptionParameters right)
        {
            return !(left == right);
        }

        #endregion

        #region Public instance properties

        /// <summary>
        /// Denotes active or inactive subscription. The default value is <see cref="DefaultActive"/>.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultActive)]
        [Description("Denotes active or inactive subscription.")]
        [DisplayName("Active")]
        [PropertyBehavior(true)]
        public bool Active { get; set; }

        /// <summary>
        /// The notification rate of the event subscription in milliseconds. The default value
        /// is <see cref="DefaultNotificationRate"/>.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultNotificationRate)]
        [Description("Notification rate of the event subscription.")]
        [DisplayName("Notification Rate")]
        [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        public int NotificationRate
        {
            get { return _notificationRate; }
            set
            {
                // Valid values are whatever the validation method accepts. The default of -1 must
                // pass it, or the default constructor would throw.
                Always.Requires<ArgumentException>(AEUtilities.IsValidNotificationRate(value), nameof(value));
                _notificationRate = value;
            }
        }

        /// <summary>
        /// The event filter specifying multiple conditions for the AND operation to select only some events.
        /// Do not set to <see langword="null"/>. The default value is <see cref="DefaultFilter"/>.
        /// </summary>
        [DataMember]
        [Description("Filtering criteria for the event subscription.")]
        [DisplayName("Filter")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public AESubscriptionFilter Filter
        {
            get { return _filter; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _filter = value;
            }
        }

        /// <summary>
        /// Dictionary of attributes (values of type <see cref="AEAttributeSet"/>) to be returned with event notifications
        /// for each event category (keys of type <see cref="long"/>). Do not set to <see langword="null"/>.
        /// The default value is an empty dictionary.
        /// </summary>
        [DataMember]
        [Description("Attributes to be returned with event notifications for each event category.")]
        [DisplayName("Returned Attributes By Category")]
        [ElementsNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public AEAttributeSetDictionary ReturnedAttributesByCategory
        {
            get { return _returnedAttributesByCategory; }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                // This guards against null attribute sets inside the dictionary, in addition to
                // the null check on the dictionary itself.
                Always.Requires<ArgumentException>(value.Values == null || Check.ForAll(value.Values, longs => longs != null));
                _returnedAttributesByCategory = value;
            }
        }

        #endregion

        #region Public instance methods
        /// <summary>
        /// Compares for equality with a strongly-typed object.
        /// </summary>
        /// <param name="other">The object to compare with.</param>
        /// <returns><see langword="true"/> if the passed object is consideres equal.</returns>
        public bool Equals([CanBeNull] AESubscriptionParameters other)
        {
            if (other is null)
            {
                return false;
            }
            // The filter and the dictionary are compared with their own == operators, so equality
            // is only as deep as those operators make it. Base-class state (for example
            // StandardName) is not compared here.
            if (other.Active != Active || other.NotificationRate != NotificationRate || other.Filter != Filter)
            {
                return false;
            }
            if (other.ReturnedAttributesByCategory != ReturnedAttributesByCategory)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Equality override method.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }
            var right = (AESubscriptionParameters)obj;
            return Equals(right);
        }

        /// <summary>
        /// Returns the hash code of the object.
        /// </summary>
        /// <returns>Hash code of the object.</returns>
        public override int GetHashCode()
        {
            // XOR of the member hashes. The trailing zero is an identity element that does not
            // change the result. For consistency with Equals, the filter and dictionary hashes
            // must agree with their equality.
            return
            Active.GetHashCode() ^
            NotificationRate.GetHashCode() ^
            Filter.GetHashCode() ^
            ReturnedAttributesByCategory.GetHashCode() ^
            0;
        }

        /// <summary>
        /// <see cref="Object.MemberwiseClone()"/>
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public new AESubscriptionParameters MemberwiseClone()
        {
            // This is a shallow copy: the filter and the dictionary references are shared with the
            // source.
            return (AESubscriptionParameters)base.MemberwiseClone();
        }

        /// <summary>
        /// Get the <see cref="SerializationInfo"/> with all the data needed to reinstantiate the object by calling <see cref="AESubscriptionParameters(SerializationInfo,  StreamingContext)"/>.
        /// </summary>
        /// <param name="info">Serialization info to get the object data.</param>
        /// <param name="context">Streaming context.</param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base data is written first. The deserializing constructor reads base data first
            // through its base call, and the order is kept symmetric.
            base.GetObjectData(info, context);
            info.AddValue("Active", Active);
            info.AddValue("NotificationRate", NotificationRate);
            info.AddValue("Filter", Filter);
            info.AddValue("ReturnedAttributesByCategory", ReturnedAttributesByCategory);
        }

        #endregion

        #region Explicitly implemented interfaces

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AESubscriptionParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AESubscriptionParameters.StandardName
        {
            get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
            set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }
        #endregion

        #region Explicitly implemented interfaces (experimental since v1.8 alpha 2). Helps hide these public methods.

        [EditorBrowsable(EditorBrowsableState.Never)]
        Type ComTypes._AESubscriptionParameters.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Clone the object.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // "Deep" here means the copy constructor, which copies the filter and the dictionary.
            return DeepClone();
        }

        /// <summary>
        /// <see cref="Parameters.ReadXmlElement" />
        /// </summary>
        /// <param name="reader"></param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // Each read falls back to the default when the element is absent. This mirrors the
            // writer, which omits values equal to their defaults.
            Active = reader.ReadElementContentAsBooleanWithDefault("Active", XmlNs, DefaultActive);
            NotificationRate = reader.ReadElementContentAsIntWithDefault("NotificationRate", XmlNs, DefaultNotificationRate);
            Filter = reader.DeserializeWithDefault("Filter", XmlNs, DefaultFilter);
            // The current dictionary is replaced by an empty one before reading. When the element is
            // missing, the result is empty, matching the writer, which skips empty dictionaries.
            // A dictionary shared with a copy is left untouched.
            ReturnedAttributesByCategory = new AEAttributeSetDictionary();
            if (reader.IsStartElement("ReturnedAttributesByCategory", XmlNs))
            {
                // When the element is present, the dictionary is replaced by a newly deserialized
                // one rather than filled in place.
                ReturnedAttributesByCategory = reader.DeserializeNotNull<AEAttributeSetDictionary>("ReturnedAttributesByCategory", XmlNs);
            }
        }

        /// <summary>
        /// <see cref="Parameters.WriteXmlElement" />
        /// </summary>
        /// <param name="writer"></param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            writer.WriteElementStringAsBooleanWithDefault("Active", XmlNs, Active, DefaultActive);
            writer.WriteElementStringAsIntWithDefault("NotificationRate", XmlNs, NotificationRate, DefaultNotificationRate);
            writer.SerializeWithDefault("Filter", XmlNs, Filter, DefaultFilter);
            // Only non-empty dictionaries are written. An empty one round-trips through the
            // reader's reset to an empty dictionary.
            if (ShouldSerializeReturnedAttributesByCategory())
            {
                writer.Serialize("ReturnedAttributesByCategory", XmlNs, ReturnedAttributesByCategory);
            }
        }

        #endregion

        #region Private properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        #region Private methods

        /// <summary>
        /// Create a clone using the copy constructor.
        /// </summary>
        /// <returns></returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        private AESubscriptionParameters DeepClone()
        {
            return new AESubscriptionParameters(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Resets <see cref="Filter"/> property to its default value.
        /// </summary>
        private void ResetFilter()
        {
            Filter = DefaultFilter;
        }

        /// <summary>
        /// Returns true if <see cref="Filter"/> property should be serialized (e.g. to XML).
        /// </summary>
        /// <returns></returns>
        private bool ShouldSerializeFilter()
        {
            // Because DefaultFilter is a new instance, this relies on value equality of the
            // filter, not on reference identity.
            return (Filter != DefaultFilter);
        }

        /// <summary>
        /// Resets <see cref="ReturnedAttributesByCategory"/> property to its default value.
        /// </summary>
        private void ResetReturnedAttributesByCategory()
        {
            // This assigns a new empty dictionary, so any other holder of the previous dictionary
            // reference is not emptied.
            ReturnedAttributesByCategory = new AEAttributeSetDictionary();
        }

        /// <summary>
        /// Returns true if <see cref="ReturnedAttributesByCategory"/> property should be serialized (e.g. to XML).
        /// </summary>
        /// <returns></returns>
        private bool ShouldSerializeReturnedAttributesByCategory()
        {
            return (ReturnedAttributesByCategory.Count != 0);
        }

        #endregion
    }
}
