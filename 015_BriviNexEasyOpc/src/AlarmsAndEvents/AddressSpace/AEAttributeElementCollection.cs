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
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    // Attribute elements keyed by AttributeId; equality is by content, Clone copies each element,
    // and COM callers use the default interface below.
    [DisplayName(@"OPC-A&E Attribute Element Collection")]
    [Description("A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Serializable]
    [ComVisible(true)]
    [Guid("B02B6E23-9C24-43F9-ADCC-C7D3F5BBE87E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._AEAttributeElementCollection))]
    public sealed class AEAttributeElementCollection : KeyedCollection2<long, AEAttributeElement>,
        ComTypes._AEAttributeElementCollection, ICloneable, IXmlSerializable
    {
        // Neither side may contain null elements. Two nulls, or the same instance, are equal; one
        // null side is unequal.
        public static bool operator ==([BriviNex.BaseLib.Annotations.ElementsNotNull] [CanBeNull] AEAttributeElementCollection left,
            [BriviNex.BaseLib.Annotations.ElementsNotNull] [CanBeNull] AEAttributeElementCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            if (ReferenceEquals(left, right))
                return true;
            if (left is null || right is null)
                return false;
            return left.Equals(right);
        }

        public static bool operator !=([BriviNex.BaseLib.Annotations.ElementsNotNull] [CanBeNull] AEAttributeElementCollection left,
            [BriviNex.BaseLib.Annotations.ElementsNotNull] [CanBeNull] AEAttributeElementCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return !(left == right);
        }

        /// <summary> Constructor. </summary>
        public AEAttributeElementCollection()
        {
        }

        /// <summary> Constructor. </summary>
        public AEAttributeElementCollection([NotNull] IEnumerable<AEAttributeElement> elements)
        {
            Always.RequiresNotNull(elements, nameof(elements));
            // Each element is copied, so the new collection shares no element instances with the
            // source.
            elements.ForAll(element => Add(new AEAttributeElement(element)));
        }


        /// <summary>
        ///  A collection of Attribute Ids that are keys to the attribute elements in the dictionary.
        /// </summary>
        /// <value>
        /// Collection of Attribute Ids that are keys to the attribute elements in the dictionary.
        /// </value>
        [CanBeNull]
        [DefaultValue(null)]
        [DisplayName(@"Keys")]
        [Description("A collection of Attribute Ids that are keys to the attribute elements in the dictionary.")]
        [XmlIgnore]
        public ICollection<long> Keys => Dictionary?.Keys;

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Type must match exactly before the content comparison.
            if (obj is null || GetType() != obj.GetType())
                return false;
            var other = (AEAttributeElementCollection) obj;
            return this.ContentEquals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// Hash code for this object.
        /// </returns>
        public override int GetHashCode()
        {
            // Hash over element contents, matching ContentEquals in Equals.
            return this.HashCodeOfElements(false);
        }

        /// <summary>
        /// Returns a <see cref="String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return "OPC A&E attribute elements: " +
                this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }


        /// <summary>
        /// Clones this instance.
        /// </summary>
        public object Clone()
        {
            return DeepClone();
        }

        // Deep copy through the copying constructor, so edits to the clone's elements leave this
        // instance untouched.
        [NotNull]
        [BriviNex.BaseLib.Annotations.ElementsNotNull]
        AEAttributeElementCollection DeepClone()
        {
            return new AEAttributeElementCollection(this);
        }


        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            // No schema is provided; IXmlSerializable allows returning null here.
            return null;
        }

        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            reader.MoveToContent();
            // Read before ReadStartElement, because an empty element like <x/> has no end tag to
            // consume afterwards.
            var isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // Each child start element is deserialized as one attribute element until the
                // closing tag.
                while (reader.IsStartElement())
                {
                    Add(reader.DeserializeNotNull<AEAttributeElement>());
                }

                reader.ReadEndElement();
            }
        }

        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // Writes only the children; the enclosing element is written by the caller.
            foreach (var item in this)
            {
                writer.Serialize(item);
            }
        }

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="item">The item to be added.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="item" /> is <see langword="null" />.</exception>
        void ComTypes._AEAttributeElementCollection.Add(object item)
        {
            Always.RequiresNotNull(item, nameof(item));
            Add((AEAttributeElement) item);
        }

        /// <summary>
        /// Determines whether an element with the specified key is in the collection.
        /// </summary>
        /// <param name="key">The key of the element to be checked.</param>
        /// <returns>
        /// True if the collection contains an element with the specified key; otherwise false.
        /// </returns>
        bool ComTypes._AEAttributeElementCollection.Contains(int key)
        {
            // COM passes the key as a signed int; the unchecked cast keeps its 32 bits, so -1 is
            // looked up as 4294967295.
            return Contains(unchecked((uint) key));
        }

        /// <summary>
        /// Returns enumerator for the collection.
        /// </summary>
        System.Collections.IEnumerator ComTypes._AEAttributeElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Removes a given value from this collection.
        /// </summary>
        /// <param name="key">The key to remove.</param>
        /// <returns>
        /// A value indicating whether the value was successfully removed or not.
        /// </returns>
        bool ComTypes._AEAttributeElementCollection.Remove(int key)
        {
            // Same unsigned reinterpretation as Contains, so the key -2 removes the element with
            // key 4294967294.
            return Remove(unchecked((uint) key));
        }

        _ElasticVector ComTypes._AEAttributeElementCollection.ToList()
        {
            // Elements are boxed into an object array for the COM vector.
            object[] result = this.ToArray();
            return new ElasticVector(result);
        }

        /// <summary>
        /// Gets identity for elements of this collection.
        /// </summary>
        /// <param name="item">Element.</param>
        /// <returns>
        /// A Key of the element.
        /// </returns>
        protected override long GetKeyForItem([NotNull] AEAttributeElement item)
        {
            // Key is the attribute ID; adding a second element with an existing ID is governed by
            // the keyed base collection.
            return item.AttributeId;
        }


        // Exposes the runtime type to COM clients through the default interface.
        Type ComTypes._AEAttributeElementCollection.GetType()
        {
            return GetType();
        }
    } // class AEAttributeElementCollection
} // namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
