namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
#pragma warning disable 0659

    // ------------------------------------------------------------
    // .NET and BCL references
    // ------------------------------------------------------------

    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Xml;
    using System.Xml.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Xml;

    using BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes;

    #endregion

    /// <summary>
    /// A collection of property elements (<see cref="DAPropertyElement"/>), keyed by their names.
    /// </summary>
    /// <remarks>
    /// <para>In all properties and methods that take a string name as a parameter, the comparison is case-insensitive, using invariant culture settings.</para>
    /// </remarks>
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAPropertyElement")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Description("A collection of property elements (DAPropertyElement), keyed by their names.")]
    [Designable]
    [Guid("7621DE09-80DC-400B-807F-727B13E116AA")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DAPropertyElementCollectionInstances, BriviNex.EasyOpcFactory")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAPropertyElementCollection))]
    [ComVisible(true)]
    [Serializable]
    public class DAPropertyElementCollection : KeyedCollection<DAPropertyDescriptor, DAPropertyElement>, _DAPropertyElementCollection, IXmlSerializable
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DAPropertyElementCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyElementCollection"/> class using the specified collection.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new collection.</param>
        public DAPropertyElementCollection([NotNull] IEnumerable<DAPropertyElement> collection)
        {
            // The contract check may be compiled out, so the null test below keeps a null source
            // from throwing; in that case the collection starts empty.
            ContractUtils.RequiresNotNull(collection, "collection");
            if (collection != null)
                foreach (DAPropertyElement element in collection)
                    Add(element);
        }

        /// <summary>
        /// Returns true if the left operand is equal to the right operand, otherwise false.
        /// </summary>
        /// <param name="propertyElementCollection1">The left operand.</param>
        /// <param name="propertyElementCollection2">The right operand.</param>
        public static bool operator ==([CanBeNull] DAPropertyElementCollection propertyElementCollection1,
            [CanBeNull] DAPropertyElementCollection propertyElementCollection2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(propertyElementCollection1, propertyElementCollection2))
                return true;

            // Casting to object forces reference comparison; using == on the typed operands would
            // call this operator again and recurse without end.
            if (((object)propertyElementCollection1 == null) || ((object)propertyElementCollection2 == null))
                return false;

            // Return true if the fields match.
            return propertyElementCollection1.Equals(propertyElementCollection2);
        }

        /// <summary>
        /// Returns true if the left operand is not equal to the right operand, otherwise false.
        /// </summary>
        /// <param name="propertyElementCollection1">The left operand.</param>
        /// <param name="propertyElementCollection2">The right operand.</param>
        public static bool operator !=([CanBeNull] DAPropertyElementCollection propertyElementCollection1,
            [CanBeNull] DAPropertyElementCollection propertyElementCollection2)
        {
            // Defined through == so both operators always agree, including when either side is
            // null.
            return !(propertyElementCollection1 == propertyElementCollection2);
        }

        /// <inheritdoc/>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is what IXmlSerializable expects when no schema is supplied.
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        /// <inheritdoc/>
        public void ReadXml(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // Skips whitespace, comments and the XML declaration so that IsEmptyElement is read
            // from the collection's own element.
            reader.MoveToContent();
            // Must be read before ReadStartElement, which moves past the element and loses this
            // flag.
            bool isEmptyElement = reader.IsEmptyElement;
            // For a self-closing element there is no end tag, so only the start element is
            // consumed and the collection stays empty.
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // Reads one property element per child start tag; the loop ends at the closing tag
                // of the collection.
                while (reader.IsStartElement())
                {
                    // Goes through Add, so two children with the same property descriptor throw,
                    // as the keyed collection allows only one element per key.
                    Add(reader.DeserializeNotNull<DAPropertyElement>());
                }
                // Consumes the end tag so the reader is left just after this collection for
                // whatever is read next.
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// A collection of property descriptors that are keys to the condition elements in the dictionary.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        [Description("A collection of property descriptors that are keys to the condition elements in the dictionary.")]
        [DefaultValue(null)]
        [CanBeNull]
        public ICollection<DAPropertyDescriptor> Keys
        {
            get
            {
                // The base collection creates its lookup dictionary lazily, so this is null until
                // elements have been added; callers must handle null.
                if (this.Dictionary != null)
                    return this.Dictionary.Keys;
                return null;
            }
        }

        /// <inheritdoc/>
        public override bool Equals([CanBeNull] object obj)
        {
            if ((obj == null) || (this.GetType() != obj.GetType()))
                return false;
            var other = (DAPropertyElementCollection)obj;
            // Equality is element by element in order, so the same elements in a different order
            // compare unequal.
            return this.SequenceEqual(other);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Falls back to reference hashing, so two collections that are equal by Equals can
            // still hash differently.
            return base.GetHashCode();
        }

        void _DAPropertyElementCollection.Add(object item)
        {
            // Called through the COM interface with an untyped argument; anything that is not a
            // DAPropertyElement throws InvalidCastException.
            this.Add((DAPropertyElement)item);
        }

        bool _DAPropertyElementCollection.Contains(object key)
        {
            // Looks up by key, not by element, so the caller passes a DAPropertyDescriptor.
            return this.Contains((DAPropertyDescriptor)key);
        }

        System.Collections.IEnumerator _DAPropertyElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();

            return this.GetEnumerator();
        }

        bool _DAPropertyElementCollection.Remove(object key)
        {
            // Removes by key; returns false when no element has this descriptor.
            return this.Remove((DAPropertyDescriptor)key);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        /// <inheritdoc/>
        protected override DAPropertyDescriptor GetKeyForItem([NotNull] DAPropertyElement item)
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            NoContract.RequiresNotNull(item, "item");
            // The element's property descriptor is its key, so changing it after adding leaves the
            // lookup stale.
            return item.PropertyDescriptor;
        }
    }
}
