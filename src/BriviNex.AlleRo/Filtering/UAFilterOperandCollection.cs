/*
 * Holds an ordered list of filter operands and converts it to and from XML. WriteXml writes each
 * operand as a child element named after the operand's runtime type, in the collection's
 * namespace. ReadXml reads such children back, picks the concrete operand type from each element
 * name and appends the results in document order. The explicit _UAFilterOperandCollection members
 * give COM callers object-typed access: each checks its argument for null, casts it and calls the
 * matching Collection<T> member.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Filtering.ComTypes;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// A collection of content filter operands.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_UAFilterOperandCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0D655E18-5E53-4869-809C-35DFFC307F8A")]
    [DisplayName("OPC-UA Filter Operand Collection")]
    [Description("A collection of content filter operands.")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [SerializableAttribute]
    public sealed class UAFilterOperandCollection : Collection<UAFilterOperand>, _UAFilterOperandCollection, IXmlSerializable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAFilterOperandCollection() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAFilterOperandCollection([NotNull] IEnumerable<UAFilterOperand> items) 
            : base(Always.PassThroughNonNull(items, "items").ToList()) { }

        #region IXmlSerializable implementation

        /// <summary>
        /// Gets the schema.
        /// </summary>
        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            // Returning null supplies no schema; the XML layout is set by ReadXml and WriteXml
            // alone.
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, "reader");
            reader.MoveToContent();
            // The empty flag must be read before ReadStartElement moves past the start tag. A
            // self-closing wrapper such as <X/> has no end tag, so ReadEndElement is skipped and
            // no items are added.
            var isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                // IsStartElement turns false at the wrapper's end tag, which ends the loop. Each
                // DeserializeNotNull call must move the reader past its child element, or the same
                // child would be read again.
                while (reader.IsStartElement())
                {
                    var ns = reader.NamespaceURI;
                    // A child outside XmlNs, the namespace WriteXml uses, is rejected with an
                    // XmlException rather than skipped.
                    if (ns != XmlNs)
                        throw new XmlException().SetErrorId("BriviNex.{91F722B4}");
                    var name = reader.Name;
                    UAFilterOperand item;
                    // The element name picks the concrete type, so a UALiteralOperand child
                    // becomes a UALiteralOperand. Any name other than these four throws.
                    switch (name)
                    {
                        case "UAAttributeOperand":
                            item = reader.DeserializeNotNull<UAAttributeOperand>(name, ns);
                            break;
                        case "UAContentFilterElement":
                            item = reader.DeserializeNotNull<UAContentFilterElement>(name, ns);
                            break;
                        case "UALiteralOperand":
                            item = reader.DeserializeNotNull<UALiteralOperand>(name, ns);
                            break;
                        case "UASimpleAttributeOperand":
                            item = reader.DeserializeNotNull<UASimpleAttributeOperand>(name, ns);
                            break;
                        default:
                            throw new XmlException().SetErrorId("BriviNex.{EF5A7CD3}");
                    }
                    // Add appends without clearing first, so items keep the order of their
                    // elements and follow any items already present.
                    Add(item);
                }
                // Consumes the wrapper's end tag, leaving the caller's reader just after this
                // collection.
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, "writer");
            // Only the child elements are written. The wrapper element belongs to the caller,
            // which matches ReadXml reading the wrapper's start and end tags itself.
            foreach (UAFilterOperand item in this)
            {
                // The element name is the runtime type name, such as UASimpleAttributeOperand,
                // which is what ReadXml switches on.
                writer.WriteStartElement(item.GetType().Name, XmlNs);
                writer.Serialize(item);
                writer.WriteEndElement();
            }
        }

        #endregion

        #region _UAFilterOperandCollection Members

        void _UAFilterOperandCollection.Add(object item)
        {
            Always.RequiresNotNull(item, "item");
            // A non-null argument that is not a UAFilterOperand makes the cast throw
            // InvalidCastException.
            Add((UAFilterOperand)item);
        }

        bool _UAFilterOperandCollection.Contains(object item)
        {
            Always.RequiresNotNull(item, "item");
            return Contains((UAFilterOperand)item);
        }

        System.Collections.IEnumerator _UAFilterOperandCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        int _UAFilterOperandCollection.IndexOf(object item)
        {
            Always.RequiresNotNull(item, "item");
            return IndexOf((UAFilterOperand)item);
        }

        void _UAFilterOperandCollection.Insert(int index, object item)
        {
            Always.RequiresNotNull(item, "item");
            Insert(index, (UAFilterOperand)item);
        }

        bool _UAFilterOperandCollection.Remove(object item)
        {
            Always.RequiresNotNull(item, "item");
            return Remove((UAFilterOperand)item);
        }

        #endregion

        #region Private methods
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // WriteXml and the namespace check in ReadXml both use this value, so written and read
            // elements share one namespace.
            get { return ObjectUtilities.DataContractStaticNamespace<UAFilterOperandCollection>(this); }
        }

        #endregion

        #region _UAFilterOperandCollection Members

        Type _UAFilterOperandCollection.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
