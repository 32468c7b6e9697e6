/*
 * Holds OPC-DA property elements in a collection keyed by a DAPropertyDescriptor that is created
 * from each element. It is built on the same kind of keyed base collection as the node element
 * collection, and it shares that collection's equality, hashing, cloning and string formatting
 * rules. It also implements IXmlSerializable: WriteXml writes each element as a child of the
 * wrapper element, and ReadXml reads those children back and adds them in order. The explicit COM
 * members take object keys, unlike the string keys of the node collection. They reject null, cast
 * the key to DAPropertyDescriptor, and forward to the typed base members.
 */
namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    // ReSharper disable ArrangeThisQualifier
    // ReSharper disable InheritdocConsiderUsage
    // ReSharper disable RedundantNameQualifier
    // ReSharper disable UseObjectOrCollectionInitializer

    [global::System.ComponentModel.Description("A collection of property elements (DAPropertyElement), keyed by their names.")]
    [global::System.ComponentModel.DisplayName("OPC-DA Property Element Collection")]
    [global::BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DAPropertyElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComDefaultInterface(typeof(global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DAPropertyElementCollection))]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.Guid("7621DE09-80DC-400B-807F-727B13E116AA")]
    [global::BriviNex.BaseLib.Annotations.Designable]
    public sealed class DAPropertyElementCollection
        :
        global::BriviNex.BaseLib.Collections.ObjectModel.Internal.KeyedCollection2<DAPropertyDescriptor, DAPropertyElement>,
        global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DAPropertyElementCollection,
        global::System.ICloneable,
        global::System.Xml.Serialization.IXmlSerializable
    {
        #region Construction

        // Parameterless constructor, required by XmlSerializer before it calls ReadXml, and by COM
        // activation.
        public DAPropertyElementCollection()
        {
        }

        // Adds each element through the base Add, so GetKeyForItem builds the element's descriptor
        // key as it is inserted.
        [global::BriviNex.BaseLib.Annotations.Throws(typeof(global::System.ArgumentNullException))]
        public DAPropertyElementCollection([global::JetBrains.Annotations.NotNull] global::System.Collections.Generic.IEnumerable<DAPropertyElement> collection)
            :
            base()
        {
            // A null sequence is rejected before anything is added.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(collection, nameof(collection));

            global::BriviNex.BaseLib.Collections.Generic.Extensions.ICollectionExtension.AddRange(this, collection);
        }

        // True for the same reference or for two nulls, false when only one side is null;
        // otherwise the result comes from Equals. For example, (a, a) gives true without comparing
        // contents.
        public static bool operator ==([global::JetBrains.Annotations.ItemNotNull, global::JetBrains.Annotations.CanBeNull] DAPropertyElementCollection left,
            [global::JetBrains.Annotations.ItemNotNull, global::JetBrains.Annotations.CanBeNull] DAPropertyElementCollection right)
        {
            // Each operand may be null, but a non-null collection is expected to hold no null
            // elements, as its ItemNotNull annotation states.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));

            return ReferenceEquals(left, right) || !ReferenceEquals(left, null) && !ReferenceEquals(right, null) && left.Equals(right);
        }

        public static bool operator !=([global::JetBrains.Annotations.ItemNotNull, global::JetBrains.Annotations.CanBeNull] DAPropertyElementCollection left,
            [global::JetBrains.Annotations.ItemNotNull, global::JetBrains.Annotations.CanBeNull] DAPropertyElementCollection right)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));

            // Always the exact negation of ==.
            return !(left == right);
        }

        #endregion


        #region Public properties

        [global::System.ComponentModel.DefaultValue(null)]
        [global::System.ComponentModel.Description("A collection of property descriptors that are keys to the condition elements in the dictionary.")]
        [global::System.ComponentModel.DisplayName("Keys")]
        [global::System.Xml.Serialization.XmlIgnore]
        [global::JetBrains.Annotations.ItemNotNull, global::JetBrains.Annotations.CanBeNull]
        public global::System.Collections.Generic.ICollection<DAPropertyDescriptor> Keys
        {
            get
            {
                // Gives null instead of an empty collection while the base has no lookup
                // dictionary, so callers must check for null. XmlIgnore leaves the keys out of XML
                // output; they are rebuilt from the elements when the elements are added.
                return Dictionary?.Keys;
            }
        }

        #endregion

        #region Equals

        // Requires an identical runtime type and then compares contents through ContentEquals. A
        // null argument, or any other type, gives false.
        public override bool Equals([global::JetBrains.Annotations.CanBeNull] object obj)
        {
            // We want null objects not to be equal.
            // ReSharper disable once MergeIntoPattern
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (DAPropertyElementCollection) obj;
            return global::BriviNex.BaseLib.Collections.ObjectModel.Extensions.KeyedCollectionExtension.ContentEquals(this, other);
        }

        public override int GetHashCode()
        {
            // The hash is computed from the current elements, so it changes whenever elements are
            // added or removed.
            return global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IEnumerableExtension.HashCodeOfElements(this);
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            // The result is the prefix, then the element count and the first element, formatted
            // with the current culture.
            return string.Concat("OPC DA property elements: ", global::BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IReadOnlyListExtension.ToStringWithCount(this, global::System.Globalization.CultureInfo.CurrentCulture, global::BriviNex.BaseLib.Internal.ArrayFormattingParameters.FirstElement));
        }

        #endregion


        #region ICloneable Members
        // Returns a deep copy, with newly created elements and newly computed keys.
        public object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region IXmlSerializable Members

        [global::System.Runtime.InteropServices.ComVisible(false)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public global::System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returns null, so the serializer gets no schema from this type.
            return null;
        }

        // Kept out of COM, like the other IXmlSerializable members. ReadXml appends elements to
        // whatever the collection already holds; it does not clear it first.
        [global::System.Runtime.InteropServices.ComVisible(false)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public void ReadXml(global::System.Xml.XmlReader reader)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(reader, nameof(reader));

            // Skips whitespace, comments and similar nodes so that the reader sits on the wrapper
            // element.
            reader.MoveToContent();
            // Must be read before ReadStartElement moves the reader past the wrapper. A
            // self-closing wrapper has no end tag, and calling ReadEndElement on it would fail.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // Each child start element is read as one DAPropertyElement and added, which also
                // builds its key. For example, a wrapper with two children runs this loop twice,
                // and ReadEndElement then consumes the closing tag.
                while (reader.IsStartElement())
                {
                    Add(global::BriviNex.BaseLib.Xml.Extensions.XmlReaderExtension.DeserializeNotNull<DAPropertyElement>(reader));
                }
                reader.ReadEndElement();
            }
        }
        [global::System.Runtime.InteropServices.ComVisible(false)]
        public void WriteXml(global::System.Xml.XmlWriter writer)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(writer, nameof(writer));

            // The serializer has already written the wrapper element, so only the children are
            // written here. An empty collection writes an empty wrapper, which ReadXml handles
            // through its isEmptyElement branch.
            foreach (var element in this)
            {
                global::BriviNex.BaseLib.Xml.Extensions.XmlWriterExtension.Serialize(writer, element);
            }
        }
        #endregion

        #region _DAPropertyElementCollection Members

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        DAPropertyElement global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DAPropertyElementCollection.this[object key]
        {
            get
            {
                // Unlike the node collection, which maps a null key to the empty string, this
                // collection rejects a null key. A non-null key that is not a DAPropertyDescriptor
                // fails at the cast.
                global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(key, nameof(key));

                return this[(DAPropertyDescriptor) key];
            }
        }

        void global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DAPropertyElementCollection.Add(object item)
        {
            // Null is rejected; an item that is not a DAPropertyElement fails at the cast.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

            Add((DAPropertyElement) item);
        }

        bool global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DAPropertyElementCollection.Contains(object key)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(key, nameof(key));

            // A match depends on the descriptor's own equality and hash, because the stored keys
            // are separate DAPropertyDescriptor objects created in GetKeyForItem.
            return Contains((DAPropertyDescriptor) key);
        }

        global::System.Collections.IEnumerator global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DAPropertyElementCollection.GetEnumerator()
        {
            return GetEnumerator();
        }

        bool global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DAPropertyElementCollection.Remove(object key)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(key, nameof(key));

            // Removes the element under this descriptor and reports through its result whether one
            // was found.
            return Remove((DAPropertyDescriptor) key);
        }

        global::BriviNex.BaseLib.Collections.ComTypes._ElasticVector global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DAPropertyElementCollection.ToList()
        {
            // ToArray makes a copy, so the vector is a snapshot of the elements at the time of the
            // call.
            object[] items = global::System.Linq.Enumerable.ToArray(this);
            return new global::BriviNex.BaseLib.Collections.ElasticVector(items);
        }

        bool global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DAPropertyElementCollection.TryGetValue(object key, out object item)
        {
            // On a miss the out value is set to null and false is returned; otherwise the matching
            // element is returned as an object.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(key, nameof(key));

            if (!TryGetValue((DAPropertyDescriptor) key, out DAPropertyElement element))
            {
                item = null;
                return false;
            }
            item = element;
            return true;
        }

        #endregion

        #region Predecessor methods
        [global::JetBrains.Annotations.NotNull]
        protected override DAPropertyDescriptor GetKeyForItem([global::JetBrains.Annotations.NotNull] DAPropertyElement item)
        {
            // A new descriptor is created from the element each time a key is needed. A lookup
            // therefore matches only when the caller's descriptor compares equal to it, not by
            // reference.
            return new DAPropertyDescriptor(item);
        }
        #endregion

        #region Declaring methods
        [global::JetBrains.Annotations.NotNull]
        [global::JetBrains.Annotations.ItemNotNull]
        private DAPropertyElementCollection DeepClone()
        {
            // Each element is copied before the copy constructor re-adds it, recomputing each
            // descriptor key for the new instance; the new collection shares no element with this one.
            return new DAPropertyElementCollection(global::System.Linq.Enumerable.Select(this, element => new DAPropertyElement(element)));
        }

        // Gives COM the runtime type. The inner call goes to object.GetType, so it does not
        // recurse.
        global::System.Type global::BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes._DAPropertyElementCollection.GetType()
        {
            return GetType();
        }
        #endregion
    }
}
