using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// A collection of server elements (<see cref="ServerElement"/>), keyed by their URI strings.
    /// </summary>
    [global::System.Serializable]
    [global::System.ComponentModel.Description("A collection of server elements (ServerElement), keyed by their URI strings.")]
    [global::System.ComponentModel.DisplayName("OPC Server Element Collection")]
    [Designable]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.Guid("1C575C8D-05E2-473B-8933-36F483858985")]
    [global::System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._ServerElementCollection))]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    public sealed class ServerElementCollection :
        KeyedCollection2<string, ServerElement>, ComTypes._ServerElementCollection, IXmlSerializable
    {
        /// <summary>
        /// Default empty instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        public static ServerElementCollection Empty
        {
            // Each read builds a new instance, so a caller that adds to the returned collection
            // never changes what later readers of Empty get.
            get { return new ServerElementCollection(); }
        }

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public ServerElementCollection()
        {
        }

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public ServerElementCollection([NotNull] IEnumerable<ServerElement> elements)
        {
            // Contract
            Always.RequiresNotNull(elements, "elements");

            // Each source element is copied before it is added, so later changes to the source
            // elements do not show up in this collection.
            elements.ForAll(element => Add(new ServerElement(element)));
        }

        /// <summary>
        /// Compares for equality.
        /// </summary>
        public static bool operator ==(
            [ElementsNotNull][CanBeNull] ServerElementCollection left,
            [ElementsNotNull][CanBeNull] ServerElementCollection right)
        {
            // Contract
            Always.RequiresNullOrAllNotNull(left, "left");
            Always.RequiresNullOrAllNotNull(right, "right");

            // Covers two nulls and the same instance, so at most one side can be null below.
            if (ReferenceEquals(left, right))
                return true;

            // Handle the case when exactly one is null
            if ((object)left == null || (object)right == null)
                return false;

            // Defers to Equals, so the operator and Equals always agree.
            return left.Equals(right);
        }

        /// <summary>
        /// Compares for inequality.
        /// </summary>
        public static bool operator !=(
            [ElementsNotNull][CanBeNull] ServerElementCollection left,
            [ElementsNotNull][CanBeNull] ServerElementCollection right)
        {
            // Contract
            Always.RequiresNullOrAllNotNull(left, "left");
            Always.RequiresNullOrAllNotNull(right, "right");

            // Defined through ==, so the two operators always give opposite results.
            return !(left == right);
        }

        /// <summary>
        /// Collection of keys (URI strings) for the server elements in the dictionary.
        /// </summary>
        [ElementsNotNull]
        [CanBeNull]
        [Description("A collection of server URIs that are keys to the server elements in the dictionary.")]
        [DisplayName("Keys")]
        [DefaultValue(null)]
        [XmlIgnore]
        public ICollection<string> Keys
        {
            // When the base holds no lookup dictionary this returns null rather than an empty
            // collection, so callers must check for null.
            get
            {
                // Preconditions
                if (Dictionary == null)
                    return null;

                // Result
                return Dictionary.Keys;
            }
        }

        /// <summary>
        /// Compares for equality.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            // Preconditions
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;

            // Cast
            ServerElementCollection other = (ServerElementCollection) obj;

            // Compare
            return this.ContentEquals(other);
        }

        /// <summary>
        /// Hash code algorithm appropriate for mutable object (uses list of <see cref="ServerElement">ServerElement</see> instances, and their order).
        /// </summary>
        public override int GetHashCode()
        {
            // The hash depends on the elements and their order, so it changes when the collection
            // changes; don't mutate an instance while it is a key in a hash-based container.
            return ((IEnumerable<ServerElement>) this).HashCodeOfElements(false);
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            // This method must be present, even if only a stub
            return null;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            // Contract
            Always.RequiresNotNull(reader, "reader");

            // Skips whitespace and declarations, so IsEmptyElement below refers to the
            // collection's own element.
            reader.MoveToContent();
            // Must be read before ReadStartElement moves past the tag. A self-closing element has
            // no end tag, and calling ReadEndElement on it would fail.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                // Every child start element becomes one ServerElement until the closing tag is
                // reached.
                while (reader.IsStartElement())
                {
                    // Elements are added in document order, the same order WriteXml emits, so a
                    // round trip keeps order and hash code.
                    Add(reader.DeserializeNotNull<ServerElement>());
                }
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            // Contract
            Always.RequiresNotNull(writer, "writer");

            // Writes only the children, because under the IXmlSerializable contract the caller
            // writes the wrapping element.
            foreach (ServerElement serverElement in this)
            {
                writer.Serialize(serverElement);
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ServerElement ComTypes._ServerElementCollection.this[string key]
        {
            // COM clients may pass null, so it is mapped to the empty key instead of failing on a
            // null key.
            get { return this[key ?? ""]; }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        IEnumerator ComTypes._ServerElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        void ComTypes._ServerElementCollection.Add(object item)
        {
            // Contract
            Always.RequiresNotNull(item, "item");

            // A COM object that is not a ServerElement fails here with an InvalidCastException.
            Add((ServerElement) item);
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        bool ComTypes._ServerElementCollection.Contains(string key)
        {
            // Null is mapped to the empty key, as in the indexer.
            return Contains(key ?? "");
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        bool ComTypes._ServerElementCollection.Remove(string key)
        {
            // Null is mapped to the empty key, as in the indexer.
            return Remove(key ?? "");
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        BaseLib.Collections.ComTypes._ElasticVector ComTypes._ServerElementCollection.ToList()
        {
            // The array is a snapshot, so later changes to the collection don't reach the returned
            // vector.
            object[] array = this.ToArray();
            return new ElasticVector(array);
        }

        /// <summary>
        /// Gets the key contained in the specified element.
        /// </summary>
        /// <param name="item">An existing element.</param>
        /// <returns>The key for the specified element.</returns>
        [NotNull]
        protected override string GetKeyForItem([NotNull] ServerElement item)
        {
            // The URL string is the key, so it must not change while the element sits in the
            // collection or lookups will miss it.
            return item.UrlString;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        Type ComTypes._ServerElementCollection.GetType()
        {
            // Gives COM clients the runtime type through the base implementation.
            return base.GetType();
        }
    }
}
