using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// A collection of OPC-UA dataset writers.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [Guid("11C65BF7-0789-48D3-AAA1-6BCC5F7D52CF")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UADataSetWriterDataCollection))]
    [Designable]  // The way to make this class to even appear in designer pickers.
    [DisplayName("OPC-UA Dataset Writer Data Collection")]
    [Description("A collection of OPC-UA dataset writers.")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [PublicAPI]
    public sealed class UADataSetWriterDataCollection : SelectorDefinedKeyedCollection<string, UADataSetWriterData>,
        ComTypes._UADataSetWriterDataCollection
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UADataSetWriterDataCollection()
            : base(delegate (UADataSetWriterData data) { return data.Name; })
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="dataSetWriterDataCollection"></param>
        public UADataSetWriterDataCollection([NotNull, ItemNotNull] UADataSetWriterDataCollection dataSetWriterDataCollection)
            // ReSharper disable once RedundantNameQualifier
            : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughAllNonNull(dataSetWriterDataCollection, nameof(dataSetWriterDataCollection)))
        {
        }

        #endregion

        #region Object-based comparisons

        /// <summary>
        /// Defines whether two objects are equal.
        /// </summary>
        /// <param name="left">One instance to compare. Can be <b>null</b>.</param>
        /// <param name="right">The other instance to compare. Can be <b>null</b>.</param>
        /// <returns>True if objects are equal, false otherwise.</returns>
        /// <remarks><para>Any object is equal to itself; two references to a <b>null</b> reference
        /// are also considered equal.</para></remarks>
        public static bool operator ==([CanBeNull, ItemNotNull] [SuppressMessage("ReSharper", "RedundantNameQualifier")] UADataSetWriterDataCollection left,
            [CanBeNull, ItemNotNull] [SuppressMessage("ReSharper", "RedundantNameQualifier")] UADataSetWriterDataCollection right)
        {
            // ReSharper disable RedundantNameQualifier
            BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
            // Both operands are checked before comparing, so a collection holding a null element
            // fails here instead of inside the element-wise comparison.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));
            // ReSharper restore RedundantNameQualifier
            return Equals(left, right);
        }

        /// <summary>
        /// Defines whether two objects are not equal.
        /// </summary>
        /// <param name="left">One instance to compare. Can be <b>null</b>.</param>
        /// <param name="right">The other instance to compare. Can be <b>null</b>.</param>
        /// <returns>True if objects are not equal, false otherwise.</returns>
        /// <remarks><para>Any object is equal to itself; two references to a <b>null</b> reference
        /// are also considered equal.</para></remarks>
        public static bool operator !=([CanBeNull, ItemNotNull] [SuppressMessage("ReSharper", "RedundantNameQualifier")] UADataSetWriterDataCollection left,
            [CanBeNull, ItemNotNull] [SuppressMessage("ReSharper", "RedundantNameQualifier")] UADataSetWriterDataCollection right)
        {
            // ReSharper disable RedundantNameQualifier
            BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
            // Same element checks as ==, so != always gives the negation of == for any pair that
            // passes them.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));
            // ReSharper restore RedundantNameQualifier
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether this instance is equal to another object.
        /// </summary>
        /// <param name="obj">The other object to compare with this one. Can be <b>null</b>.</param>
        /// <returns>True if objects are equal, false otherwise.</returns>
        /// <remarks><para>Any object is considered equal to the same object, and a null reference to
        /// a null reference.</para></remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "A wrapper around a non-null collection is allocated only if it IS a collection.")]
        public override bool Equals([CanBeNull] object obj)
        {
            // ReSharper disable AssignNullToNotNullAttribute
            if (obj is null)
                return false;
            // Reference identity short-circuits the element-by-element comparison, so comparing an
            // instance with itself costs nothing.
            if (ReferenceEquals(this, obj))
                return true;
            // Only another instance of this exact sealed type can be equal; a different collection
            // type with the same items compares unequal.
            return obj is UADataSetWriterDataCollection other &&
                Equals(other);
            // ReSharper restore AssignNullToNotNullAttribute
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data
        /// structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            // The hash is derived from the elements, matching the content-based Equals, so equal
            // collections hash alike. The hash changes when items are added or removed, so an
            // instance should not be mutated while it is a key in a hash table.
            return this.HashCodeOfElements(false);
        }

        #endregion

        #region ToString method

        /// <summary>
        /// Returns the text representation of this instance property.
        /// </summary>
        /// <returns>Text representation of this instance.</returns>
        public override string ToString()
        {
            // The prefix tells writer summaries apart from folder summaries; the count and first
            // element are formatted with the current culture, so the text can vary between
            // machines.
            return "Writers: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }

        #endregion

        #region COM Type

#pragma warning disable CS1591  // XML Comments

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetWriterDataCollection.DisplayString
        {
            // ReSharper disable PossibleNullReferenceException
            get => ToString();
        }

        /// <summary>
        /// The indexer, Remove and TryGetValue all map a null key from COM to an empty string
        /// before the keyed lookup.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        UADataSetWriterData ComTypes._UADataSetWriterDataCollection.this[string key]
        {
            get => base[key ?? ""];
        }

        System.Collections.IEnumerator ComTypes._UADataSetWriterDataCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// COM passes items untyped; the cast throws InvalidCastException when the object is not a
        /// dataset writer.
        /// </summary>
        [SuppressMessage("ReSharper", "MustUseReturnValue")]
        void ComTypes._UADataSetWriterDataCollection.Add(object item)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));
            Add((UADataSetWriterData) item);
        }

        /// <summary>
        /// Contains and IndexOf reject null before casting, so a null item raises the library's
        /// argument error instead of being searched for.
        /// </summary>
        [SuppressMessage("ReSharper", "MustUseReturnValue")]
        bool ComTypes._UADataSetWriterDataCollection.Contains(object item)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));
            return Contains((UADataSetWriterData) item);
        }

        int ComTypes._UADataSetWriterDataCollection.IndexOf(object item)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));
            return IndexOf((UADataSetWriterData) item);
        }

        [SuppressMessage("ReSharper", "MustUseReturnValue")]
        bool ComTypes._UADataSetWriterDataCollection.Remove(string key)
        {
            return Remove((key ?? ""));
        }

        /// <summary>
        /// COM clients get a new vector built from a snapshot array of the items; later changes to
        /// this collection do not show in it.
        /// </summary>
        _ElasticVector ComTypes._UADataSetWriterDataCollection.ToList()
        {
            object[] array = this.ToArray();
            return new BaseLib.Collections.ElasticVector(array);
        }

        /// <summary>
        /// On a failed lookup the out value is set to null explicitly, since COM callers read it
        /// whatever the return value is.
        /// </summary>
        [SuppressMessage("ReSharper", "MustUseReturnValue")]
        bool ComTypes._UADataSetWriterDataCollection.TryGetValue(string key, out object item)
        {
            UADataSetWriterData dataSetWriterData;
            if (!TryGetValue((key ?? ""), out dataSetWriterData))
            {
                item = null;
                return false;
            }
            item = dataSetWriterData;
            return true;
        }

        /// <summary>
        /// Exposes the runtime type through the COM interface by forwarding to Object.GetType.
        /// </summary>
        Type ComTypes._UADataSetWriterDataCollection.GetType()
        {
            return base.GetType();
        }

        #pragma warning restore CS1591

        #endregion

        #region ICloneable interface implementation

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        /// <returns>A new deep copy of this instance.</returns>
        public override object Clone()
        {
            // The deep copy goes through the copy constructor, so cloning and copy construction
            // always behave the same.
            return DeepClone();
        }

        #endregion

        #region Implementation

        [UsedImplicitly]
        [ItemNotNull, NotNull]
        private UADataSetWriterDataCollection DeepClone()
        {
            return new UADataSetWriterDataCollection(this);
        }

        /// <summary>
        /// Two collections are equal when their contents are equal, as decided by ContentEquals,
        /// not when they are the same object.
        /// </summary>
        private bool Equals([ItemNotNull, NotNull] UADataSetWriterDataCollection other)
        {
            return this.ContentEquals(other);
        }

        #endregion
    }
}
