using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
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
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLibComponents;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// A collection of category elements (<see cref="AECategoryElement"/>), keyed by their Category Ids.
    /// </summary>
    /// <seealso cref="AEAddressSpaceElementBrowser.GetCategoryElements"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AECategoryElementCollection))]
    [ComVisible(true)]
    [Description("A collection of category elements (AECategoryElement), keyed by their Category Ids.")]
    [Designable]
    [DisplayName("OPC-A&E Category Element Collection")]
    [Guid("D4383639-C033-4A56-8731-7A18CABDE5BE")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AECategoryElementCollectionInstances, "
        + "BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(TestHelper.BinarySerializationTesterTypeName)]
    [Tester(TestHelper.DataContractSerializationTesterTypeName)]
    [Tester(TestHelper.DefaultCtorTesterTypeName)]
    [Tester(TestHelper.DefaultValueDataMemberTesterTypeName)]
    [Tester(TestHelper.XamlSerializationTesterTypeName)]
    [Tester(TestHelper.XmlSerializationTesterTypeName)]
    public sealed class AECategoryElementCollection :
        KeyedCollection2<long, AECategoryElement>,
        _AECategoryElementCollection, ICloneable, IXmlSerializable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AECategoryElementCollection"/> class.
        /// </summary>
        public AECategoryElementCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AECategoryElementCollection"/> class.
        /// </summary>
        /// <param name="elements"></param>
        public AECategoryElementCollection([NotNull] IEnumerable<AECategoryElement> elements)
        {
            // A null source is rejected up front rather than treated as an empty collection.
            Always.RequiresNotNull(elements);

            // Each element is copied before it is added, so the new collection shares no element
            // instances with the source; this is what makes DeepClone a deep copy.
            elements.ForAll(delegate(AECategoryElement element)
            {
                // Add goes through the keyed collection, so two source elements with the same
                // CategoryId cannot both be kept.
                Add(new AECategoryElement(element));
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
            [ItemNotNull] [CanBeNull] AECategoryElementCollection left,
            [ItemNotNull] [CanBeNull] AECategoryElementCollection right)
        {
            // Either operand may be null, but a non-null collection must hold no null elements.
            Always.RequiresNullOrAllNotNull(left);
            Always.RequiresNullOrAllNotNull(right);

            // Reference identity first, so two nulls or the same instance compare equal without
            // walking the elements.
            if ((object)left == (object)right)
                return true;
            // Exactly one side is null at this point, and null never equals a collection.
            if ((left is null) || (right is null))
                return false;

            // Value comparison is delegated to Equals, so == and Equals always agree.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two specified instances do not represent the same value.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>False if objects <b>left</b> and <b>right</b> represent the same value; otherwise true.</returns>
        public static bool operator !=(
            [ItemNotNull] [CanBeNull] AECategoryElementCollection left,
            [ItemNotNull] [CanBeNull] AECategoryElementCollection right)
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
        [Description("A collection of Category Ids that are keys to the category elements in the dictionary.")]
        [DisplayName("Keys")]
        [CanBeNull]
        [XmlIgnore]
        [DefaultValue(null)]
        public ICollection<long> Keys =>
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
            // An exact runtime type match is required, which keeps equality symmetric; the class
            // is sealed, so this only excludes other types.
            if (obj is null || GetType() != obj.GetType())
                return false;
            AECategoryElementCollection other = (AECategoryElementCollection) obj;
            // Equality is by contained elements rather than by reference, so GetHashCode must also
            // be derived from the elements.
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
            // Hash is computed from the elements, matching the content-based Equals; mutating the
            // collection changes the hash, so do not mutate while it is a key in a hash table.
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
            // Prefixes a fixed label to a count-and-first-element summary formatted with the
            // current culture.
            return "OPC A&E category elements: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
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
            // Clone is deep, not memberwise: every element is copied through the copying
            // constructor.
            return DeepClone();
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Returns the XML schema representation.
        /// </summary>
        /// <returns>
        /// Null.
        /// </returns>
        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            // No schema is supplied; the XML shape is defined only by ReadXml and WriteXml below.
            return null;
        }

        /// <summary>
        /// Reads an XML representation.
        /// </summary>
        /// <param name="reader">The reader.</param>
        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader);

            // Skips whitespace and comments so IsEmptyElement is read from the wrapper element
            // itself.
            reader.MoveToContent();
            // Must be captured before ReadStartElement, which moves past the element and would
            // lose this information.
            bool isEmpty = reader.IsEmptyElement;
            // An empty wrapper such as a self-closing tag has no matching end element, so
            // ReadEndElement must not be called for it.
            reader.ReadStartElement();
            if (!isEmpty)
            {
                // Every child start element is read as one category element until the wrapper's
                // end tag is reached.
                while (reader.IsStartElement())
                {
                    // Elements go through Add, so duplicate CategoryIds in the XML are not both
                    // kept; the collection is not cleared first, so reading into a non-empty
                    // instance appends.
                    Add(reader.DeserializeNotNull<AECategoryElement>());
                }

                // Consumes the wrapper's end tag so the reader is left positioned after this
                // collection.
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The writer.</param>
        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            // Only the elements are written; the caller's serializer writes the wrapper element
            // that ReadXml expects to find.
            Always.RequiresNotNull(writer);

            foreach (AECategoryElement element in this)
            {
                writer.Serialize(element);
            }
        }

        #endregion // IXmlSerializable Members

        #region _AECategoryElementCollection Members

        /// <summary>
        /// COM clients pass an untyped item; the cast throws if the object is not a category
        /// element.
        /// </summary>
        void _AECategoryElementCollection.Add(object item)
        {
            Always.RequiresNotNull(item);
            Add((AECategoryElement) item);
        }

        bool _AECategoryElementCollection.Contains(int key)
        {
            // The COM key is a 32-bit int; its bits are reinterpreted as unsigned and widened to
            // the long key, so -1 looks up 4294967295 rather than -1.
            return Contains(unchecked((uint) key));
        }

        IEnumerator _AECategoryElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        bool _AECategoryElementCollection.Remove(int key)
        {
            // Same unsigned reinterpretation as Contains, so COM callers address the same key
            // range for removal.
            return Remove(unchecked((uint) key));
        }

        _ElasticVector _AECategoryElementCollection.ToList()
        {
            // Copies the elements into an object array so COM clients receive a snapshot that
            // later changes to the collection do not affect.
            object[] arrayOfObjectss = this.ToArray<AECategoryElement>();
            return new ElasticVector(arrayOfObjectss);
        }

        bool _AECategoryElementCollection.TryGetValue(int key, out object item)
        {
            // Uses the same int-to-unsigned key conversion as Contains and Remove.
            if (!TryGetValue(unchecked((uint) key), out AECategoryElement value))
            {
                // The out value must be assigned on the failure path; COM callers receive null
                // together with false.
                item = null;
                return false;
            }

            item = value;
            return true;
        }

        /// <summary>
        /// Exposes the runtime type to COM clients through the default interface.
        /// </summary>
        Type _AECategoryElementCollection.GetType()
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
        protected override long GetKeyForItem([NotNull] AECategoryElement item)
        {
            // The CategoryId is the dictionary key, so it must not change while the element is in
            // the collection or lookups will miss it.
            return item.CategoryId;
        }

        #endregion

        #region ICloning Implementations

        /// <summary>
        /// Creates a deep clone of itself.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        // ReSharper disable ReturnTypeCanBeNotNullable
        AECategoryElementCollection DeepClone()
        // ReSharper restore ReturnTypeCanBeNotNullable
        {
            // Reuses the copying constructor, which copies each element individually.
            return new AECategoryElementCollection(this);
        }

        #endregion
    }
}
