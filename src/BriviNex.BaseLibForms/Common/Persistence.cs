/*
 * Stores named string settings in a dictionary and round-trips them through XML via
 * IXmlSerializable. Values enter as objects through SetValue. A TypeConverter turns them into
 * strings, and a collection becomes an XML fragment of "_" item elements. GetValue<T> reverses
 * that conversion into the requested type. WriteXml emits one element named after the store, with
 * a child element per key, and writes fragment values as raw XML; ReadXml walks the same shape
 * with a small state machine. The nested PersistenceInternalStringCollection is the string list
 * used in both directions to encode and decode collection values.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

#pragma warning disable 649

namespace BriviNex.BaseLib.Forms.Common
{
#region Persistence

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class Persistence : IXmlSerializable
{
    /// <summary>
    /// Tracks where ReadXml is in the expected shape: None before the name element, Name inside it
    /// between keys, Key inside a key element, and Done after the name element closes.
    /// </summary>
    enum States
    {
        None,
        Done,
        Name,
        Key
    }

    [CanBeNull]
    private string _name;

    /// <summary>
    /// Starts with an empty name, which ReadXml replaces with the one found in the XML.
    /// </summary>
    private Persistence() : this(String.Empty)
    {
    }

    /// <summary>
    /// Maps each key to its string value; SetValue removes a key instead of storing null, so no
    /// stored value is null.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<string, string> _persistence = new Dictionary<string, string>();

    public Persistence([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        _name = name;
    }

    [NotNull]
    public static Persistence CreateFromXml([NotNull] string xml)
    {
        Always.RequiresNotNull(xml, nameof(xml));

        // Parsing is done by ReadXml below, so the XML must have the shape that WriteXml writes
        // inside its wrapper element.
        return XmlSerializeUtilities.DeserializeFromString<Persistence>(xml);
    }

    public void SetValue([NotNull] string key, [CanBeNull] object value)
    {
        Always.RequiresNotNull(key, nameof(key));

        // A null value, or one with no string form, converts to null, and storing null removes the
        // key.
        var valueString = ConvertToString(value);

        SetValue(key, valueString, null);
    }

    [CanBeNull]
    public string GetValue([NotNull] string key)
    {
        Always.RequiresNotNull(key, nameof(key));

        // A missing key gives null, the same result as a key that was last set to null, since null
        // removes the entry.
        if (_persistence.TryGetValue(key, out var result))
            return result;

        return null;
    }

    public bool GetValue<T>([NotNull] string key, [CanBeNull] out T value)
    {
        Always.RequiresNotNull(key, nameof(key));

        // A missing key gives false and default(T); otherwise the stored string is converted back,
        // e.g. "42" with T = int goes through Int32's TypeConverter to 42.
        return ConvertFromString(GetValue(key), out value);
    }

    [NotNull]
    public string ToXml()
    {
        return XmlSerializeUtilities.SerializeToString(this, false, true);
    }

    public XmlSchema GetSchema()
    {
        // No schema is provided; IXmlSerializable allows null here.
        return null;
    }

    public void ReadXml([NotNull] XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        // The reader must sit on the wrapper element named after the runtime type; the first Read
        // below moves into the name element inside it.
        var thisTypeName = this.GetType().Name;

        if (reader.Name != thisTypeName)
            throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Expected '{0}' element was not found.", thisTypeName)).SetErrorId("BriviNex.{9DA02559}");

        var key = default(string);
        var state = States.None;
        var failed = false;
        // Set after ReadOuterXml, which has already advanced the reader to the next node; calling
        // Read again would skip that node.
        var positioned = false;
        while (positioned || reader.Read())
        {
            positioned = false;
            // Whitespace nodes have their own node type and fall through this switch unhandled.
            switch (reader.NodeType)
            {
                case XmlNodeType.None:
                    failed = true;
                    break;
                case XmlNodeType.Element:
                    switch (state)
                    {
                        // The first element inside the wrapper carries the store name, as WriteXml
                        // writes it.
                        case States.None:
                            _name = reader.Name;
                            state = States.Name;
                            break;
                        case States.Name:
                            // Each child of the name element is a key. Setting it to null first
                            // drops any earlier value, so content read next replaces that value
                            // instead of being appended to it. An empty element leaves the key
                            // removed and the state at Name.
                            key = reader.Name;
                            if (!reader.IsEmptyElement)
                                state = States.Key;
                            if (!String.IsNullOrEmpty(key))
                                SetValue(key, null);
                            break;
                        case States.Key:
                            // An element nested inside a key is captured whole as raw XML, and
                            // sibling elements are joined by a newline; e.g. <_>1</_><_>2</_>
                            // becomes "<_>1</_>", a newline, then "<_>2</_>", which
                            // ConvertFromString later parses as a collection.
                            var elementSerializedString = reader.ReadOuterXml();
                            positioned = true;
                            if (!String.IsNullOrEmpty(key))
                                SetValue(key, elementSerializedString, Environment.NewLine);
                            break;
                        default:
                            failed = true;
                            break;
                    }
                    break;
                case XmlNodeType.EndElement:
                    switch (state)
                    {
                        case States.Name:
                            // Closing the name element completes the read. The wrapper's closing
                            // tag that follows lands in the Done case, which sets failed and ends
                            // the loop; because the state is Done, no exception is thrown.
                            state = States.Done;
                            break;
                        case States.Done:
                            failed = true;
                            break;
                        case States.Key:
                            state = States.Name;
                            break;
                        default:
                            failed = true;
                            break;
                    }
                    break;
                case XmlNodeType.Text:
                    // Text is accepted only as the content of a key; text directly under the name
                    // element fails the read.
                    if (state == States.Key)
                    {
                        if (reader.HasValue)
                        {
                            var value = reader.Value;
                            if (!String.IsNullOrEmpty(key))
                                SetValue(key, value);
                        }
                    }
                    else
                    {
                        failed = true;
                    }
                    break;
            }
            if (failed)
                break;
        }

        // Tells a structural mismatch (failed) apart from input that ran out before the name
        // element closed.
        if (state != States.Done)
        {
            if (failed)
                throw new ArgumentException("Wrong element was reading in.").SetErrorId("BriviNex.{F68AB9E2}");
            else
                throw new ArgumentException("An element was expected but could not be read in.").SetErrorId("BriviNex.{7B1605C7}");
        }
    }

    public void WriteXml([NotNull] XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        // The name becomes an element name, so an empty one cannot be written.
        if (String.IsNullOrEmpty(_name))
            throw new ArgumentException("Name of persistence is unknown.").SetErrorId("BriviNex.{2AD0DC62}");

        writer.WriteStartElement(_name);
        foreach (var entry in _persistence)  // not sorted
        {
            var key = entry.Key;
            var value = entry.Value;
            if (value != null)
            {
                // Values shaped like an element fragment, such as encoded collections, are written
                // as raw XML; all others are written as escaped element text.
                WriteElementStringOrXml(writer, key, value);
            }
        }
        writer.WriteEndElement();
    }

    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != this.GetType())
            return false;
        return Equals((Persistence) obj);
    }

    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Uses only the name and the entry count, which Equals also compares, so equal instances
        // hash alike; e.g. a null name with 3 entries gives (0 * 397) ^ 3 = 3.
        return (((_name?.GetHashCode()) ?? 0) * 397) ^ _persistence.Count;
    }

    protected bool Equals([NotNull] Persistence other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Names must match exactly, and both dictionaries must hold the same number of pairs with
        // none of this one's key/value pairs missing from the other. Since keys are unique, equal
        // counts and no missing pair mean identical contents.
        return string.Equals(_name, other._name) &&
            (
                ReferenceEquals(_persistence, other._persistence)
                || (_persistence.Count == other._persistence.Count) && !_persistence.Except(other._persistence,
                    KeyValuePairEqualityComparer<string, string>.Default).Any()
            );
    }

    /// <summary>
    /// Merges one value into the dictionary. A null value removes the key, unless concatString is
    /// given, in which case the call does nothing. With concatString, an existing value is
    /// extended, e.g. "a" plus a newline plus "b"; without it, the value is replaced. A key not yet
    /// present is added as is.
    /// </summary>
    private void SetValue([NotNull] string key, [CanBeNull] string value, [CanBeNull] string concatString)
    {
        if (value == null)
        {
            if (concatString != null)
                return;

            ObjectUtilities.Ignore(_persistence.Remove(key));
            return;
        }

        if (_persistence.ContainsKey(key))
        {
            if (concatString != null)
                _persistence[key] = _persistence[key] + concatString + value;
            else
                _persistence[key] = value;
        }
        else
        {
            _persistence.Add(key, value);
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Generic front end to the Type-based overload; on failure, value is default(T), e.g. 0 for
    /// int.
    /// </summary>
    private static bool ConvertFromString<T>([CanBeNull] string s, [CanBeNull] out T value)
    {
        object valueObject;
        var typeParameterType = typeof(T);
        if (ConvertFromString(s, typeParameterType, out valueObject))
        {
            value = (T) valueObject;
            return true;
        }
        value = default;
        return false;
    }

    private static bool ConvertFromString([CanBeNull] string s, [NotNull] Type type, [CanBeNull] out object value)
    {
        // A null string, i.e. a missing key, always fails.
        if (s != null)
        {
            if (type == typeof(string))
            {
                object valueResult = s;
                value = valueResult;
            }

            // A type implementing ICollection<T> is rebuilt item by item from the fragment that
            // ConvertToString produced.
            var itemType = GetGenericTypeArgumentType(type);

            if (itemType != null)
            {
                // The stored fragment holds only the item elements, so it is wrapped in a root
                // named after the collection class before deserializing; e.g. "<_>1</_><_>2</_>"
                // becomes a list of "1" and "2".
                var temporaryCollection = XmlSerializeUtilities.DeserializeFromString<PersistenceInternalStringCollection>(
                    String.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{0}>", typeof(PersistenceInternalStringCollection).Name, s));
                var itemListType = typeof(Collection<>);
                var itemList = Activator.CreateInstance(itemListType.MakeGenericType(itemType)) as IList;

                if (itemList != null)
                {
                    foreach (var itemString in temporaryCollection)
                    {
                        if (itemString != null)
                        {
                            // Items are converted recursively, so nested collections are handled;
                            // an item that fails to convert is dropped.
                            if (ConvertFromString(itemString, itemType, out var itemObject))
                            {
                                itemList.Add(itemObject);
                            }
                        }
                    }

                    // Looks for a constructor of the target type that takes one parameter of that
                    // same type, and passes it the Collection<T> built above; if there is none,
                    // the TypeConverter below is tried.
                    var constructorInfo = type.GetConstructor(new Type[] { type });

                    if (constructorInfo != null)
                    {
                        value = constructorInfo.Invoke(new object[] { itemList });
                        if (value != null)
                        {
                            return true;
                        }
                    }
                }
            }

            // Serves as the fallback for scalar types and for collections that could not be
            // rebuilt: the type's TypeConverter parses the whole string and can throw on text it
            // cannot parse.
            var converter = TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(typeof(string)))
            {
                value = converter.ConvertFromString(s);
                if (value != null)
                {
                    return true;
                }
            }
        }

        value = null;
        return false;
    }

    [CanBeNull]
    private static string ConvertToString([CanBeNull] object value)
    {
        if (value == null)
            return null;

        string result = null;
        // Strings pass through unchanged; other values go through their TypeConverter.
        if (value is string stringValue)
        {
            result = stringValue;
        }
        else
        {
            var typeConverter = TypeDescriptor.GetConverter(value);
            if (typeConverter.CanConvertTo(typeof(string)))
            {
                result = typeConverter.ConvertToString(value);
            }
        }
        // When the converter gives nothing or the "(Collection)" text, an ICollection is encoded
        // as XML instead.
        if (result == null || result == "(Collection)")
        {
            if (value is ICollection collection)
            {
                result = null;
                // Each item is converted recursively; items with no string form are left out.
                var temporaryCollection = new PersistenceInternalStringCollection();
                foreach (var item in collection)
                {
                    var stringItem = ConvertToString(item);
                    if (stringItem != null)
                        temporaryCollection.Add(stringItem);
                }
                var serialized = XmlSerializeUtilities.SerializeToString(temporaryCollection, true, true);
                // Strips the outer root element by keeping everything from the second '<' to the
                // second-to-last '>'; e.g. "<Root><_>1</_><_>2</_></Root>" yields
                // "<_>1</_><_>2</_>". If those markers are not found, the result stays null.
                var collectionBothTagsIndex = serialized.IndexOf("<", StringComparison.Ordinal);
                if (collectionBothTagsIndex >= 0)
                {
                    var collectionInnerBothTagsIndex = serialized.IndexOf("<", collectionBothTagsIndex + 1, StringComparison.Ordinal);
                    if (collectionInnerBothTagsIndex > 0)
                    {
                        var collectionLastIndex = serialized.LastIndexOf(">", StringComparison.Ordinal);
                        if (collectionLastIndex > 0)
                        {
                            var collectionInnerLastIndex = serialized.LastIndexOf(">", collectionLastIndex - 1, StringComparison.Ordinal);
                            if (collectionInnerLastIndex > collectionBothTagsIndex)
                            {
                                result = serialized.Substring(collectionInnerBothTagsIndex, collectionInnerLastIndex - collectionInnerBothTagsIndex + 1);
                            }
                        }
                    }
                }
            }
        }
        return result;
    }

    private static void WriteElementStringOrXml([NotNull] XmlWriter writer, [NotNull] string key, [CanBeNull] string value)
    {
        if (value == null)
            return;

        // Treats the value as XML only if it starts with a tag and ends with the matching closing
        // tag. E.g. for "<_>a</_>", the first '>' is at index 2, so endTag is "</_>", which
        // matches. A start tag with attributes yields an endTag that does not match, so that value
        // is written as text.
        if (value.StartsWith("<", StringComparison.Ordinal))
        {
            var indexOfSecondTag = value.IndexOf(">", StringComparison.Ordinal);
            if (indexOfSecondTag > 1)
            {
                var endTag = @"</" + value.Substring(1, indexOfSecondTag);
                if (value.EndsWith(endTag, StringComparison.Ordinal))
                {
                    writer.WriteStartElement(key);
                    {
                        // Puts the raw content on its own lines inside the key element, using the
                        // writer's newline characters when settings exist.
                        writer.WriteWhitespace(writer.Settings?.NewLineChars ?? Environment.NewLine);
                        writer.WriteRaw(value);
                        writer.WriteWhitespace(writer.Settings?.NewLineChars ?? Environment.NewLine);
                    }
                    writer.WriteEndElement();
                    return;
                }
            }
        }

        writer.WriteElementString(key, value);
    }

    [CanBeNull]
    private static Type GetGenericTypeArgumentType([NotNull] Type iCollectionType)
    {
        // Finds the implemented ICollection`1 interface by its metadata name and returns its item
        // type, or null when the type does not implement it.
        var iCollectionInterface = iCollectionType.GetInterface(nameof(ICollection) + "`" + 1);
        if (iCollectionInterface?.GenericTypeArguments != null && iCollectionInterface.GenericTypeArguments.Any())
            return iCollectionInterface.GenericTypeArguments[0];
        return null;
    }
    /// <summary>
    /// String list that encodes each item as an element named "_"; ConvertToString and
    /// ConvertFromString use it to carry collection values. Items that are themselves fragments
    /// stay raw XML, which lets collections nest.
    /// </summary>
    [ComVisible(false)]
    public class PersistenceInternalStringCollection : Collection<string>, IXmlSerializable
    {
        private const string CollectionItemName = "_";

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            var failed = false;
            var collectionState = false;
            string text = null;
            var done = false;
            var positioned = false;
            // Starts on the root element, and each Read moves on to its "_" children. The root's
            // closing tag arrives outside an item, sets done and ends the loop without an error.
            while (positioned || reader.Read())
            {
                positioned = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (collectionState)
                        {
                            // Element content inside an item is kept as raw outer XML, with
                            // siblings joined by newlines, and is added as one item when the item
                            // closes.
                            var elementSerializedString = reader.ReadOuterXml();
                            positioned = true;
                            if (text == null)
                                text = elementSerializedString;
                            else
                                text += Environment.NewLine + elementSerializedString;

                        }
                        else
                        {
                            if (reader.Name == CollectionItemName)
                            {
                                text = null;
                                // An empty "_" element stands for an empty-string item.
                                if (reader.IsEmptyElement)
                                    Add(String.Empty);
                                else
                                    collectionState = true;
                            }
                            else
                            {
                                // Any other element name at item level ends the loop and leads to
                                // the "Wrong element" exception below.
                                failed = true;
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        if (collectionState)
                        {
                            if (text != null)
                                Add(text);
                            collectionState = false;
                        }
                        else
                        {
                            failed = true;
                            done = true;
                        }
                        break;
                    case XmlNodeType.Text:
                        if (collectionState)
                        {
                            if (reader.HasValue)
                            {
                                string value = reader.Value;
                                // Text content is added right away, so text stays null and the
                                // item's closing tag adds nothing more.
                                Add(value);
                            }
                        }
                        else
                        {
                            failed = true;
                        }
                        break;
                }
                if (failed)
                    break;
            }
            // Reaching the end of input without the root closing throws only if an element was
            // malformed or an item was still open.
            if (!done)
            {
                if (failed)
                    throw new ArgumentException("Wrong element was reading in.").SetErrorId("BriviNex.{15A86FE0}");
                else if (collectionState)
                    throw new ArgumentException("An element was expected but could not be read in.").SetErrorId("BriviNex.{7F1467E6}");
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Null items are skipped; each other item becomes a "_" element, written as raw XML
            // for fragment items and as escaped text otherwise.
            foreach (string item in this)
            {
                if (item != null)
                {
                    WriteElementStringOrXml(writer, CollectionItemName, item);
                }
            }
        }
    }
}
#endregion

}
