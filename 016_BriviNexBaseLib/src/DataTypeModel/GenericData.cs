using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.DataTypeModel.Implementation;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Implementation;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// An abstract generic data.
    /// </summary>
    [Serializable]
    [ComVisible(true), CLSCompliant(true), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_GenericData))]
    [Guid("C69BAEE4-3E48-42E0-B1C4-89B0D762C3DD")]
    [Designable]
    [DisplayName("Generic Data")]
    [Description("An abstract generic data.")]
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    [TypeConverter(typeof(LogicalSorterConverter))]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public abstract class GenericData : Info, _GenericData, IFormattable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericData" /> class.
        /// </summary>
        [ThrowsNothing]
        protected GenericData() : this((DataType)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericData" /> class.
        /// </summary>
        /// <param name="dataType">The associated data type.</param>
        /// <exception cref="System.ArgumentException">The <paramref name="dataType"/> specified is not supported by this type.</exception>
        [Throws(typeof(ArgumentException))]
        protected GenericData([CanBeNull] DataType dataType)
        {
            // The check runs before assignment so an unsupported type never reaches the field;
            // derived classes override TryCheckDataType to reject types, and the base accepts any
            // value including null.
            var exception = TryCheckDataType(dataType);
            if (exception != null)
                throw exception;

            // Assigning through the property repeats the same check, so a type passed here is
            // checked twice before it is stored.
            DataType = dataType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericData" /> class.
        /// </summary>
        /// <param name="genericData">Source object to copy data from.</param>
        /// <exception cref="System.ArgumentException"><paramref name="genericData"/> is invalid.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="genericData"/> is <b>null</b>.</exception>
        [Throws(typeof(ArgumentNullException))]
        protected GenericData([NotNull] GenericData genericData)
        {
            // The data type is shared by reference with the source rather than duplicated, so both
            // instances point at the same DataType object.
            Always.RequiresNotNull(genericData, nameof(genericData));

            // The copy constructor does not call TryCheckDataType, so it relies on the source
            // already holding a type its own class accepted.
            DataType = genericData.DataType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericData"/> class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <b>null</b>.</exception>
        /// <exception cref="SerializationException">An unsupported member encountered in the stream.</exception>
        /// <exception cref="SerializationException">An invalid data member encountered while deserializing.</exception>
        /// <exception cref="InvalidCastException">The data found in the stream cannot be assigned to the desired member.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        [Throws(typeof(SerializationException))]
        protected GenericData(
            [NotNull] SerializationInfo info,
            StreamingContext context
        )
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The field is written directly, bypassing the setter, so a stream can restore a data
            // type that TryCheckDataType would reject; the key must match the one written in
            // GetObjectData.
            _dataType = info.GetObject<DataType>("DataType");
        }

        /// <summary>
        /// Compares a <see cref="GenericData"/> value to a <see cref="GenericData"/> value.
        /// </summary>
        /// <param name="left">Left operand of the comparison.</param>
        /// <param name="right">Right operand of the comparison.</param>
        /// <returns><b>True</b> if the specified values are equal; <b>false</b> otherwise.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] GenericData left, [CanBeNull] GenericData right)
        {
            // Delegates to the static object.Equals, which handles null on either side and then
            // calls the virtual Equals(object), so two nulls compare equal and a null never equals
            // an instance.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares a <see cref="GenericData"/> value to a <see cref="GenericData"/> value.
        /// </summary>
        /// <param name="left">Left operand of the comparison.</param>
        /// <param name="right">Right operand of the comparison.</param>
        /// <returns><b>True</b> if the specified values are not equal; <b>false</b> otherwise.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] GenericData left, [CanBeNull] GenericData right)
        {
            return !Equals(left, right);
        }

        /// <summary>The associated data type of the generic data.</summary>
        /// <value>
        /// The data type; null if the data type information is unknown.
        /// </value>
        /// <remarks>
        /// <para>
        /// When the generic data is used, the exact data type is often unknown. In that case,
        /// this property contains a <b>null</b> value.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentException">Invalid value supplied (from the set part of the property).</exception>
        [DefaultValue(null)]
        [Description("The associated data type of the generic data.")]
        [DisplayName("Data Type")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(true)]
        public DataType DataType
        {
            [ThrowsNothing]
            get { return _dataType; }
            [Throws(typeof(ArgumentException))]
            set
            {
                // Rejected values leave the current data type unchanged because the exception is
                // thrown before the field is written.
                var exception = TryCheckDataType(value);
                if (exception != null)
                    throw exception;
                _dataType = value;
            }
        }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType _dataType;

        /// <summary>
        /// The kind of this data.
        /// </summary>
        /// <value>
        /// An enumerated value that specifies the kind of this data.
        /// </value>
        [ThrowsNothing]
        [DefaultValue(DataTypeKind.None)]
        [Description("The kind of this data.")]
        [DisplayName("Data Type Kind")]
        public DataTypeKind DataTypeKind
        {
            // Derived entirely from the runtime instance each time it is read; nothing is stored,
            // so it cannot fall out of step with the object.
            get { return DataTypeKindUtilities.FromGenericData(this); }
        }

        /// <summary>
        /// Indicates whether the current data is valid. The associated data type, if present, is used for validation.
        /// </summary>
        /// <value>
        /// <b>True</b> if the current data is valid; <b>false</b> if it is not.
        /// </value>
        [DefaultValue(true)]
        [Description("Indicates whether the current data is valid. The associated data type, if present, is used for validation.")]
        [DisplayName("Is Valid")]
        public bool IsValid
        {
            [PureAttribute]
            [ThrowsNothing]
            get { return TryValidate() == null; }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <b>True</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Order matters: the null and reference checks are cheap exits, and the exact runtime
            // type check stops a base instance from equalling a derived one, which keeps equality
            // symmetric across the hierarchy.
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != GetType())
                return false;

            // The cast cannot fail here because the runtime types were just shown to be identical.
            return Equals((GenericData) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="GenericData"/> object.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiply wrap instead of throwing on overflow; a null data
                // type contributes 0, so instances whose base hash matches and whose types are
                // both null hash alike. For example a base hash of 2 with no data type gives 2 *
                // 397 ^ 0 = 794.
                return base.GetHashCode() * 397 ^ (DataType != null ? DataType.GetHashCode() : 0);
            }
        }

#region ToString

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Specifically, this implementation is equivalent to
        /// <see cref="ToString(string,IFormatProvider)">ToString(null, null)</see>.
        /// Implementations in derived classes should be consistent with this behavior.
        /// </para>
        /// </remarks>
        public override string ToString()
        {
            return ToString(null, null);
        }

#endregion

        /// <summary>
        /// Tries to validate the current data.
        /// </summary>
        /// <returns>
        /// An instance of <b>Exception</b> if the validation failed, or <b>null</b> if
        /// the validation succeeded.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Validation specifically means checking for the allowable ranges of the data, relationships of the inner
        /// items, type and dimensions of arrays and so on. It does not mean a write or read operation where the
        /// server actually changes the values.
        /// </para>
        /// <para>
        /// This method does not throw an exception in case of failure. If you want an exception to be thrown,
        /// use the <see cref="Validate">Validate</see> method.
        /// </para>
        /// </remarks>
        [ThrowsNothing]
        public virtual Exception TryValidate()
        {
            // With no data type there is nothing to check against, so untyped data always counts
            // as valid at this level.
            if (DataType is null)
                return null;

            // Completeness is checked before terminability, so an incomplete type reports only the
            // first error even if it is also not terminable.
            if (!DataType.IsComplete)
                return new CustomException(
                    $"The data type \"{DataType}\" associated with the generic data is incomplete."
                ).SetErrorId("BriviNex.{E1B45093}");

            if (!DataType.IsTerminable)
                return new CustomException(
                    $"The data type \"{DataType}\" associated with the generic data is not terminable."
                ).SetErrorId("BriviNex.{6E73C561}");

            // Derived classes extend this and are expected to call it first, so their own range
            // checks run only once the data type itself has passed.
            return null;
        }

        /// <summary>
        /// Validates the current data.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Validation specifically means checking for the allowable ranges of the data, relationships of the inner
        /// items, type and dimensions of arrays and so on. It does not mean a write or read operation where the
        /// server actually changes the values.
        /// </para>
        /// </remarks>
        /// <exception cref="Exception">Validation failed.</exception>
        [Throws(typeof(Exception))]
        public void Validate()
        {
            var exception = TryValidate();
            if (exception != null)
                throw exception;
        }

#region IFormattable Members

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="format">A format. If <b>null</b>, it is interpreted as "".</param>
        /// <param name="formatProvider">A format provider (<b>null</b> should be used for now).</param>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [ThrowsNothing]
        // ReSharper disable once UnusedParameter.Global
        public virtual string ToString(string format, IFormatProvider formatProvider)
        {
            // The prefix ends in a space so derived classes can append their value text directly
            // after it; an unnamed or absent type yields an empty string. For a type named Int32
            // the result is "(Int32) ".
            if (!(DataType is null) && !DataType.Name.IsEmpty())
                return "(" + DataType.Name + ") ";
            return string.Empty;
        }

#endregion

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> instance.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The key must match the one read by the deserialization constructor; the value stored
            // may be null.
            info.AddValue("DataType", DataType);
        }

#region _GenericData Members

        [ThrowsNothing]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _GenericData.DisplayString
        {
            // Exposed to COM clients, which cannot reach the overridden object.ToString directly.
            get { return ToString(); }
        }

        [ThrowsNothing]
        string _GenericData.ToString(string format) => IFormattableExtension.ToString(this, format ?? "");

#endregion

#region _GenericData methods

        [ThrowsNothing]
        EnumerationData _GenericData.AsEnumerationData() => this.AsEnumerationData();

        [ThrowsNothing]
        OpaqueData _GenericData.AsOpaqueData() => this.AsOpaqueData();

        [ThrowsNothing]
        PrimitiveData _GenericData.AsPrimitiveData() => this.AsPrimitiveData();

        [ThrowsNothing]
        SequenceData _GenericData.AsSequenceData() => this.AsSequenceData();

        [ThrowsNothing]
        StructuredData _GenericData.AsStructuredData() => this.AsStructuredData();

        [ThrowsNothing]
        UnionData _GenericData.AsUnionData() => this.AsUnionData();

#endregion

        /// <summary>
        /// Determines whether the specified <b>GenericData</b> is equal to the current object.
        /// </summary>
        /// <param name="other">The <b>GenericData</b> to compare with the current object.</param>
        /// <returns>
        /// <b>True</b> if the specified <b>GenericData</b> is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] GenericData other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // The base comparison runs first so the data type is compared only when the inherited
            // content already matches.
            if (! base.Equals(other))
                return false;
            return
                Equals(DataType, other.DataType) ||
                false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "DataType");
        }

        /// <summary>
        /// Tries to check that the data type is valid for this object. Provides safeguard for assigning
        /// it to <see cref="DataType"/> and so on.
        /// </summary>
        /// <param name="dataType">The associated data type.</param>
        [CanBeNull]
        [ThrowsNothing]
        [MustUseReturnValue]
        [Pure]
        // ReSharper disable once UnusedParameter.Global
        protected virtual ArgumentException TryCheckDataType([CanBeNull] DataType dataType)
        {
            // The base accepts every value, null included; overriding this is how a derived class
            // restricts which data types the constructor and setter allow.
            return null;
        }

        [NotNull]
        [ThrowsNothing]
        internal string DebugView
        {
            // The "V" format and the invariant culture give the same text on any machine; the base
            // ToString ignores both arguments.
            get { return ToString("V", CultureInfo.InvariantCulture); }
        }

        [NotNull]
        [ThrowsNothing]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get { return ToString(); }
        }

        // Explicit interface method so COM clients get the runtime type; base.GetType returns the
        // same type as GetType on this object.
        Type _GenericData.GetType() => base.GetType();
    }
}
