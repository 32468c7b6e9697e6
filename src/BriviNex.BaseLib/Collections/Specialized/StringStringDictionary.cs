using BriviNex.BaseLib.Annotations;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.Collections.Specialized.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Collections.Specialized
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A dictionary of strings, keyed by a string.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[CLSCompliant(true)]
[Serializable]
[ComVisible(true)]
[Guid("AE8AF82B-DD08-4A3E-8CCB-6A241CD0F9BA")]
[Designable]
[DisplayName("String String Dictionary")]
[Description("A dictionary of strings, keyed by a string.")]
[Editor("BriviNex.BaseLib.Forms.Design.StringDictionaryEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_StringStringDictionary))]
[TypeConverter(typeof(StringStringDictionaryConverter))]
[ElementsCanBeNull]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(StringStringDictionary))]
[Instances("BriviNex.BaseLibFactory.Collections.Specialized.StringStringDictionaryInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class StringStringDictionary : Dictionary<string, string>, _StringStringDictionary, IXmlSerializable
{
    //==================================================================================================================
    // Constructor methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public StringStringDictionary()
    {
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dictionary">
    /// The input dictionary.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public StringStringDictionary([ElementsCanBeNull, NotNull] IDictionary<string, string> dictionary)
        : base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
    {
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="collection">
    /// The input collection.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public StringStringDictionary(
        [NotNull] IEnumerable<KeyValuePair<string, string>> collection)
    {
        // Checked before any entry is added, so a null argument leaves nothing half-built.
        Always.RequiresNotNull(collection, nameof(collection));

        // A duplicate key in the sequence throws and stops the constructor, so no instance is
        // returned.
        this.AddRange(collection);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="capacity">
    /// The initial capacity.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public StringStringDictionary(int capacity)
        : base(capacity)
    {
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="keyList">
    /// The key list.
    /// </param>
    /// <param name="valueList">
    /// The value list.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public StringStringDictionary(
        [ItemNotNull, NotNull] IReadOnlyList<string> keyList,
        [ItemCanBeNull, NotNull] IReadOnlyList<string> valueList)
    {
        // Keys must be non-null because the dictionary cannot hold a null key; values may be null.
        Always.RequiresAllNotNull(keyList, nameof(keyList));
        Always.RequiresNotNull(valueList, nameof(valueList));
        // ReSharper disable once PossibleNullReferenceException
        Always.Requires(valueList.Count == keyList.Count, "The lengths of key list and value list are not the same.");

        // ReSharper disable once PossibleNullReferenceException
        for (int i = 0; i < keyList.Count; i++)
            this[keyList[i]] = valueList[i];
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Serialization constructor.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> instance of the serialized object.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext"/> instance of the serialized object.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    private StringStringDictionary([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    //==================================================================================================================
    // Operator methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether two <b>StringStringDictionary</b> objects have the same value.
    /// </summary>
    /// <param name="first">
    /// First argument.
    /// </param>
    /// <param name="second">
    /// Second argument.
    /// </param>
    /// <returns>
    /// True if the value of left equals the value of right; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public static bool operator ==(
        [CanBeNull] StringStringDictionary first,
        [CanBeNull] StringStringDictionary second)
    {
        // Covers both operands being null as well as the same instance.
        if (ReferenceEquals(first, second))
            return true;
        // Exactly one operand is null at this point, so the two are unequal.
        if (first is null || second is null)
            return false;
        // Equality is by contents, not by reference.
        return first.Equals(second);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether two <b>StringStringDictionary</b> objects have different values.
    /// </summary>
    /// <param name="first">
    /// The first argument.
    /// </param>
    /// <param name="second">
    /// The second argument.
    /// </param>
    /// <returns>
    /// True if the value of left does not equal the value of right; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public static bool operator !=(
        [CanBeNull] StringStringDictionary first,
        [CanBeNull] StringStringDictionary second)
    {
        // Defined as the negation of == so the two operators always agree.
        return !(first == second);
    }

    //==================================================================================================================
    // Properties

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the empty dictionary.
    /// </summary>
    /// <value>
    /// The empty dictionary.
    /// </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsCanBeNull]
    [NotNull]
    public static StringStringDictionary Empty => [];

    //==================================================================================================================
    // Methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Adds the specified element to a dictionary.
    /// </summary>
    /// <param name="key">
    /// The key of the element to add.
    /// </param>
    /// <param name="value">
    /// The value of the element to add. The value can be null.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// key is null.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// An element with the same key already exists in the collection.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public void Add([NotNull] string key, [CanBeNull] string value)
    {
        // Null keys are rejected by this check, while a null value is stored as it is.
        base.Add(Always.PassThroughNonNull(key, nameof(key)), value);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">
    /// The <see cref="object"/> to compare with this instance.
    /// </param>
    /// <returns>
    /// True if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [MustUseReturnValue]
    public override bool Equals([CanBeNull /* always */] object obj)
    {
        // An exact type match is required; an ordinary Dictionary with the same entries is not
        // equal.
        if (obj is null || GetType() != obj.GetType())
            return false;
        var other = (StringStringDictionary) obj;
        // Contents are compared, not insertion order.
        return this.ContentEquals(other);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a
    /// hash table.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Keys and values are hashed separately and combined with XOR; equal dictionaries hash the
        // same.
        return Keys.HashCodeOfElements(false) ^
            Values.HashCodeOfElements(false);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a <see cref="string"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="string"/> that represents this instance.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [MustUseReturnValue]
    public override string ToString()
    {
        return $"{Count} string(s)";
    }

    /// <inheritdoc cref="IXmlSerializable.GetSchema()"/>
    [ComVisible(false)]
    public XmlSchema GetSchema() => null;

    /// <inheritdoc cref="IXmlSerializable.ReadXml(XmlReader)"/>
    [ComVisible(false)]
    public void ReadXml(XmlReader reader)
    {
        // Checked up front so that a null reader is reported before any element is read.
        Always.RequiresNotNull(reader, nameof(reader));

        // Move past an element start tag that XmlSerializer recognized.
        reader.MoveToContent();
        // Read before ReadStartElement, because afterwards the empty flag describes the next node
        // instead.
        bool wasEmpty = reader.IsEmptyElement;
        reader.ReadStartElement();
        // A self-closing element has no end tag, so reading one here would run past the element.
        if (wasEmpty)
            return;
        // Child elements are read until the closing tag; any other content ends the loop.
        while (reader.IsStartElement())
        {
            var dictionaryEntry = reader.DeserializeNotNull<DictionaryEntry<string, string>>();

            // Keys cannot be null, so such an entry is reported as a serialization error instead
            // of the dictionary's own ArgumentNullException.
            if (dictionaryEntry.Key is null)
                throw new SerializationException("No key was given.").SetErrorId("BriviNex.{1557D284}");
            // A repeated key in the XML throws, because Add does not overwrite.
            Add(dictionaryEntry.Key, dictionaryEntry.Value);
        }
        // Consumes the closing tag so the caller's reader is placed after this element.
        reader.ReadEndElement();
    }

    /// <inheritdoc cref="IXmlSerializable.WriteXml(XmlWriter)"/>
    [ComVisible(false)]
    public void WriteXml(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        using var enumerator = GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Each KeyValuePair is converted so it is written in the same entry shape that ReadXml
            // reads back.
            var keyValuePair = (DictionaryEntry<string, string>) enumerator.Current;
            writer.Serialize(keyValuePair);
        }
    }

    #region ComTypes._StringStringDictionary Members (explicitly implemented interface)

    // Hidden from the debugger since the indexer takes a key argument.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _StringStringDictionary.this[string key]
    {
        // A null key is read as ""; a missing key throws KeyNotFoundException, as it does on the
        // base indexer.
        get => this[key ?? ""];
        // Over COM both null keys and null values become "", so values set here are never null.
        set => this[key ?? ""] = value ?? "";
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Adds the specified key and value to the dictionary.
    /// </summary>
    /// <param name="key">
    /// The key of the element to add.
    /// </param>
    /// <param name="item">
    /// The value of the element to add. The value can be null.
    /// </param>
    /// <exception cref="ArgumentException">
    /// An element with the same key already exists in the dictionary.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    void _StringStringDictionary.Add(string key, string item)
    {
        // Null becomes "", so a second Add(null, …) throws for a duplicate "" key.
        Add(key ?? "", item ?? "");
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the dictionary contains a specific key.
    /// </summary>
    /// <param name="key">
    /// The key to locate in the dictionary.
    /// </param>
    /// <returns>
    /// True if the dictionary contains an element with the specified key; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringStringDictionary.ContainsKey(string key)
    {
        // Null looks up "", the same key that Add and the indexer store it under.
        return ContainsKey(key ?? "");
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// An <see cref="IEnumerator"/> object that can be used to iterate through the collection.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    IEnumerator _StringStringDictionary.GetEnumerator()
    {
        return GetEnumerator();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Removes the element with the specified key from the dictionary.
    /// </summary>
    /// <param name="key">
    /// The key of the element to remove.
    /// </param>
    /// <returns>
    /// True if the element is successfully removed; otherwise, false. This method also returns false if
    /// key is not found in the original dictionary.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringStringDictionary.Remove(string key)
    {
        // Null removes the "" entry.
        return Remove(key ?? "");
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    /// <param name="key">
    /// The key of the value to get.
    /// </param>
    /// <param name="value">
    /// Out. The returned value.
    /// </param>
    /// <returns>
    /// True if the dictionary contains an element with the specified key; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringStringDictionary.TryGetValue(string key, out string value)
    {
        // Null looks up "", so TryGetValue(null) finds what Add(null, …) stored.
        return TryGetValue(key ?? "", out value);
    }

    /// <inheritdoc cref="object.GetType()"/>
    Type _StringStringDictionary.GetType() => GetType();

    /// <inheritdoc cref="Dictionary{TKey,TValue}.ContainsValue(TValue)"/>
    bool _StringStringDictionary.ContainsValue(string value) => ContainsValue(value);

    #endregion
}
}
