using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLibComponents;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// A collection of node elements (<see cref="AENodeElement"/>), keyed by their names.
    /// </summary>
    /// <seealso cref="AEAddressSpaceElementBrowser.GetNodeElements"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AENodeElementCollection))]
    [ComVisible(true)]
    [Description("A collection of node elements (AENodeElement), keyed by their names.")]
    [Designable]
    [DisplayName("OPC-A&E Node Element Collection")]
    [Guid("4FF6472F-CA4F-4D87-985B-A563DB230836")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AENodeElementCollectionInstances, "
        + "BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(TestHelper.DefaultCtorTesterTypeName)]
    [Tester(TestHelper.BinarySerializationTesterTypeName)]
    [Tester(TestHelper.DataContractSerializationTesterTypeName)]
    [Tester(TestHelper.DefaultCtorTesterTypeName)]
    [Tester(TestHelper.DefaultValueDataMemberTesterTypeName)]
    [Tester(TestHelper.XamlSerializationTesterTypeName)]
    [Tester(TestHelper.XmlSerializationTesterTypeName)]
    public sealed class AENodeElementCollection :
        KeyedCollection2<string, AENodeElement>,
        _AENodeElementCollection, ICloneable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeElementCollection"/> class.
        /// </summary>
        public AENodeElementCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeElementCollection"/> class.
        /// </summary>
        /// <param name="elements"></param>
        public AENodeElementCollection([NotNull] IEnumerable<AENodeElement> elements)
        {
            // A null source is rejected up front rather than treated as an empty collection.
            Always.RequiresNotNull(elements);

            // Each element is copied before adding, so the new collection shares no element
            // instances with the source; this makes DeepClone deep.
            elements.ForAll(delegate(AENodeElement element)
            {
                // Add goes through the keyed collection, so two source nodes with the same name
                // cannot both be kept.
                Add(new AENodeElement(element));
            });
        }

        #endregion

        #region Operator overrides

        /// <summary>
        /// Determines whether two specified instances represent the same value.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>True if objects <b>left</b> and <b>right</b> represent the same value; otherwise false.</returns>
        public static bool operator ==(
            [ItemNotNull] [CanBeNull] AENodeElementCollection left,
            [ItemNotNull] [CanBeNull] AENodeElementCollection right)
        {
            // Either operand may be null, but a non-null collection must hold no null elements.
            Always.RequiresNullOrAllNotNull(left);
            Always.RequiresNullOrAllNotNull(right);

            // Reference identity first, so two nulls or the same instance compare equal cheaply.
            if ((object)left == (object)right)
                return true;
            // Exactly one side is null at this point, and null never equals a collection.
            if ((left is null) || (right is null))
                return false;

            // Delegates to Equals so the operator and Equals always agree.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two specified instances do not represent the same value.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>False if objects <b>left</b> and <b>right</b> represent the same value; otherwise true.</returns>
        public static bool operator !=(
            [ItemNotNull] [CanBeNull] AENodeElementCollection left,
            [ItemNotNull] [CanBeNull] AENodeElementCollection right)
        {
            Always.RequiresNullOrAllNotNull(left);
            Always.RequiresNullOrAllNotNull(right);

            // Defined as the negation of == so the two operators cannot drift apart.
            return !(left == right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the collection of keys.
        /// </summary>
        /// <value>
        /// The collection keys.
        /// </value>
        [Description("A collection of condition names that are keys to the condition elements in the dictionary.")]
        [DisplayName("Keys")]
        [CanBeNull]
        [ItemNotNull]
        [XmlIgnore]
        [DefaultValue(null)]
        public ICollection<string> Keys =>
            Dictionary?.Keys;

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param>
        public override bool Equals([CanBeNull] object obj)
        {
            // An exact runtime type match is required, which keeps equality symmetric.
            if (obj is null || GetType() != obj.GetType())
                return false;
            AENodeElementCollection other = (AENodeElementCollection) obj;
            // Equality is by contained elements, which is why the hash below is element-based too.
            return this.ContentEquals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hash follows the content-based Equals; it changes when the collection is mutated.
            return this.HashCodeOfElements(false);
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return "OPC A&E node elements: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // Clone is deep: each element is copied through the copying constructor.
            return DeepClone();
        }

        #endregion

        #region _AENodeElementCollection Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        AENodeElement _AENodeElementCollection.this[string key]
        {
            // A null key from COM is mapped to the empty string, so the lookup does not receive a
            // null key.
            get => this[key ?? ""];
        }

        IEnumerator _AENodeElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        void _AENodeElementCollection.Add(object item)
        {
            Always.RequiresNotNull(item);
            // COM passes an untyped item; the cast throws if it is not a node element.
            Add((AENodeElement) item);
        }

        bool _AENodeElementCollection.Contains(string key)
        {
            // Null is treated as the empty-string name, consistent with the indexer.
            return Contains(key ?? "");
        }

        bool _AENodeElementCollection.Remove(string key)
        {
            // Null is treated as the empty-string name, consistent with the indexer.
            return Remove(key ?? "");
        }

        _ElasticVector _AENodeElementCollection.ToList()
        {
            // Snapshot of the elements as an object array for COM clients.
            object[] arrayOfObjectss = this.ToArray<AENodeElement>();
            return new ElasticVector(arrayOfObjectss);
        }

        bool _AENodeElementCollection.TryGetValue(string key, out object item)
        {
            // Null key is mapped to the empty string, as in the other COM members.
            if (!TryGetValue(key ?? "", out AENodeElement value))
            {
                // The out value must be assigned on failure; COM receives null together with
                // false.
                item = null;
                return false;
            }

            item = value;
            return true;
        }

        Type _AENodeElementCollection.GetType()
        {
            return GetType();
        }

        #endregion

        #region KeyedCollection2 Overrides

        /// <summary>
        /// Returns the key for the specified object.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// The key.
        /// </returns>
        [NotNull]
        protected override string GetKeyForItem([NotNull] AENodeElement item)
        {
            // The Name is the dictionary key, so it must not change while the node is in the
            // collection.
            return item.Name;
        }

        #endregion

        #region ICloning Implementations

        /// <summary>
        /// Creates a deep clone of itself.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        // ReSharper disable ReturnTypeCanBeNotNullable
        AENodeElementCollection DeepClone()
        // ReSharper restore ReturnTypeCanBeNotNullable
        {
            // Reuses the copying constructor, which copies each node individually.
            return new AENodeElementCollection(this);
        }

        #endregion
    }
}
