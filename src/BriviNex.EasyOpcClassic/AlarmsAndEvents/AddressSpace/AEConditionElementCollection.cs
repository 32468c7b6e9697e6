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
    /// A collection of condition elements (<see cref="AEConditionElement"/>), keyed by their names.
    /// </summary>
    /// <seealso cref="AEAddressSpaceElementBrowser.GetConditionElements"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEConditionElementCollection))]
    [ComVisible(true)]
    [Description("A collection of condition elements (AEConditionElement), keyed by their names.")]
    [Designable]
    [DisplayName("OPC-A&E Condition Element Collection")]
    [Guid("9562BDBC-D3AB-48A1-870E-E89F2DCBEBF0")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEConditionElementCollectionInstances, "
        + "BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(TestHelper.BinarySerializationTesterTypeName)]
    [Tester(TestHelper.DataContractSerializationTesterTypeName)]
    [Tester(TestHelper.DefaultCtorTesterTypeName)]
    [Tester(TestHelper.DefaultValueDataMemberTesterTypeName)]
    [Tester(TestHelper.XamlSerializationTesterTypeName)]
    [Tester(TestHelper.XmlSerializationTesterTypeName)]
    public sealed class AEConditionElementCollection :
        KeyedCollection2<string, AEConditionElement>,
        _AEConditionElementCollection, ICloneable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionElementCollection"/> class.
        /// </summary>
        public AEConditionElementCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionElementCollection"/> class.
        /// </summary>
        /// <param name="elements"></param>
        public AEConditionElementCollection([NotNull] IEnumerable<AEConditionElement> elements)
        {
            // A null source is rejected up front rather than treated as an empty collection.
            Always.RequiresNotNull(elements);

            // Each element is copied before it is added, so the new collection shares no element
            // instances with the source; this makes DeepClone deep.
            elements.ForAll(delegate(AEConditionElement element)
            {
                // Add goes through the keyed collection, so two source elements with the same name
                // cannot both be kept.
                Add(new AEConditionElement(element));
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
            [ItemNotNull] [CanBeNull] AEConditionElementCollection left,
            [ItemNotNull] [CanBeNull] AEConditionElementCollection right)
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
            [ItemNotNull] [CanBeNull] AEConditionElementCollection left,
            [ItemNotNull] [CanBeNull] AEConditionElementCollection right)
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
            AEConditionElementCollection other = (AEConditionElementCollection) obj;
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
            return "OPC A&E condition elements: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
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

        #region _AEConditionElementCollection Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        AEConditionElement _AEConditionElementCollection.this[string key]
        {
            // A null key from COM is mapped to the empty string, so the lookup does not receive a
            // null key.
            get => this[key ?? ""];
        }

        IEnumerator _AEConditionElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        void _AEConditionElementCollection.Add(object item)
        {
            Always.RequiresNotNull(item);
            // COM passes an untyped item; the cast throws if it is not a condition element.
            Add((AEConditionElement) item);
        }

        bool _AEConditionElementCollection.Contains(string key)
        {
            // Null is treated as the empty-string name, consistent with the indexer.
            return Contains(key ?? "");
        }

        bool _AEConditionElementCollection.Remove(string key)
        {
            // Null is treated as the empty-string name, consistent with the indexer.
            return Remove(key ?? "");
        }

        _ElasticVector _AEConditionElementCollection.ToList()
        {
            // Snapshot of the elements as an object array for COM clients.
            object[] arrayOfObjectss = this.ToArray<AEConditionElement>();
            return new ElasticVector(arrayOfObjectss);
        }

        bool _AEConditionElementCollection.TryGetValue(string key, out object item)
        {
            // Null key is mapped to the empty string, as in the other COM members.
            if (!TryGetValue(key ?? "", out AEConditionElement value))
            {
                // The out value must be assigned on failure; COM receives null together with
                // false.
                item = null;
                return false;
            }

            item = value;
            return true;
        }

        Type _AEConditionElementCollection.GetType()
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
        protected override string GetKeyForItem([NotNull] AEConditionElement item)
        {
            // The Name is the dictionary key, so it must not change while the element is in the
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
        AEConditionElementCollection DeepClone()
        // ReSharper restore ReturnTypeCanBeNotNullable
        {
            // Reuses the copying constructor, which copies each element individually.
            return new AEConditionElementCollection(this);
        }

        #endregion
    }
}
