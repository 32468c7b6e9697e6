using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// A collection of OPC-UA writer groups.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAWriterGroupDataCollection))]
    [ComVisible(true)]
    [System.ComponentModel.Description("A collection of OPC-UA writer groups.")]
    [Designable]
    [System.ComponentModel.DisplayName("OPC-UA Writer Group Data Collection")]
    [Guid("BA262886-6999-4975-9D30-662202EAE572")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAWriterGroupDataCollection :
        SelectorDefinedKeyedCollection<string, UAWriterGroupData>,
        _UAWriterGroupDataCollection
    {
        #region Construction

        /// <summary>
        /// Creates an empty instance of the <see cref="UAWriterGroupDataCollection"/> class.
        /// </summary>
        /// <include file='PubSub/Configuration/Documentation/CommonExamples.xml' path='Examples/CommonAssignmentAfterCtor/*' />
        public UAWriterGroupDataCollection()
            : base(data => data.Name)
        {
        }

        /// <summary>
        /// Creates a deep copy of instance of the <see cref="UAWriterGroupDataCollection"/> class,
        /// from the specified instance.
        /// </summary>
        /// <param name="writerGroupDataCollection">The instance to copy properties from.</param>
        public UAWriterGroupDataCollection([ItemNotNull, NotNull] UAWriterGroupDataCollection writerGroupDataCollection)
            : base(writerGroupDataCollection.PassThroughAllNonNull(nameof(writerGroupDataCollection)))
        {
        }

        #endregion

        #region Operators

        /// <summary>
        /// Returns a value indicating whether two instances of the <see cref="UAWriterGroupDataCollection"/> class
        /// are equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <include file='PubSub/Configuration/Documentation/CommonExamples.xml' path='Examples/CommonEqualityExample/*' />
        public static bool operator ==([CanBeNull, ItemNotNull] UAWriterGroupDataCollection left,
            [CanBeNull, ItemNotNull] UAWriterGroupDataCollection right)
        {
            // Both operands may be null, but a non-null operand must hold no null elements; the
            // check runs before the comparison so a bad collection fails here rather than inside
            // element comparison.
            left.RequiresNullOrAllNotNull(nameof(left));
            right.RequiresNullOrAllNotNull(nameof(right));
            // Static object.Equals returns true for two nulls and false for exactly one null, then
            // reaches the virtual Equals override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Returns a value indicating whether two instances of the <see cref="UAWriterGroupDataCollection"/> class
        /// are not equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <include file='PubSub/Configuration/Documentation/CommonExamples.xml' path='Examples/CommonInequalityExample/*' />
        public static bool operator !=([CanBeNull, ItemNotNull] UAWriterGroupDataCollection left,
            [CanBeNull, ItemNotNull] UAWriterGroupDataCollection right)
        {
            left.RequiresNullOrAllNotNull(nameof(left));
            right.RequiresNullOrAllNotNull(nameof(right));
            // Defined as the exact negation of ==, so the two operators can never disagree for the
            // same pair.
            return !Equals(left, right);
        }

        #endregion

        #region Overridden base members

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the
        /// current <see cref="T:System.Object"/> - that is, all corresponding properties contain equal values.
        /// </summary>
        /// <returns>
        /// True if the specified <see cref="T:System.Object"/> is equal to the
        /// current <see cref="T:System.Object"/> in all corresponding properties; otherwise, false.
        /// </returns>
        /// <param name="obj">The instance of <see cref="T:System.Object"/>
        /// to compare with the current <see cref="T:System.Object"/>.</param>
        /// <include file='PubSub/Configuration/Documentation/CommonExamples.xml' path='Examples/CommonEqualsExample/*' />
        public override bool Equals(object obj)
        {
            // A null argument is never equal, even though == treats two nulls as equal.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Only another UAWriterGroupDataCollection can be equal; a base keyed collection with
            // the same elements is not.
            return obj is UAWriterGroupDataCollection other && Equals(other);
        }

        /// <summary>
        /// A hash code function suitable for use in hashing algorithms and data structures
        /// like a hash table.
        /// </summary>
        /// <include file='PubSub/Configuration/Documentation/CommonExamples.xml' path='Examples/CommonGetHashCodeExample/*' />
        public override int GetHashCode()
        {
#pragma warning disable CA1307
            // Hashes the elements so that collections equal by content also produce equal hash
            // codes; keep this in step with ContentEquals if either changes.
            return this.HashCodeOfElements(false);
#pragma warning restore CA1307
        }

        /// <summary>
        /// Returns a <see cref="String" /> that represents this instance.
        /// </summary>
        /// <include file='PubSub/Configuration/Documentation/CommonExamples.xml' path='Examples/CommonToStringExample/*' />
        public override string ToString()
        {
            // Example shape: "Groups: " followed by the element count and the first element,
            // formatted with the current culture, so the text can differ between machines.
            return "Groups: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }

        #endregion

        #region _UAWriterGroupDataCollection Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAWriterGroupDataCollection.DisplayString => ToString();

        // COM callers may pass a null key; it is mapped to the empty string so the lookup goes by
        // key instead of failing on null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        UAWriterGroupData _UAWriterGroupDataCollection.this[string key] => this[key ?? ""];

        System.Collections.IEnumerator _UAWriterGroupDataCollection.GetEnumerator()
        {
            // Returns the base enumerator so COM clients can iterate without the generic
            // enumerator type.
            return base.GetEnumerator();
        }

        // COM passes items as object; after the null check the cast throws InvalidCastException
        // for anything that is not a UAWriterGroupData.
        void _UAWriterGroupDataCollection.Add(object item)
        {
            item.RequiresNotNull(nameof(item));
            Add((UAWriterGroupData) item);
        }

        bool _UAWriterGroupDataCollection.Contains(object item)
        {
            item.RequiresNotNull(nameof(item));
            // Same cast rule as Add: a non-UAWriterGroupData argument throws instead of returning
            // false.
            return Contains((UAWriterGroupData) item);
        }

        int _UAWriterGroupDataCollection.IndexOf(object item)
        {
            item.RequiresNotNull(nameof(item));
            // Same cast rule as Add: a non-UAWriterGroupData argument throws instead of returning
            // -1.
            return IndexOf((UAWriterGroupData) item);
        }

        bool _UAWriterGroupDataCollection.Remove(string key)
        {
            // A null key is treated as the empty string, matching the indexer and TryGetValue.
            return Remove(key ?? "");
        }

        _ElasticVector _UAWriterGroupDataCollection.ToList()
        {
            // Elements are boxed into an object array because ElasticVector is built from objects.
            object[] objectArray = this.ToArray();
            return new ElasticVector(objectArray);
        }

        bool _UAWriterGroupDataCollection.TryGetValue(string key, out object item)
        {
            // On a miss the out parameter is explicitly set to null, so COM callers never see a
            // stale value.
            if (!TryGetValue(key ?? "", out var writerGroupData))
            { item = null; return false; }
            item = writerGroupData;
            return true;
        }

        Type _UAWriterGroupDataCollection.GetType()  // We need to disambiguate GetType.
        {
            return base.GetType();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone always returns a new collection built by the copy constructor, never this
            // instance.
            return DeepClone();
        }

        #endregion

        #region Private methods

        [ItemNotNull, NotNull]
        private UAWriterGroupDataCollection DeepClone()
        {
            // Goes through the copy constructor, so a clone is subject to the same non-null
            // element requirement as any other copy.
            return new UAWriterGroupDataCollection(this);
        }

        private bool Equals([ItemNotNull, NotNull] UAWriterGroupDataCollection other)
        {
            // Compares contents rather than references; the caller has already handled null and
            // identity.
            return this.ContentEquals(other);
        }

        #endregion
    }
}
