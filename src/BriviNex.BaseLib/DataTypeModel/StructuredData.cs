using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// A data of structured data type.
    /// </summary>
    /// <remarks><para><b>Important:</b> equality of strongly-typed values is <i>not</i> implemented via <c>==</c>,
    /// as that is a reference equality in .NET. When using strongly-typed values, use the <c>Equals</c> method
    /// for equality testing.</para>
    /// <para><b>Note:</b> there are two different string representations of structured data. One of them, via the
    /// <see cref="GenericData.ToString(string,System.IFormatProvider)">GenericData.ToString</see> method operating on
    /// the entire value, is used for scalar representation (for example in OPC-DA, where all data are represented
    /// using scalar data represented as simple strings).
    /// On the other hand, there is a structured string representation, present in the
    /// <see cref="StructuredData.FieldData">StructuredData.FieldData</see> and other properties/parameters of the
    /// <see cref="FieldDataDictionary">FieldDataDictionary</see> type.</para></remarks>
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ComTypes._StructuredData))]
    [Description("A data of structured data type.")]
    [DisplayName("Structured Data")]
    [Guid("5A3B8C46-10C5-49EE-92D0-406302C7212A")]
    [Instances("BriviNex.BaseLibFactory.DataTypeModel.StructuredDataInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeDescriptionProvider(typeof(TypeDescriptionProvider<StructuredData, Internal.StructuredDataTypeDescriptor>))]
    public sealed class StructuredData : GenericData, ComTypes._StructuredData, INonNullEnumerable<KeyValuePair<string, GenericData>>
    {
        // --------------------------------------------------------------------
        // Data members
        // --------------------------------------------------------------------

        /// <summary>
        /// The underlying field data, keyed by field name.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsCanBeNull, NotNull]
        private FieldDataDictionary _fieldData;

        // --------------------------------------------------------------------
        // Construction and destruction
        // --------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        /// <remarks><b>Note:</b> it would be best to make this constructor private. However, the
        /// <see cref="StructuredData">StructuredData</see> class needs to be instantiable by .NET serialization
        /// using the standard methods. Classes that are serializable by those methods utilize the default constructor,
        /// which must be public. This class provides a <see cref="GetObjectData">GetObjectData</see> method that
        /// stores data to the <see cref="SerializationInfo">SerializationInfo</see> object, and a serialization
        /// constructor that is able to read them from that object.</remarks>
        public StructuredData()
            : this(null, new FieldDataDictionary())
        {
        }

        /// <summary>
        /// Initializes a new instance of this type with the specified field data.
        /// </summary>
        /// <param name="fieldData">The field data dictionary (treated as read-only).</param>
        public StructuredData([ElementsCanBeNull][NotNull]FieldDataDictionary fieldData)
            : this(null, fieldData.PassThroughNonNull("fieldData"))
        {
        }

        /// <summary>
        /// Initializes a new instance of this type that is a deep copy of the specified instance.
        /// </summary>
        /// <param name="structuredData">The instance to copy from.</param>
        public StructuredData([NotNull]StructuredData structuredData)
            : base(structuredData.PassThroughNonNull("structuredData"))
        {
            _fieldData = new FieldDataDictionary();
            foreach (KeyValuePair<string, GenericData> keyValuePair in structuredData.FieldData)
            {
                // Each value is cloned so the copy shares no mutable field data with the source; a
                // null field value stays null through the ?. instead of throwing.
                _fieldData.AddNew(keyValuePair.Key, keyValuePair.Value?.TypedClone());
            }
        }

        /// <summary>
        /// Initializes a new instance of this type with no fields defined.
        /// </summary>
        /// <param name="dataType">The associated structured data type.</param>
        public StructuredData([CanBeNull]StructuredDataType dataType)
            : this(dataType, new FieldDataDictionary())
        {
        }

        /// <summary>
        /// Initializes a new instance of this type with the specified field data, that is associated with a
        /// structured data type.
        /// </summary>
        /// <param name="dataType">The associated structured data type.</param>
        /// <param name="fieldData">The field data dictionary (treated as read-only).</param>
        public StructuredData([CanBeNull]StructuredDataType dataType,
            [ElementsCanBeNull][NotNull]FieldDataDictionary fieldData)
            : this(dataType, fieldData.PassThroughNonNull("fieldData") as IEnumerable<KeyValuePair<string, GenericData>>)
        {
        }

        /// <summary>
        /// Initializes a new object of this type with the specified field data represented by a collection of
        /// key-value pairs.
        /// </summary>
        /// <param name="dataType">The associated structured data type.</param>
        /// <param name="fieldDataPairs">The field data represented by a collection of key-value pairs. The key is
        /// the name of the entry, <c>value</c> is the data.</param>
        /// <exception cref="ArgumentException"><paramref name="fieldDataPairs"/> contains duplicate key(s).</exception>
        public StructuredData([CanBeNull]StructuredDataType dataType,
            [NotNull]IEnumerable<KeyValuePair<string, GenericData>> fieldDataPairs)
            : base(dataType)
        {
            // ReSharper disable once PossibleMultipleEnumeration
            fieldDataPairs.RequiresNotNull(nameof(fieldDataPairs));

            // The pairs are enumerated only once, here, so a single-pass sequence is enough.
            _fieldData = new FieldDataDictionary();
            foreach (KeyValuePair<string, GenericData> keyValuePair in fieldDataPairs)
            {
                // Values are stored as given, not cloned, so the caller and this instance share
                // the same field data objects. A duplicate key in the sequence makes the
                // constructor throw ArgumentException.
                _fieldData.AddNew(keyValuePair.Key, keyValuePair.Value);
            }
        }

        /// <summary>
        /// Initializes a new instance of this type with serialized data, obtained via the
        /// <see cref="StructuredData.GetObjectData">GetObjectData</see> method.
        /// </summary>
        /// <param name="info">The SerializationInfo object that prescribes how to serialize the entire object.</param>
        /// <param name="context">The StreamingContext object that contains serialization context.</param>
        /// <remarks><b>Note:</b> this serialization constructor is normally invoked automatically. It is covered by
        /// the <see cref="StructuredData.GetObjectData">GetObjectData</see> method.</remarks>
        private StructuredData([NotNull]SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key "FieldData" must match the name written in GetObjectData. If either side is
            // renamed, previously serialized streams can no longer be read.
            _fieldData = info.GetObjectNotNull<FieldDataDictionary>("FieldData");
        }

        // --------------------------------------------------------------------

        /// <summary>
        /// Determines whether two specified instances of <see cref="StructuredData">StructuredData</see> are equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>True if the arguments are equal; otherwise, false.</returns>
        public static bool operator ==([CanBeNull]StructuredData left, [CanBeNull]StructuredData right)
        {
            // The static object.Equals is used instead of == so the operator does not call itself.
            // It returns true for two nulls and false for one null, and otherwise dispatches to
            // the virtual Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="StructuredData">StructuredData</see> are not
        /// equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>True if the arguments are not equal; otherwise, false.</returns>
        public static bool operator !=([CanBeNull]StructuredData left, [CanBeNull]StructuredData right)
        {
            // Defined as the exact negation of operator == so the two can never disagree.
            return !Equals(left, right);
        }

        // --------------------------------------------------------------------

        /// <summary>
        /// The associated structured data type.
        /// </summary>
        /// <exception cref="ArgumentException">
        /// <b>value</b> is not <see langword="null"/> and not of type
        /// <see cref="StructuredDataType">StructuredDataType</see>"/>.</exception>
        /// <seealso cref="GenericData.DataType">GenericData.DataType</seealso>
        /// <seealso cref="StringData.DataType">StringData.DataType</seealso>
        [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
        [DefaultValue(null)]
        [Description("The associated structured data type.")]
        [DisplayName("Data Type")]
        [PropertyBehavior(true)]
        public new StructuredDataType DataType
        {
            // The cast relies on TryCheckDataType rejecting any type that is not a
            // StructuredDataType. A null type passes through the cast as null.
            get { return (StructuredDataType) base.DataType; }
            set { base.DataType = value; }
        }

        /// <summary>
        /// Dictionary of field data values, keyed by the field name.
        /// </summary>
        [Description("Dictionary of field data values, keyed by the field name.")]
        [DisplayName("Field Data")]
        [ElementsCanBeNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public FieldDataDictionary FieldData
        {
            get { return _fieldData; }
            set
            {
                value.RequiresNotNull(nameof(value));

                // The given dictionary is kept by reference, not copied, so later changes made by
                // the caller are visible here.
                _fieldData = value;
            }
        }

        // --------------------------------------------------------------------

        /// <summary>
        /// Adds a new field data.
        /// </summary>
        /// <param name="fieldName">The name of the field.</param>
        /// <param name="genericData">The generic data.</param>
        public void Add([NotNull]string fieldName, [NotNull]GenericData genericData)
        {
            fieldName.RequiresNotNull(nameof(fieldName));
            genericData.RequiresNotNull(nameof(genericData));

            _fieldData.Add(fieldName, genericData);
        }

        /// <summary>
        /// Determines whether this value and the specified value are equal.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>True if both are null or both objects are of the same type and represent the same value;
        /// otherwise false.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as StructuredData;
            // This != is the overloaded operator, which goes through object.Equals. With a
            // non-null left side it reaches the virtual Equals again, not the private overload.
            return other != null && Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures.</returns>
        public override int GetHashCode()
        {
            // Equal instances must hash equally. Keys and values each contribute a hash of their
            // elements, and the base part is multiplied by 397 to spread it before the XOR.
            return base.GetHashCode()*397 ^
                   _fieldData.Keys.HashCodeOfElements() ^
                   _fieldData.Values.HashCodeOfElements();
        }

        /// <summary>
        /// Removes a field data.
        /// </summary>
        /// <param name="fieldName">The name of the field.</param>
        public void Remove([NotNull]string fieldName)
        {
            fieldName.RequiresNotNull(nameof(fieldName));

            _fieldData.Remove(fieldName);
        }

        // --------------------------------------------------------------------

        /// <summary>
        /// Determines whether the current value is valid, and if not, returns the validation exception (instead of
        /// throwing it).
        /// </summary>
        /// <returns>If the current value is valid, null is returned. Otherwise the validation exception is returned.
        /// </returns>
        public override Exception TryValidate()
        {
            Exception e = base.TryValidate();
            if (e != null)
            {
                return e;
            }

            // Without an associated type there are no field definitions, so only the base
            // validation and nothing else applies.
            if (DataType == null)
            {
                return null;
            }

            // Find out whether a mandatory, non-length field lacks its data.
            string fieldName = DataType.DataFields
                .FirstOrDefault(field => !field.IsOptional && !field.IsLength && !FieldData.ContainsKey(field.Name))
                ?.Name;
            if (fieldName != null)
            {
                return new CustomException(
                        $"Field data is missing for mandatory, non-length field \"{fieldName}\" in structured data of data type \"{DataType}\".")
                    .SetErrorId("BriviNex.{A98CDD55}");
            }

            // If there exist field data that do not validate, return the exception.
            return FieldData.Values.Select(data => data?.TryValidate()).FirstOrDefault(exception => exception != null);
        }

        // --------------------------------------------------------------------
        // ICloneable interface implementation
        // --------------------------------------------------------------------

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Clone always gives a deep copy, so no field value is shared between the original and
            // the clone.
            return DeepClone();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="System.Collections.IEnumerator">IEnumerator</see> object that can be used to
        /// iterate through the collection.</returns>
        public IEnumerator<KeyValuePair<string, GenericData>> GetEnumerator()
        {
            return _fieldData.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="System.Collections.IEnumerator">IEnumerator</see> object that can be used to
        /// iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_fieldData).GetEnumerator();
        }

        // --------------------------------------------------------------------
        // ISerializable Members
        // --------------------------------------------------------------------

        /// <summary>
        /// Populates a <see cref="SerializationInfo">SerializationInfo</see> object with the data needed to
        /// serialize the instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo">SerializationInfo</see> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        /// <remarks><para>Serialization mechanism remembers and utilizes non-default constructor
        /// <see cref="StructuredData.StructuredData(System.Runtime.Serialization.SerializationInfo,System.Runtime.Serialization.StreamingContext)">
        /// StructuredData(SerializationInfo, StreamingContext)</see> to perform the deserialization.</para></remarks>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is null.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.RequiresNotNull(nameof(info));

            base.GetObjectData(info, context);
            // The key "FieldData" is read back by the serialization constructor and must stay in
            // step with it.
            info.AddValue("FieldData", FieldData);
        }

        // --------------------------------------------------------------------
        // IComTypes_XxxData Members (documented in the interface)
        // --------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._StructuredData.DisplayString
        {
            // COM display text is the scalar string form, not the verbose "V" listing.
            get { return ToString(); }
        }

        EnumerationData ComTypes._StructuredData.AsEnumerationData()
        {
            // The As... members forward to the _GenericData implementation of the base, so both
            // COM interfaces return identical results.
            return ((ComTypes._GenericData)this).AsEnumerationData();
        }

        OpaqueData ComTypes._StructuredData.AsOpaqueData()
        {
            return ((ComTypes._GenericData)this).AsOpaqueData();
        }

        PrimitiveData ComTypes._StructuredData.AsPrimitiveData()
        {
            return ((ComTypes._GenericData)this).AsPrimitiveData();
        }

        SequenceData ComTypes._StructuredData.AsSequenceData()
        {
            return ((ComTypes._GenericData)this).AsSequenceData();
        }

        StructuredData ComTypes._StructuredData.AsStructuredData()
        {
            return ((ComTypes._GenericData)this).AsStructuredData();
        }

        UnionData ComTypes._StructuredData.AsUnionData()
        {
            return ((ComTypes._GenericData)this).AsUnionData();
        }

        string ComTypes._StructuredData.ToString(string format)
        {
            // COM callers may pass null; it is mapped to the empty format, which gives the scalar
            // form.
            return this.ToString(format ?? "");
        }

        void ComTypes._StructuredData.Add(string fieldName, object genericData)
        {
            genericData.RequiresNotNull(nameof(genericData));

            // The cast throws InvalidCastException when the COM caller passes an object that is
            // not GenericData. A null name is mapped to an empty string so that Add's null check
            // does not reject it.
            Add(fieldName ?? "", (GenericData) genericData);
        }

        void ComTypes._StructuredData.Remove(string fieldName)
        {
            // A null name from COM is mapped to an empty string before the managed Remove runs its
            // null check.
            Remove(fieldName ?? "");
        }

        // ====================================================================
        // Bodies of particular methods for this type
        // ====================================================================

        /// <summary>
        /// Reads specific properties from the current element of the specific <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader">The specific XmlReader to read from.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // The data type is read before the field data, in the same order WriteXmlElement
            // writes them. The reader is sequential, so this order must match. DataType is
            // optional in the XML, while FieldData is required.
            DataType = reader.DeserializeIfPresent<StructuredDataType>("DataType", XmlNs);
            FieldData = reader.DeserializeNotNull<FieldDataDictionary>("FieldData", XmlNs);
        }

        /// <summary>
        /// Converts this object to its string representation.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>The string representation.</returns>
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            // Any format other than "V" yields only the scalar form, which is the base text
            // followed by "structured".
            string result = base.ToString(format, formatProvider) + "structured";

            if (format == "V")
            {
                var resultBuilder = new StringBuilder();
                resultBuilder.AppendLine(result);

                // Fields are sorted by name so the verbose text does not depend on the
                // dictionary's internal order.
                var keyValuePairs = FieldData.OrderBy(pair => pair.Key);
                foreach (KeyValuePair<string, GenericData> keyValuePair in keyValuePairs)
                {
                    string name = keyValuePair.Key;

                    DataField dataField = GetDataField(name);
                    string displayName = name;
                    if (dataField != null)
                    {
                        // A field named "temp" whose DataField has display name "Temperature"
                        // prints as "Temperature [temp]". With an empty display name, or no
                        // matching field in the type, it prints as "temp".
                        displayName = dataField.DisplayName.IsEmpty() ? name : dataField.DisplayName + " [" + name + "]";
                    }
                    // Nested values are formatted in the same verbose "V" form and indented
                    // beneath their field line. A null value prints as an empty right-hand side.
                    resultBuilder.AppendFormat(formatProvider, "  {0} = {1}", displayName,
                        keyValuePair.Value?.ToString("V", formatProvider).IndentLines(2, 1, true) ?? Environment.NewLine);
                }
                return resultBuilder.ToString();
            }

            return result;
        }

        /// <summary>
        /// Checks whether the specified data type is consistent with the current type of data, without throwing
        /// any exceptions.
        /// </summary>
        /// <param name="dataType">The data type to check.</param>
        /// <returns>Null if the specified data type is consistent with the current type; otherwise, the exception
        /// describing the inconsistency.</returns>
        [MustUseReturnValue, ThrowsNothing]
        protected override ArgumentException TryCheckDataType(DataType dataType)
        {
            ArgumentException result = base.TryCheckDataType(dataType);
            if (result != null)
            {
                return result;
            }

            // A null data type is accepted, because structured data may exist without a type
            // description.
            if ((dataType != null) && !(dataType is StructuredDataType))
            {
                return new ArgumentException(
                        $"The data type \"{dataType.GetType()}\" is not compatible with {GetType().Name}.", nameof(dataType))
                    .SetErrorId("BriviNex.{3B56A540}");
            }

            return null;
        }

        /// <summary>
        /// Writes specific properties to the specific <see cref="XmlWriter">XmlWriter</see>.
        /// </summary>
        /// <param name="writer">The specific XmlWriter to write to.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // The data type element is omitted when null, and ReadXmlElement tolerates its
            // absence. FieldData is always written, even when empty.
            writer.SerializeIfNotNull("DataType", XmlNs, DataType);
            writer.Serialize("FieldData", XmlNs, FieldData);
        }

        // ====================================================================
        // Support for this type only
        // ====================================================================

        /// <summary>
        /// The XML namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<StructuredData>(this);

        // --------------------------------------------------------------------

        /// <summary>
        /// Returns a new instance of StructuredData that is a deep copy of this instance.
        /// </summary>
        /// <returns>The new instance of the generic data.</returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        private StructuredData DeepClone()
        {
            // The copy constructor clones every field value, so the result is fully independent of
            // this instance.
            return new StructuredData(this);
        }

        // --------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified StructuredData is equal to this one.
        /// </summary>
        /// <param name="other">The other StructuredData.</param>
        /// <returns>True if the values are equal; otherwise false.</returns>
        private bool Equals([NotNull]StructuredData other)
        {
            // Base members such as the data type are compared first, so two values with equal
            // fields but different types are unequal.
            if (!base.Equals(other))
            {
                return false;
            }

            // On a mismatch, false is still returned. The call records FieldData as the differing
            // member in the equality annotation list, which would be lost if this were written as
            // a plain return.
            return _fieldData.Equals(other._fieldData) ||
                false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(FieldData));
        }

        // --------------------------------------------------------------------

        /// <summary>
        /// Gets the data field specified by its name.
        /// </summary>
        /// <param name="name">The name of the field.</param>
        /// <returns>The data field, if found; otherwise null.</returns>
        [CanBeNull]
        private DataField GetDataField([NotNull]string name)
        {
            StructuredDataType dataType = DataType;
            // Returns null both when there is no data type and when the type defines no field with
            // this name.
            return dataType?.DataFields.Find(name);
        }

        /// <summary>
        /// Defines object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        // ReSharper disable once InconsistentNaming, UnusedMember.Local
        private void ResetFieldData()
        {
            // Found by name through reflection by the component model designer support, together
            // with ShouldSerializeFieldData. It clears the existing dictionary in place instead of
            // replacing it.
            FieldData.Clear();
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns>True if the value differs from its default value and should be serialized, false
        /// otherwise.</returns>
        // ReSharper disable once InconsistentNaming, UnusedMember.Local
        private bool ShouldSerializeFieldData()
        {
            // By the same naming convention, an empty dictionary counts as the default value and
            // is not persisted.
            return FieldData.Count != 0;
        }

        /// <summary>
        /// Exposed on the COM interface because COM clients cannot reach Object.GetType directly.
        /// </summary>
        System.Type ComTypes._StructuredData.GetType()
        {
            return GetType();
        }
    }
}
