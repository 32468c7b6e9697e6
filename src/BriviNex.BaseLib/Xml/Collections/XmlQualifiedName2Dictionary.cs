/*
 * Maps XmlQualifiedName2 keys to XmlQualifiedName2 values on top of the generic Dictionary, adding
 * value equality, XML serialization and a COM-facing interface. Equality compares contents rather
 * than references, and the hash code combines the hashes of the keys and of the values, so two
 * dictionaries with the same pairs agree on both. XML output is one serialized DictionaryEntry per
 * pair; reading parses those entries back and adds them to whatever the instance already holds.
 * The COM members take plain objects, check them for null and cast them to XmlQualifiedName2
 * before calling the matching Dictionary member.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Collections.ComTypes;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Xml.Collections
{

/// <summary>
/// This is a dictionary where both the key and the value are XML qualified names.
/// </summary>
[Serializable]
[ComDefaultInterface(typeof(_XmlQualifiedName2Dictionary))]
[ClassInterface(ClassInterfaceType.None)]
[Guid("2793CA8C-FD6C-4C66-90B7-2B13B0882DA5")]
[ComVisible(true)]
[CLSCompliant(true)]
[TypeConverter(typeof(CollectionConverter))]
[Designable]
[DisplayName("XML Qualified Name 2 Dictionary")]
[Description("This is a dictionary where both the key and the value are XML qualified names.")]
[Instances(typeof(XmlQualifiedName2Dictionary))]
[Instances("BriviNex.BaseLibFactory.Xml.Collections.XmlQualifiedNameDictionary2Instances, " + AssemblyRef.BriviNexBaseLibFactory)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, " + AssemblyRef.BriviNexUnitTestLib)]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, " + AssemblyRef.BriviNexUnitTestLib)]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, " + AssemblyRef.BriviNexUnitTestLib)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, " + AssemblyRef.BriviNexUnitTestLib)]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, " + AssemblyRef.BriviNexUnitTestLib)]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, " + AssemblyRef.BriviNexUnitTestLib)]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, " + AssemblyRef.BriviNexUnitTestLib)]
[Editor("BriviNex.BaseLib.Forms.Design.XmlQualifiedName2DictionaryEditor, " + AssemblyRef.BriviNexBaseLibForms, "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[ElementsCanBeNull]
public sealed class XmlQualifiedName2Dictionary : Dictionary<XmlQualifiedName2, XmlQualifiedName2>,
    _XmlQualifiedName2Dictionary, IXmlSerializable
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public XmlQualifiedName2Dictionary()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dictionary">The existing dictionary.</param>
    public XmlQualifiedName2Dictionary([ElementsCanBeNull, NotNull] IDictionary<XmlQualifiedName2, XmlQualifiedName2> dictionary) :
        base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="capacity">Capacity.</param>
    public XmlQualifiedName2Dictionary(int capacity) :
        base(capacity)
    {
    }

    // Deserialization constructor that lets the base Dictionary rebuild its contents from the
    // SerializationInfo.
    private XmlQualifiedName2Dictionary([NotNull] SerializationInfo info, StreamingContext context) :
        base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    /// <summary>
    /// Tests two objects for equality.
    /// </summary>
    /// <param name="first">First object.</param>
    /// <param name="second">Second object.</param>
    /// <returns>Returns true if the objects are equal.</returns>
    public static bool operator ==([CanBeNull] XmlQualifiedName2Dictionary first,
        [CanBeNull] XmlQualifiedName2Dictionary second)
    {
        // Also covers both operands being null, which counts as equal.
        if (ReferenceEquals(first, second))
        {
            return true;
        }

        // Only one side can be null here, because the reference check above already handled both
        // being null.
        if (first is null || second is null)
        {
            return false;
        }

        return first.Equals(second);
    }

    /// <summary>
    /// Tests two objects for inequality.
    /// </summary>
    /// <param name="first">First object.</param>
    /// <param name="second">Second object.</param>
    /// <returns>Returns true if the objects are not equal.</returns>
    public static bool operator !=([CanBeNull] XmlQualifiedName2Dictionary first,
        [CanBeNull] XmlQualifiedName2Dictionary second)
    {
        // Defined through == so both operators always give opposite answers, including for null
        // operands.
        return !(first == second);
    }

    /// <summary>
    ///  Gets empty instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    public static XmlQualifiedName2Dictionary Empty => new XmlQualifiedName2Dictionary();

    /// <summary>
    /// Determines if this instance is equal with another object.
    /// </summary>
    /// <param name="obj">Other object.</param>
    /// <returns>True if equal.</returns>
    [MustUseReturnValue]
    public override bool Equals([CanBeNull] object obj)
    {
        // The class is sealed, so this accepts only another XmlQualifiedName2Dictionary and never
        // a plain Dictionary with the same pairs.
        if (obj is null || GetType() != obj.GetType())
        {
            return false;
        }

        var other = (XmlQualifiedName2Dictionary)obj;
        // Compares the pairs themselves, so two separate instances holding the same mappings are
        // equal.
        return ((IReadOnlyDictionary<XmlQualifiedName2, XmlQualifiedName2>)this).ContentEquals(other);
    }

    /// <summary>
    /// Returns a hash code for the instance.
    /// </summary>
    /// <returns>Hash code.</returns>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // XOR of the key hash and the value hash, so dictionaries that are equal by content also
        // produce the same hash.
        return Keys.HashCodeOfElements(false) ^ Values.HashCodeOfElements(false);
    }

    #region IXmlSerializable Members

    /// <inheritdoc />
    [ComVisible(false)]
    public System.Xml.Schema.XmlSchema? GetSchema()
    {
        // According to MSDN, returning null is OK.
        return null;
    }

    /// <inheritdoc />
    [ComVisible(false)]
    public void ReadXml(System.Xml.XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        reader.MoveToContent();
        // Must be read before ReadStartElement moves past the start tag; a self-closing element
        // such as <Dict/> has no end tag, and calling ReadEndElement on it would fail.
        bool isEmpty = reader.IsEmptyElement;
        reader.ReadStartElement();

        if (!isEmpty)
        {
            // Each child element is parsed as one key/value entry, and the loop stops at the
            // parent's end tag.
            while (reader.IsStartElement())
            {
                DictionaryEntry<XmlQualifiedName2, XmlQualifiedName2> item = reader.DeserializeNotNull<DictionaryEntry<XmlQualifiedName2, XmlQualifiedName2>>();
                var key = item.Key;
                var value = item.Value;

                // Entries missing either the key or the value are skipped instead of being stored.
                if (key is not null && value is not null)
                {
                    // Add throws ArgumentException if the key already exists, whether from an
                    // earlier entry in the XML or from content present before reading.
                    Add(key, value);
                }
            }

            // Only reached for a non-empty element, so it consumes the end tag that matches the
            // start tag read above.
            reader.ReadEndElement();
        }
    }

    /// <inheritdoc />
    [ComVisible(false)]
    public void WriteXml([NotNull] System.Xml.XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        // Writes only the child entries; under IXmlSerializable the caller writes the wrapping
        // element.
        foreach (var pair in this)
        {
            var entry = (DictionaryEntry<XmlQualifiedName2, XmlQualifiedName2>)pair;
            writer.Serialize(entry);
        }
    }

    #endregion
    #region _XmlQualifiedName2Dictionary Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    XmlQualifiedName2 _XmlQualifiedName2Dictionary.this[object key]
    {
        get
        {
            // precondition(s)
            Always.RequiresNotNull(key, nameof(key));

            // Throws KeyNotFoundException for a missing key and InvalidCastException if the key is
            // not an XmlQualifiedName2.
            return this[(XmlQualifiedName2)key];
        }
        set
        {
            // precondition(s)
            Always.RequiresNotNull(key, nameof(key));
            Always.RequiresNotNull(value, nameof(value));

            // Replaces the value of an existing key or adds a new pair, unlike Add, which throws
            // on duplicates.
            this[(XmlQualifiedName2)key] = value;
        }
    }

    void _XmlQualifiedName2Dictionary.Add(object key, object item)
    {
        // precondition(s)
        Always.RequiresNotNull(key, nameof(key));
        Always.RequiresNotNull(item, nameof(item));

        // Both arguments must be XmlQualifiedName2 instances or the cast throws.
        Add((XmlQualifiedName2)key, (XmlQualifiedName2)item);
    }

    bool _XmlQualifiedName2Dictionary.ContainsKey(object key)
    {
        // precondition(s)
        Always.RequiresNotNull(key, nameof(key));

        return ContainsKey((XmlQualifiedName2)key);
    }

    bool _XmlQualifiedName2Dictionary.ContainsValue(object value)
    {
        return ContainsValue((XmlQualifiedName2)value);
    }

    System.Collections.IEnumerator _XmlQualifiedName2Dictionary.GetEnumerator()
    {
        // Enumerates through the non-generic IDictionary view, so each item is a dictionary entry,
        // wrapped in DictionaryEnumerator2.
        return new DictionaryEnumerator2(((System.Collections.IDictionary)this).GetEnumerator());
    }

    bool _XmlQualifiedName2Dictionary.Remove(object key)
    {
        // precondition(s)
        Always.RequiresNotNull(key, nameof(key));

        // Returns false rather than throwing when the key is absent.
        return Remove((XmlQualifiedName2)key);
    }

    bool _XmlQualifiedName2Dictionary.TryGetValue(object key, out object value)
    {
        // precondition(s)
        Always.RequiresNotNull(key, nameof(key));

        var result = TryGetValue((XmlQualifiedName2)key, out var valueQualifiedName);
        // When the key is missing, this receives null, which is the default value for the
        // reference type.
        value = valueQualifiedName;
        return result;
    }

    Type _XmlQualifiedName2Dictionary.GetType()
    {
        // Lets COM clients get the runtime type through the interface.
        return GetType();
    }

    #endregion
}

}
