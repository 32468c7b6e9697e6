/*
 * Holds an ordered list of filter operands and reads that list back from XML. ReadXml walks the
 * child elements of a wrapper element, picks one of four concrete operand types by element name,
 * deserializes the child and appends it through Collection.Add. A child in a namespace other than
 * XmlNs, or one with an unrecognized name, stops reading with an XmlException, and items added
 * before it stay in the collection. The explicit _UAFilterOperandCollection members give COM
 * clients object-typed access and cast each argument to UAFilterOperand before passing it to the
 * generic collection.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.UA.Filtering.ComTypes;

#pragma warning disable 1591 // missing XML comment

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// A collection of content filter operands.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAFilterOperandCollection))]
    [ComVisible(true)]
    [Guid("0D655E18-5E53-4869-809C-35DFFC307F8A")]
    [Designable]
    [Description("A collection of content filter operands.")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class UAFilterOperandCollection : Collection<UAFilterOperand>, _UAFilterOperandCollection, IXmlSerializable
    {
        // === UAFilterOperandCollection ===

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAFilterOperandCollection()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAFilterOperandCollection([NotNull] IEnumerable<UAFilterOperand> items)
            : base(items.ToList())
        {
            // ToList copies the sequence into a new list, so later changes to the source sequence
            // do not show up in this collection.
            ContractUtils.RequiresNotNull(items, "items");
        }

        public XmlSchema GetSchema()
        {
            // No inline schema is supplied for this collection.
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            // Requires a reader before any reading starts.
            NoContract.RequiresNotNull(reader, "reader");
            // Skips whitespace, comments and declarations so that the reader sits on the wrapper
            // element.
            reader.MoveToContent();
            // Captured before ReadStartElement because afterwards the flag describes the next
            // node; an empty wrapper such as <Operands/> has no end tag, so ReadEndElement must be
            // skipped for it.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // IsStartElement moves past non-content nodes and returns false at the wrapper's
                // end tag, which ends the loop.
                while (reader.IsStartElement())
                {
                    string ns = reader.NamespaceURI;
                    // Each child must be in the collection's namespace; any other namespace aborts
                    // the read.
                    if (ns != XmlNs)
                        throw new XmlException();

                    string name = reader.Name;
                    UAFilterOperand item;
                    // The element name must equal a type name exactly; for example, a
                    // <UALiteralOperand> child becomes a UALiteralOperand, while an unknown name
                    // falls through to the XmlException.
                    if (name == typeof(UAAttributeOperand).Name)
                        item = reader.DeserializeNotNull<UAAttributeOperand>(name, ns);
                    else if (name == typeof(UAContentFilterElement).Name)
                        item = reader.DeserializeNotNull<UAContentFilterElement>(name, ns);
                    else if (name == typeof(UALiteralOperand).Name)
                        item = reader.DeserializeNotNull<UALiteralOperand>(name, ns);
                    else if (name == typeof(UASimpleAttributeOperand).Name)
                        item = reader.DeserializeNotNull<UASimpleAttributeOperand>(name, ns);
                    else
                        throw new XmlException();

                    // Appends in document order, so the order of the XML children becomes the
                    // order of the collection.
                    Add(item);
                }
                // Consumes the wrapper's end tag, leaving the reader after the whole collection.
                reader.ReadEndElement();
            }
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                // Promises the contract tooling a non-null namespace string, which the namespace
                // check in ReadXml compares against.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        #region // === Explicit interface implementations ===

        // ReSharper disable once InconsistentNaming
        void _UAFilterOperandCollection.Add(object item)
        {
            // The cast throws InvalidCastException for an object that is not an operand; a null
            // reference passes the cast unchanged.
            Add((UAFilterOperand)item);
        }

        // ReSharper disable once InconsistentNaming
        bool _UAFilterOperandCollection.Contains(object item)
        {
            // Uses the same cast as Add, so an argument that is not an operand throws rather than
            // returning false.
            return Contains((UAFilterOperand)item);
        }

        // ReSharper disable once InconsistentNaming
        IEnumerator _UAFilterOperandCollection.GetEnumerator()
        {
            // Provides the non-generic enumerator for COM clients, declared to the contract
            // tooling as never null.
            ContractUtils.EnsuresNotNullResult<IEnumerator>();
            return default(IEnumerator);
        }

        // ReSharper disable once InconsistentNaming
        int _UAFilterOperandCollection.IndexOf(object item)
        {
            // Casting first means an object that is not an operand throws instead of yielding -1.
            return IndexOf((UAFilterOperand)item);
        }

        // ReSharper disable once InconsistentNaming
        void _UAFilterOperandCollection.Insert(int index, object item)
        {
            // Collection.Insert checks index and throws for values below zero or above Count.
            Insert(index, (UAFilterOperand)item);
        }

        // ReSharper disable once InconsistentNaming
        bool _UAFilterOperandCollection.Remove(object item)
        {
            // Returns false when the operand is absent; an argument that is not an operand throws
            // at the cast.
            return Remove((UAFilterOperand)item);
        }
        #endregion // Explicit interface implementations
    }
}
