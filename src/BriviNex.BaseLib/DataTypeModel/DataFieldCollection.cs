using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Generic;

using _DataFieldCollection = BriviNex.BaseLib.DataTypeModel.ComTypes._DataFieldCollection;

namespace BriviNex.BaseLib.DataTypeModel
{
    /// <summary>
    /// A collection of data fields.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <seealso cref="DataField"/>

    [ComVisible(true)]
    [Serializable]
    [Designable]
    [Description("A collection of data fields.")]
    [DisplayName("Data Field Collection")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DataFieldCollection))]
    [CLSCompliant(true)]
    [Guid("F8A156F4-3D07-466D-B1EF-AB93CB0A5B2C")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Instances("BriviNex.BaseLibFactory.DataTypeModel.DataFieldCollectionInstances, BriviNex.BaseLibFactory")]
    public sealed class DataFieldCollection :
        SelectorDefinedKeyedCollection<string, DataField>,
        _DataFieldCollection,
        IFormattable
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public DataFieldCollection()
            : base((DataField field) => field.Name)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="dataFieldCollection">The data field collection to be copied.</param>
        /// <remarks>
        /// <para>
        /// This constructor initializes a new instance of <b>DataFieldCollection</b> in such a way
        /// that it is equal to <i>dataFieldCollection</i>.
        /// </para>
        /// </remarks>
        public DataFieldCollection([ItemNotNull] [NotNull] DataFieldCollection dataFieldCollection)
            : base(Always.PassThroughAllNonNull(dataFieldCollection, nameof(dataFieldCollection)))
        {
        }

        #endregion

        #region Equivalence and equality

        /// <summary>
        /// Determines whether the specified collections are equal.
        /// </summary>
        /// <param name="left">Left-hand-side argument.</param>
        /// <param name="right">Right-hand-side argument.</param>
        /// <returns>
        /// <c>true</c> if objects are equal; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Seems broken.")]
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Optional - can remove")]
        public static bool operator ==([CanBeNull] [ItemNotNull] DataFieldCollection left, [CanBeNull] [ItemNotNull] DataFieldCollection right)
        {
            // Either side may be null. A non-null side must not contain null fields, since element
            // comparison would dereference them.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            // The static object.Equals handles null and same-reference cases before reaching the
            // override, so null == null is true and null == non-null is false.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified collections are not equal.
        /// </summary>
        /// <param name="left">Left-hand-side argument.</param>
        /// <param name="right">Right-hand-side argument.</param>
        /// <returns>
        /// <c>true</c> if objects are not equal; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Seems broken.")]
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Optional - can remove")]
        public static bool operator !=([CanBeNull] [ItemNotNull] DataFieldCollection left, [CanBeNull] [ItemNotNull] DataFieldCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether this collection is equal to another collection.
        /// </summary>
        /// <param name="obj">The <b>System.Object</b> to be compared to this instance.</param>
        /// <returns>
        /// <c>true</c> if the other object passed represents the same values as this one; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method uses equality-like comparison, as opposed to equivalence-like comparison.
        /// </para>
        /// </remarks>
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Seems broken.")]
            public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The class is sealed, so this cast succeeds only for an exact DataFieldCollection.
            DataFieldCollection other = obj as DataFieldCollection;
            return !(other is null) && Equals(other);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>
        /// An hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Derived from the elements so that collections equal under AnnotatedSequenceEqual
            // produce the same hash. Mutating the collection changes the hash, so do not mutate
            // one while it sits as a key in a hash set.
            return this.HashCodeOfElements();
        }

        /// <summary>
        /// Returns the string representation of this instance that is suitable for debugging purposes.
        /// </summary>
        /// <returns>
        /// The string that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <param name="format">
        /// The format to use. This parameter can be null (Nothing in Visual Basic), which means
        /// it will be taken from the default formatting property on this instance.
        /// </param>
        /// <param name="formatProvider">
        /// The provider of the formatting specification. This parameter can be null (Nothing
        /// in Visual Basic), which means that appropriate formatting information will be taken from
        /// <see cref="System.Globalization.CultureInfo.CurrentCulture"/> .
        /// </param>
        /// <returns>
        /// The string that represents this instance.
        /// </returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Default
            if (format == null)
                return base.ToString() ?? "";

            // My formatting
            if (format == "V")
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Sorting by Name makes the "V" output independent of insertion order. For
                // example, fields added as "b" then "a" print a's text then b's. Pieces are joined
                // with no separator, and an empty collection yields "".
                foreach (DataField field in this.OrderBy((field) => field.Name))
                {
                    stringBuilder.Append(field.ToString("V", formatProvider));
                }
                return stringBuilder.ToString();
            }

            // Default
            return base.ToString() ?? "";
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <param name="format">
        /// The format to use. This parameter can be null (Nothing in Visual Basic), which means
        /// it will be taken from the default formatting property on this instance.
        /// </param>
        /// <returns>
        /// The string that represents this instance.
        /// </returns>
        public string ToString(string format)
        {
            return ToString(format, null);
        }
        #endregion

        #region ICloneable implementation

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        /// <returns>
        /// The copy of the object. This method creates a deep copy.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region Internal stuff

        [ItemNotNull]
        [NotNull]
        private DataFieldCollection DeepClone()
        {
            return new DataFieldCollection(this);
        }

        bool _DataFieldCollection.Remove(string key)
        {
            // A null key from COM is mapped to the empty name, so it is looked up as a field named
            // "".
            return Remove(key ?? "");
        }

        /// <summary>
        /// Determines whether this object is equivalent to another,
        /// without using an instance of <see cref="System.Object"/>.
        /// </summary>
        /// <param name="other">The object to be compared to this instance.</param>
        /// <returns>
        /// <c>true</c> if objects are equivalent; <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The <paramref name="other"/> collection must be the exactly of the same class as
        /// <b>this</b> collection.
        /// </para>
        /// </remarks>
        private bool Equals([ItemNotNull] [NotNull] DataFieldCollection other)
        {
            // Compares elements as sequences, so the same fields in a different order may compare
            // unequal. Keep GetHashCode consistent with this.
            return this.AnnotatedSequenceEqual(other);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DataFieldCollection.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DataField _DataFieldCollection.this[string key]
        {
            // Same null-to-empty mapping as Remove, so COM lookups never pass null to the keyed
            // indexer.
            get { return this[key ?? ""]; }
        }

        System.Collections.IEnumerator _DataFieldCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        void _DataFieldCollection.Add(object item)
        {
            // The cast below throws InvalidCastException for any non-DataField object, so a wrong
            // COM argument fails here rather than being stored.
            Always.RequiresNotNull(item, nameof(item));
            Add((DataField)item);
        }

        bool _DataFieldCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return Contains((DataField)item);
        }

        int _DataFieldCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return IndexOf((DataField)item);
        }

        [Annotations.ElementsNotNull]
        _ElasticVector _DataFieldCollection.ToList()
        {
            // ToArray takes a snapshot; later additions or removals are not seen by the returned
            // vector.
            object[] objectArray = this.ToArray();
            return new ElasticVector(objectArray);
        }

        bool _DataFieldCollection.TryGetValue(string key, out object item)
        {
            DataField itemAsDataField;
            // On a miss, item is set to null and false is returned, so COM callers must check the
            // result before using item.
            if (!TryGetValue(key ?? "", out itemAsDataField))
            {
                item = null!;
                return false;
            }
            item = itemAsDataField;
            return true;
        }

        Type _DataFieldCollection.GetType()
        {
            // Exposed through the COM interface because COM clients cannot reach Object.GetType
            // directly.
            return GetType();
        }

        internal bool AlwaysContainsAny([ItemNotNull] [NotNull] FunctionalList<DataType> dataTypeList)
        {
            // True when any single field qualifies; an empty collection returns false.
            return this.Any((field) => field.AlwaysContainsAny(dataTypeList));
        }

        internal bool ContainsAny([ItemNotNull] [NotNull] FunctionalList<DataType> dataTypeList)
        {
            // Same shape as AlwaysContainsAny but using each field's ContainsAny; an empty
            // collection returns false.
            return this.Any((field) => field.ContainsAny(dataTypeList));
        }
        #endregion
    }
}
