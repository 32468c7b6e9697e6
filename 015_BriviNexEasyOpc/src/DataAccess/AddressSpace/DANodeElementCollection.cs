using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes;

// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// A collection of node elements (<see cref="DANodeElement"/>), keyed by their names.
    /// </summary>
    [System.Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._DANodeElementCollection))]
    [ComVisible(true)]
    [Description("A collection of node elements (DANodeElement), keyed by their names.")]
    [Designable]
    [DisplayName("OPC-DA Node Element Collection")]
    [Guid("CB8E8501-EA6A-4B4A-A915-9F50F041E618")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DANodeElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class DANodeElementCollection : KeyedCollection2<string, DANodeElement>,
        ComTypes._DANodeElementCollection, System.ICloneable
    {
        // Creates an empty collection; needed by the default-constructor and serialization
        // testers.
        public DANodeElementCollection()
        {
        }

        // Elements are added in enumeration order; a duplicate name is rejected the same way a
        // single Add would reject it.
        public DANodeElementCollection([NotNull] IEnumerable<DANodeElement> collection)
        {
            Always.RequiresNotNull(collection, nameof(collection));

            this.AddRange(collection);
        }


        // Equality

        /// <summary>
        /// Determines whether two specified instances of <see cref="DANodeElementCollection"/> are equal.
        /// </summary>
        /// <param name="left">Left operand, i.e. the instance to the left of the == sign.</param>
        /// <param name="right">Right operand, i.e. the instance to the right of the == sign.</param>
        /// <returns><c>true</c>if the values of <em>left</em> and <em>right</em> are equal;
        /// otherwise, <c>false</c>.</returns>
        public static bool operator ==(
            [ElementsNotNull, CanBeNull] DANodeElementCollection left,
            [ElementsNotNull, CanBeNull] DANodeElementCollection right)
        {
            // Either operand may be null, but a non-null collection must hold no null elements.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            // Same instances, check first for efficiency and to enable both instances to be null.
            if (ReferenceEquals(left, right))
                return true;

            // If one is null, but not both, they are unequal.
            if (left is null || right is null)
                return false;

            // Comparison goes by content, so two distinct instances with equal elements are equal.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="DANodeElementCollection"/> are different.
        /// </summary>
        /// <param name="left">Left operand, i.e. the instance to the left of the != sign.</param>
        /// <param name="right">Right operand, i.e. the instance to the right of the != sign.</param>
        /// <returns><c>true</c> if the values of <em>left</em> and <em>right</em> are different;
        /// otherwise, <c>false</c>.</returns>
        public static bool operator !=(
            [ElementsNotNull, CanBeNull] DANodeElementCollection left,
            [ElementsNotNull, CanBeNull] DANodeElementCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return !(left == right);
        }


        // Null until the underlying dictionary has been created, so callers must allow for a null
        // result.
        [CanBeNull, DefaultValue(null)]
        [Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
        [DisplayName("Keys")]
        [ElementsNotNull]
        [XmlIgnore]
        public ICollection<string> Keys => Dictionary?.Keys;


        // An exact type match is required, so a derived or other collection type never compares
        // equal.
        public override bool Equals([CanBeNull] object obj)
        {
            // If parameter is null, return false.
            if (obj is null || GetType() != obj.GetType())
                return false;

            var other = (DANodeElementCollection) obj;
            return this.ContentEquals(other);
        }

        public override int GetHashCode()
        {
            // Hashes from the elements so that collections equal by content also share a hash
            // code.
            return this.HashCodeOfElements();
        }

        public override string ToString()
        {
            // Only the count and the first element are formatted, which keeps the text short for
            // large collections.
            return "OPC DA node elements: " +
                   this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }


        #region ICloneable members
        // Clone is a method, not a property, it may be expensive.

        public object Clone()
        {
            // The copy is a new collection holding the same element instances.
            return DeepClone();
        }

        #endregion


        #region COM-specific KeyedCollection

        // A null key from COM is read as the empty string, since a key must not be null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        DANodeElement ComTypes._DANodeElementCollection.this[string key] => this[key ?? ""];

        System.Collections.IEnumerator ComTypes._DANodeElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        // COM passes the item untyped; a non-null object that is not a node element fails at the
        // cast.
        void ComTypes._DANodeElementCollection.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));

            Add((DANodeElement) item);
        }

        // Null is mapped to the empty string as in the indexer, so COM callers get a result
        // instead of a null-key failure.
        bool ComTypes._DANodeElementCollection.Contains(string key)
        {
            return Contains(key ?? "");
        }

        // Returns false when no element has the key; null is treated as the empty string.
        bool ComTypes._DANodeElementCollection.Remove(string key)
        {
            return Remove(key ?? "");
        }

        // Copies the elements into a vector, so later changes to the collection do not show in it.
        _ElasticVector ComTypes._DANodeElementCollection.ToList()
        {
            var array = this.ToArray();
            return new ElasticVector(array);
        }

        #endregion


        #region Protected stuff

        // Each element is keyed by its name, so two elements with the same name cannot both be
        // held.
        [NotNull]
        protected override string GetKeyForItem([NotNull] DANodeElement item)
        {
            return item.Name;
        }

        #endregion


        #region Private stuff

        // Both the collection and its elements are new; each element is copied before it is added,
        // because elements can be changed through their properties.
        [ElementsNotNull, NotNull]
        private DANodeElementCollection DeepClone()
        {
            return new DANodeElementCollection(this.Select(element => new DANodeElement(element)));
        }

        // Exposes the runtime type to COM clients through the interface.
        System.Type ComTypes._DANodeElementCollection.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
