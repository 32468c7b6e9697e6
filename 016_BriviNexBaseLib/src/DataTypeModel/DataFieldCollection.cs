using JetBrains.Annotations;

using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ComTypes = BriviNex.BaseLib.DataTypeModel.ComTypes;

namespace BriviNex.BaseLib.DataTypeModel
{

    /// <summary>
    /// A collection of data fields.
    /// </summary>

    #region Attributes

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._DataFieldCollection))]
    [ComVisible(true)]
    [Description("A collection of data fields.")]
    [Annotations.Designable]
    [DisplayName("Data Field Collection")]
    [Guid("F8A156F4-3D07-466D-B1EF-AB93CB0A5B2C")]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.BaseLibFactory.DataTypeModel.DataFieldCollectionInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    #endregion

    public sealed class DataFieldCollection
        : SelectorDefinedKeyedCollection<string, DataField>, ComTypes._DataFieldCollection, IFormattable
    {
        #region Construction

        /// <summary>
        /// <c>DataFieldCollection</c> class default constructor.
        /// </summary>

        public DataFieldCollection()
            : base(field => field.Name)
        {
        }

        /// <summary>
        /// <c>DataFieldCollection</c> class copy constructor.
        /// </summary>
        /// <param name="dataFieldCollection">Other instance to copy content from.</param>

        public DataFieldCollection([NotNull, ItemNotNull] DataFieldCollection dataFieldCollection)
            : base(Always.PassThroughAllNonNull(dataFieldCollection, nameof(dataFieldCollection)))
        {
        }

        #endregion

        #region Operator ==

        /// <summary>
        /// Indicates whether two specified instances are equal.
        /// </summary>
        /// <param name="left">
        /// The object on the left-hand side to use in the comparison.
        /// </param>
        /// <param name="right">
        /// The object on the right-hand side to use in the comparison.
        /// </param>
        /// <returns>
        /// True if left and right are equal; otherwise, false.
        /// </returns>

        public static bool operator ==([CanBeNull, ItemNotNull] DataFieldCollection left, [CanBeNull, ItemNotNull] DataFieldCollection right)
        {
            // Either side may be null, but a non-null collection must not hold null items.
            // Equality is then delegated to the static object.Equals, which handles nulls and then
            // calls the override.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            // ReSharper disable once UnnecessaryBoolAssertion
            return Equals(left, right);
        }

        #endregion

        #region Operator !=

        /// <summary>
        /// Indicates whether two specified instances are not equal.
        /// </summary>
        /// <param name="left">
        /// The object on the left-hand side to use in the comparison.
        /// </param>
        /// <param name="right">
        /// The object on the right-hand side to use in the comparison.
        /// </param>
        /// <returns>
        /// True if left and right are not equal; otherwise, false.
        /// </returns>

        public static bool operator !=([CanBeNull, ItemNotNull] DataFieldCollection left, [CanBeNull, ItemNotNull] DataFieldCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            return !Equals(left, right);
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// True if the specified object is equal to the current object; otherwise, false.
        /// </returns>

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Because the class is sealed, the "is" pattern here is enough to keep equality
            // symmetric. Element comparison is delegated to the private Equals, which uses a
            // sequence comparison, so field order matters for equality even though the "V" format
            // ignores order.
            return obj is DataFieldCollection other && Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code of the current object.
        /// </returns>

        public override int GetHashCode()
        {
            // The hash is taken from the elements, not from the collection reference, so two
            // collections that compare equal element by element also hash alike, as Equals
            // requires.
            return IEnumerableExtension.HashCodeOfElements(this, false);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// This calls the "other" <c>ToString</c> method, with <c>format</c> and <c>provider</c> set to <c>null</c>.
        /// </returns>

        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// Returns a string that represents the current object, according to the passed formatting and localization.
        /// </summary>
        /// <param name="format">
        /// A composite formatting string.
        /// </param>
        /// <param name="formatProvider">
        /// An object that supplies culture-specific formatting information.
        /// </param>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>

        public string ToString([CanBeNull] string format, IFormatProvider formatProvider)
        {
            if (format == "V")
            {
                var stringBuilder = new StringBuilder();
                // Fields are sorted by name before the "V" output is built, so two collections
                // holding the same fields in a different insertion order produce the same string.
                // Any other format, including null, falls through to the base representation.
                foreach (var field in this.OrderBy(field => field.Name))
                {
                    stringBuilder.Append(field.ToString("V", formatProvider));
                }
                return stringBuilder.ToString();
            }

            // The base ToString result is coalesced to an empty string so that this method, and
            // the COM DisplayString that calls it, never hand back null.
            return base.ToString() ?? "";
        }

        /// <summary>
        /// Returns a string that represents the current object, according to the passed formatting.
        /// </summary>
        /// <param name="format">
        /// A composite formatting string.
        /// </param>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>

        public string ToString([CanBeNull] string format)
        {
            return ToString(format, null);
        }

        #endregion

        #region ComTypes._DataFieldCollection Members

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._DataFieldCollection.DisplayString
        {
            get { return ToString(); }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        DataField ComTypes._DataFieldCollection.this[string key]
        {
            // COM callers may pass null keys. Here and in Remove and TryGetValue, null is mapped
            // to an empty string so the lookup always receives a non-null key.
            get { return this[key ?? ""]; }
        }

        IEnumerator ComTypes._DataFieldCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        void ComTypes._DataFieldCollection.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            // COM passes items as object. The cast throws InvalidCastException for anything that
            // is not a DataField, and it runs only after the null check has rejected null.
            Add((DataField) item);
        }

        bool ComTypes._DataFieldCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return Contains((DataField) item);
        }

        int ComTypes._DataFieldCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            return IndexOf((DataField) item);
        }

        bool ComTypes._DataFieldCollection.Remove(string key)
        {
            return Remove(key ?? "");
        }

        [Annotations.ElementsNotNull]
        Collections.ComTypes._ElasticVector ComTypes._DataFieldCollection.ToList()
        {
            // The array is typed as object[] so it fits the ElasticVector constructor used for the
            // COM list. The vector is a snapshot, and later changes to the collection do not show
            // in it.
            object[] array = this.ToArray();
            return new ElasticVector(array);
        }

        bool ComTypes._DataFieldCollection.TryGetValue(string key, out object item)
        {
            if (!(TryGetValue(key ?? "", out DataField value)))
            {
                // The out parameter must be assigned on every path, so a missed key yields null
                // together with false.
                item = null;
                return false;
            }

            item = value;
            return true;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a clone of the collection.
        /// </summary>
        /// <returns>Cloned collection.</returns>

        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Internal functions

        /// <summary>
        /// Determines whether any field in the instance always contains any of the specified data types.
        /// </summary>
        /// <param name="dataTypeList">
        /// List of data types. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        /// True if the instance always contains the data types;
        /// otherwise, false.
        /// </returns>

        internal bool AlwaysContainsAny([ItemNotNull, NotNull] FunctionalList<DataType> dataTypeList)
        {
            // Returns true as soon as one field satisfies the test. An empty collection therefore
            // always yields false, here and in ContainsAny.
            return this.Any(field => field.AlwaysContainsAny(dataTypeList));
        }

        /// <summary>
        /// Determines whether the instance possibly contains any of the specified data types.
        /// </summary>
        /// <param name="dataTypeList">
        /// List of data types. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        /// True if the instance possibly contains the data types;
        /// otherwise, false.
        /// </returns>

        internal bool ContainsAny([ItemNotNull, NotNull] FunctionalList<DataType> dataTypeList)
        {
            return this.Any(field => field.ContainsAny(dataTypeList));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Makes and returns a deep copy of this collection.
        /// </summary>
        /// <returns>
        /// The copy of this collection.
        /// </returns>

        [ItemNotNull, NotNull]
        private DataFieldCollection DeepClone()
        {
            // The deep copy relies on the copy constructor, which passes the source on after
            // checking that it holds no null items. Whether the individual DataField items
            // themselves get copied depends on the base collection.
            var result = new DataFieldCollection(this);

            return result;
        }

        /// <summary>
        /// Determines whether this collection is equal to another one.
        /// </summary>
        /// <param name="other">
        /// The object to compare with this one.
        /// </param>
        /// <returns>
        /// True if this collection is equal to the <paramref name="other"/>; otherwise, false.
        /// </returns>

        private bool Equals([ItemNotNull, NotNull] DataFieldCollection other)
        {
            return this.AnnotatedSequenceEqual(other);
        }

        #endregion

        #region Explicit interface members

        // Explicit implementation gives COM clients access to the runtime type, since the COM
        // interface does not expose object.GetType directly.
        System.Type ComTypes._DataFieldCollection.GetType()
        {
            return GetType();
        }

        #endregion Explicit interface members
    }
}
