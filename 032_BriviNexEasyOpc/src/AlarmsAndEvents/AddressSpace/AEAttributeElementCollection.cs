using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectModel;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Windows;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.ServerModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region AEAttributeElementCollection (Excluded from Documentation)
#if !DOCUMENTATION_ONLY || DOCUMENTATION_SOURCE_ONLY

    /// <summary>
    ///  A collection of attribute elements (<see cref="AEAttributeElement"/>), keyed by their
    ///  Attribute Ids.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEAttributeElementCollection))]
    [Guid("B02B6E23-9C24-43F9-ADCC-C7D3F5BBE87E")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InstancesAttribute("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEAttributeElement")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Description("A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.")]
    [DesignableAttribute]
    public class AEAttributeElementCollection : System.Collections.ObjectModel.KeyedCollection<long, AEAttributeElement>, _AEAttributeElementCollection, IXmlSerializable
    {
        /// <summary>
        ///  Determines whether two specified <see cref="AEAttributeElementCollection"/> instances have the same value.
        /// </summary>
        /// <returns>
        ///  <b>true</b> if the value of <i>attributeElementCollection1</i> is the same as the value of <i>attributeElementCollection2</i>;
        ///  otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==
        (
            [CanBeNull] AEAttributeElementCollection attributeElementCollection1,
            [CanBeNull] AEAttributeElementCollection attributeElementCollection2
        )
        {
            if (ReferenceEquals(attributeElementCollection1, attributeElementCollection2))
                return true;
            if (ReferenceEquals(attributeElementCollection1, null) || ReferenceEquals(attributeElementCollection2, null))
                return false;
            return attributeElementCollection1.Equals(attributeElementCollection2);
        }

        /// <summary>
        ///  Determines whether two specified <see cref="AEAttributeElementCollection"/> instances have different values.
        /// </summary>
        /// <returns>
        ///  <b>true</b> if the value of <i>attributeElementCollection1</i> is different from
        ///  the value of <i>attributeElementCollection2</i>; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=
        (
            [CanBeNull] AEAttributeElementCollection attributeElementCollection1,
            [CanBeNull] AEAttributeElementCollection attributeElementCollection2
        )
        {
            return !(attributeElementCollection1 == attributeElementCollection2);
        }

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <remarks>
        ///  Initializes a new instance of the <see cref="AEAttributeElementCollection"/> class that is empty.
        /// </remarks>
        public AEAttributeElementCollection()
        {
        }

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="elements">
        ///  An enumeration of elements (<see cref="AEAttributeElement"/> objects).
        /// </param>
        /// <remarks>
        ///
        ///  <note id="InitOnlyPropertiesNote">
        ///   The list is initialized using the collection initializer
        ///   (see <see cref="KeyedCollection{TKey,TItem}.Add" /> method).
        ///  </note>
        /// </remarks>
        public AEAttributeElementCollection
        (
            [NotNull]
            IEnumerable<AEAttributeElement> elements
        )
        {
            ContractUtils.RequiresNotNull(elements, "elements");

            foreach (AEAttributeElement element in elements)
                this.Add(new AEAttributeElement(element));
        }

        /// <summary>
        ///  Returns the key for the specified element.
        /// </summary>
        /// <param name="item">
        ///  The specified element.
        /// </param>
        /// <returns>
        ///  The Attribute Id (<see cref="AEAttributeElement.AttributeId" />) of element <i>item</i>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override long GetKeyForItem([NotNull] AEAttributeElement item)
        {
            NoContract.RequiresNotNull(item, "item");

            return item.AttributeId;
        }

        void _AEAttributeElementCollection.Add(object item)
        {
            this.Add((AEAttributeElement)item);
        }

        bool _AEAttributeElementCollection.Remove(int key)
        {
            return this.Remove((uint)key);
        }

        bool _AEAttributeElementCollection.Contains(int key)
        {
            return this.Contains((uint)key);
        }

        IEnumerator _AEAttributeElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerator>();

            return this.GetEnumerator();
        }

        /// <summary>
        ///  A collection of Attribute Ids that are keys to the attribute elements in the dictionary.
        /// </summary>
        [Description("A collection of Attribute Ids that are keys to the attribute elements in the dictionary.")]
        [DefaultValue(null)]
        [XmlIgnore]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        public ICollection<long> Keys
        {
            get
            {
                if (Dictionary != null)
                {
                    return Dictionary.Keys;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        ///  Compares to another object.
        /// </summary>
        /// <param name="obj"> The object to compare with. </param>
        /// <returns>
        ///  <b>true</b> if the other object's value is equal to the
        ///  value of <b>this</b> instance;
        ///  otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if ((obj == null) || (this.GetType() != obj.GetType()))
                return false;
            AEAttributeElementCollection other = (AEAttributeElementCollection)obj;

            return this.SequenceEqual(other);
        }

        /// <summary>
        ///  Computes the hash code.
        /// </summary>
        /// <returns> The hash code. </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        ///  For internal use by the XML (de)serialization infrastructure.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        ///  Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">
        ///  The <see cref="XmlReader" /> stream from which the object is deserialized.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            reader.MoveToContent();
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
                return;
            while (reader.IsStartElement())
            {
                this.Add(reader.DeserializeNotNull<AEAttributeElement>());
            }
            reader.ReadEndElement();
        }
    }

#endif
    #endregion
}
