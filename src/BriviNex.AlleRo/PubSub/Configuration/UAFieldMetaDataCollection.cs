using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration;

/// <summary>
/// A collection of OPC-UA field metadata.
/// </summary>
/// <remarks>
/// <para>
/// <b>UAFieldMetaDataCollection</b> is a collection of <see cref="UAFieldMetaData"/> objects. It is not an indexed or keyed container,
/// meaning the elements can not be queried by indexes or keys. Only the natural order of elements in the collection is preserved.
/// If you need a collection queried by indexes or a collection queried by keys, use
/// <see cref="DataSortedByInt32Collection{TData}"/> or <see cref="UAPublishedDataSetDataCollection"/>, respectively.
/// </para>
/// </remarks>
/// <threadsafety static="true" instance="false" />
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._UAFieldMetaDataCollection))]
[ComVisible(true)]
[Designable]
[Description("A collection of OPC-UA field metadata.")]
[DisplayName("OPC-UA Field Metadata Collection")]
[Guid("56F0D16D-8B4F-433B-95D4-BAF9D8CFD30B")]
#region Tester attributes
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#endregion
[TypeConverter(typeof(UAFieldMetaDataCollection.ThisTypeConverter))]
public sealed class UAFieldMetaDataCollection : Collection<UAFieldMetaData>, ComTypes._UAFieldMetaDataCollection,
    ICloneable, IXmlSerializable
{

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UAFieldMetaDataCollection()
    {
    }

    /// <summary>
    /// Initializing constructor.
    /// </summary>
    /// <param name="items">Elements to initialize the collection with.</param>
    public UAFieldMetaDataCollection([NotNull] IEnumerable<UAFieldMetaData> items)
        : base((items ?? throw new ArgumentNullException(nameof(items))).ToList())
    {
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="fieldMetaDataCollection">A collection to copy.</param>
    public UAFieldMetaDataCollection([ItemNotNull][NotNull] UAFieldMetaDataCollection fieldMetaDataCollection)
        : this(Always.PassThroughAllNonNull(fieldMetaDataCollection, nameof(fieldMetaDataCollection))
            .Select(element => new UAFieldMetaData(element)))
    {
    }

    #endregion

    #region Operators

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">Left <b>UAFieldMetaDataCollection</b> instance.</param>
    /// <param name="right">Right <b>UAFieldMetaDataCollection</b> instance.</param>
    /// <returns>
    /// <b>true</b> if <b>left</b> is equal to <b>right</b>; <b>false</b> otherwise.
    /// </returns>
    public static bool operator ==([ItemNotNull][CanBeNull] UAFieldMetaDataCollection left,
        [ItemNotNull][CanBeNull] UAFieldMetaDataCollection right)
    {
        // Each operand may be null, but when present it must not contain null elements; the same
        // precondition guards the inverse operator.
        left.RequiresNullOrAllNotNull();
        right.RequiresNullOrAllNotNull();

        // The reference check comes first so that two nulls, or one instance compared with itself,
        // compare equal without touching Equals.
        if (ReferenceEquals(left, right))
        {
            return true;
        }
        // Exactly one side is null at this point, so the collections differ; calling left.Equals
        // here would throw when left is null.
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
        {
            return false;
        }
        return left.Equals(right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">Left <b>UAFieldMetaDataCollection</b> instance.</param>
    /// <param name="right">Right <b>UAFieldMetaDataCollection</b> instance.</param>
    /// <returns>
    /// <b>true</b> if <b>left</b> is not equal to <b>right</b>; <b>false</b> otherwise.
    /// </returns>
    public static bool operator !=([ItemNotNull][CanBeNull] UAFieldMetaDataCollection left,
        [ItemNotNull][CanBeNull] UAFieldMetaDataCollection right)
    {
        left.RequiresNullOrAllNotNull();
        right.RequiresNullOrAllNotNull();

        return !(left == right);
    }

    #endregion

    /// <summary>
    /// An empty collection.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull][NotNull] public static UAFieldMetaDataCollection Empty => new();

    #region Object overrides

    /// <summary>
    /// Determines whether the specified object is equal to this object.
    /// </summary>
    /// <param name="obj">Object to compare with.</param>
    /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
    [MustUseReturnValue]
    public override bool Equals([CanBeNull] object? obj)
    {
        // Exact runtime type matching keeps equality symmetric; an object of any other type never
        // compares equal, even with the same elements.
        if ((obj == null) || GetType() != obj.GetType())
        {
            return false;
        }
        var other = (UAFieldMetaDataCollection)obj;
        // Order matters: the same field descriptions in a different order make the collections
        // unequal, which matches the ordered, non-keyed nature of this collection.
        return this.SequenceEqual(other);
    }

    /// <summary>
    /// Returns a hash code for this object.
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // The hash is built from the elements, so that collections that compare equal through
        // SequenceEqual also hash alike.
        return this.HashCodeOfElements();
    }

    /// <summary>
    /// Converts the value of this instance to its equivalent string representation.
    /// </summary>
    /// <returns>String representation.</returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        return "Metadata: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
    }

    #endregion

    #region ICloneable functionality

    /// <summary>
    /// Clones this object.
    /// </summary>
    /// <returns>A clone of this object.</returns>
    public object Clone()
    {
        // Clone always returns a deep copy, so each element is copied through the UAFieldMetaData
        // copy constructor, not shared.
        return DeepClone();
    }

    #endregion

    #region IXmlSerializable functionality

    /// <summary>
    /// Returns the XML schema of this object.
    /// </summary>
    /// <returns>Always <c>null</c>.</returns>
    [ComVisible(false)]
    public XmlSchema? GetSchema() => null;

    /// <summary>
    /// Generates this object from its XML representation.
    /// </summary>
    /// <param name="reader">The XML reader to read from.</param>
    [ComVisible(false)]
    public void ReadXml(XmlReader reader)
    {
        reader.RequiresNotNull();

        // IsEmptyElement must be read before ReadStartElement moves past the start tag; for an
        // empty element there is no end tag to consume.
        reader.MoveToContent();
        var isEmptyElement = reader.IsEmptyElement;
        reader.ReadStartElement();
        if (!isEmptyElement)
        {
            // An absent Elements section leaves the collection empty instead of failing, which
            // matches the writer skipping an empty sequence.
            ReadXmlElement(reader);
            // This consumes the outer end tag only after the content has been read, so the reader
            // ends positioned after this object.
            reader.ReadEndElement();
        }
    }

    /// <summary>
    /// Converts this object into its XML representation.
    /// </summary>
    /// <param name="writer">The XML writer to write to.</param>
    [ComVisible(false)]
    public void WriteXml(XmlWriter writer)
    {
        writer.RequiresNotNull();

        WriteXmlElement(writer);
    }

    #endregion

    #region ComTypes._UAFieldMetaDataCollection functionality

    // The COM members take plain objects; the cast throws if a COM client passes something other
    // than UAFieldMetaData.
    void ComTypes._UAFieldMetaDataCollection.Add(object item)
    {
        item.RequiresNotNull();
        Add((UAFieldMetaData)item);
    }

    bool ComTypes._UAFieldMetaDataCollection.Contains(object item)
    {
        item.RequiresNotNull();
        return Contains((UAFieldMetaData)item);
    }

    IEnumerator ComTypes._UAFieldMetaDataCollection.GetEnumerator() => GetEnumerator();

    int ComTypes._UAFieldMetaDataCollection.IndexOf(object item)
    {
        item.RequiresNotNull();
        return IndexOf((UAFieldMetaData)item);
    }

    // The index is passed through unchanged, so the Collection<T> range rules for Insert apply to
    // COM callers too.
    void ComTypes._UAFieldMetaDataCollection.Insert(int index, object item)
    {
        item.RequiresNotNull();
        Insert(index, (UAFieldMetaData)item);
    }

    bool ComTypes._UAFieldMetaDataCollection.Remove(object item)
    {
        item.RequiresNotNull();
        return Remove((UAFieldMetaData)item);
    }

    #endregion

    // Reads and writes both use this namespace, so the two sides must keep the same value for
    // saved XML to load back.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    [ItemNotNull][NotNull]
    private UAFieldMetaDataCollection DeepClone()
    {
        // The copy constructor copies each element, so the clone and this collection can be
        // changed independently.
        return new UAFieldMetaDataCollection(this);
    }

    private void ReadXmlElement([NotNull] XmlReader reader)
    {
        // SetRange replaces the current contents rather than adding to them, so reading into a
        // non-empty instance does not merge the old and new elements.
        this.SetRange(reader.DeserializeListOrEmpty("Elements", XmlNs,
            xmlReader => xmlReader.DeserializeNotNull<UAFieldMetaData>("Element", XmlNs)));
    }

    private void WriteXmlElement([NotNull] XmlWriter writer)
    {
        // Nothing is written for an empty collection, which leaves an empty outer element that
        // ReadXml accepts.
        writer.SerializeSequenceIfNotEmpty("Elements", XmlNs, this,
            (xmlWriter, data) => xmlWriter.Serialize("Element", XmlNs, data));
    }

    // Designer string conversion falls back to the default collection converter instead of listing
    // the elements.
    private class ThisTypeConverter : RevertToDefaultConvertToStringTypeConverter
    {
        public ThisTypeConverter()
            : base(new CollectionConverter())
        {
        }
    }
}
