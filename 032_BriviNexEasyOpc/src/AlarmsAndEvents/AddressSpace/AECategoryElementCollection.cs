using System;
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
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// A collection of category elements (AECategoryElement), keyed by their Category Ids.
    /// </summary>
    [Serializable]
    [Guid("D4383639-C033-4A56-8731-7A18CABDE5BE")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComTypes._AECategoryElementCollection))]
    [Description("A collection of category elements (AECategoryElement), keyed by their Category Ids.")]
    [Designable]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AECategoryElement")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AECategoryElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class AECategoryElementCollection : KeyedCollection<long, AECategoryElement>, ComTypes._AECategoryElementCollection, IXmlSerializable
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public AECategoryElementCollection()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="elements">Collection element of collection.</param>
        public AECategoryElementCollection([NotNull] IEnumerable<AECategoryElement> elements)
        {
            // A null sequence is rejected before any element is added, so the collection is never
            // left partly filled by this check.
            ContractUtils.RequiresNotNull(elements, nameof(elements));

            // Each element is added as a copy, so later changes to the source elements do not
            // reach this collection. Two elements with the same Category Id make Add throw
            // ArgumentException partway through the loop.
            foreach (AECategoryElement element in elements)
                AddCopy(element);
        }

        /// <summary>
        /// Equality test.
        /// </summary>
        /// <param name="obj">The argument to be compared.</param>
        /// <returns>True if the current collection has the same elements, in the same order, as the given collection.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;

            // Comparing exact runtime types keeps a derived collection from equalling a base one,
            // so the test stays symmetric.
            if (GetType() != obj.GetType())
                return false;

            // Type is OK, now compare the fields
            var other = (AECategoryElementCollection) obj;
            // SequenceEqual compares element by element with each element's Equals, so the same
            // elements in a different order are not equal. Two empty collections are equal.
            return this.SequenceEqual(other);
        }

        /// <summary>
        /// Hash code generator.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Tests two instances for equality.
        /// </summary>
        /// <param name="categoryElementCollection1">Instance 1.</param>
        /// <param name="categoryElementCollection2">Instance 2.</param>
        /// <returns>True if equal.</returns>
        /// <remarks>
        /// This overload provides special behavior for null arguments.
        /// </remarks>
        public static bool operator ==([CanBeNull] AECategoryElementCollection categoryElementCollection1, [CanBeNull] AECategoryElementCollection categoryElementCollection2)
        {
            // This also covers both sides being null, which counts as equal.
            if (ReferenceEquals(categoryElementCollection1, categoryElementCollection2))
                return true;

            if (ReferenceEquals(categoryElementCollection1, null))
                return false;

            if (ReferenceEquals(categoryElementCollection2, null))
                return false;

            return categoryElementCollection1.Equals(categoryElementCollection2);
        }

        /// <summary>
        /// Tests two instances for inequality.
        /// </summary>
        /// <param name="categoryElementCollection1">Instance 1.</param>
        /// <param name="categoryElementCollection2">Instance 2.</param>
        /// <returns>True if not equal.</returns>
        /// <remarks>
        /// This overload provides special behavior for null arguments.
        /// </remarks>
        public static bool operator !=([CanBeNull] AECategoryElementCollection categoryElementCollection1, [CanBeNull] AECategoryElementCollection categoryElementCollection2)
        {
            return !(categoryElementCollection1 == categoryElementCollection2);
        }

        #region Protected methods
        /// <summary>
        /// Returns the key for the given item.
        /// </summary>
        /// <param name="item">The item to return the key for.</param>
        /// <returns>The key for the given item.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override long GetKeyForItem([NotNull] AECategoryElement item)
        {
            NoContract.RequiresNotNull(item, nameof(item));

            return item.CategoryId;
        }
        #endregion

        #region Private methods
        // Copying uses the element's copy constructor, so the stored element and the caller's
        // element are separate objects.
        private void AddCopy(AECategoryElement element)
        {
            Add(new AECategoryElement(element));
        }
        #endregion

        #region Public properties
        /// <summary>
        /// A collection of Category Ids that are keys to the category elements in the dictionary.
        /// </summary>
        [XmlIgnore]
        [CanBeNull]
        [DefaultValue(null)]
        [Description("A collection of Category Ids that are keys to the category elements in the dictionary.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public ICollection<long> Keys
        {
            get
            {
                // KeyedCollection creates its lookup dictionary on the first Add, so a collection
                // that has never held an element returns null here rather than an empty set.
                if (Dictionary != null)
                    return Dictionary.Keys;
                return null;
            }
        }
        #endregion

        #region IXmlSerializable Members
        // Returning null is the usual IXmlSerializable answer when no schema is supplied.
        public XmlSchema GetSchema()
        {
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // This skips any declaration, whitespace or comments so that IsEmptyElement is tested
            // on the wrapper element itself.
            reader.MoveToContent();
            // This must be read before ReadStartElement, because that call moves the reader past
            // the start tag.
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement();
            // A self-closing wrapper such as <x/> has no end tag, so ReadEndElement would fail if
            // it ran here.
            if (!empty)
            {
                // Items read are appended to any already present and are not copied. A Category Id
                // that is already present makes Add throw.
                while (reader.IsStartElement())
                    Add(reader.DeserializeNotNull<AECategoryElement>());
                reader.ReadEndElement();
            }
        }
        #endregion

        #region ComTypes._AECategoryElementCollection Members
        // COM passes the item as object. Anything that is not an AECategoryElement throws
        // InvalidCastException.
        void ComTypes._AECategoryElementCollection.Add(object item)
        {
            // Automated code
            Add((AECategoryElement) item);
            // End of automated code
        }

        // COM supplies a 32-bit signed value. Casting it to uint before widening to the long key
        // maps negatives high: for example, -1 becomes 4294967295.
        bool ComTypes._AECategoryElementCollection.Contains(int key)
        {
            // Automated code
            return Contains((uint) key);
            // End of automated code
        }

        System.Collections.IEnumerator ComTypes._AECategoryElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();
            // Automated code
            return GetEnumerator();
            // End of automated code
        }

        // The same uint cast as in Contains applies here, so -1 removes key 4294967295.
        bool ComTypes._AECategoryElementCollection.Remove(int key)
        {
            // Automated code
            return Remove((uint) key);
            // End of automated code
        }
        #endregion
    }
}
