/*
 * Stores OPC UA node IDs under string keys in a Dictionary subclass, and adds content-based
 * equality, XML round-tripping and an object-typed interface for COM callers. Equals, == and !=
 * compare the contents of the dictionaries instead of their references. WriteXml writes one entry
 * element per pair inside an element that the caller opens. ReadXml consumes that enclosing
 * element and its entry children, so the two methods must stay in step. The explicit interface
 * members cast their object arguments to string or UANodeId and then forward to the base
 * dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA
{
    // ClassInterfaceType.None with ComDefaultInterface means COM clients reach the object through
    // _StringUANodeIdReadOnlyDictionary rather than a generated class interface, which is why the
    // object-typed explicit members further down exist.
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_StringUANodeIdReadOnlyDictionary))]
    [ComVisible(true)]
    [Description("This is a dictionary where the key is a string, and the value is a an OPC UA node ID.")]
    [Designable]
    [DisplayName("String OPC-UA Node ID Dictionary")]
    [ElementsCanBeNull]
    [Guid("079256AC-458A-4310-B94E-7D9800372A05")]
    [Instances("BriviNex.EasyOpcFactory.UA.StringUANodeIdDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(StringUANodeIdDictionary))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class StringUANodeIdDictionary : Dictionary<string, UANodeId>, _StringUANodeIdReadOnlyDictionary, IXmlSerializable
    {
        public StringUANodeIdDictionary()
        {
        }

        // The null check runs inside the base-call argument, so a null collection fails before
        // anything is copied; the pairs are first gathered into a dictionary, which the base
        // constructor then copies into this instance.
        public StringUANodeIdDictionary([NotNull] IEnumerable<KeyValuePair<string, UANodeId>> collection)
            : base(Always.PassThroughNonNull(collection, nameof(collection)).ToDictionary(pair => pair.Key, pair => pair.Value))
        {
        }

        public StringUANodeIdDictionary(int capacity)
            : base(capacity)
        {
        }

        // This is the deserialization constructor; a null info is rejected before the base
        // dictionary reads its stored entries.
        private StringUANodeIdDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        // Reference equality covers the case where both are null and the case where both are the
        // same instance; if exactly one is null the result is false, and only after that are the
        // contents compared.
        public static bool operator ==([CanBeNull] StringUANodeIdDictionary first, [CanBeNull] StringUANodeIdDictionary second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (first is null || second is null)
                return false;
            return first.Equals((object)second);
        }

        public static bool operator !=([CanBeNull] StringUANodeIdDictionary first, [CanBeNull] StringUANodeIdDictionary second)
        {
            return !(first == second);
        }

        // Each access builds a new empty instance, so a caller that adds to Empty never changes
        // what later callers receive.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        public static StringUANodeIdDictionary Empty => new StringUANodeIdDictionary();

        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // The runtime types must match exactly; because the class is sealed, only another
            // StringUANodeIdDictionary can be equal, and a plain Dictionary holding the same pairs
            // is not.
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (StringUANodeIdDictionary)obj;
            return ((IReadOnlyDictionary<string, UANodeId>)this).ContentEquals((IReadOnlyDictionary<string, UANodeId>)other);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Keys and values are hashed as two separate sequences, and the two results are
            // combined with XOR.
            return ((IEnumerable<string>)Keys).HashCodeOfElements(false) ^ ((IEnumerable<UANodeId>)Values).HashCodeOfElements(false);
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            return "Application Ids: " + ((IReadOnlyDictionary<string, UANodeId>)this).ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
        }

        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            return null;
        }

        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            reader.MoveToContent();
            // IsEmptyElement has to be read before ReadStartElement moves past the start tag; a
            // self-closing wrapper has no end tag, so the method returns without calling
            // ReadEndElement.
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmptyElement)
                return;

            // Each child element is read as one entry until the end tag is reached; pairs with a
            // null key or a null value are skipped silently, while a key that appears twice makes
            // base.Add throw ArgumentException.
            while (reader.IsStartElement())
            {
                DictionaryEntry<string, UANodeId> entry = reader.DeserializeNotNull<DictionaryEntry<string, UANodeId>>();
                string key = entry.Key;
                UANodeId value = entry.Value;
                if (key != null && !(value is null))
                    base.Add(key, value);
            }
            // Consumes the end tag of the wrapper, leaving the reader just after this dictionary's
            // element for whatever the caller reads next.
            reader.ReadEndElement();
        }

        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // Only the entries are written; the enclosing element comes from the caller, which is
            // why ReadXml starts by consuming one.
            foreach (KeyValuePair<string, UANodeId> pair in this)
            {
                var entry = (DictionaryEntry<string, UANodeId>)pair;
                writer.Serialize(entry);
            }
        }

        // COM-facing indexer: a null key is rejected, a non-string key throws InvalidCastException
        // at the cast, and a missing key throws KeyNotFoundException from the base indexer.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        UANodeId _StringUANodeIdReadOnlyDictionary.this[object key]
        {
            get
            {
                Always.RequiresNotNull(key, nameof(key));
                return base[(string)key];
            }
        }

        bool _StringUANodeIdReadOnlyDictionary.ContainsKey(object key)
        {
            Always.RequiresNotNull(key, nameof(key));
            return ContainsKey((string)key);
        }

        // Uses the non-generic IDictionary enumerator, whose items are DictionaryEntry values, and
        // wraps it in DictionaryEnumerator2 for the COM interface.
        IEnumerator _StringUANodeIdReadOnlyDictionary.GetEnumerator()
        {
            return new DictionaryEnumerator2((IEnumerator)((IDictionary)this).GetEnumerator());
        }

        // When the key is absent, value receives the default UANodeId and the method returns
        // false.
        bool _StringUANodeIdReadOnlyDictionary.TryGetValue(object key, out object value)
        {
            Always.RequiresNotNull(key, nameof(key));
            bool found = base.TryGetValue((string)key, out UANodeId nodeId);
            value = nodeId;
            return found;
        }

        // There is no null check here: a null argument casts to a null UANodeId and is searched
        // for like any other value, while an argument that is not a UANodeId throws
        // InvalidCastException.
        bool _StringUANodeIdReadOnlyDictionary.ContainsValue(object value)
        {
            return base.ContainsValue((UANodeId)value);
        }

        Type _StringUANodeIdReadOnlyDictionary.GetType()
        {
            return GetType();
        }
    }
}
