/*
 * Holds AEAttributeElement items in insertion order while indexing them by AttributeId, so each id
 * appears at most once and lookup, Contains and Remove work by id. The enumerable constructor
 * stores copies of the given elements, while Add and ReadXml store the very instances they
 * receive. Equality compares items pairwise, in order, by their values. The COM-facing members
 * take 32-bit ids and reinterpret them as unsigned before the lookup, and ReadXml appends the
 * children of one wrapper element to whatever the collection already holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region AEAttributeElementCollection Class

    /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/type[@name="BriviNex.BaseLib.CollectionBase`3"]/remarks/*' />
    [Description("A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.")]
    [Designable]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_AEAttributeElement")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Serializable, ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_AEAttributeElementCollection))]
    [ComVisible(true)]
    [Guid("B02B6E23-9C24-43F9-ADCC-C7D3F5BBE87E")]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementCollectionInstances, BriviNex.EasyOpcClassicFactory")]
    public partial class AEAttributeElementCollection : KeyedCollection<long, AEAttributeElement>, _AEAttributeElementCollection, IXmlSerializable
    {
        #region Private Methods

        /// <summary>
        /// Stores a new instance built by the copy constructor, so later changes to the caller's
        /// element do not reach the collection.
        /// </summary>
        private void AddCopy(AEAttributeElement element)
        {
            // The base Add derives the key through GetKeyForItem and throws ArgumentException if
            // an element with the same AttributeId is already present.
            base.Add(new AEAttributeElement(element));
        }

        #endregion


        #region Ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        /// <remarks>
        ///    Creates a new instance that is empty.
        /// </remarks>
        public AEAttributeElementCollection()
        {
        }

        #endregion


        #region Ctor

        /// <summary>
        ///   Creates a new instance with items filled with copy of the specified
        ///   elements.
        /// </summary>
        /// <param name="elements">
        ///    The instances to copy the values from.
        /// </param>
        public AEAttributeElementCollection([NotNull] IEnumerable<AEAttributeElement> elements)
        {
            #region Code Contracts

            ContractUtils.RequiresNotNull(elements, "elements");

            #endregion

            // Elements are added in enumeration order; a repeated AttributeId stops construction
            // with the base Add's exception.
            foreach (AEAttributeElement element in elements)
                AddCopy(element);
        }

        #endregion


        #region Public Static Operators

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/type[@name="BriviNex.BaseLib.CollectionBase`3"]/method[@name="static_op_Equality_"]/*' />
        public static bool operator ==([CanBeNull] AEAttributeElementCollection attributeElementCollection1, [CanBeNull] AEAttributeElementCollection attributeElementCollection2)
        {
            bool leftObjectIsNull = ReferenceEquals(attributeElementCollection1, null);
            bool rightObjectIsNull = ReferenceEquals(attributeElementCollection2, null);
            // Exactly one side is null, so the two cannot be equal.
            if (leftObjectIsNull != rightObjectIsNull)
            {
                return false;
            }
            // Both sides are null here, which counts as equal.
            if (leftObjectIsNull)
            {
                return true;
            }
            // Both are non-null, so the comparison goes to the overridden Equals, which compares
            // items by value.
            return attributeElementCollection1.Equals(attributeElementCollection2);
        }

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/type[@name="BriviNex.BaseLib.CollectionBase`3"]/method[@name="static_op_Inequality_"]/*' />
        public static bool operator !=([CanBeNull] AEAttributeElementCollection attributeElementCollection1, [CanBeNull] AEAttributeElementCollection attributeElementCollection2)
        {
            return ! (attributeElementCollection1 == attributeElementCollection2);
        }

        #endregion


        #region Public Properties - Dictionary Keys

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/type[@name="BriviNex.BaseLib.CollectionBase`3"]/property[@name="DictionaryKeys"]/*' />
        [Description("A collection of Attribute Ids that are keys to the attribute elements in the dictionary.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [CanBeNull]
        [XmlIgnore]
        public ICollection<long> Keys
        {
            get
            {
                // The base class builds its lookup dictionary only on the first add, so a new
                // empty collection returns null here. After all items are removed, it returns an
                // empty key collection instead.
                return Dictionary == null ? null : Dictionary.Keys;
            }
        }

        #endregion


        #region Object overrides

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/type[@name="BriviNex.BaseLib.CollectionBase`3"]/method[@name="_Equals_"]/*' />
        public override bool Equals([CanBeNull] object obj)
        {
            // A derived collection type never equals this one, even with the same items.
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            var value = (AEAttributeElementCollection)obj;
            // SequenceEqual uses each item's Equals override, so the counts, order, AttributeId,
            // Description and DataType must all match. The same items in a different order compare
            // unequal.
            return this.SequenceEqual((ICollection<AEAttributeElement>)value);
        }

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/type[@name="BriviNex.BaseLib.CollectionBase`3"]/method[@name="_GetHashCode_"]/*' />
        public override int GetHashCode()
        {
            // Uses the base object hash, which does not look at the items.
            return base.GetHashCode();
        }

        #endregion


        #region _AEAttributeElementCollection Members

        void _AEAttributeElementCollection.Add(object item)
        {
            // Anything other than an AEAttributeElement fails the cast with InvalidCastException.
            // The instance itself is stored, not a copy.
            Add((AEAttributeElement)item);
        }

        bool _AEAttributeElementCollection.Contains(int key)
        {
            // The cast keeps all 32 bits, so COM clients can reach ids above int.MaxValue. For
            // example, -1 becomes 4294967295, the same id that the element's COM AttributeId
            // getter reports as -1.
            return Contains((uint)key);
        }

        IEnumerator _AEAttributeElementCollection.GetEnumerator()
        {
            #region Contract Section

            #region Ensures

            ContractUtils.EnsuresNotNullResult<IEnumerator>();

            #endregion

            #endregion

            // Returns the enumerator of the underlying Collection, which walks the items in
            // insertion order.
            return GetEnumerator();
        }

        bool _AEAttributeElementCollection.Remove(int key)
        {
            // Uses the same signed-to-unsigned reinterpretation as Contains, so -1 removes the
            // item keyed 4294967295. Returns false if no item has that id.
            return Remove((uint)key);
        }

        #endregion


        #region IXmlSerializable Members

        /// <summary>
        ///   Returns no schema.
        /// </summary>
        public XmlSchema GetSchema()
        {
            // IXmlSerializable expects null here when no schema is supplied.
            return null;
        }

        /// <include file='BriviNex.EasyOpcClassicInternal.doc.xml' path='doc/type[@name="BriviNex.BaseLib.CollectionBase`3"]/method[@name="_IXmlSerializable_ReadXml"]/*' />
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml([NotNull] XmlReader reader)
        {
            #region Code Contracts

            NoContract.RequiresNotNull(reader, "reader");

            #endregion

            reader.MoveToContent(); // Moves the reader to the root element.
            // Recorded before ReadStartElement, because after that call the flag describes the
            // next node. A self-closing wrapper has no end tag to consume.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // Each child start element is read as one AEAttributeElement. Reading stops at the
                // wrapper's end tag.
                while (reader.IsStartElement())
                {
                    // Appended to any existing items. A duplicate AttributeId throws, whether it
                    // comes from the XML or from items already held.
                    Add(reader.DeserializeNotNull<AEAttributeElement>());
                }
                reader.ReadEndElement();
            }
        }

        #endregion


        #region Overrides

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override long GetKeyForItem([NotNull] AEAttributeElement item)
        {
            #region Code Contracts

            NoContract.RequiresNotNull(item, "item");

            #endregion

            // The key is read once, when the item is inserted. Changing an item's AttributeId
            // afterwards leaves it filed under its old id.
            return item.AttributeId;
        }

        #endregion
    }

    #endregion
}
