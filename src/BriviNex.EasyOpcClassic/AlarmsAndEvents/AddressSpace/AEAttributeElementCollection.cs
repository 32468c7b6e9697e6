/*
 * Holds OPC A&E attribute elements keyed by their AttributeId, compared by content, cloneable,
 * XML-serializable and reachable from COM. The copy constructor wraps each source element in a new
 * AEAttributeElement, so Clone returns a collection that shares no element objects with the
 * original. ReadXml and WriteXml deal only with the child elements inside a wrapper element that
 * the caller handles. The COM-facing members take int keys and object items and convert them
 * before calling the keyed-collection base.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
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
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;
using _AEAttributeElementCollection = BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes._AEAttributeElementCollection;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// A collection of attribute elements (AEAttributeElement), keyed by their <see cref="AEAttributeElement.AttributeId"/>.
    /// </summary>
    [Guid("B02B6E23-9C24-43F9-ADCC-C7D3F5BBE87E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEAttributeElementCollection))]
    [ComVisible(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=" +
        ProductInformation.Version + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementCollectionInstances" +
        ", BriviNex.EasyOpcFactory, Version=" + ProductInformation.Version +
        ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Description("A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.")]
    [DisplayName("OPC-A&E Attribute Element Collection")]
    [Designable]
    public sealed class AEAttributeElementCollection : KeyedCollection2<long, AEAttributeElement>,
        _AEAttributeElementCollection, ICloneable, IXmlSerializable
    {
        /// <summary>
        /// Determines whether the operands are equal.
        /// </summary>
        /// <param name="left">The first reference to compare.</param>
        /// <param name="right">The second reference to compare.</param>
        public static bool operator ==(AEAttributeElementCollection? left, AEAttributeElementCollection? right)
        {
            Always.RequiresNullOrAllNotNull(left);
            Always.RequiresNullOrAllNotNull(right);

            // Same instance, or both null, counts as equal without comparing any elements.
            if (ReferenceEquals(left, right))
                return true;
            // Only one side is null here, because the both-null case was handled above.
            if (left is null || right is null)
                return false;
            // Content comparison is done by the Equals override further down.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether the operands are not equal.
        /// </summary>
        /// <param name="left">The first reference to compare.</param>
        /// <param name="right">The second reference to compare.</param>
        public static bool operator !=(AEAttributeElementCollection? left, AEAttributeElementCollection? right)
        {
            Always.RequiresNullOrAllNotNull(left);
            Always.RequiresNullOrAllNotNull(right);

            // Defined by negating ==, so the two operators can never disagree.
            return !(left == right);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AEAttributeElementCollection()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="elements">A collection of elements to initialize the collection with.</param>
        public AEAttributeElementCollection(IEnumerable<AEAttributeElement> elements)
        {
            Always.RequiresNotNull(elements);

            // Each element goes through Add, so its AttributeId becomes its key in the keyed base.
            elements.ForAll(
                element =>
                {
                    // The stored element is a fresh instance built from the source one, never the
                    // source object itself.
                    Add(new AEAttributeElement(element));
                });
        }

        /// <summary>
        /// Collection of keys to the elements in the collection.
        /// </summary>
        [Description("A collection of Attribute Ids that are keys to the attribute elements in the dictionary.")]
        [DisplayName("Keys")]
        [DefaultValue(null)]
        [XmlIgnore]
        public ICollection<long>? Keys => Dictionary?.Keys;

        #region ICloneable Members

        // Returns a new collection built by the copy constructor, so its elements are new
        // instances too.
        public object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region IXmlSerializable Members

        // Returning null from GetSchema is the usual IXmlSerializable convention.
        [ComVisible(false)]
        public XmlSchema? GetSchema()
        {
            return null;
        }

        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader);

            // Skips whitespace and any declaration so the reader sits on the wrapper element.
            reader.MoveToContent();
            // This must be read before ReadStartElement moves past the tag. A self-closing wrapper
            // has no end tag, so calling ReadEndElement for it would fail.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // Every child start element is read as one AEAttributeElement. Reading appends to
                // any items already present and never clears them first.
                while (reader.IsStartElement())
                {
                    Add(reader.DeserializeNotNull<AEAttributeElement>());
                }
                reader.ReadEndElement();
            }
        }

        // Writes only the child elements. The enclosing wrapper element is written by the
        // serializer that calls this method.
        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer);

            foreach (AEAttributeElement element in this)
            {
                writer.Serialize(element);
            }
        }

        #endregion

        #region COM-compatible layer implementation

        Type _AEAttributeElementCollection.GetType()
        {
            return GetType();
        }

        // A non-null item that is not an AEAttributeElement makes this cast throw
        // InvalidCastException.
        void _AEAttributeElementCollection.Add(object item)
        {
            Always.RequiresNotNull(item);

            Add((AEAttributeElement) item);
        }

        System.Collections.IEnumerator _AEAttributeElementCollection.GetEnumerator()
        {
            // Casting to the base Collection picks its enumerator, not this explicit interface
            // method.
            return ((System.Collections.ObjectModel.Collection<AEAttributeElement>) this).GetEnumerator();
        }

        bool _AEAttributeElementCollection.Contains(int key)
        {
            // COM passes a 32-bit signed key. In an unchecked context, casting it to uint and
            // widening it to long maps -1 to 4294967295, so the full unsigned ID range can be
            // reached.
            return Contains((uint) key);
        }

        bool _AEAttributeElementCollection.Remove(int key)
        {
            // Uses the same int-to-uint key mapping as Contains.
            return Remove((uint) key);
        }

        _ElasticVector _AEAttributeElementCollection.ToList()
        {
            // Copies the elements into a snapshot array, so later changes to the collection don't
            // show up in the returned list.
            object[] elements = this.ToArray();
            return new ElasticVector(elements);
        }

        bool _AEAttributeElementCollection.TryGetValue(int key, out object? item)
        {
            AEAttributeElement element;
            // Converts the key as Contains does. On a miss, item is set to null and false is
            // returned.
            if (!TryGetValue((uint) key, out element!))
            {
                item = null;
                return false;
            }
            item = element;
            return true;
        }

        #endregion

        /// <summary>
        /// Extracts the key from the specified element.
        /// </summary>
        /// <param name="item">The element from which to extract the key.</param>
        protected override long GetKeyForItem([JetBrains.Annotations.NotNull] AEAttributeElement item)
        {
            // An element's key is its AttributeId, so two elements with the same AttributeId
            // compete for the same key.
            return item.AttributeId;
        }

        /// <summary>
        /// Returns a content-equivalent deep clone of this collection.
        /// </summary>
        [ItemNotNull]
        [JetBrains.Annotations.NotNull]
        private AEAttributeElementCollection DeepClone()
        {
            // Built by the copy constructor, which creates a new AEAttributeElement from each
            // element.
            return new AEAttributeElementCollection(this);
        }

        public override string ToString()
        {
            // Formats with the current culture, so the rendered count can differ between locales.
            return "OPC A&E attribute elements: " + this.ToStringWithCount(CultureInfo.CurrentCulture,
                ArrayFormattingParameters.FirstElement);
        }

        public override bool Equals(object? obj)
        {
            // The runtime types must match exactly before the contents are compared.
            if (obj is null || GetType() != obj.GetType())
                return false;
            var other = (AEAttributeElementCollection) obj;
            return this.ContentEquals(other);
        }

        public override int GetHashCode()
        {
            // The hash is taken from the elements, matching the content-based Equals so that equal
            // collections hash alike.
            return this.HashCodeOfElements();
        }
    }
}
