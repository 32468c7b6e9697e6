using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains event subscription parameters, such as the active flag, notification rate, filter, and selection of
    /// returned attributes.
    /// </summary>
    [Serializable]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains event subscription parameters, such as the active flag, notification rate, filter, and selection of returned attributes.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_AESubscriptionParameters))]
    [CLSCompliant(true)]
    [Guid("0A7E4C59-37E4-477F-B977-775E362436F3")]
    [KnownType(typeof(AESubscriptionFilter))]
    [KnownType(typeof(AEAttributeSetDictionary))]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AESubscriptionParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(AESubscriptionParameters))]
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
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class AESubscriptionParameters : Parameters, _AESubscriptionParameters, ICloneable
    {
        /// <summary>
        /// The default value of the Active property.
        /// </summary>
        // Must fit into an attribute declaration, so it must be a constant.
        public const bool DefaultActive = true;

        /// <summary>
        /// The default value of the NotificationRate property.
        /// </summary>
        // Must fit into an attribute declaration, so it must be a constant.
        public const int DefaultNotificationRate = -1;

        // This field backs NotificationRate. Constructors check values through
        // AEUtilities.ValidateNotificationRate. The default is -1 (DefaultNotificationRate).
        private int _notificationRate;

        // This field is hidden from the debugger's variable view. The public Filter property
        // exposes the same value.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AESubscriptionFilter _filter;

        // The NotNull annotation records the rule that the setter, constructors and
        // ShouldSerialize/Reset helpers all rely on. Those helpers call Count and Clear without
        // checking for null.
        [NotNull]
        private AEAttributeSetDictionary _returnedAttributesByCategory;

        /// <summary>
        /// The default value of the Filter property.
        /// </summary>
        [NotNull]
        public static AESubscriptionFilter DefaultFilter
        {
            // The contract guarantees a non-null default filter. The default constructor and
            // ResetFilter both depend on this.
            get
            {
                ContractUtils.EnsuresNotNullResult<AESubscriptionFilter>();
                return default(AESubscriptionFilter);
            }
        }

        /// <overloads>
        /// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class that contains default
        /// values.
        /// </summary>
        public AESubscriptionParameters()
            : this(DefaultActive, DefaultNotificationRate, DefaultFilter, new AEAttributeSetDictionary())
        {
            // no code needed
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class that contains the same
        /// values as those of another instance.
        /// </summary>
        /// <param name="subscriptionParameters">
        /// The object to be copied.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="subscriptionParameters" /> is <see langword="null" />.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AESubscriptionParameters([NotNull] AESubscriptionParameters subscriptionParameters)
            : this(subscriptionParameters.Active, subscriptionParameters.NotificationRate,
                subscriptionParameters.Filter, subscriptionParameters.ReturnedAttributesByCategory)
        {
            // These checks appear after the chained this(...) call, which has already read the
            // source's properties. They state the contract for static checking rather than
            // guarding that chained call.
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            // The source's rate must already be valid, so a copy can never carry a rate the main
            // constructor would reject.
            Contract.Requires(AEUtilities.IsValidNotificationRate(subscriptionParameters.NotificationRate));
            Contract.Requires(subscriptionParameters.Filter != null);
            Contract.Requires(subscriptionParameters.ReturnedAttributesByCategory != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class that contains the specified
        /// values.
        /// </summary>
        /// <param name="active">
        /// The initializer for the Active property.
        /// </param>
        /// <param name="notificationRate">
        /// The initializer for the NotificationRate property.
        /// </param>
        /// <param name="filter">
        /// The initializer for the Filter property.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        /// The initializer for the ReturnedAttributesByCategory property. It has to contain the sets for all categories
        /// in which the subscription will operate (or it can contain <see langword="null"/>, which means that no
        /// attributes will be returned).
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="filter" /> is <see langword="null" />;
        /// or
        /// argument <paramref name="returnedAttributesByCategory" /> is <see langword="null" />.
        /// </exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AESubscriptionParameters(bool active, int notificationRate, [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
        {
            // The rate is validated before any null checks. A bad rate is therefore reported ahead
            // of a null filter or dictionary.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
            // The dictionary itself must not be null, although entries inside it may be null. A
            // null entry means no attributes are returned for that category.
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class that contains the specified
        /// values, with no attributes returned.
        /// </summary>
        /// <param name="active">
        /// The initializer for the Active property.
        /// </param>
        /// <param name="notificationRate">
        /// The initializer for the NotificationRate property.
        /// </param>
        /// <param name="filter">
        /// The initializer for the Filter property.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="filter" /> is <see langword="null" />.
        /// </exception>
        public AESubscriptionParameters(bool active, int notificationRate, [NotNull] AESubscriptionFilter filter)
            : this(active, notificationRate, filter, new AEAttributeSetDictionary())
        {
            // This repeats the rate and filter checks of the chained constructor so that they
            // appear in this overload's own contract.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class that contains the specified
        /// values, with no filter and no attributes returned.
        /// </summary>
        /// <param name="active">
        /// The initializer for the Active property.
        /// </param>
        /// <param name="notificationRate">
        /// The initializer for the NotificationRate property.
        /// </param>
        public AESubscriptionParameters(bool active, int notificationRate)
            : this(active, notificationRate, DefaultFilter, new AEAttributeSetDictionary())
        {
            // Only the rate is checked here, because DefaultFilter and a new empty dictionary are
            // known to be non-null.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class that contains the specified
        /// values, with an active subscription.
        /// </summary>
        /// <param name="notificationRate">
        /// The initializer for the NotificationRate property.
        /// </param>
        /// <param name="filter">
        /// The initializer for the Filter property.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        /// The initializer for the ReturnedAttributesByCategory property. It has to contain the sets for all categories
        /// in which the subscription will operate (or it can contain <see langword="null"/>, which means that no
        /// attributes will be returned).
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="filter" /> is <see langword="null" />;
        /// or
        /// argument <paramref name="returnedAttributesByCategory" /> is <see langword="null" />.
        /// </exception>
        public AESubscriptionParameters(int notificationRate, [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
            : this(true /* active */, notificationRate, filter, returnedAttributesByCategory)
        {
            // These checks duplicate those of the four-argument constructor. The only difference
            // is that Active is fixed to true.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class that contains the specified
        /// values, with an active subscription and no attributes returned.
        /// </summary>
        /// <param name="notificationRate">
        /// The initializer for the NotificationRate property.
        /// </param>
        /// <param name="filter">
        /// The initializer for the Filter property.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="filter" /> is <see langword="null" />.
        /// </exception>
        public AESubscriptionParameters(int notificationRate, [NotNull] AESubscriptionFilter filter)
            : this(true /* active */, notificationRate, filter, new AEAttributeSetDictionary())
        {
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class that contains the specified
        /// values, with an active subscription, no filter and no attributes returned.
        /// </summary>
        /// <param name="notificationRate">
        /// The initializer for the NotificationRate property.
        /// </param>
        public AESubscriptionParameters(int notificationRate)
            : this(true /* active */, notificationRate, DefaultFilter, new AEAttributeSetDictionary())
        {
            // Active is true, the filter is the default and the dictionary is empty. Only the
            // caller-supplied rate needs checking.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AESubscriptionParameters"/> class from the specified
        /// serialization info.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected AESubscriptionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already consumed info by the time this check runs. The
            // check documents the requirement.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Gets an instance of the type with its properties set to their default values.
        /// </summary>
        [NotNull]
        public static AESubscriptionParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AESubscriptionParameters>();
                // The contract promises a non-null Default instance, with every property at its
                // default value.
                return default(AESubscriptionParameters);
            }
        }

        /// <overloads>
        /// Determines whether the specified object is equal to this instance and both are of the same type.
        /// </overloads>
        /// <summary>
        /// Determines whether the specified parameters are equal to this instance.
        /// </summary>
        /// <param name="left">The first parameters.</param>
        /// <param name="right">The second parameters.</param>
        /// <returns><see langword="true" /> if the specified object is equal to this instance; otherwise, <see langword="false" />.</returns>
        public static bool operator ==([CanBeNull] AESubscriptionParameters left, [CanBeNull] AESubscriptionParameters right)
        {
            // This covers both operands being null, and the same instance compared with itself.
            if (ReferenceEquals(left, right)) return true;
            // The casts to object force reference comparison. Without them, == would call this
            // operator again and recurse without end.
            if ((object)left == null || (object)right == null) return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether the specified parameters are not equal to this instance.
        /// </summary>
        /// <param name="left">The first parameters.</param>
        /// <param name="right">The second parameters.</param>
        /// <returns><see langword="true" /> if the specified object is not equal to this instance; otherwise, <see langword="false" />.</returns>
        public static bool operator !=([CanBeNull] AESubscriptionParameters left, [CanBeNull] AESubscriptionParameters right)
        {
            // Inequality is defined as the negation of ==, so the two operators can never
            // disagree.
            return !(left == right);
        }

        /// <summary>Gets or sets the flag denoting active or inactive subscription.</summary>
        [DataMember]
        [DefaultValue(DefaultActive)]
        [Description("Denotes active or inactive subscription.")]
        [PropertyBehavior(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Gets or sets the notification rate of the event subscription.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultNotificationRate)]
        [Description("Notification rate of the event subscription.")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        public int NotificationRate
        {
            get { return _notificationRate; }
            set
            {
                // The setter stores the value without checking it. Range checks happen only in the
                // constructors.
                _notificationRate = value;
            }
        }

        /// <summary>
        /// Gets or sets the filtering criteria for the event subscription.
        /// </summary>
        [DataMember]
        [Description("Filtering criteria for the event subscription.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public AESubscriptionFilter Filter
        {
            get { return _filter; }
            set
            {
                // The setter rejects null, as InvalidValue declares ArgumentNullException as the
                // expected outcome for null.
                ContractUtils.RequiresNotNull(value, "value");
                _filter = value;
            }
        }

        /// <summary>
        /// Gets or sets the per-category sets of attribute IDs that are to be returned with event notifications.
        /// </summary>
        [DataMember]
        [Description("Attributes to be returned with event notifications for each event category.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public AEAttributeSetDictionary ReturnedAttributesByCategory
        {
            get { return _returnedAttributesByCategory; }
            set
            {
                // Assigning replaces the reference, so any caller holding the old dictionary keeps
                // its own copy of the contents.
                _returnedAttributesByCategory = value;
            }
        }

        /// <summary>
        /// Copies properties of this object to the given target object.
        /// </summary>
        /// <param name="target">The object into which the properties are copied.</param>
        [Description("Copies properties of this object to the given target object.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] AESubscriptionParameters target)
        {
            // Null targets are rejected. Through the COM CopyTo, a null target passes the cast and
            // is stopped here.
            ContractUtils.RequiresNotNull(target, "target");
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal. This method is called by other methods
        /// in the base class and should be overridden by inherited types.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="obj"/> and this instance are the same type and represent the
        /// same value; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality requires the exact same runtime type. A derived instance never equals a
            // base instance, even when every property matches.
            if (ReferenceEquals(null, obj) || GetType() != obj.GetType()) return false;
            var other = (AESubscriptionParameters)obj;
            return Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a type, suitable for use in hashing algorithms and data structures like
        /// a hash table.
        /// </summary>
        /// <returns>A hash code for the current <see cref="Object"/>.</returns>
        public override int GetHashCode()
        {
            // XOR combines the property hashes, so equal objects produce equal hashes. For
            // example, Active true has hash 1 and rate -1 has hash -1. These combine to 1 ^ -1 =
            // -2, and that result is then XORed with the hashes of the filter and dictionary.
            return Active.GetHashCode() ^ NotificationRate.GetHashCode() ^ Filter.GetHashCode() ^
                ReturnedAttributesByCategory.GetHashCode() ^ 0;
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data></param>
        /// <param name="context">The destination for this serialization.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Contracts", "CC1035")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // Base data is written first. The key names below must match those that the
            // deserialization constructor's base chain reads back.
            base.GetObjectData(info, context);
            info.AddValue("Active", Active);
            info.AddValue("NotificationRate", NotificationRate);
            // Filter and the dictionary are stored as object graphs. Both types must therefore be
            // serializable themselves.
            info.AddValue("Filter", Filter);
            info.AddValue("ReturnedAttributesByCategory", ReturnedAttributesByCategory);
        }

        // _AESubscriptionParameters
        void _AESubscriptionParameters.CopyTo(object target)
        {
            // If target is not an AESubscriptionParameters, this cast throws InvalidCastException
            // before CopyTo runs.
            CopyTo((AESubscriptionParameters)target);
        }

        string _AESubscriptionParameters.DisplayString
        {
            get
            {
                // COM clients obtain the display text from ToString, so both always report the
                // same text.
                return ToString();
            }
        }

        string _AESubscriptionParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // Writing goes through the _Parameters interface, so the base class's handling of
            // StandardName applies.
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _AESubscriptionParameters.GetType()
        {
            // This exposes GetType to COM through the interface, because Object.GetType is not
            // visible there.
            return GetType();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        private AESubscriptionParameters Clone()
        {
            ContractUtils.EnsuresNotNullResult<AESubscriptionParameters>();
            return default(AESubscriptionParameters);
        }

        /// <summary>
        /// Resets the value of the Filter property to its default value.
        /// </summary>
        private void ResetFilter()
        {
            // This restores the shared DefaultFilter instance rather than a fresh copy.
            Filter = DefaultFilter;
        }

        /// <summary>
        /// Determines whether the Filter property should be persisted.
        /// </summary>
        /// <returns><see langword="true"/> if the Filter property is not set to its default value; otherwise, <see langword="false" />.</returns>
        private bool ShouldSerializeFilter()
        {
            // The != operator compares by value, so a filter equal to the default is not persisted
            // even when it is a different instance.
            return Filter != DefaultFilter;
        }

        /// <summary>
        /// Resets the value of the ReturnedAttributesByCategory property to its default value.
        /// </summary>
        protected void ResetReturnedAttributesByCategory()
        {
            // This empties the existing dictionary in place. Any other reference to that same
            // dictionary sees the entries removed too.
            ReturnedAttributesByCategory.Clear();
        }

        /// <summary>
        /// Determines whether the ReturnedAttributesByCategory property should be persisted.
        /// </summary>
        /// <returns><see langword="true"/> if the ReturnedAttributesByCategory property is not set to its default value; otherwise, <see langword="false" />.</returns>
        protected bool ShouldSerializeReturnedAttributesByCategory()
        {
            // Only a non-empty dictionary is persisted. WriteXmlElement uses the same rule to
            // decide whether to emit the element.
            return ReturnedAttributesByCategory.Count != 0;
        }

        object ICloneable.Clone()
        {
            // The interface's object-returning Clone forwards to the typed private Clone.
            return Clone();
        }

        /// <summary>
        /// Indicates whether this instance and a specified other object of the same type are equal. This method is called by other methods
        /// in the base class and should be overridden by inherited types.
        /// </summary>
        /// <param name="other">The object to compare with the current instance.</param>
        /// <returns>
        /// <see langword="true"/> if this instance and <paramref name="other"/> have equal values; otherwise, <see langword="false"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AESubscriptionParameters other)
        {
            // Null is rejected. Callers such as Equals(object) rule out null and other types
            // before calling this.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        /// <summary>
        /// Reads the specified XML reader to obtain serialized data that is to overwrite the values in this instance.
        /// </summary>
        /// <param name="reader">The XML reader.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            // XmlReader is forward-only, so base elements are read first and the elements below
            // must follow in the order WriteXmlElement writes them.
            base.ReadXmlElement(reader);
            // A missing element falls back to the default. This matches the writer, which omits
            // values equal to their defaults.
            Active = reader.ReadElementContentAsBooleanWithDefault("Active", XmlNs, DefaultActive);
            NotificationRate = reader.ReadElementContentAsIntWithDefault("NotificationRate", XmlNs, DefaultNotificationRate);
            Filter = reader.DeserializeWithDefault("Filter", XmlNs, DefaultFilter);

            // The dictionary is cleared first because the writer omits it when empty. Without
            // this, stale entries would survive a read that finds no element.
            ReturnedAttributesByCategory.Clear();
            // The element exists only when the writer found a non-empty dictionary. Otherwise the
            // cleared dictionary stays in place.
            if (reader.IsStartElement("ReturnedAttributesByCategory", XmlNs))
                ReturnedAttributesByCategory = reader.DeserializeNotNull<AEAttributeSetDictionary>("ReturnedAttributesByCategory", XmlNs);
        }

        /// <summary>
        /// Writes the state of a class to the specified XML writer.
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // Values equal to their defaults are not written. The reader restores them from the
            // same default constants.
            writer.WriteElementStringAsBooleanWithDefault("Active", XmlNs, Active, DefaultActive);
            writer.WriteElementStringAsIntWithDefault("NotificationRate", XmlNs, NotificationRate, DefaultNotificationRate);
            writer.SerializeWithDefault("Filter", XmlNs, Filter, DefaultFilter);
            // This mirrors the check in ReadXmlElement. An empty dictionary writes nothing and
            // reads back as empty.
            if (ShouldSerializeReturnedAttributesByCategory())
                writer.Serialize("ReturnedAttributesByCategory", XmlNs, ReturnedAttributesByCategory);
        }

        /// <summary>
        /// Gets the XML namespace of the type.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                // The namespace must not be null, because every element name above is qualified
                // with it.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }
    }
}
