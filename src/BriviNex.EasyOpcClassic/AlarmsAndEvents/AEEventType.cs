using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>Type of event, or multiple event types combined.</summary>
    /// <threadsafety static="true" instance="false" />
    /// <preliminary />
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEEventType))]
    [ComVisible(true)]
    [Guid("08D268A0-D041-4F6D-B7B9-528B5649C410")]
    [Description("Type of event, or multiple event types combined.")]
    [DisplayName("OPC-A&E Event Type")]
    [Designable]
    [TypeConverter(typeof(AEEventTypeConverter))]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AEEventTypeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AEEventType : Info,
        _AEEventType, INotifyPropertyChanged, IStandardNamed
    {
        /// <summary>Default value (as string) of the event types.</summary>
        public const string DefaultAsString = "All";

        /// <summary>Default internal value.</summary>
        public const AEEventTypes DefaultInternalValue = AEEventTypes.All;

        /// <summary>Default isSimple value.</summary>
        public const Boolean DefaultIsSimple = true;

        /// <summary>Default isTracking value.</summary>
        public const Boolean DefaultIsTracking = true;

        /// <summary>Default isCondition value.</summary>
        public const Boolean DefaultIsCondition = true;

        /// <summary>Default numerical value.</summary>
        public const Int64 DefaultNumericalValue = 7;

        /// <summary>Converts Int64 to the equivalent instance of this type (marshal-to-object).</summary>
        /// <param name="value">
        ///   The value to convert from.
        /// </param>
        /// <returns>
        ///   The equivalent instance of this type.
        /// </returns>
        [NotNull]
        public static AEEventType FromInt64(Int64 value)
        {
            return new AEEventType(value);
        }

        /// <summary>Converts an instance of this type to the equivalent Int64 value.</summary>
        /// <param name="eventType">
        ///   The value to convert from.
        /// </param>
        /// <returns>
        ///   The equivalent Int64 value.
        /// </returns>
        [ThrowsNothing]
        public static Int64 ToInt64([CanBeNull] AEEventType? eventType)
        {
            // The result is the raw flag bits; for example Simple with Condition but no Tracking
            // gives the sum of those two flag values.
            return (Int64) ToAEEventTypes(eventType);
        }

        #region Creation

        /// <summary>Default constructor.</summary>
        [ThrowsNothing]
        public AEEventType()
            : this(AEEventTypes.All)
        {
        }

        /// <summary>Copy constructor.</summary>
        /// <param name="eventType">
        ///   The object to initialize from.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public AEEventType([NotNull] AEEventType eventType)
            : this(Always.PassThroughNonNull(eventType, nameof(eventType))._internalValue)
        {
        }

        /// <summary>Constructor, taking explicit internal value.</summary>
        /// <param name="internalValue">
        ///     The internal value.
        /// </param>
        [Throws(typeof(InvalidEnumArgumentException))]
        public AEEventType(AEEventTypes internalValue)
        {
            _internalValue = internalValue;
        }

        /// <summary>Constructor, taking explicit numerical value.</summary>
        /// <param name="numericalValue">
        ///     The numerical value.
        /// </param>
        [Throws(typeof(ArgumentException))]
        public AEEventType(Int64 numericalValue)
            : this((AEEventTypes) numericalValue)
        {
        }

        /// <summary>Equality operator.</summary>
        /// <param name="left">
        ///   The left operand.
        /// </param>
        /// <param name="right">
        ///   The right operand.
        /// </param>
        /// <returns>
        ///   Whether the two operands are equal.
        /// </returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] AEEventType? left, [CanBeNull] AEEventType? right)
        {
            // Two nulls, or the same instance, compare equal before any member access.
            if (ReferenceEquals(left, right))
                return true;

            // After the reference check, a single null operand can only compare unequal.
            if (left is null || right is null)
                return false;

            return left.Equals(right);
        }

        /// <summary>Inequality operator.</summary>
        /// <param name="left">
        ///   The left operand.
        /// </param>
        /// <param name="right">
        ///   The right operand.
        /// </param>
        /// <returns>
        ///   Whether the two operands are not equal.
        /// </returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] AEEventType? left, [CanBeNull] AEEventType? right)
        {
            return !(left == right);
        }

        /// <summary>Implicit conversion operator from this type to Int64.</summary>
        /// <param name="eventType">
        /// The value to convert from.
        /// </param>
        /// <returns>
        /// The equivalent Int64 value.
        /// </returns>
        [ThrowsNothing]
        public static implicit operator Int64([CanBeNull] AEEventType? eventType)
        {
            return ToInt64(eventType);
        }

        /// <summary>Implicit conversion operator from Int64 to this type.</summary>
        /// <param name="numericalValue">
        ///   The value to convert from.
        /// </param>
        /// <returns>
        ///   The equivalent instance of this type.
        /// </returns>
        [NotNull]
        public static implicit operator AEEventType(Int64 numericalValue)
        {
            return FromInt64(numericalValue);
        }

        /// <summary>Implicit conversion operator from AEEventTypes to this type.</summary>
        /// <param name="internalValue">
        ///   The value to convert from.
        /// </param>
        /// <returns>
        ///   The equivalent instance of this type.
        /// </returns>
        [NotNull]
        public static implicit operator AEEventType(AEEventTypes internalValue)
        {
            return FromAEEventTypes(internalValue);
        }

        /// <summary>Implicit conversion operator from this type to AEEventTypes.</summary>
        /// <param name="eventType">
        ///   The value to convert from.
        /// </param>
        /// <returns>
        ///   The equivalent instance of AEEventTypes.
        /// </returns>
        [ThrowsNothing]
        public static implicit operator AEEventTypes([CanBeNull] AEEventType? eventType)
        {
            return ToAEEventTypes(eventType);
        }

        /// <summary>Converts AEEventTypes to the equivalent instance of this type (marshal-to-object).</summary>
        /// <param name="internalValue">
        ///   The value to convert from.
        /// </param>
        /// <returns>
        ///   The equivalent instance of this type.
        /// </returns>
        [NotNull]
        public static AEEventType FromAEEventTypes(AEEventTypes internalValue)
        {
            return new AEEventType(internalValue);
        }

        /// <summary>Converts this instance to the equivalent value of the enumerated type AEEventTypes (marshal-by-value).</summary>
        /// <returns>
        ///   The equivalent value of the enumerated type AEEventTypes.
        /// </returns>
        [ThrowsNothing]
        public static AEEventTypes ToAEEventTypes([CanBeNull] AEEventType? eventType)
        {
            // A null instance converts to None, so both the Int64 and AEEventTypes conversions of
            // null give 0 instead of throwing.
            return eventType?.InternalValue ?? AEEventTypes.None;
        }

        #endregion

        #region Class Invariant

        [UsedImplicitly]
        [ThrowsNothing]
        private static void ClassInvariant()
        {
            // nothing needed, only defines invariants for the type
        }

        #endregion

        #region Public Properties

        /// <summary>Denotes whether simple event is included in the event types.</summary>
        [DefaultValue(DefaultIsSimple)]
        [DisplayName("Is Simple")]
        [Description("Denotes whether simple event is included in the event types.")]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public Boolean IsSimple
        {
            [DefaultValue(true)]
            get { return (_internalValue & AEEventTypes.Simple) != 0; }

            [DefaultValue(true)]
            set
            {
                // Sets or clears just the Simple bit, leaving the other bits as they were; the
                // event is raised even when the bit did not change.
                if (value)
                    _internalValue |= AEEventTypes.Simple;
                else
                    _internalValue &= ~AEEventTypes.Simple;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSimple)));
            }
        }

        /// <summary>Denotes whether tracking event is included in the event types.</summary>
        [DefaultValue(DefaultIsTracking)]
        [DisplayName("Is Tracking")]
        [Description("Denotes whether tracking event is included in the event types.")]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public Boolean IsTracking
        {
            [DefaultValue(true)]
            get { return (_internalValue & AEEventTypes.Tracking) != 0; }

            [DefaultValue(true)]
            set
            {
                // Sets or clears just the Tracking bit and raises the event even if the value is
                // unchanged.
                if (value)
                    _internalValue |= AEEventTypes.Tracking;
                else
                    _internalValue &= ~AEEventTypes.Tracking;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsTracking)));
            }
        }

        /// <summary>Denotes whether condition-related event is included in the event types.</summary>
        [DefaultValue(DefaultIsCondition)]
        [DisplayName("Is Condition")]
        [Description("Denotes whether condition-related event is included in the event types.")]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public Boolean IsCondition
        {
            [DefaultValue(true)]
            get { return (_internalValue & AEEventTypes.Condition) != 0; }

            [DefaultValue(true)]
            set
            {
                // Sets or clears just the Condition bit and raises the event even if the value is
                // unchanged.
                if (value)
                    _internalValue |= AEEventTypes.Condition;
                else
                    _internalValue &= ~AEEventTypes.Condition;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCondition)));
            }
        }

        /// <summary>An internal value of the event types - a combination of enumerated values.</summary>
        [DefaultValue(DefaultInternalValue)]
        [DisplayName("Internal Value")]
        [Description("An internal value of the event types - a combination of enumerated values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public AEEventTypes InternalValue
        {
            [ThrowsNothing]
            get { return _internalValue; }

            set
            {
                // Stored as given without validation, and the change is reported under this
                // property name only.
                _internalValue = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InternalValue)));
            }
        }

        /// <summary>The numerical (integer) value of the event types.</summary>
        [DefaultValue(DefaultNumericalValue)]
        [DisplayName("Numerical Value")]
        [Description("The numerical (integer) value of the event types.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public Int64 NumericalValue
        {
            [ThrowsNothing]
            get { return (Int64) _internalValue; }

            set
            {
                // Any Int64 is accepted unchecked; the change is reported under NumericalValue
                // only, though the flag properties also change.
                _internalValue = (AEEventTypes) value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NumericalValue)));
            }
        }

        #endregion

        #region Object Overrides

        /// <summary>Equality method.</summary>
        /// <param name="obj">
        ///   The object to compare with.
        /// </param>
        /// <returns>
        ///   Whether this value is equal to a given object.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // Requires the exact same runtime type, then compares only the internal value.
            return obj is not null && GetType() == obj.GetType() && Equals((AEEventType) obj);
        }

        /// <summary>Get hash code.</summary>
        /// <returns>
        ///   The hash code.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Based on the same field Equals compares, so equal values hash alike; the value can
            // change, so an instance used as a dictionary key must not be modified.
            return _internalValue.GetHashCode();
        }

        /// <summary>Converts event types to a string representation. The string is a concatenation of standard event names.</summary>
        /// <returns>
        ///   A string representation of this value.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // Handle All
            if (_internalValue == AEEventTypes.All)
                return DefaultAsString;

            // Handle None
            if ((Int64) _internalValue == 0)
                return "None";

            // Handle other combinations
            List<String> valueList = [];
            // The names are added in a fixed order, giving for example "(Simple, Condition)" for
            // those two flags.
            if (IsSimple)
                valueList.Add(nameof(AEEventTypes.Simple));
            if (IsTracking)
                valueList.Add(nameof(AEEventTypes.Tracking));
            if (IsCondition)
                valueList.Add(nameof(AEEventTypes.Condition));
            // Bits that belong to none of the three flags do not appear, so a value holding only
            // such bits gives "()".
            return string.Join(", ", valueList).Parenthesize();
        }

        /// <summary>Clone method.</summary>
        /// <returns>
        ///   A copy of this instance.
        /// </returns>
        [ThrowsNothing]
        public override Object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region ISerializable members

        /// <summary>Property changed event.</summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>Constructor for deserialization.</summary>
        /// <param name="info">
        ///   The serialization information.
        /// </param>
        /// <param name="context">
        ///   The streaming context.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private AEEventType([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The three flags are restored through the property setters, so each one raises
            // PropertyChanged (normally with no subscribers yet, since the event field is not
            // serialized) and each is merged into the current value; bits outside the three flags
            // are not restored here.
            IsSimple = info.GetBoolean(nameof(IsSimple));
            IsTracking = info.GetBoolean(nameof(IsTracking));
            IsCondition = info.GetBoolean(nameof(IsCondition));
        }

        /// <summary>Populate serialization info.</summary>
        /// <param name="info">
        ///   The serialization information.
        /// </param>
        /// <param name="context">
        ///   The streaming context.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // Only the three flags are stored, not the full internal value, so any bits beyond
            // Simple, Tracking and Condition are lost in a binary round trip.
            info.AddValue(nameof(IsSimple), IsSimple);
            info.AddValue(nameof(IsTracking), IsTracking);
            info.AddValue(nameof(IsCondition), IsCondition);
        }

        #endregion

        #region Implementation - _AEEventType members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _AEEventType.DisplayString
        {
            // COM clients get the same text as ToString, such as "All", "None" or a parenthesized
            // list.
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Int32 _AEEventType.NumericalValue
        {
            [ThrowsNothing]
            get { return (System.Int32) NumericalValue; }

            // The COM setter casts the signed Int32 through UInt32, so a negative COM value such
            // as -1 becomes 4294967295 rather than -1 in the Int64 value; the getter truncates
            // back to Int32.
            set { NumericalValue = (UInt32) value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue("unk", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [ThrowsNothing]
        [ValidValue("")]
        [ValidValue("None")]
        [ValidValue("Readable")]
        [ValidValue("Both")]
        string _AEEventType.StandardName
        {
            get { return StandardName; }

            // A null from COM is turned into an empty string, which the StandardName setter treats
            // as no change, so COM clients never get ArgumentNullException.
            set { StandardName = value ?? ""; }
        }

        // The base GetType is called to give COM clients the runtime type through this interface.
        Type _AEEventType.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region InternalValue / TypeName Conversion

        // The name table is built once, on first use, from the members of AEEventTypes.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Initialize<INamedValues> InitializeStandardNamedValues =
           new Initialize<INamedValues>(() => new EnumNamedValues(typeof(AEEventTypes)));

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static INamedValues StandardNamedValues
        {
            [ThrowsNothing]
            get { return InitializeStandardNamedValues.Value; }
        }

        [ThrowsNothing]
        private static Boolean FindStandardName(AEEventTypes eventType,
            [CanBeNull] out string? standardName)
        {
            return StandardNamedValues.FindName(eventType, out standardName);
        }

        [ThrowsNothing]
        private static Boolean FindStandardEventType([NotNull] string name, out AEEventTypes eventType)
        {
            // On failure the out value is set to None so the caller never sees an unassigned
            // result.
            if (! StandardNamedValues.FindValue(name, out object? numericalValue))
            {
                eventType = AEEventTypes.None;
                return false;
            }

            // The looked-up value is known to exist at this point, so the null-forgiving cast is
            // applied to the boxed enum value.
            eventType = (AEEventTypes) numericalValue!;
            return true;
        }

        /// <summary>A symbolic name of the current value if it has a standard name. Empty otherwise.</summary>
        [Category("(Cataloguing)")]
        [DefaultValue("All")]
        [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Standard Name")]
        [IgnoreDataMember]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue("")]
        [ValidValue("None")]
        [ValidValue("Simple")]
        [ValidValue("All")]
        [XmlIgnore]
        // ReSharper disable once StringLiteralTypo
        public string StandardName
        {
            [ThrowsNothing]
            get
            {
                // Only values that exactly match a named member of AEEventTypes have a standard
                // name; other combinations give an empty string.
                if (FindStandardName(_internalValue, out string? standardName))
                    return standardName!;
                return string.Empty;
            }

            [Throws(typeof(ArgumentException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // An empty string is accepted and ignored, leaving the value unchanged; this is
                // how the getter's empty result (a value with no standard name) can be assigned
                // back without throwing.
                if (string.IsNullOrEmpty(value))
                    return;

                // Check that something has really changed, so that we don't invoke property changed unnecessarily.
                if (value == StandardName)
                    return;

                // We need the corresponding internal value.
                if (! FindStandardEventType(value, out AEEventTypes eventType))
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The string \"{0}\" is not a name of any standard AEEventType.", value), nameof(value))
                        .SetErrorId("BriviNex.{E17B8FAF}");

                // Goes through the InternalValue setter so that the change is reported under the
                // InternalValue property name.
                InternalValue = eventType;
            }
        }

        #endregion

        #region Private Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return this.DataContractStaticNamespace(); }
        }

        #endregion

        #region Xml Serialization

        /// <summary>Reads the XML node (element tag, attributes and child elements).</summary>
        /// <param name="reader">
        ///   The XML reader.
        /// </param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The elements are read in a fixed order (IsSimple, IsTracking, IsCondition), which
            // must match the order WriteXmlElement writes them; an absent element falls back to
            // its default of true.
            IsSimple = reader.ReadElementContentAsBooleanWithDefault("IsSimple", XmlNs, DefaultIsSimple);
            IsTracking = reader.ReadElementContentAsBooleanWithDefault("IsTracking", XmlNs, DefaultIsTracking);
            IsCondition = reader.ReadElementContentAsBooleanWithDefault("IsCondition", XmlNs, DefaultIsCondition);
        }

        /// <summary>Writes the XML element.</summary>
        /// <param name="writer">
        ///   The XML writer.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Each element is written with its default, so a flag that equals true may be left out
            // of the XML; the reader then supplies true again, keeping the round trip symmetric.
            writer.WriteElementStringAsBooleanWithDefault("IsSimple", XmlNs, IsSimple, DefaultIsSimple);
            writer.WriteElementStringAsBooleanWithDefault("IsTracking", XmlNs, IsTracking, DefaultIsTracking);
            writer.WriteElementStringAsBooleanWithDefault("IsCondition", XmlNs, IsCondition, DefaultIsCondition);
        }

        #endregion

        #region Private Methods

        [NotNull]
        [ThrowsNothing]
        private AEEventType DeepClone()
        {
            // Copying the single field through the copy constructor gives a full independent copy;
            // the event subscribers are not copied.
            return new AEEventType(this);
        }

        [ThrowsNothing]
        private Boolean Equals([NotNull] AEEventType other)
        {
            // The argument must not be null; the public Equals checks this before calling.
            return other._internalValue == _internalValue;
        }

        #endregion

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEEventTypes _internalValue;

        #endregion

        #region Object Invariant

        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
            // nothing needed, only defines invariants for this instance
        }

        #endregion
    }
}
