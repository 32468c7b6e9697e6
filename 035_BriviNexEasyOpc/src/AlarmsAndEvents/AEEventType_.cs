using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Type of event, or multiple event types combined.
    /// </summary>
    /// <seealso cref="AEEventTypes"/>
    /// <seealso cref="_AEEventType"/>
    [Serializable]
    [ComVisible(true)]
    [Guid("08D268A0-D041-4F6D-B7B9-528B5649C410")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEEventType))]
    [Description("Type of event, or multiple event types combined.")]
    [Designable]
    [TypeConverter(typeof(AEEventTypeConverter))]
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
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AEEventTypeInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // \cond
    // ReSharper disable RedundantNameQualifier
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    // ReSharper restore RedundantNameQualifier
    // \endcond
    public sealed partial class AEEventType : Info, _AEEventType, ICloneable, INotifyPropertyChanged, IStandardNamed
    {
        /// <summary>
        /// The default textual representation of the event type.
        /// </summary>
        public const string DefaultAsString = "All";
        /// <summary>
        /// The value of the internal value property that equals to default.
        /// </summary>
        public const AEEventTypes DefaultInternalValue = AEEventTypes.All;
        /// <summary>
        /// The value of the <see cref="IsSimple"/> property, that equals to default.
        /// </summary>
        public const bool DefaultIsSimple = true;
        /// <summary>
        /// The value of the <see cref="IsTracking"/> property, that equals to default.
        /// </summary>
        public const bool DefaultIsTracking = true;
        /// <summary>
        /// The value of the <see cref="IsCondition"/> property, that equals to default.
        /// </summary>
        public const bool DefaultIsCondition = true;
        /// <summary>
        /// The value of the <see cref="NumericalValue"/> property that equals to default.
        /// </summary>
        public const long DefaultNumericalValue = (long)DefaultInternalValue;

        // Instance fields

        /// <summary>
        /// Internal value of the event type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEEventTypes _internalValue;

        // Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="AEEventType"/> class.
        /// </summary>
        /// <remarks>
        /// This is an overload of the constructor.
        /// This one uses a default value, probably the most useful in most scenarios.
        /// </remarks>
        public AEEventType()
            : this(DefaultInternalValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEEventType"/> class.
        /// </summary>
        /// <param name="eventType">The source event type.</param>
        /// <seealso cref="MemberwiseClone"/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AEEventType([NotNull] AEEventType eventType)
            : this(eventType._internalValue)
        {
            // The null check runs only after the chained constructor has already read
            // eventType._internalValue, so a null argument fails there with a
            // NullReferenceException and this check is never reached.
            ContractUtils.RequiresNotNull(eventType, "eventType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEEventType"/> class.
        /// </summary>
        /// <param name="internalValue">The internal value.</param>
        public AEEventType(AEEventTypes internalValue)
        {
            // The value is stored as given, with no masking. Bits outside Simple, Tracking and
            // Condition stay in the field and take part in equality and hashing, but ToString
            // drops them.
            _internalValue = internalValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEEventType"/> class.
        /// </summary>
        /// <param name="numericalValue">The numerical value.</param>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public AEEventType(long numericalValue)
            : this((AEEventTypes)numericalValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEEventType" /> class.
        /// Constructor for serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        private AEEventType([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The three flags are read back from the values that GetObjectData wrote.
            ContractUtils.RequiresNotNull(info, "info");
            IsSimple = info.GetBoolean("IsSimple");
            IsTracking = info.GetBoolean("IsTracking");
            IsCondition = info.GetBoolean("IsCondition");
        }

        // Operators

        /// <summary>
        /// Indicates whether two event types are equal.
        /// </summary>
        /// <param name="left">First value.</param>
        /// <param name="right">Second value.</param>
        /// <returns>A a boolean indicating whether the values are equal.</returns>
        public static bool operator ==([CanBeNull] AEEventType left, [CanBeNull] AEEventType right)
        {
            // Call overloaded Equals.
            // If both are null reference, keep it that way: they are equal.
            if (ReferenceEquals(left, right))
                return true;
            // Handle the case when just one is null: they are not equal.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            // Both operands are non-null here, so the private typed Equals can be called directly.
            // Equality compares the whole internal value, including any bits outside the three
            // named flags.
            return left.Equals(right);
        }

        /// <summary>
        /// Indicates whether two event types are not equal.
        /// </summary>
        /// <param name="left">First value.</param>
        /// <param name="right">Second value.</param>
        /// <returns>A a boolean indicating whether the values are not equal.</returns>
        public static bool operator !=([CanBeNull] AEEventType left, [CanBeNull] AEEventType right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Performs an implicit conversion from AEEventType to Int64.
        /// </summary>
        /// <param name="eventType">The event type.</param>
        /// <returns>The resulting 64-bit integer value.</returns>
        public static implicit operator long([CanBeNull] AEEventType eventType)
        {
            // A null reference converts to zero, because ToAEEventTypes maps null to
            // AEEventTypes.None.
            return ToInt64(eventType);
        }

        /// <summary>
        /// Performs an implicit conversion from Int64 to AEEventType.
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public static implicit operator AEEventType(long numericalValue)
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();
            // The cast to the enum does not check the range. Any long is accepted, and unknown
            // bits are kept as they are.
            return FromInt64(numericalValue);
        }

        /// <summary>
        /// Performs an implicit conversion from AEEventTypes to AEEventType.
        /// </summary>
        [NotNull]
        public static implicit operator AEEventType(AEEventTypes internalValue)
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();
            return FromAEEventTypes(internalValue);
        }

        /// <summary>
        /// Performs an implicit conversion from AEEventType to AEEventTypes.
        /// </summary>
        /// <param name="eventType">The event type.</param>
        /// <returns>The resulting event types value.</returns>
        public static implicit operator AEEventTypes([CanBeNull] AEEventType eventType)
        {
            return ToAEEventTypes(eventType);
        }

        // Methods

        /// <summary>
        /// Performs a conversion from AEEventTypes to AEEventType.
        /// </summary>
        /// <param name="internalValue">The internal value.</param>
        /// <returns>The resulting object.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static AEEventType FromAEEventTypes(AEEventTypes internalValue)
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();
            return new AEEventType(internalValue);
        }

        /// <summary>
        /// Performs a conversion from Int64 to AEEventType.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns>The resulting object.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static AEEventType FromInt64(long value)
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();
            return new AEEventType(value);
        }

        /// <summary>
        /// Performs a conversion from AEEventType to AEEventTypes.
        /// </summary>
        /// <param name="eventType">The event type.</param>
        /// <returns>The resulting internal value.</returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static AEEventTypes ToAEEventTypes([CanBeNull] AEEventType eventType)
        {
            // Null maps to None rather than throwing. This lets the implicit conversions from a
            // null reference yield an empty set of event types.
            return eventType != null ? eventType.InternalValue : AEEventTypes.None;
        }

        /// <summary>
        /// Performs a conversion from AEEventType to Int64.
        /// </summary>
        /// <param name="eventType">The event type.</param>
        /// <returns>The resulting 64-bit integer value.</returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static long ToInt64([CanBeNull] AEEventType eventType)
        {
            return (long)ToAEEventTypes(eventType);
        }

        // private properties

        /// <summary>
        /// Gets the standard (static) named values.
        /// </summary>
        /// <value>The named values.</value>
        [NotNull]
        private static INamedValues StandardNamedValues
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<INamedValues>();
                // The enum name table is built on first use and then shared by all instances. The
                // Lazy default mode makes that first build thread-safe.
                return LazyStandardNamedValues.Value;
            }
        }

        // private methods

        #region Code Contracts + Custom invariants

        /// <summary>
        /// Invariants the class.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            // This holds only because the static field is readonly and initialized inline.
            Contract.Invariant(LazyStandardNamedValues != null);
        }

        /// <summary>
        /// Invariants the object.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        /// <summary>
        /// Denotes whether simple event is included in the event types.
        /// </summary>
        [Description("Denotes whether simple event is included in the event types.")]
        [DefaultValue(DefaultIsSimple)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool IsSimple
        {
            // Each flag property reads and writes one bit, so the setters of the three flags never
            // disturb each other or any other bits.
            get { return (_internalValue & AEEventTypes.Simple) != 0; }
            set
            {
                // Setting a flag that is already set, or clearing one that is already clear,
                // leaves the value unchanged. PropertyChanged is still raised in either case.
                if (value)
                    _internalValue |= AEEventTypes.Simple;
                else
                    _internalValue &= ~AEEventTypes.Simple;
                // Notifications
                var propertyChanged = PropertyChanged;
                // The handler is copied to a local first, so an unsubscribe on another thread
                // between the check and the call cannot cause a null invocation.
                if (propertyChanged != null)
                    propertyChanged(this, new PropertyChangedEventArgs("IsSimple"));
            }
        }

        /// <summary>
        /// Denotes whether tracking event is included in the event types.
        /// </summary>
        [Description("Denotes whether tracking event is included in the event types.")]
        [DefaultValue(DefaultIsTracking)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool IsTracking
        {
            // Same pattern as IsSimple, applied to the Tracking bit.
            get { return (_internalValue & AEEventTypes.Tracking) != 0; }
            set
            {
                if (value)
                    _internalValue |= AEEventTypes.Tracking;
                else
                    _internalValue &= ~AEEventTypes.Tracking;
                // Notifications
                var propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                    propertyChanged(this, new PropertyChangedEventArgs("IsTracking"));
            }
        }

        /// <summary>
        /// Denotes whether condition-related event is included in the event types.
        /// </summary>
        [Description("Denotes whether condition-related event is included in the event types.")]
        [DefaultValue(DefaultIsCondition)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool IsCondition
        {
            // Same pattern as IsSimple, applied to the Condition bit.
            get { return (_internalValue & AEEventTypes.Condition) != 0; }
            set
            {
                if (value)
                    _internalValue |= AEEventTypes.Condition;
                else
                    _internalValue &= ~AEEventTypes.Condition;
                // Notifications
                var propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                    propertyChanged(this, new PropertyChangedEventArgs("IsCondition"));
            }
        }

        /// <summary>
        /// An internal value of the event types - a combination of enumerated values.
        /// </summary>
        [Description("An internal value of the event types - a combination of enumerated values.")]
        [DefaultValue(DefaultInternalValue)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public AEEventTypes InternalValue
        {
            get { return _internalValue; }
            set
            {
                // Only "InternalValue" is announced here, although IsSimple, IsTracking,
                // IsCondition and NumericalValue all change with it. RefreshProperties.All makes
                // designers re-read those properties.
                _internalValue = value;
                // Notifications
                var propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                    propertyChanged(this, new PropertyChangedEventArgs("InternalValue"));
            }
        }

        /// <summary>
        /// The numerical (integer) value of the event types.
        /// </summary>
        [Description("The numerical (integer) value of the event types.")]
        [DefaultValue(DefaultNumericalValue)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public long NumericalValue
        {
            // The cast widens the enum's underlying value. NumericalValue and InternalValue always
            // describe the same bits.
            get { return (long)_internalValue; }
            set
            {
                // There is no validation: every long is accepted, including negatives and bits
                // outside the named flags.
                _internalValue = (AEEventTypes)value;
                // Notifications
                var propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                    propertyChanged(this, new PropertyChangedEventArgs("NumericalValue"));
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> instances are considered equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// <b>true</b> if both values are of the same type and their content is same; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The exact type is compared, not an is-test, so equality stays symmetric.
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            return Equals((AEEventType)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="object"/>.</returns>
        public override int GetHashCode()
        {
            // The hash code is derived from the same field that Equals compares, which keeps the
            // two consistent.
            return _internalValue.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current value.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current value.</returns>
        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // The value is masked to the three known flags before it is formatted, so extra bits
            // never show in the text. With all three flags set, the enum formatter prints the
            // defined combined name if the combination matches one; otherwise it prints a
            // comma-separated list of names.
            string result = (_internalValue & (AEEventTypes.Simple | AEEventTypes.Tracking | AEEventTypes.Condition)).ToString();
            return result;
        }

        #region _AEEventType Members

        Type _AEEventType.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Populates a serialization information object with the data needed to serialize the object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // Only the three flag booleans are written, so any other bits in _internalValue are
            // lost in binary serialization.
            info.AddValue("IsSimple", IsSimple);
            info.AddValue("IsTracking", IsTracking);
            info.AddValue("IsCondition", IsCondition);
        }

        string _AEEventType.DisplayString
        {
            get { return ToString(); }
        }

        int _AEEventType.NumericalValue
        {
            // For COM, the value is narrowed to int. The setter goes through uint, so a negative
            // int from a client becomes a large positive value, for example -1 becomes 4294967295.
            get { return (int)NumericalValue; }
            set { NumericalValue = (uint)value; }
        }

        [ValidValue("")]
        [ValidValue("None")]
        [ValidValue("Readable")]
        [ValidValue("Both")]
        [InvalidValue("unk", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        string _AEEventType.StandardName
        {
            get { return StandardName; }
            // COM clients may pass a null string, and it is turned into an empty string before it
            // reaches StandardName.
            set { StandardName = value ?? ""; }
        }

        #endregion

        /// <summary>
        /// Event that is raised when any property value changes.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reads data context from a specified XML element.
        /// </summary>
        /// <param name="reader">The XML reader.</param>
        /// <remarks>
        /// <para>
        /// This method is called from the <see cref="XmlSerializable.ReadXml"/> method.
        /// </para>
        /// <para>
        /// The reader is pre-positioned on the element to be read. When this method finishes,
        /// it needs to leave the reader after the end element it consumed.
        /// In other words:
        /// </para>
        /// <para>
        /// - If it is an empty element, it needs to call <see cref="XmlReaderExtension.ReadEmptyElement"/>.<br/>
        /// - If it is a non-empty element, it needs to call <c>reader.ReadStartElement()</c>, ..., <c>reader.ReadEndElement()</c>.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            base.ReadXmlElement(reader);
            // A missing element reads back as true, matching the default. The elements are read in
            // the same order WriteXmlElement writes them, and that order must be kept.
            IsSimple = reader.ReadElementContentAsBooleanWithDefault("IsSimple", XmlNs, DefaultIsSimple);
            IsTracking = reader.ReadElementContentAsBooleanWithDefault("IsTracking", XmlNs, DefaultIsTracking);
            IsCondition = reader.ReadElementContentAsBooleanWithDefault("IsCondition", XmlNs, DefaultIsCondition);
        }

        /// <summary>
        /// Writes the data content to the specified XML writer.
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        /// <remarks>
        /// <para>
        /// This method is called from the <see cref="XmlSerializable.WriteXml"/> method.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // An element is written only when its value differs from the default of true, which
            // keeps the XML short. The reader fills any absent element with the same default.
            writer.WriteElementStringAsBooleanWithDefault("IsSimple", XmlNs, IsSimple, DefaultIsSimple);
            writer.WriteElementStringAsBooleanWithDefault("IsTracking", XmlNs, IsTracking, DefaultIsTracking);
            writer.WriteElementStringAsBooleanWithDefault("IsCondition", XmlNs, IsCondition, DefaultIsCondition);
        }

        /// <summary>
        /// Gets the XML namespace.
        /// </summary>
        /// <value>The XML namespace.</value>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The empty string puts these elements in no namespace, and reads and writes must
                // agree on this value.
                return "";
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        [NotNull]
        private AEEventType Clone()
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();
            // A shallow copy is enough because the state is a single value-type field. The copy
            // also keeps the PropertyChanged subscribers, since the event's backing field is
            // copied along with everything else.
            return (AEEventType)MemberwiseClone();
        }

        /// <summary>
        /// Indicates whether the value is equal to another value.
        /// </summary>
        /// <param name="other">The other value to compare to.</param>
        /// <returns>
        /// <b>true</b> if the object is equal to the other parameter; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] AEEventType other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The comparison uses the full value, including bits that ToString hides, so two
            // objects can print the same text and still be unequal.
            bool result = InternalValue == other.InternalValue;
            return result;
        }

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region Private Members

        /// <summary>
        /// The lazy standard named values construction.
        /// </summary>
        [NotNull]
        private static readonly Lazy<INamedValues> LazyStandardNamedValues = new Lazy<INamedValues>(() => new EnumNamedValues(typeof(AEEventTypes)));

        #endregion
    }
}
