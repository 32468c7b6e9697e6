using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// Represents a data of primitive data type.
    /// </summary>
    // ReSharper disable once PossibleInterfaceMemberAmbiguity
    [CLSCompliant(true)]
    [Serializable]
    [Description("A data of primitive data type.")]
    [DisplayName("Primitive Data")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("8AEDDB77-4452-4B73-AD29-3FCC5266B7BD")]
    [ComDefaultInterface(typeof(ComTypes._PrimitiveData))]
    [TypeDescriptionProvider(typeof(TypeDescriptionProvider<PrimitiveData, PrimitiveDataTypeDescriptor>))]
    [Instances("BriviNex.BaseLibFactory.DataTypeModel.PrimitiveDataInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class PrimitiveData : GenericData, ComTypes._PrimitiveData
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveData"/> class.
        /// </summary>
        public PrimitiveData()
            : this((object) null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveData"/> class.
        /// </summary>
        /// <param name="value">The associated value.</param>
        public PrimitiveData([CanBeNull] object value)
            : this(null, value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveData"/> class.
        /// </summary>
        /// <param name="primitiveData">The primitive data to copy settings from.</param>
        public PrimitiveData([NotNull] PrimitiveData primitiveData)
            : base(Always.PassThroughNonNull(primitiveData, nameof(primitiveData)))
        {
            // The copy constructor takes the data type through the base constructor and the value
            // through WeakClone.
            Value = ObjectUtilities.WeakClone(primitiveData.Value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveData"/> class.
        /// </summary>
        /// <param name="dataType">The primitive data type.</param>
        /// <param name="value">The associated value.</param>
        public PrimitiveData([CanBeNull] PrimitiveDataType dataType, [CanBeNull] object value)
            : base(dataType)
        {
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveData"/> class.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        private PrimitiveData([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // This is the binary deserialization constructor. The key read here must stay the same
            // as the key written in GetObjectData, or round trips lose the value.
            Value = info.GetRoundtripObject(nameof(Value));
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Compares two <see cref="PrimitiveData"/> objects.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>true if the objects have the same data type and value; otherwise, false.</returns>
        // ReSharper disable once InconsistentNaming
        public static bool operator ==([CanBeNull] PrimitiveData left, [CanBeNull] PrimitiveData right)
        {
            // The static object.Equals handles null operands and reference identity before
            // reaching the override.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two <see cref="PrimitiveData"/> objects.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>false if the objects have the same data type and value; otherwise, true.</returns>
        // ReSharper disable once InconsistentNaming
        public static bool operator !=([CanBeNull] PrimitiveData left, [CanBeNull] PrimitiveData right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the associated primitive data type.
        /// </summary>
        [Description("The associated primitive data type.")]
        [DisplayName("Data Type")]
        [PropertyBehavior(true)]
        [DefaultValue(null)]
        [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
        public new PrimitiveDataType DataType
        {
            // The cast relies on TryCheckDataType accepting only null or a PrimitiveDataType. A
            // null base type yields null here.
            get => (PrimitiveDataType) base.DataType;
            set => base.DataType = value;
        }

        /// <summary>
        /// Gets or sets the current primitive value.
        /// </summary>
        [Description("The current primitive value.")]
        [DisplayName("Value")]
        [PropertyBehavior(true)]
        [DefaultValue(null)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public object Value { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether this instance and another <see cref="PrimitiveData"/> specify the same primitive value.
        /// </summary>
        /// <param name="obj">The <see cref="PrimitiveData"/> to compare to this instance.</param>
        /// <returns><see langword="true"/> if the two instances represent the same value; otherwise, <see langword="false"/>.</returns>
        public override bool Equals(object? obj)
        {
            // This returns false for null before the reference check. Any type other than
            // PrimitiveData also returns false.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return obj is PrimitiveData primitiveData && Equals(primitiveData);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>The hash code for this instance.</returns>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            // This is nullable int arithmetic, and `*` binds tighter than `^`. If Value is null,
            // the whole expression is null, so `?? 0` makes the hash 0 and drops the base hash.
            // Example: a base hash of 5 and a value hash of 2 give 5*397 = 1985, and 1985 ^ 2 =
            // 1987.
            hashCode = (hashCode * 397 ^ Value?.ValueHashCode()) ?? 0;
            return hashCode;
        }

        /// <summary>
        /// Sets the current primitive value.
        /// </summary>
        /// <param name="value">The value to set.</param>
        [Browsable(false)]
        [Description("Sets the current primitive value.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void SetValue([CanBeNull] object value)
        {
            Value = value;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Creates a deep clone.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public override object Clone()
        {
            // The object-typed Clone returns the same copy DeepClone makes.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The key nameof(Value) is read back by the private serialization constructor. Rename
            // both together.
            info.AddRoundtripValue(nameof(Value), Value);
        }
        #endregion

        #region Explicit ComTypes._PrimitiveData implementation

        /// <summary>
        /// DisplayString gives COM clients the same text as ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._PrimitiveData.DisplayString => ToString();

        /// <summary>
        /// The cast to the base COM interface reaches its explicit implementation. This interface
        /// then reuses that conversion rather than repeating it.
        /// </summary>
        EnumerationData ComTypes._PrimitiveData.AsEnumerationData() { return ((ComTypes._GenericData)this).AsEnumerationData(); }

        OpaqueData ComTypes._PrimitiveData.AsOpaqueData() { return ((ComTypes._GenericData)this).AsOpaqueData(); }

        PrimitiveData ComTypes._PrimitiveData.AsPrimitiveData() { return ((ComTypes._GenericData)this).AsPrimitiveData(); }

        SequenceData ComTypes._PrimitiveData.AsSequenceData() { return ((ComTypes._GenericData)this).AsSequenceData(); }

        StructuredData ComTypes._PrimitiveData.AsStructuredData() { return ((ComTypes._GenericData)this).AsStructuredData(); }

        UnionData ComTypes._PrimitiveData.AsUnionData() { return ((ComTypes._GenericData)this).AsUnionData(); }

        /// <summary>
        /// A null format from COM is replaced by an empty string before formatting.
        /// </summary>
        string ComTypes._PrimitiveData.ToString(string format) { return this.ToString(format ?? ""); }

        #endregion

        #region Protected methods

        /// <summary>Reads XML into this instance.</summary>
        /// <param name="reader">The XML reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Reads must happen in the same order WriteXmlElement writes: base content, then
            // DataType, then Value. The reader moves forward only.
            base.ReadXmlElement(reader);
            DataType = reader.DeserializeIfPresent<PrimitiveDataType>(nameof(DataType), XmlNs);
            Value = reader.PolymorphicDeserialize<object>(nameof(Value), XmlNs);
        }

        /// <summary>Returns a <see cref="string"/> representation of this object.</summary>
        /// <param name="format">The format to use.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>The string representation.</returns>
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            // Only the exact, case-sensitive format "V" turns on verbose output.
            bool verbose = (format == "V");

            string valueAsString;
            
                switch (Value)
                    {
                        // Chars and strings are quoted so their type shows in the text. For
                        // example, 'a' and "a" are told apart here, while the number 1 prints
                        // bare.
                        case char ch:
                        valueAsString = "'" + ch + "'";
                            break;
                        case string str:
                        valueAsString = "\"" + str + "\"";
                            break;
                    default:
                        // A null Value leaves valueAsString null, which string.Format prints as
                        // empty.
                        valueAsString = Value?.ToString();
                            break;
                    }

            Type? valueType = Value?.GetType();
            // Verbose output shows the full type name, for example System.Int32. Otherwise it
            // shows the short name, Int32.
            string valueTypeName = verbose ? valueType?.ToString() : valueType?.Name;

            // The doubled braces are literal. A value of 42 adds "primitive; 42 {Int32}" after the
            // base text.
            string result = base.ToString(format, formatProvider) +
                string.Format(formatProvider, "primitive; {0} {{{1}}}", valueAsString, valueTypeName);
            // Verbose output ends with a line break.
            return verbose ? result + Environment.NewLine : result;
        }

        /// <summary>
        /// <see cref="GenericData.TryCheckDataType"/>
        /// </summary>
        [MustUseReturnValue]
        [ThrowsNothing]
        protected override ArgumentException? TryCheckDataType(DataType? dataType)
        {
            // Base validation runs first, and its error takes precedence over the primitive-type
            // check.
            var baseResult = base.TryCheckDataType(dataType);
            if (baseResult != null)
                return baseResult;
            // We accept null dataType
            if ((dataType is not null) && dataType is not PrimitiveDataType)
                return new ArgumentException($@"The data type ""{dataType.GetType()}"" is not compatible with {GetType().Name}.", nameof(dataType))
                    .SetErrorId("BriviNex.{7599AA85}");
            return null;
        }

        /// <summary>Writes this instance to an XML writer.</summary>
        /// <param name="writer">The XML writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The element order here is mirrored by ReadXmlElement. Changing one without the other
            // breaks reading.
            base.WriteXmlElement(writer);
            // DataType is optional in the XML, while Value is always written, even when null.
            writer.SerializeIfNotNull(nameof(DataType), XmlNs, DataType);
            writer.PolymorphicSerialize(nameof(Value), XmlNs, Value);
        }
        #endregion

        #region Private properties
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<PrimitiveData>(this);
        #endregion

        #region Private methods

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>The created copy.</returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        private PrimitiveData DeepClone()
        {
            // Deep cloning goes through the copy constructor, so copy logic lives in one place.
            return new(this);
        }

        /// <summary>
        /// Determines whether this instance and another <see cref="PrimitiveData"/> specify the same primitive value.
        /// </summary>
        /// <param name="other">A <see cref="PrimitiveData"/> instance to compare to this instance.</param>
        /// <returns><see langword="true"/> if the two instances represent the same value; otherwise, <see langword="false"/>.</returns>
        private bool Equals([NotNull] PrimitiveData other)
        {
            // The base comparison runs first, so a mismatch it finds ends the check before Value
            // is looked at.
            if (!base.Equals(other))
                return false;
            // XmlElement values are compared by their OuterXml text, so two separately parsed but
            // identical elements count as equal. If only this side holds an XmlElement, the check
            // falls through to ValueEquals.
            if (Value is XmlElement valueXmlElement)
            {
                if (other.Value is XmlElement otherValueXmlElement)
                    return (valueXmlElement.OuterXml == otherValueXmlElement.OuterXml) ||
                        false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "Value");
            }
            // A false result is annotated with the member name "Value", matching the XmlElement
            // branch above.
            return
                (ObjectUtilities.ValueEquals(Value, other.Value) ||
                    false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "Value"));
        }

        #endregion

        #region Explicit ComTypes._PrimitiveData.GetType implementation

        // ReSharper disable once InconsistentNaming
        Type ComTypes._PrimitiveData.GetType() { return GetType(); }

        #endregion
    }
}
