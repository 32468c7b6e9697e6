/*
 * Defines an abstract base for data values that may carry an optional DataType, and a collection
 * of such values, both reachable from COM through explicit interface members. A DataType arrives
 * by constructor, copy constructor, property setter or deserialization; the first three pass it
 * through the overridable TryCheckDataType, which accepts every value in this base class.
 * TryValidate reports problems as a returned exception, and IsValid and Validate are built on it.
 * Equality and hashing combine the inherited Info state with the DataType, and the collection's
 * Contains, IndexOf and Remove depend on that value equality.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Implementation;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.DataTypeModel.Implementation;

namespace BriviNex.BaseLib.DataTypeModel
{
    #region Class

    // Abstract base for typed data values; derived classes narrow the accepted DataType by
    // overriding TryCheckDataType and may extend TryValidate and the formatted ToString.
    [Description("An abstract generic data.")]
    [DisplayName("Generic Data")]
    [Serializable]
    [CLSCompliant(true)]
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    [ComVisible(true), Guid("C69BAEE4-3E48-42E0-B1C4-89B0D762C3DD")]
    [ComDefaultInterface(typeof(ComTypes._GenericData))]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(LogicalSorterConverter))]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    #endregion

    public abstract class GenericData
        #region Implemented Interfaces

        : Info, IFormattable, ComTypes._GenericData

        #endregion
    {
        #region Construction

        // The cast on null is needed because a bare null would match both the DataType and the
        // GenericData constructors.
        [ThrowsNothing]
        protected GenericData()
            : this((DataType)null)
        {
        }

        // TryCheckDataType is virtual and called from this constructor, so an override runs before
        // the derived class's own constructor body has set its fields.
        [Throws(typeof(ArgumentException))]
        protected GenericData([CanBeNull] DataType dataType)
        {
            #region Require

            ArgumentException exception = TryCheckDataType(dataType);
            if (exception != null)
                throw exception;

            #endregion

            // Assigning through the property runs TryCheckDataType a second time; writing
            // _dataType here would skip that second call.
            DataType = dataType;
        }

        // Copy constructor; the DataType reference is shared with the source, not cloned.
        [Throws(typeof(ArgumentNullException))]
        protected GenericData([NotNull] GenericData genericData)
            : base(Always.PassThroughNonNull(genericData, "genericData"))
        {
            #region Require

            // This check runs only after the base constructor has already received the argument.
            Always.RequiresNotNull(genericData, "genericData");

            #endregion

            DataType = genericData.DataType;
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        [Throws(typeof(SerializationException))]
        protected GenericData([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
            // The field is set directly, so TryCheckDataType is not applied to a deserialized
            // DataType.
            _dataType = info.GetObject<DataType>("DataType");
        }

        #endregion

        #region Operators

        // object.Equals returns true when both operands are null, false when only one is, and
        // otherwise calls the virtual Equals on the left operand.
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] GenericData left, [CanBeNull] GenericData right)
        {
            return object.Equals(left, right);
        }

        [ThrowsNothing]
        public static bool operator !=([CanBeNull] GenericData left, [CanBeNull] GenericData right)
        {
            return !object.Equals(left, right);
        }

        #endregion

        #region Public Instance Properties

        // Null means no data type, which TryValidate treats as valid.
        [Description("The associated data type of the generic data.")]
        [DisplayName("Data Type")]
        [DefaultValue(null)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(true)]
        public DataType DataType
        {
            [ThrowsNothing]
            get { return _dataType; }

            // Any exception returned by TryCheckDataType is thrown, and the stored value stays
            // unchanged.
            [Throws(typeof(ArgumentException))]
            set
            {
                #region Require

                ArgumentException exception = TryCheckDataType(value);
                if (exception != null)
                    throw exception;

                #endregion

                _dataType = value;
            }
        }

        [Description("The kind of this data.")]
        [DisplayName("Data Type Kind")]
        [DefaultValue(DataTypeKind.None)]
        [ThrowsNothing]
        public DataTypeKind DataTypeKind
        {
            get { return DataTypeKindUtilities.FromGenericData(this); }
        }

        // Recomputed on every read by running the full TryValidate, so it follows later changes to
        // the DataType.
        [Description("Indicates whether the current data is valid. The associated data type, if present, is used for validation.")]
        [DisplayName("Is Valid")]
        [DefaultValue(true)]
        public bool IsValid
        {
            [Pure]
            [ThrowsNothing]
            get { return (TryValidate() == null); }
        }

        #endregion

        #region Object Overrides

        //
        // NOTE: Use line skip between methods above and methods below
        //

        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so a derived instance never equals an instance
            // of a sibling or parent type, even when their shared state matches.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((GenericData) obj);
        }

        // Uses the same two parts as Equals, so equal objects hash alike; unchecked lets the
        // multiplication wrap on overflow. Example: a base hash of 1 and a DataType hash of 5 give
        // 397 ^ 5 = 392.
        public override int GetHashCode()
        {
            unchecked
            {
                return (base.GetHashCode()
                        * 397)
                       ^ (DataType != null
                              ? DataType.GetHashCode()
                              : 0
                          );
            }
        }

        #endregion

        #region Public Instance Methods

        public override string ToString()
        {
            return ToString(null, null);
        }

        // Checks run in order and the first failure is returned instead of thrown: no DataType is
        // valid, then an incomplete type fails, then a non-terminable type fails. Overrides can
        // add checks after calling this one.
        [CanBeNull]
        [ThrowsNothing]
        public virtual Exception TryValidate()
        {
            // Is there no data type?
            if (DataType == null)
                return null;

            // Is the data type incomplete?
            if (!DataType.IsComplete)
            {
                return new CustomException(
                    string.Format(CultureInfo.CurrentCulture, "The data type \"{0}\" associated with the generic data is incomplete.", DataType)).SetErrorId("BriviNex.{E1B45093}");
            }

            // Is the data type not terminable?
            if (!DataType.IsTerminable)
            {
                return new CustomException(
                    string.Format(CultureInfo.CurrentCulture, "The data type \"{0}\" associated with the generic data is not terminable.", DataType)).SetErrorId("BriviNex.{6E73C561}");
            }

            // Seems to have good (valid) shape
            return null;
        }

        // Throws the same exception object that TryValidate returned, or does nothing when it
        // returned null.
        [Throws(typeof(Exception))]
        public void Validate()
        {
            Exception exception = TryValidate();
            if (exception != null)
                throw exception;
        }

        // This base version ignores format and formatProvider and yields only a type prefix with a
        // trailing space, for example "(Int32) " for a type named Int32, or an empty string when
        // there is no DataType or its name is empty.
        [ThrowsNothing]
        public virtual string ToString(string format, IFormatProvider formatProvider)
        {
            if ((DataType != null) &&
                (!(DataType.Name.IsEmpty())))
            {
                return "(" + DataType.Name + ") ";
            }

            return string.Empty;
        }

        //
        // NOTE: Use line skip between methods above and methods below
        //

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            #region Require

            // The base data is written first; the key "DataType" must match the one read by the
            // deserialization constructor.
            Always.RequiresNotNull(info, "info");

            #endregion

            base.GetObjectData(info, context);
            info.AddValue("DataType", DataType);
        }

        #endregion

        #region Worker Instance Methods

        // Called only after the public Equals has checked for null and an identical runtime type,
        // so both objects have the same shape.
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] GenericData other)
        {
            #region Require

            Always.RequiresNotNull(other, "other");

            #endregion

            if (!base.Equals(other))
                return false;
            // The static two-argument object.Equals treats two null DataTypes as equal; the right
            // operand runs only when the DataTypes differ.
            return Equals(DataType, other.DataType) ||
                   false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(DataType));
        }

        //
        // NOTE: Use line skip between higher-level methods above and lower-level Worker and Helper methods below

        [CanBeNull]
        [Pure, MustUseReturnValue, ThrowsNothing]
        protected virtual ArgumentException TryCheckDataType([CanBeNull] DataType dataType)
        {
            // Returning null accepts the value; an override returns an exception to reject it, and
            // callers throw it.
            return null;
        }

        #endregion

        #region Internal Instance Properties

        // Passes the "V" format, which only overrides of the formatted ToString can act on, since
        // the base version ignores it.
        [NotNull]
        [ThrowsNothing]
        internal string DebugView
        {
            get { return ToString("V", CultureInfo.InvariantCulture); }
        }

        #endregion

        #region Private Instance Properties

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private string DebuggerDisplay
        {
            get { return ToString(); }
        }

        #endregion

        #region Private Instance Fields

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType _dataType;

        #endregion

        #region Explicitly Implemented Interface Members

        #region _GenericData Members

        // Lets COM clients read the same text that ToString produces.
        [ThrowsNothing]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._GenericData.DisplayString
        {
            get { return ToString(); }
        }

        // An explicit interface member cannot be called through this, so GetType here binds to
        // object.GetType and does not recurse.
        Type ComTypes._GenericData.GetType()
        {
            return GetType();
        }

        [ThrowsNothing]
        string ComTypes._GenericData.ToString(string format)
        {
            // A null format from a COM caller is replaced by an empty string before the call is
            // forwarded.
            return this.ToString(format ?? "");
        }

        [ThrowsNothing]
        EnumerationData ComTypes._GenericData.AsEnumerationData()
        {
            // The call binds to a different AsEnumerationData, not this explicit member, so it
            // does not recurse; the other As methods below follow the same pattern.
            return this.AsEnumerationData();
        }

        [ThrowsNothing]
        OpaqueData ComTypes._GenericData.AsOpaqueData()
        {
            return this.AsOpaqueData();
        }

        [ThrowsNothing]
        PrimitiveData ComTypes._GenericData.AsPrimitiveData()
        {
            return this.AsPrimitiveData();
        }

        [ThrowsNothing]
        SequenceData ComTypes._GenericData.AsSequenceData()
        {
            return this.AsSequenceData();
        }

        [ThrowsNothing]
        StructuredData ComTypes._GenericData.AsStructuredData()
        {
            return this.AsStructuredData();
        }

        [ThrowsNothing]
        UnionData ComTypes._GenericData.AsUnionData()
        {
            return this.AsUnionData();
        }

        #endregion

        #endregion
    }

    #region GenericDataCollection Class

    /// <summary>
    /// Holds GenericData items and adds value-based equality plus a COM surface that takes items as
    /// object.
    /// </summary>
    [Description("A collection of generic data.")]
    [DisplayName("Generic Data Collection")]
    [ComVisible(true), Guid("9C514E81-3899-4E88-BA29-E200B2B3770A")]
    [ComDefaultInterface(typeof(ComTypes._GenericDataCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(CollectionConverter))]
    [Serializable]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class GenericDataCollection :
        System.Collections.ObjectModel.Collection<GenericData>,
        ComTypes._GenericDataCollection
    #region Implemented Interfaces

    #endregion
    {
        #region Construction

        public GenericDataCollection()
        {
        }

        /// <summary>
        /// ToList copies the sequence into a new list, so later changes to the source do not reach
        /// this collection.
        /// </summary>
        public GenericDataCollection([NotNull] IEnumerable<GenericData> items)
            : base(Always.PassThroughNonNull(items, "items").ToList())
        {
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// The class is sealed, so the type check only admits other GenericDataCollection
        /// instances, and items are compared as sequences.
        /// </summary>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (this.GetType() != obj.GetType())
                return false;
            GenericDataCollection other = (GenericDataCollection)obj;

            return this.AnnotatedSequenceEqual(other);
        }

        /// <summary>
        /// Because the hash is computed from the items, adding or removing items changes it while
        /// the collection is used as a key.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            return ((IEnumerable<GenericData>)this).HashCodeOfElements();
        }

        #endregion

        #region Explicitly Implemented Interface Members

        #region _GenericDataCollection Members

        /// <summary>
        /// The reference cast throws InvalidCastException for an item that is not GenericData.
        /// </summary>
        void ComTypes._GenericDataCollection.Add(object item)
        {
            #region Require

            Always.RequiresNotNull(item, "item");

            #endregion

            Add((GenericData)item);
        }

        bool ComTypes._GenericDataCollection.Contains(object item)
        {
            #region Require

            Always.RequiresNotNull(item, "item");

            #endregion

            // Collection<T> compares items with the overridden Equals, so an equal but distinct
            // instance is found too.
            return Contains((GenericData)item);
        }

        System.Collections.IEnumerator ComTypes._GenericDataCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        int ComTypes._GenericDataCollection.IndexOf(object item)
        {
            #region Require

            Always.RequiresNotNull(item, "item");

            #endregion

            // Returns -1 when no equal item exists, and the lowest index when several do.
            return IndexOf((GenericData)item);
        }

        void ComTypes._GenericDataCollection.Insert(int index, object item)
        {
            #region Require

            Always.RequiresNotNull(item, "item");

            #endregion

            // Collection<T>.Insert throws ArgumentOutOfRangeException when index is below zero or
            // above Count.
            Insert(index, (GenericData)item);
        }

        bool ComTypes._GenericDataCollection.Remove(object item)
        {
            #region Require

            Always.RequiresNotNull(item, "item");

            #endregion

            // Removes only the first equal item and returns false when none is found.
            return Remove((GenericData)item);
        }

        Type ComTypes._GenericDataCollection.GetType()
        {
            return this.GetType();
        }

        #endregion

        #endregion
    }

    #endregion
}
