using System;
using System.Collections;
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
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
// ReSharper disable RedundantExtendsListEntry
/// <summary>
/// A collection of property elements (DAPropertyElement).
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_DAPropertyElementCollection))]
[ComVisible(true)]
[Description("A collection of property elements (DAPropertyElement), keyed by their names.")]
[Designable]
[DisplayName("OPC-DA Property Element Collection")]
[Guid("7621DE09-80DC-400B-807F-727B13E116AA")]
[Instances("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DAPropertyElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class DAPropertyElementCollection :
    KeyedCollection2<DAPropertyDescriptor, DAPropertyElement>,
    _DAPropertyElementCollection,
    ICloneable,
    IXmlSerializable
// ReSharper restore RedundantExtendsListEntry
{
    public DAPropertyElementCollection()
    {
    }

    public DAPropertyElementCollection([NotNull] IEnumerable<DAPropertyElement> collection)
    {
        // A null source is rejected; an empty source produces an empty collection.
        Always.RequiresNotNull(collection, nameof(collection));
        // Elements are added one at a time, so a duplicate key in the source throws and leaves a
        // partly filled collection.
        this.AddRange(collection);
    }

    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    /// <returns>
    /// The result of the operator.
    /// </returns>
    public static bool operator ==([ElementsNotNull, CanBeNull] DAPropertyElementCollection left, [ElementsNotNull, CanBeNull] DAPropertyElementCollection right)
    {
        // Either operand may be null, but a non-null collection must not contain null elements.
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));

        // Reference equality also covers two null operands, which compare equal.
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if ((left is null) || (right is null))
        {
            return false;
        }

        return left.Equals(right);
    }

    /// <summary>
    /// Implements the operator !=.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="right">The right.</param>
    /// <returns>
    /// The result of the operator.
    /// </returns>
    public static bool operator !=([ElementsNotNull, CanBeNull] DAPropertyElementCollection left, [ElementsNotNull, CanBeNull] DAPropertyElementCollection right)
    {
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));

        return !(left == right);
    }

// ReSharper disable RedundantNameQualifier
    /// <summary>
    /// A collection of property descriptors that are keys to the condition elements in the dictionary.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("A collection of property descriptors that are keys to the condition elements in the dictionary.")]
    [DisplayName("Keys")]
    [XmlIgnore]
    [ElementsNotNull]
    public ICollection<DAPropertyDescriptor> Keys => this.Dictionary?.Keys;
// ReSharper restore RedundantNameQualifier

    /// <summary>
    /// Determines whether the specified <see cref="Object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="Object" /> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals([CanBeNull] object obj)
    {
        // The exact runtime type must match, so a collection never equals an object of a different
        // type even if that type derives from it.
        if ((obj is null) || GetType() != obj.GetType())
        {
            return false;
        }

        var other = (DAPropertyElementCollection)obj;
        // Equality compares the contained elements, not the identity of the collection, so
        // GetHashCode has to be computed from the same elements to keep the two consistent.
        return this.ContentEquals(other);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
        // Because the hash depends on the contents, changing a collection that is already a key in
        // a hash set or dictionary makes it unreachable there.
        return this.HashCodeOfElements();
    }

    /// <summary>
    /// Converts this object to a <see cref="String">String</see>.
    /// </summary>
    /// <returns>
    /// String representation of the value of this object.
    /// </returns>
    public override string ToString()
    {
        // Return the count and the first element
        return "OPC DA property elements: " + this.ToStringWithCount();
    }

    public object Clone()
    {
        // Clone copies into a new collection, so adding to or removing from the copy does not
        // affect the original.
        return DeepClone();
    }

    [ComVisible(false)]
    public XmlSchema GetSchema()
    {
        // Returning null is the usual IXmlSerializable contract when no schema is provided.
        return null;
    }

    [ComVisible(false)]
    public void ReadXml(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        reader.MoveToContent();
        // The empty-element flag must be read before ReadStartElement, because an empty element
        // such as <Elements/> has no end tag and calling ReadEndElement on it would fail.
        bool isEmptyElement = reader.IsEmptyElement;
        reader.ReadStartElement();
        if (!isEmptyElement)
        {
            // Each child element is read as one DAPropertyElement until the reader reaches
            // something that is not a start element, normally the collection's end tag.
            while (reader.IsStartElement())
            {
                // Add goes through the keyed collection, so two elements that produce the same key
                // make the read fail part way through, leaving the elements read so far in place.
                this.Add(reader.DeserializeNotNull<DAPropertyElement>());
            }

            reader.ReadEndElement();
        }
    }

    [ComVisible(false)]
    public void WriteXml(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        // The cast to IList selects the list enumeration, so elements are written in insertion
        // order, which is the order ReadXml adds them back.
        foreach (var item in (IList<DAPropertyElement>)this)
        {
            writer.Serialize(item);
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    DAPropertyElement _DAPropertyElementCollection.this[object key]
    {
        get
        {
            Always.RequiresNotNull(key, nameof(key));

            // COM callers pass keys as object; a key of any other type than DAPropertyDescriptor
            // throws an invalid cast exception instead of returning no element.
            return this[(DAPropertyDescriptor)key];
        }

    }

    void _DAPropertyElementCollection.Add(object item)
    {
        Always.RequiresNotNull(item, nameof(item));

        // An item of the wrong type throws an invalid cast exception on the cast.
        this.Add((DAPropertyElement)item);
    }

    bool _DAPropertyElementCollection.Contains(object key)
    {
        Always.RequiresNotNull(key, nameof(key));

        return Contains((DAPropertyDescriptor)key);
    }

    IEnumerator _DAPropertyElementCollection.GetEnumerator()
    {
        return GetEnumerator();
    }

    bool _DAPropertyElementCollection.Remove(object key)
    {
        Always.RequiresNotNull(key, nameof(key));

        return Remove((DAPropertyDescriptor)key);
    }

    _ElasticVector _DAPropertyElementCollection.ToList()
    {
        // The elements are copied into an array, so the returned vector is a snapshot and later
        // changes to the collection do not show up in it.
        object[] array = this.ToArray();
        return new ElasticVector(array);
    }

    /// <summary>
    /// When implemented in a derived class, extracts the key from the specified element.
    /// </summary>
    /// <returns>
    /// The key for the specified element.
    /// </returns>
    /// <param name="item">The element from which to extract the key.</param>
    [NotNull]
    protected override DAPropertyDescriptor GetKeyForItem([NotNull] DAPropertyElement item)
    {
        // Construct name-based descriptor
        return new DAPropertyDescriptor(item);
    }

    // Both the collection and its elements are new; each element is copied before it is added.
    [ElementsNotNull, NotNull]
    private DAPropertyElementCollection DeepClone()
    {
        return new DAPropertyElementCollection(this.Select(element => new DAPropertyElement(element)));
    }

    Type _DAPropertyElementCollection.GetType()
    {
        return base.GetType();
    }
}

}
