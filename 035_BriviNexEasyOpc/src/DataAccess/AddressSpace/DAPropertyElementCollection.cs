/*
 * Keeps DAPropertyElement items in insertion order and indexes each one by its PropertyDescriptor,
 * which GetKeyForItem supplies. Equality is by value: the same runtime type and the same elements
 * in the same order, compared through the == and != operators and Equals. ReadXml fills the
 * collection from the child elements of a wrapper element. A set of explicit members typed as
 * object serves COM callers by casting to the element or key type and forwarding to the typed
 * KeyedCollection methods.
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

// ReSharper disable CheckNamespace


namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// A collection of property elements (<see cref="DAPropertyElement"/>),
    /// keyed by their names.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("7621DE09-80DC-400B-807F-727B13E116AA")]
    [Description("A collection of property elements (DAPropertyElement), keyed by their names.")]
    [Designable]
    // For testing
    [ComDefaultInterface(typeof(_DAPropertyElementCollection))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.AddressSpace.DAPropertyElementCollectionInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_DAPropertyElement")]
    public class DAPropertyElementCollection : KeyedCollection<DAPropertyDescriptor, DAPropertyElement>,
        _DAPropertyElementCollection, IXmlSerializable
    {
        #region !! Contructors !!

        /// <summary>
        /// Contructor
        /// </summary>
        public DAPropertyElementCollection()
        {
        }

        /// <summary>
        /// Contructor
        /// </summary>
        public DAPropertyElementCollection([NotNull] IEnumerable<DAPropertyElement> collection)
        {
            // Validate arguments
            ContractUtils.RequiresNotNull(collection, nameof(collection));

            // Basic initialization
            var thisAsCollection = (ICollection<DAPropertyElement>) this;

            // Each element goes through normal insertion, so its key comes from
            // PropertyDescriptor, and a second element with an equal descriptor makes
            // KeyedCollection throw ArgumentException.
            foreach (var item in collection)
                thisAsCollection.Add(item);
        }

        #endregion

        #region !! Public methods !!

        #region Operators (static)

        // ReSharper disable CanBeNullParameter
        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] DAPropertyElementCollection propertyElementCollection1,
            [CanBeNull] DAPropertyElementCollection propertyElementCollection2)
        {
            // ReferenceEquals is used instead of == so the operator does not call itself; this
            // case also covers both operands being null, which gives true.
            if (ReferenceEquals(propertyElementCollection1, propertyElementCollection2)) return true;
            // Exactly one null operand gives false, so the Equals call below never runs on a null
            // receiver.
            if (ReferenceEquals(propertyElementCollection1, null) || ReferenceEquals(propertyElementCollection2, null)) return false;
            // Hands off to the Equals override, which needs the same runtime type and the same
            // elements in order.
            return propertyElementCollection1.Equals(propertyElementCollection2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] DAPropertyElementCollection propertyElementCollection1,
            [CanBeNull] DAPropertyElementCollection propertyElementCollection2) =>
                !(propertyElementCollection1 == propertyElementCollection2);
        // ReSharper restore CanBeNullParameter

        #endregion

        /// <summary>
        /// Implements IXmlSerializable.GetSchema.
        /// </summary>
        /// <returns>Schema.</returns>
        public XmlSchema GetSchema() => null;

        /// <summary>
        /// Implements IXmlSerializable.ReadXml.
        /// </summary>
        /// <param name="reader">Reader to read from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            // Validate arguments
            NoContract.RequiresNotNull(reader, nameof(reader));

            // Skips whitespace, comments or a declaration so that the reader sits on the wrapper
            // element.
            reader.MoveToContent();
            // Emptiness must be read before ReadStartElement: on a self-closing wrapper, that call
            // consumes the whole element and leaves no end tag, so ReadEndElement has to be
            // skipped.
            var isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                // Each child start element becomes one DAPropertyElement, whatever its tag name,
                // and is added with the usual key check, so duplicate descriptors in the XML throw
                // while reading; the loop stops at the first non-start node.
                while (reader.IsStartElement())
                {
                    // Read an element without specifying its name
                    Add(reader.DeserializeNotNull<DAPropertyElement>());
                }
                // Consumes the wrapper's end tag and leaves the reader just past this collection.
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// A collection of property descriptors that are keys to the condition elements in the dictionary.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("A collection of property descriptors that are keys to the condition elements in the dictionary.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        public ICollection<DAPropertyDescriptor> Keys
        {
            // KeyedCollection builds its lookup dictionary lazily on the first insertion, so a
            // collection that has never held an element returns null here rather than an empty
            // set.
            get { return Dictionary?.Keys; }
        }

        #region overrides of Object

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        /// <returns>True if the specified System.Object is equal to the current System.Object; otherwise, false.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is never equal to an instance.
            if (obj == null) return false;
            // The runtime types must match exactly, so a derived collection never equals a base
            // one, even with identical elements.
            if (GetType() != obj.GetType()) return false;
            var collection1 = this;
            // At this place, ReSharper 2016.1 does not understand the effect of the above check of GetType
            // ReSharper disable once PossibleInvalidCastException
            var collection2 = (DAPropertyElementCollection) obj;

            // Elements are compared pairwise in order with their own Equals; for example, [a, b]
            // against [b, a] gives false, as do different counts.
            return collection1.SequenceEqual(collection2);
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode() => base.GetHashCode();

        #endregion

        #endregion // Public methods 

        #region !! _DAPropertyElementCollection Members 

        #region ICollection Members

        // These COM-facing members take object and cast it; an argument of the wrong type throws
        // InvalidCastException before the collection changes.
        void _DAPropertyElementCollection.Add(object item)
        {
            Add((DAPropertyElement) item);
        }

        // This looks up by key, not by element: the argument must be a DAPropertyDescriptor, and
        // KeyedCollection rejects a null key with ArgumentNullException.
        bool _DAPropertyElementCollection.Contains(object key)
        {
            return Contains((DAPropertyDescriptor) key);
        }

        // Returns the typed enumerator as a non-generic one, so COM clients see the elements in
        // insertion order.
        IEnumerator _DAPropertyElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerator>();

            return GetEnumerator();
        }

        // Removes the element whose key equals the descriptor, and returns false when no such key
        // exists.
        bool _DAPropertyElementCollection.Remove(object key)
        {
            return Remove((DAPropertyDescriptor) key);
        }

        #endregion

        #region KeyedCollection Members

        /// <summary>
        /// Gets the key for item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Key.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override DAPropertyDescriptor GetKeyForItem([NotNull] DAPropertyElement item)
        {
            // Two elements are duplicates whenever their descriptors are equal, whatever their
            // other values; the lookup keeps the descriptor an element had when it was added.
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();

            return item.PropertyDescriptor;
        }

        #endregion

        #endregion
    }
}
