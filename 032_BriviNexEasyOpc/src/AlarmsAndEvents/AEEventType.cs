namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;
    using System.Xml.Serialization;
    using JetBrains.Annotations;
    using BaseLib;
    using BaseLib.Annotations;
    using BaseLib.Diagnostics.Contracts;
    using BaseLib.Identification;
    using BaseLib.Runtime;
    using BaseLib.Testing;
    using BaseLib.Xml;
    using Internal;

    /// <summary>
    /// Type of event, or multiple event types combined.
    /// </summary>
    [Serializable]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEEventTypeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(AEEventTypeConverter))]
    [Description("Type of event, or multiple event types combined.")]
    [Designable]
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComTypes._AEEventType))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [ComVisible(true), Guid("08D268A0-D041-4F6D-B7B9-528B5649C410")]
    public sealed class AEEventType
        : Info, ComTypes._AEEventType, INotifyPropertyChanged, IStandardNamed
    {
        /// <summary>
        /// <see cref="DefaultValueAttribute"/> value for the <see cref="StandardName"/> property.
        /// </summary>
        public const string DefaultAsString = "All";

        /// <summary>
        /// A convenient value that may be used in an attribute constructor when the default value of the
        /// <see cref="InternalValue"/> property needs to be a compile-time constant. Same as the property's default
        /// value.
        /// </summary>
        public const AEEventTypes DefaultInternalValue = AEEventTypes.All;

        /// <summary>
        /// <see cref="DefaultValueAttribute"/> value for the <see cref="IsSimple"/> property.
        /// </summary>
        public const bool DefaultIsSimple = true;

        /// <summary>
        /// <see cref="DefaultValueAttribute"/> value for the <see cref="IsTracking"/> property.
        /// </summary>
        public const bool DefaultIsTracking = true;

        /// <summary>
        /// <see cref="DefaultValueAttribute"/> value for the <see cref="IsCondition"/> property.
        /// </summary>
        public const bool DefaultIsCondition = true;

        /// <summary>
        /// <see cref="DefaultValueAttribute"/> value for the <see cref="NumericalValue"/> property.
        /// </summary>
        public const long DefaultNumericalValue = 7L;

        /// <summary>
        /// Lazy-evaluated collection of standard named values for the <see cref="AEEventType"/> type.
        /// </summary>
        [NotNull]
        private static readonly Lazy<INamedValues> LazyStandardNamedValues = new Lazy<INamedValues>(
            () => new EnumNamedValues(typeof(AEEventTypes)));

        /// <summary>
        /// Holds the value of the property <see cref="InternalValue"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEEventTypes _internalValue;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AEEventType()
            : this(DefaultInternalValue)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="eventType">
        /// Event type to copy from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AEEventType([NotNull] AEEventType eventType)
            : this(eventType._internalValue)
        {
            // Only the flag value is copied. The new instance starts with no PropertyChanged
            // subscribers, so handlers on the source are not carried over.
            ContractUtils.RequiresNotNull(eventType, "eventType");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEEventType"/> class.
        /// </summary>
        /// <param name="internalValue">
        /// The value of the <see cref="InternalValue"/> property to set initially.
        /// </param>
        public AEEventType(AEEventTypes internalValue)
        {
            // This assigns the field directly, so no PropertyChanged is raised during
            // construction. No handler could be attached yet anyway.
            _internalValue = internalValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEEventType"/> class.
        /// </summary>
        /// <param name="numericalValue">
        /// The value of the <see cref="NumericalValue"/> property to set initially.
        /// </param>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public AEEventType(long numericalValue)
            : this((AEEventTypes) numericalValue)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">
        /// Serialization information.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        private AEEventType([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            IsSimple = info.GetBoolean(nameof(IsSimple));
            IsTracking = info.GetBoolean(nameof(IsTracking));
            IsCondition = info.GetBoolean(nameof(IsCondition));
        }

        /// <summary>
        /// Indicates whether two <see cref="AEEventType"/> objects are equal.
        /// </summary>
        /// <returns>
        /// true if left and right are equal; otherwise, false.
        /// </returns>
        /// <param name="left">
        /// Left-hand parameter.
        /// </param>
        /// <param name="right">
        /// Right-hand parameter.
        /// </param>
        public static bool operator ==([CanBeNull] AEEventType left, [CanBeNull] AEEventType right)
        {
            // This covers both "same instance" and "both null", so two null references compare
            // equal.
            if (ReferenceEquals(left, right))
                return true;
            // The casts to object make these null tests bypass this operator; comparing as
            // AEEventType would call this operator again and never return.
            if ((object)left == null || (object)right == null)
                return false;
            // Both sides are non-null here. Equality depends only on the flag value, not on
            // identity.
            return left.Equals(right);
        }

        /// <summary>
        /// Indicates whether two <see cref="AEEventType"/> objects are not equal.
        /// </summary>
        /// <returns>
        /// true if left and right are not equal; otherwise, false.
        /// </returns>
        /// <param name="left">
        /// Left-hand parameter.
        /// </param>
        /// <param name="right">
        /// Right-hand parameter.
        /// </param>
        public static bool operator !=([CanBeNull] AEEventType left, [CanBeNull] AEEventType right)
        {
            // Defined as the negation of == so the two operators can never disagree.
            return !(left == right);
        }

        /// <summary>
        /// Implicitly converts the <see cref="AEEventType"/> object to a <see cref="long"/> value.
        /// </summary>
        /// <returns>
        /// A <see cref="long"/> value. If <paramref name="eventType"/> is null, returns 0.
        /// </returns>
        /// <param name="eventType">
        /// The object to convert.
        /// </param>
        public static implicit operator long([CanBeNull] AEEventType eventType)
        {
            // A null reference converts to 0, the same as AEEventTypes.None.
            return ToInt64(eventType);
        }

        /// <summary>
        /// Implicitly converts a <see cref="long"/> value to an <see cref="AEEventType"/> object.
        /// </summary>
        /// <returns>
        /// An <see cref="AEEventType"/> object.
        /// </returns>
        /// <param name="numericalValue">
        /// The <see cref="long"/> value to convert.
        /// </param>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [NotNull]
        public static implicit operator AEEventType(long numericalValue)
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();

            // Each conversion allocates a new instance. Two converted values compare equal with ==
            // but are never the same reference.
            return FromInt64(numericalValue);
        }

        /// <summary>
        /// Implicitly converts a <see cref="AEEventTypes"/> value to an <see cref="AEEventType"/> object.
        /// </summary>
        /// <returns>
        /// An <see cref="AEEventType"/> object.
        /// </returns>
        /// <param name="internalValue">
        /// The <see cref="AEEventTypes"/> value to convert.
        /// </param>
        [NotNull]
        public static implicit operator AEEventType(AEEventTypes internalValue)
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();

            return FromAEEventTypes(internalValue);
        }

        /// <summary>
        /// Implicitly converts the <see cref="AEEventType"/> object to a <see cref="AEEventTypes"/> value.
        /// </summary>
        /// <returns>
        /// A <see cref="AEEventTypes"/> value. If <paramref name="eventType"/> is null,
        /// returns <see cref="AEEventTypes.None"/>.
        /// </returns>
        /// <param name="eventType">
        /// The object to convert.
        /// </param>
        public static implicit operator AEEventTypes([CanBeNull] AEEventType eventType)
        {
            return ToAEEventTypes(eventType);
        }

        /// <summary>
        /// Converts a <see cref="AEEventTypes"/> value to a new <see cref="AEEventType"/> object.
        /// </summary>
        /// <returns>
        /// A new <see cref="AEEventType"/> object.
        /// </returns>
        /// <param name="internalValue">
        /// The <see cref="AEEventTypes"/> value to convert.
        /// </param>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static AEEventType FromAEEventTypes(AEEventTypes internalValue)
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();

            return new AEEventType(internalValue);
        }

        /// <summary>
        /// Converts a <see cref="long"/> value to a new <see cref="AEEventType"/> object.
        /// </summary>
        /// <returns>
        /// A new <see cref="AEEventType"/> object.
        /// </returns>
        /// <param name="value">
        /// The <see cref="long"/> value to convert.
        /// </param>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static AEEventType FromInt64(long value)
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();

            return new AEEventType(value);
        }

        /// <summary>
        /// Converts the specified <see cref="AEEventType"/> object to a <see cref="AEEventTypes"/> value.
        /// </summary>
        /// <param name="eventType">
        /// The object to convert.
        /// </param>
        /// <returns>
        /// An <see cref="AEEventTypes"/>. If <paramref name="eventType"/> is null, returns <see cref="AEEventTypes.None"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static AEEventTypes ToAEEventTypes([CanBeNull] AEEventType eventType)
        {
            // A null reference maps to None rather than throwing. This is the single null rule
            // that the other conversions to long and to the enum inherit.
            return eventType == null ? AEEventTypes.None : eventType.InternalValue;
        }

        /// <summary>
        /// Converts the specified <see cref="AEEventType"/> object to a <see cref="long"/> value.
        /// </summary>
        /// <param name="eventType">
        /// The object to convert.
        /// </param>
        /// <returns>
        /// A <see cref="long"/>. If <paramref name="eventType"/> is null, returns 0.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static long ToInt64([CanBeNull] AEEventType eventType)
        {
            // The cast is unchecked, so it never throws an overflow exception even when the
            // project is compiled with checked arithmetic.
            return unchecked((long) ToAEEventTypes(eventType));
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(LazyStandardNamedValues != null);
        }

        /// <summary>
        /// Standard named values collection.
        /// </summary>
        [NotNull]
        private static INamedValues StandardNamedValues
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<INamedValues>();

                // Lazy<T> with the default mode builds the name table once, on first use, even
                // when several threads ask for it at the same time.
                return LazyStandardNamedValues.Value;
            }
        }

        /// <summary>
        /// Converts a name to a standard <see cref="AEEventTypes"/> object.
        /// </summary>
        /// <param name="name">
        /// The name to convert.
        /// </param>
        /// <param name="eventType">
        /// Returns the resulting value if successful.
        /// </param>
        /// <returns>
        /// true if the value was converted successfully; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        private static bool FindStandardEventType([NotNull] string name, out AEEventTypes eventType)
        {
            ContractUtils.RequiresNotNull(name, "name");

            object objectValue;
            // The lookup reports failure through its return value, so unknown names do not throw
            // here. StandardName decides what to do with the failure.
            bool result = StandardNamedValues.FindByName(name, out objectValue);
            // The value comes back boxed. Unboxing must use its exact type, so it goes through int
            // first; casting the object straight to long would throw InvalidCastException. When
            // the name is not found, eventType is set to the zero value.
            eventType = result ? (AEEventTypes) (long) (int) objectValue : default(AEEventTypes);
            return result;
        }

        /// <summary>
        /// Gets or sets whether a simple event is a part of the event types.
        /// </summary>
        /// <value>
        /// false if a simple event is not a part of the event types; otherwise, true.
        /// </value>
        [Description("Denotes whether simple event is included in the event types."),
         DefaultValue(DefaultIsSimple),
         ValidValue(false), ValidValue(true),
         PropertyBehavior(true),
         RefreshProperties(RefreshProperties.All)]
        public bool IsSimple
        {
            [DefaultValue(DefaultIsSimple)]
            get { return (_internalValue & AEEventTypes.Simple) != 0; }
            [DefaultValue(DefaultIsSimple)]
            set
            {
                // Only the Simple bit changes; every other bit in the value, including bits
                // outside the three named flags, is kept. For example, clearing IsSimple on All
                // leaves Tracking and Condition set.
                if (value)
                    _internalValue |= AEEventTypes.Simple;
                else
                    _internalValue &= ~AEEventTypes.Simple;
                // The event is raised even if the bit already had the requested value. Only the
                // IsSimple name is reported, although InternalValue, NumericalValue and
                // StandardName change too; RefreshProperties.All makes designers re-read all of
                // them.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSimple)));
            }
        }

        /// <summary>
        /// Gets or sets whether a tracking event is a part of the event types.
        /// </summary>
        /// <value>
        /// false if a tracking event is not a part of the event types; otherwise, true.
        /// </value>
        [Description("Denotes whether tracking event is included in the event types."),
         DefaultValue(DefaultIsTracking),
         ValidValue(false), ValidValue(true),
         PropertyBehavior(true),
         RefreshProperties(RefreshProperties.All)]
        public bool IsTracking
        {
            [DefaultValue(DefaultIsTracking)]
            get { return (_internalValue & AEEventTypes.Tracking) != 0; }
            [DefaultValue(DefaultIsTracking)]
            set
            {
                // As with IsSimple, only the Tracking bit is touched and the event is raised
                // unconditionally.
                if (value)
                    _internalValue |= AEEventTypes.Tracking;
                else
                    _internalValue &= ~AEEventTypes.Tracking;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsTracking)));
            }
        }

        /// <summary>
        /// Gets or sets whether a condition-related event is a part of the event types.
        /// </summary>
        /// <value>
        /// false if a condition-related event is not a part of the event types; otherwise, true.
        /// </value>
        [Description("Denotes whether condition-related event is included in the event types."),
         DefaultValue(DefaultIsCondition),
         ValidValue(false), ValidValue(true),
         PropertyBehavior(true),
         RefreshProperties(RefreshProperties.All)]
        public bool IsCondition
        {
            [DefaultValue(DefaultIsCondition)]
            get { return (_internalValue & AEEventTypes.Condition) != 0; }
            [DefaultValue(DefaultIsCondition)]
            set
            {
                // As with IsSimple, only the Condition bit is touched and the event is raised
                // unconditionally.
                if (value)
                    _internalValue |= AEEventTypes.Condition;
                else
                    _internalValue &= ~AEEventTypes.Condition;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCondition)));
            }
        }

        /// <summary>
        /// Gets or sets the internal value.
        /// </summary>
        /// <value>
        /// The internal value.
        /// </value>
        [Description("An internal value of the event types - a combination of enumerated values.")]
        [DefaultValue(DefaultInternalValue)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public AEEventTypes InternalValue
        {
            get { return _internalValue; }
            set
            {
                // Any enum value is accepted, including combinations with no standard name and
                // bits outside the three flags.
                _internalValue = value;
                // The event is raised even when the new value equals the old one.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InternalValue)));
            }
        }

        /// <summary>
        /// Gets or sets the numerical value.
        /// </summary>
        /// <value>
        /// The numerical value.
        /// </value>
        [Description("The numerical (integer) value of the event types.")]
        [DefaultValue(DefaultNumericalValue)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore, SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public Int64 NumericalValue
        {
            // The numerical value is the raw flag value. With the defaults, all three flags set
            // gives DefaultNumericalValue, 7.
            get { return unchecked((long) _internalValue); }
            set
            {
                // No range check is made. Any long is stored as-is, so a value such as 8 or -1
                // yields bits that none of the three flag properties report.
                _internalValue = unchecked((AEEventTypes) value);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NumericalValue)));
            }
        }

        /// <summary>
        /// Determines whether this instance and another specified object have the same value.
        /// </summary>
        /// <returns>
        /// true if obj is an <see cref="AEEventType"/> and its value is the same as this instance; otherwise, false.
        /// </returns>
        /// <param name="obj">
        /// An object to compare to this instance.
        /// </param>
        public override bool Equals(object? obj)
        {
            // The exact type must match. Because the class is sealed, this behaves like an "is
            // AEEventType" test, and null always gives false.
            if (obj == null || GetType() != obj.GetType())
                return false;
            return Equals((AEEventType) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses the same field that Equals compares, so equal instances hash alike.
            // The value is mutable, so an instance must not be changed while it is a key in a
            // dictionary or hash set.
            return _internalValue.GetHashCode();
        }

        /// <summary>
        /// Converts the object to its string representation.
        /// </summary>
        /// <returns>
        /// A string presenting an <see cref="AEEventType"/> object.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return _internalValue.ToText();
        }

        /// <summary>
        /// Returns a mutable clone of this object.
        /// </summary>
        /// <returns>
        /// New instance of <see cref="AEEventType"/>.
        /// </returns>
        public override object Clone()
        {
            // Clone always returns a separate instance through the copy constructor, so changes to
            // the clone never affect this object.
            return DeepClone();
        }

        #region INotifyPropertyChanged Members

        ///<summary>
        /// Occurs when a property value changes.
        ///</summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler? PropertyChanged;

        #endregion

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize
        /// the target object.
        /// </summary>
        /// <param name="info">
        /// The serialization information to populate.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base class writes its data first. The three flags below are stored as separate
            // booleans, so bits outside Simple, Tracking and Condition are not written here.
            base.GetObjectData(info, context);
            info.AddValue(nameof(IsSimple), IsSimple);
            info.AddValue(nameof(IsTracking), IsTracking);
            info.AddValue(nameof(IsCondition), IsCondition);
        }

        /// <summary>
        /// Gets whether the current value has a standard name. If yes, returns the name. Otherwise,
        /// returns an empty string.
        /// </summary>
        /// <value>
        /// A name of the current value if it has a standard name. Otherwise, an empty string.
        /// </value>
        [Description("A symbolic name of the current AEEventType if it has a standard name. Empty otherwise."),
         InvalidValue(null, typeof(ArgumentNullException)),
         InvalidValue("unk", typeof(ArgumentException)),
         ValidValue(""),
         ValidValue("None"),
         ValidValue("Simple"),
         ValidValue("All"),
         DefaultValue(DefaultAsString), Category("(Cataloguing)"),
         PropertyBehavior(false),
         SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEEventType"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         IgnoreDataMember, XmlIgnore,
         RefreshProperties(RefreshProperties.All)]
        public string StandardName
        {
            [DebuggerStepThrough]
            get { return StandardNamedValues.NameAsInvariant(unchecked((long) InternalValue)); }
            set
            {
                // Null and empty are ignored rather than rejected. The empty string that the
                // getter returns for a value without a standard name can therefore be written back
                // without an exception and without changing the value.
                if (string.IsNullOrEmpty(value))
                    return;
                string currentValue = StandardName;
                // Assigning the current name is a no-op and raises no event.
                if (value == currentValue)
                    return;
                AEEventTypes eventType;
                // An unknown name throws ArgumentException, and the current value stays untouched.
                if (!FindStandardEventType(value, out eventType))
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                        "The string \"{0}\" is not a name of any standard AEEventType.", value), "value");
                // This goes through the InternalValue setter, so the change notification names
                // InternalValue, not StandardName.
                InternalValue = eventType;
            }
        }

        #region _AEEventType Members

        string ComTypes._AEEventType.DisplayString
        {
            get { return ToString(); }
        }

        int ComTypes._AEEventType.NumericalValue
        {
            // The explicit cast to int keeps only the low 32 bits of the value unless the build
            // uses checked arithmetic.
            get { return (int) NumericalValue; }
            // The COM int is reinterpreted as unsigned before widening, so COM can never set a
            // negative value. For example, -1 is stored as 4294967295, and the getter casts that
            // back to -1.
            set { NumericalValue = (uint) value; }
        }

        [ValidValue(""),
         ValidValue("None"),
         ValidValue("Readable"),
         ValidValue("Both"),
         InvalidValue("unk", typeof(ArgumentException)),
         PropertyBehavior(false)]
        string ComTypes._AEEventType.StandardName
        {
            get { return StandardName; }
            // A null from a COM client becomes an empty string, which the StandardName setter
            // ignores instead of failing.
            set { StandardName = value ?? ""; }
        }

        System.Type ComTypes._AEEventType.GetType()
        {
            // This exposes the runtime type to COM clients through the interface. base.GetType is
            // used so the call does not resolve to this explicit interface member again.
            return base.GetType();
        }

        #endregion

        /// <summary>
        /// Reads XML from the serialized data into the object.
        /// </summary>
        /// <param name="reader">
        /// XmlReader.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // The reader consumes elements in sequence, so this order (base data, then IsSimple,
            // IsTracking, IsCondition) must match WriteXmlElement exactly. A missing flag element
            // falls back to its default of true.
            base.ReadXmlElement(reader);
            // The flags are applied through their setters on top of the current value. Bits
            // outside the three flags are kept, and PropertyChanged is raised once per flag.
            IsSimple = reader.ReadElementContentAsBooleanWithDefault("IsSimple", XmlNs, DefaultIsSimple);
            IsTracking = reader.ReadElementContentAsBooleanWithDefault("IsTracking", XmlNs, DefaultIsTracking);
            IsCondition = reader.ReadElementContentAsBooleanWithDefault("IsCondition", XmlNs, DefaultIsCondition);
        }

        /// <summary>
        /// Writes XML from the object to the serialized data.
        /// </summary>
        /// <param name="writer">
        /// XmlWriter.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            // The write order here must stay in step with ReadXmlElement.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("IsSimple", XmlNs, IsSimple, DefaultIsSimple);
            writer.WriteElementStringAsBooleanWithDefault("IsTracking", XmlNs, IsTracking, DefaultIsTracking);
            writer.WriteElementStringAsBooleanWithDefault("IsCondition", XmlNs, IsCondition, DefaultIsCondition);
        }

        /// <summary>
        /// Gets the XML namespace used.
        /// </summary>
        /// <value>
        /// The XML namespace.
        /// </value>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // Reading and writing both use this namespace. Changing it would stop previously
                // written XML from matching the elements that ReadXmlElement expects.
                return "http://vendor.example/schemas/EasyOPC/AlarmsAndEvents";
            }
        }

        /// <summary>
        /// Returns a mutable deep copy of this instance.
        /// </summary>
        /// <returns>
        /// A copy of this instance.
        /// </returns>
        [NotNull]
        private AEEventType DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<AEEventType>();

            return new AEEventType(this);
        }

        /// <summary>
        /// Determines whether this instance and another <see cref="AEEventType"/> have the same value.
        /// </summary>
        /// <returns>
        /// true if equal; otherwise, false.
        /// </returns>
        /// <param name="other">
        /// An object to compare to this instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] AEEventType other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Because of ==/!= overload, we need to use ReferenceEquals here.
            if (ReferenceEquals(this, other))
                return true;
            // The whole flag value is compared, including bits outside the three named flags. Two
            // instances with the same flags but different extra bits are therefore not equal.
            return _internalValue == other._internalValue;
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
