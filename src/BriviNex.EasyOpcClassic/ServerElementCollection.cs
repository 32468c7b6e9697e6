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
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc;

/// <summary>
/// A collection of server elements (<see cref="ServerElement"/>), keyed by their URI strings.
/// </summary>
[Serializable]
[Guid("1C575C8D-05E2-473B-8933-36F483858985")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._ServerElementCollection))]
[ComVisible(true)]
[Description("A collection of server elements (ServerElement), keyed by their URI strings.")]
[Designable]
[DisplayName("OPC Server Element Collection")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class ServerElementCollection : KeyedCollection2<string, ServerElement>, ComTypes._ServerElementCollection, IXmlSerializable
{
    #region Public constructors and destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerElementCollection"/> class.
    /// </summary>
    public ServerElementCollection()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerElementCollection"/> class.
    /// </summary>
    /// <param name="elements">Server descriptors.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="elements"/> is <b>null</b>.
    /// </exception>
    public ServerElementCollection([NotNull] IEnumerable<ServerElement> elements)
    {
        // A null sequence is rejected before any element is added, so the collection is never left
        // partly filled by a null argument.
        Always.RequiresNotNull(elements, nameof(elements));

        // Each element is copied through the ServerElement constructor, so the new collection does
        // not share element instances with the source. A repeated URL key is passed on to Add, and
        // the base collection decides how a duplicate is handled.
        elements.ForAll(element => Add(new ServerElement(element)));
    }

    #endregion

    #region Public static properties

    /// <summary>
    /// Gets a new empty collection of server elements.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    public static ServerElementCollection Empty
    {
        // A new instance is built on every read, so changing the returned collection never affects
        // a later caller.
        get { return new ServerElementCollection(); }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns a value that indicates whether the two specified collections contain the same entries.
    /// </summary>
    /// <param name="left">First collection to compare.</param>
    /// <param name="right">Second collection to compare.</param>
    /// <returns><b>True</b> if the objects contain the same entries; otherwise <b>false</b>.</returns>
    public static bool operator ==([ItemNotNull] [CanBeNull] ServerElementCollection left, [ItemNotNull] [CanBeNull] ServerElementCollection right)
    {
        // Either operand may be null, but a non-null collection must not hold null items.
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));

        // This also covers both operands being null, which counts as equal.
        if (ReferenceEquals(left, right))
        {
            return true;
        }
        if ((left is null) || (right is null))
        {
            return false;
        }

        // Equality compares contents, not identity; see Equals.
        return left.Equals(right);
    }

    /// <summary>
    /// Returns a value that indicates whether the two specified collections do not contain the same entries.
    /// </summary>
    /// <param name="left">First collection to compare.</param>
    /// <param name="right">Second collection to compare.</param>
    /// <returns><b>True</b> if the objects do not contain the same entries; otherwise <b>false</b>.</returns>
    public static bool operator !=([ItemNotNull] [CanBeNull] ServerElementCollection left, [ItemNotNull] [CanBeNull] ServerElementCollection right)
    {
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));

        // Defined through == so that the two operators can never disagree.
        return !(left == right);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets a collection of server URIs that are keys to the server elements in the dictionary.
    /// </summary>
    /// <remarks>
    /// <para>
    /// XML serialization note: This member is excluded from XML serialization (in the same way the base
    /// class member <see cref="KeyedCollection2{TKey,TItem}.Dictionary">Dictionary</see> is).
    /// </para>
    /// </remarks>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("A collection of server URIs that are keys to the server elements in the dictionary.")]
    [DisplayName("Keys")]
    [ItemNotNull]
    [XmlIgnore]
    public ICollection<string>? Keys
    {
        // The base dictionary can be null, so Keys is null rather than empty in that case.
        get { return Dictionary?.Keys; }
    }

    #endregion

    #region Public overridden methods

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="BriviNex.EasyOpc.ServerElementCollection"/>.
    /// </summary>
    /// <param name="obj">The System.Object to compare with the current BriviNex.EasyOpc.ServerElementCollection.</param>
    /// <returns><b>true</b> if the specified System.Object is equal to the current BriviNex.EasyOpc.ServerElementCollection; otherwise, false.</returns>
    public override bool Equals([CanBeNull] object obj)
    {
        // An exact type match is required, so a collection of any other type is never equal to
        // this one.
        if (obj is null || GetType() != obj.GetType())
        {
            return false;
        }

        var collection = (ServerElementCollection)obj;
        // ContentEquals decides whether order or key matching counts; two collections holding the
        // same entries compare equal.
        return this.ContentEquals(collection);
    }

    /// <summary>
    /// Serves as a hash function for a particular type, suitable for use
    /// in hashing algorithms and data structures like a hash table.
    /// </summary>
    /// <returns>A hash code for the current <see cref="ServerElementCollection"/>.</returns>
    public override int GetHashCode()
    {
        // The hash is built from the elements so that it agrees with the content-based Equals. The
        // false argument is passed to the helper unchanged.
        return this.HashCodeOfElements(false);
    }

    #endregion

    #region IXmlSerializable methods

    /// <summary>
    /// Returns <b>null</b>.
    /// </summary>
    /// <returns><b>Null</b>.</returns>
    [ComVisible(false)]
    // ReSharper disable once UnusedMember.Global
    public XmlSchema? GetSchema()
    {
        return null;
    }

    /// <summary>
    /// Generates an object from its XML representation.
    /// </summary>
    /// <param name="reader">The <see cref="XmlReader"/> stream from which the object is deserialized.</param>
    [ComVisible(false)]
    // ReSharper disable once UnusedMember.Global
    public void ReadXml([NotNull] XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        // Skips whitespace and declarations so that the reader sits on the collection's own
        // element.
        reader.MoveToContent();
        // IsEmptyElement must be read before ReadStartElement, because that call moves the reader
        // off the element. A self-closing element has no end tag, so ReadEndElement must then be
        // skipped.
        var isEmptyElement = reader.IsEmptyElement;
        reader.ReadStartElement();
        if (!isEmptyElement)
        {
            // Every child start element is read as one ServerElement until the closing tag is
            // reached. Adding an element with an existing URL is handled by Add.
            while (reader.IsStartElement())
            {
                Add(reader.DeserializeNotNull<ServerElement>());
            }
            reader.ReadEndElement();
        }
    }

    /// <summary>
    /// Converts an object into its XML representation.
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
    [ComVisible(false)]
    // ReSharper disable once UnusedMember.Global
    public void WriteXml([NotNull] XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        // Only the child elements are written; the surrounding element is written by the
        // XmlSerializer that calls this method.
        foreach (var element in this)
        {
            writer.Serialize(element);
        }
    }

    #endregion

    #region Explicitly implemented interface members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ServerElement ComTypes._ServerElementCollection.this[string key]
    {
        // A null key from a COM caller is mapped to the empty string, so the lookup never receives
        // a null key. The same mapping is used in Contains, Remove and TryGetValue.
        get { return this[key ?? ""]; }
    }

    IEnumerator ComTypes._ServerElementCollection.GetEnumerator()
    {
        return GetEnumerator();
    }

    void ComTypes._ServerElementCollection.Add(object item)
    {
        Always.RequiresNotNull(item, nameof(item));

        // The cast throws InvalidCastException when a COM caller passes an object that is not a
        // ServerElement.
        Add((ServerElement)item);
    }

    bool ComTypes._ServerElementCollection.Contains(string key)
    {
        return Contains(key ?? "");
    }

    bool ComTypes._ServerElementCollection.Remove(string key)
    {
        return Remove(key ?? "");
    }

    BaseLib.Collections.ComTypes._ElasticVector ComTypes._ServerElementCollection.ToList()
    {
        // The items are copied into an array, so later changes to this collection do not show in
        // the returned vector.
        var array = this.ToArray();
        return new BaseLib.Collections.ElasticVector(array);
    }

    bool ComTypes._ServerElementCollection.TryGetValue(string key, out object item)
    {
        var success = TryGetValue(key ?? "", out var childItem);
        if (!success)
        {
            // COM callers get null as the out value when the key is missing.
            item = null!;
            return false;
        }
        item = childItem;
        return true;
    }

    Type ComTypes._ServerElementCollection.GetType()
    {
        return GetType();
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Extracts the key from the specified item.
    /// </summary>
    /// <param name="item">The item from which to extract the key.</param>
    /// <returns>The key for the specified item.</returns>
    [NotNull]
    protected override string GetKeyForItem([NotNull] ServerElement item)
    {
        // The item's UrlString is its key, so two elements with the same UrlString cannot both be
        // held.
        return item.UrlString;
    }

    #endregion

    #region Contracts

    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
    }

    #endregion
}
