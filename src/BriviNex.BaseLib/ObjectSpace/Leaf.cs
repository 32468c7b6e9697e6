using BriviNex.BaseLib.NodeSpace;
#pragma warning disable 1591

namespace BriviNex.BaseLib.ObjectSpace
{
#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// A leaf in an object space.
/// </summary>

[Designable]
[DisplayName("Leaf")]
[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[CLSCompliant(true)]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.ObjectSpace.LeafInstances, BriviNex.BaseLibFactory, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class Leaf : Node, ILeaf, INode, IValueEquatable
{

#region Construction and destruction

// ReSharper disable EmptyConstructor
/// <summary>
/// Initializes a new instance of the <see cref="Leaf"/> class.
/// </summary>
protected internal Leaf()
    : this(String.Empty)
{
}
// ReSharper restore EmptyConstructor

/// <summary>
/// Initializes a new instance of the <see cref="Leaf"/> class by copying another instance.
/// </summary>
/// <param name="leaf">The instance to copy.</param>
protected Leaf([NotNull] Leaf leaf)
    : base(Always.PassThroughNonNull(leaf, "leaf"))
{
    // "leaf" was checked for null by this constructor.
}

/// <summary>
/// Initializes a new instance of the <see cref="Leaf"/> class.
/// This constructor is used in the deserialization process.
/// </summary>
/// <param name="info">The serialization data.</param>
/// <param name="context">The serialization context.</param>
protected Leaf([NotNull] SerializationInfo info, StreamingContext context)
    : base(Always.PassThroughNonNull(info, "info"), context)
{
    // "info" was checked for null by this constructor.

    // Nothing new to deserialize here at this moment.
}

/// <summary>
/// Initializes a new instance of the <see cref="Leaf"/> class.
/// </summary>
/// <param name="name">The name.</param>
protected Leaf([NotNull] String name)
    : base(Always.PassThroughNonNull(name, "name"))
{
}

#endregion

#region INode Members

/// <summary>
/// Returns a value indicating whether this node instance is a leaf.
/// </summary>
/// <value>
/// Always <c>true</c>.
/// </value>
[DefaultValue(true)]
public override bool IsLeaf
{
    // IsBranch stays false as inherited from Node, so a leaf is never counted as a branch.
    get { return true; }
}

#endregion

#region Overridden methods

/// <summary>
/// Returns a copy of this instance.
/// </summary>
/// <returns>
/// A copy of the this instance.
/// </returns>
public override Object Clone()
{
    // This always produces an object of exactly type Leaf, even when called on a subclass. A
    // derived class must override Clone to keep its own type.
    return DeepClone();
}

#endregion

#region ISerializable methods

/// <summary>
/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
/// </summary>
/// <param name="info">The serialization information.</param>
/// <param name="context">The serialization context.</param>
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
    // A leaf has no fields of its own. If one is added, it must be written here and read back in
    // the deserialization constructor under the same key.
    Always.RequiresNotNull(info, "info");

    base.GetObjectData(info, context);
}

#endregion

// IValueEquatable

/// <summary>
/// Returns a value indicating whether the specified object is equal to this instance.
/// </summary>
/// <param name="other">The instance to compare with.</param>
/// <returns>
///    <c>true</c> if this instance is considered to be value-equal to the other instance;
///    otherwise, <c>false</c>.
/// </returns>
public bool ValueEquals(Object other)
{
    if (other == null)
        return false;
    if (ReferenceEquals(this, other))
        return true;
    // The exact runtime type is required, so a Leaf never equals an instance of a subclass.
    if (other.GetType() != GetType())
        return false;
    return ValueEquals((Leaf)other);
}

#region Private and protected methods

/// <summary>
/// When overridden in a derived class, reads XML element attributes and inner content.
/// </summary>
/// <remarks>
/// Do not read beyond your element.
/// </remarks>

protected override void ReadXmlElement(XmlReader reader)
{
    // Leaf adds no XML content; the base reads the Name element and must not read past this
    // element.
    Always.RequiresNotNull(reader, "reader");

    base.ReadXmlElement(reader);
}

/// <summary>
/// Returns a value indicating whether this instance is equal to the other instance.
/// All fields are compared.
/// </summary>
/// <param name="other">The instance to compare with.</param>
/// <returns>
/// <b>true</b> if the objects are equal; otherwise, <b>false</b>.
/// </returns>
protected Boolean ValueEquals([NotNull] Leaf other)
{
    Always.RequiresNotNull(other, "other");

    if (ReferenceEquals(other, this))
        return true;

    // Leaf value equality is exactly Node's: the name and the base state.
    return
        base.ValueEquals(other);
}

/// <summary>
/// When overridden in a derived class, writes XML element attributes and inner content.
/// </summary>
protected override void WriteXmlElement(XmlWriter writer)
{
    // This writes only what Node writes, and must stay in step with ReadXmlElement.
    Always.RequiresNotNull(writer, "writer");

    base.WriteXmlElement(writer);
}

[NotNull]
private Leaf DeepClone()
{
    // The copy constructor carries the name; a leaf has no children to copy.
    return new Leaf(this);
}

#endregion

}

} // namespace BriviNex.BaseLib.ObjectSpace

#pragma warning restore 1591
