#nullable enable
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// A data of enumeration data type.
    /// </summary>
    /// <remarks>
    /// The enumeration value is stored as an unsigned integer in a range representable by a 64-bit signed integer.
    /// </remarks>
    [Description("A data of enumeration data type.")]
    [DisplayName("Enumeration Data")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EnumerationData))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Guid("2EE59845-CF09-4217-B5E3-DF902DEE0E98")]
    [Instances("BriviNex.BaseLibFactory.DataTypeModel.EnumerationDataInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeDescriptionProvider(typeof(TypeDescriptionProvider<EnumerationData, EnumerationDataTypeDescriptor>))]
    [Serializable]
    public sealed class EnumerationData : GenericData, _EnumerationData
    {
        #region Public constants

        /// <summary>
        /// Maximum size of this data type in bits (63).
        /// </summary>
        /// <remarks>
        /// As the enumeration value is represented by a signed generic integer, the range is considered to be limited to 63 bits without the sign bit.
        /// </remarks>
        public const int MaximumSizeInBits = 63;

        #endregion

        #region Auto-properties

        /// <summary>
        /// Backing field of the enumeration data value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _value;

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EnumerationData()
            : this(0)
        {
        }

        /// <summary>
        /// Constructor; takes unsigned value.
        /// </summary>
        /// <param name="value">
        /// Unsigned enumeration data value.
        /// </param>
        public EnumerationData(long value)
            : this(null, value)
        {
            // empty
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public EnumerationData([NotNull] EnumerationData enumerationData)
            : base(enumerationData.PassThroughNonNull(nameof(enumerationData)))
        {
            // Copying through the Value setter rather than the field re-applies the non-negative
            // check to the copied value.
            Value = enumerationData.Value;
        }

        /// <summary>
        /// Constructor using the associated data type and a value.
        /// </summary>
        /// <param name="dataType">
        /// Enumeration data type that is associated with this enumeration data.
        /// </param>
        /// <param name="value">
        /// Unsigned enumeration data value.
        /// </param>
        public EnumerationData([CanBeNull] EnumerationDataType dataType, long value)
            : base(dataType)
        {
            // Negative values are rejected here, so every public construction path keeps Value at
            // zero or above; a null data type is allowed and skips the size check in TryValidate.
            Always.Requires(value >= 0, nameof(value));
            Value = value;
        }

        #endregion

        #region Private initialization

        /// <summary>
        /// Serialization constructor; initializes the object from the specified serialization info and context.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        private EnumerationData([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            // This writes the field directly and skips the setter, so the non-negative check does
            // not run on deserialized data.
            _value = info.GetInt64("Value");
        }

        #endregion

        #region Public operators

        /// <summary>
        /// The equality operator.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the data objects are equal; <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] EnumerationData left, [CanBeNull] EnumerationData right) =>
            Equals(left, right);

        /// <summary>
        /// The inequality operator.
        /// </summary>
        /// <returns>
        /// <b>False</b> if the data objects are equal; <b>true</b> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] EnumerationData left, [CanBeNull] EnumerationData right) =>
            !Equals(left, right);

        #endregion

        #region Public properties

        /// <summary>
        /// The associated enumeration data type.
        /// </summary>
        /// <value>
        /// Enumeration data type; <b>null</b> if no data type is associated with this enumeration data.
        /// </value>
        [Description("The associated enumeration data type.")]
        [DisplayName("Data Type")]
        [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
        [PropertyBehavior(true)]
        public new EnumerationDataType? DataType
        {
            // The cast assumes the base data type is an EnumerationDataType, which
            // TryCheckDataType requires; any other type in the base would make this getter throw
            // InvalidCastException.
            get => (EnumerationDataType?) base.DataType;
            set => base.DataType = value;
        }

        /// <summary>
        /// The current value, as a <b>Decimal</b> number.
        /// </summary>
        /// <value>
        /// The current value.
        /// </value>
        /// <remarks>
        /// This property is not shown in the Visual Studio IDE.
        /// </remarks>
        [DefaultValue(typeof(decimal), "0")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(true)]
        [ValueLimits(long.MinValue, long.MaxValue)]
        public decimal DecimalValue
        {
            get => Value;
            [Throws(typeof (ArgumentOutOfRangeException))]
            set
            {
                // This only checks that the value fits a long. Negative values in that range still
                // pass this check and are then rejected by the Value setter with the same
                // exception type.
                Always.Requires<ArgumentOutOfRangeException>((value >= long.MinValue) && (value <= long.MaxValue),
                    nameof(value));
                // The cast truncates toward zero, so 3.7 is stored as 3 and 0.9 as 0.
                Value = (long) value;
            }
        }

        /// <summary>
        /// The current value, as an <b>Int32</b> number.
        /// </summary>
        /// <value>
        /// The current value.
        /// </value>
        /// <remarks>
        /// This property is not shown in the Visual Studio IDE.
        /// </remarks>
        [DefaultValue(0)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(true)]
        public int Int32Value
        {
            get
            {
                // Value is never negative, so only values above int.MaxValue fail this check; for
                // example, 2147483648 throws here instead of wrapping to a negative int.
                Always.RequiresState((Value >= int.MinValue) && (Value <= int.MaxValue));
                return (int) Value;
            }
            // Negative ints pass the implicit widening and are then rejected by the Value setter.
            set => Value = value;
        }

        /// <summary>
        /// The current unsigned enumeration data value.
        /// </summary>
        /// <value>
        /// Unsigned value.
        /// </value>
        [DefaultValue(0L)]
        [Description("The current enumeration value.")]
        [DisplayName("Value")]
        [PropertyBehavior(true)]
        [ValueLimits(0, long.MaxValue)]
        public long Value
        {
            get => _value;
            [Throws(typeof (ArgumentOutOfRangeException))]
            set
            {
                // This is the single gate that keeps the stored value non-negative for all setters
                // and the checked constructors.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                _value = value;
            }
        }

        /// <summary>
        /// The display name of the current value.
        /// </summary>
        /// <value>
        /// Display name; or empty string, if the data type is not associated.
        /// </value>
        [DefaultValue("")]
        [Description("The display name of the current value.")]
        [DisplayName("Value Display Name")]
        public string ValueDisplayName => EnumerationMember?.DisplayName ?? string.Empty;

        /// <summary>
        /// The name of the current value.
        /// </summary>
        /// <value>
        /// Name; or empty string, if the data type is not associated.
        /// </value>
        [DefaultValue("")]
        [Description("The name of the current value.")]
        [DisplayName("Value Name")]
        public string ValueName => EnumerationMember?.Name ?? string.Empty;

        #endregion

        #region Public methods

        /// <summary>
        /// The equality test.
        /// </summary>
        public override bool Equals(object? obj)
        {
            // The null and same-reference checks return early, before the type test and the field
            // comparison in the private Equals.
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return (obj is EnumerationData enumerationData) && Equals(enumerationData);
        }

        /// <summary>
        /// Returns a bit array corresponding to the enumeration value of this enumeration data object.
        /// </summary>
        /// <param name="bitCount">
        /// The count of bits to be stored to the <see cref="BitArray"/> object that will be returned.
        /// </param>
        /// <returns>
        /// A BitArray object.
        /// </returns>
        [Throws(typeof (ArgumentOutOfRangeException))]
        public BitArray GetBitArray([ValueLimits(0, int.MaxValue)] int bitCount)
        {
            Always.Requires<ArgumentOutOfRangeException>(bitCount >= 0, nameof(bitCount));

            // BitConverter yields 8 bytes in machine byte order; on a little-endian machine, bit 0
            // is the least significant bit. Setting Length truncates the array or pads it with
            // false. For Value 5 and bitCount 3, the bits are true, false, true; with bitCount 70,
            // bits 64 to 69 are false.
            var bitArray = new BitArray(BitConverter.GetBytes(Value))
                { Length = bitCount };
            return bitArray;
        }

        /// <summary>
        /// The hash function.
        /// </summary>
        public override int GetHashCode() =>
            (base.GetHashCode() * 397) ^ Value.GetHashCode();

        /// <summary>
        /// Attempts to validate a data object instance, as if it was created from data type description.
        /// </summary>
        /// <returns>
        /// An exception object, if the validation fails; <b>null</b> otherwise.
        /// </returns>
        public override Exception? TryValidate()
        {
            Exception? exception = base.TryValidate();
            if (exception != null)
            {
                return exception;
            }

            EnumerationDataType? enumerationDataType = DataType;
            if (enumerationDataType == null)
            {
                return null;
            }

            // A negative size means the size is not known, so the range check is skipped and the
            // value is accepted.
            int sizeInBits = enumerationDataType.SizeInBits;
            // Do not validate if the size is indeterminate here
            if (sizeInBits < 0)
            {
                return null;
            }
            // Any non-negative value fits when the size covers the whole representable range
            if ((sizeInBits >= MaximumSizeInBits) || (Value < (1L << sizeInBits)))
            {
                return null;
            }
            // The data type is formatted through its own ToString for the message, and the current
            // culture is used.
            return new CustomException(string.Format(CultureInfo.CurrentCulture,
                    // {0} = value, {1} = data type
                    "The enumeration data value ({0}) exceeds the limits given by its data type, \"{1}\".", Value, DataType)).
                SetErrorId("BriviNex.{A4ED6199}");
        }

        #endregion

        #region ICloneable members

        /// <summary>
        /// Creates a copy of this object instance.
        /// </summary>
        /// <returns>
        /// A copy of this object instance.
        /// </returns>
        public override object Clone() => DeepClone();

        // GetObjectData
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The SerializationInfo to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue("Value", Value);
        }

        #endregion

        #region _EnumerationData members

        /// <summary>
        /// Returns a string describing this object instance suitable for user display.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EnumerationData.DisplayString => ToString();

        /// <summary>
        /// A null format from COM is mapped to an empty string before formatting.
        /// </summary>
        string _EnumerationData.ToString(string? format) => ToString(format ?? "");

        /// <summary>
        /// Each conversion goes through the base class's explicit _GenericData implementation, so
        /// all callers share the same conversion logic.
        /// </summary>
        EnumerationData _EnumerationData.AsEnumerationData() => ((_GenericData) this).AsEnumerationData();

        OpaqueData _EnumerationData.AsOpaqueData() => ((_GenericData) this).AsOpaqueData();

        PrimitiveData _EnumerationData.AsPrimitiveData() => ((_GenericData) this).AsPrimitiveData();

        SequenceData _EnumerationData.AsSequenceData() => ((_GenericData) this).AsSequenceData();

        StructuredData _EnumerationData.AsStructuredData() => ((_GenericData) this).AsStructuredData();

        UnionData _EnumerationData.AsUnionData() => ((_GenericData) this).AsUnionData();

        Type _EnumerationData.GetType() => GetType();

        #endregion

        #region Protected methods

        /// <summary>
        /// Reads this complex type from <see cref="XmlReader"/>
        /// </summary>
        /// <param name="reader">
        /// The <see cref="XmlReader"/> to read from.
        /// </param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base element must be read first, then DataType and then Value, because this
            // order mirrors WriteXmlElement. When the Value element is absent, the value defaults
            // to 0.
            base.ReadXmlElement(reader);
            DataType = reader.DeserializeIfPresent<EnumerationDataType>("DataType", XmlNs);
            Value = reader.ReadElementContentAsLongWithDefault("Value", XmlNs, 0);
        }

        /// <summary>
        /// Returns a string describing this object instance suitable for user display.
        /// </summary>
        /// <param name="format">
        /// Format specification; "V" means multi-line format.
        /// </param>
        /// <param name="formatProvider">
        /// Format provider; unused in this class.
        /// </param>
        public override string ToString(string? format, IFormatProvider? formatProvider)
        {
            // Formatting enumeration value index
            string enumerationValueString = string.Empty;
            // The name suffix is added only when a data type is associated. If the value matches
            // no member, both names are empty, which leaves a single trailing space.
            if (DataType != null)
            {
                // Value
                string displayName = ValueDisplayName;
                enumerationValueString = displayName.IsEmpty()
                    ? $" {ValueName}"
                    : $" {displayName} [{ValueName}]";
            }
            string result = base.ToString(format, formatProvider) + $"enumeration; {Value}{enumerationValueString}";
            // The "V" format adds a trailing newline; any other format, including null, returns a
            // single line.
            if (format == "V")
            {
                result += Environment.NewLine;
            }
            return result;
        }

        /// <summary>
        /// Tries to check the specified data type argument, if it is compatible.
        /// </summary>
        /// <param name="dataType">
        /// Data type that should be checked.
        /// </param>
        /// <returns>
        /// An exception object, if the check fails; <b>null</b> otherwise.
        /// </returns>
        [MustUseReturnValue]
        [ThrowsNothing]
        protected override ArgumentException? TryCheckDataType(DataType? dataType)
        {
            ArgumentException? result = base.TryCheckDataType(dataType);
            if (result != null)
            {
                return result;
            }
            // A null data type is accepted; only a non-null type that is not an enumeration type
            // is refused.
            if ((dataType != null) && !(dataType is EnumerationDataType))
            {
                return new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                        // {0} = input data type, {1} = object type
                        "The data type \"{0}\" is not compatible with {1}.", dataType.GetType(), GetType().Name),
                    nameof(dataType)).
                    SetErrorId("BriviNex.{EB53FEF0}");
            }
            return null;
        }

        /// <summary>
        /// Writes this complex type to <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">
        /// <see cref="XmlWriter"/> to write to.
        /// </param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The write order of base, DataType and Value must match the order that ReadXmlElement
            // consumes. DataType is omitted when it is null.
            base.WriteXmlElement(writer);
            writer.SerializeIfNotNull("DataType", XmlNs, DataType);
            writer.WriteElementStringAsLongWithDefault("Value", XmlNs, Value, 0);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// The associated enumeration member, unless this value corresponds to unknown value.
        /// </summary>
        /// <value>
        /// <see cref="EnumerationMember"/> instance; <b>null</b> if this is an unknown value or if <see cref="DataType"/> is not associated.
        /// </value>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EnumerationMember? EnumerationMember => DataType?.FindByValue(Value);

        #endregion

        #region Private XML serialization helpers

        /// <summary>
        /// Returns the XML namespace for this data contract in this assembly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => this.DataContractStaticNamespace();

        #endregion

        #region Helper methods

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        private EnumerationData DeepClone() => new EnumerationData(this);

        /// <summary>
        /// The equality test.
        /// </summary>
        /// <param name="other">
        /// Other object to compare with; can be <b>null</b>.
        /// </param>
        private bool Equals([NotNull] EnumerationData other) =>
            base.Equals(other)
            && ((Value == other.Value)
                || false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(Value)));

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
