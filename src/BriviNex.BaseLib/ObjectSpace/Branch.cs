using BriviNex.BaseLib.NodeSpace;
#pragma warning disable 1591

namespace BriviNex.BaseLib.ObjectSpace
{
#region Using directives

using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// A branch in an object space.
/// </summary>

[Designable]
[DisplayName("Branch")]
[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[CLSCompliant(true)]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.ObjectSpace.BranchInstances, BriviNex.BaseLibFactory, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class Branch : Node, IBranch, IValueEquatable
{

#region Construction and destruction

// ReSharper disable EmptyConstructor
/// <summary>
/// Initializes a new instance of the <see cref="Branch"/> class.
/// </summary>
protected internal Branch()
    : this(String.Empty)
{
}
// ReSharper restore EmptyConstructor

/// <summary>
/// Initializes a new instance of the <see cref="Branch"/> class by copying another instance.
/// </summary>
/// <param name="branch">The instance to copy.</param>
protected Branch([NotNull] Branch branch)
    : base(Always.PassThroughNonNull(branch, "branch"))
{
    // "branch" was checked for null by this constructor.

    NodeCollection nodes = new NodeCollection(this);
    // Nodes is assigned before the copy loop so the children go into a collection owned by this
    // new branch, not by the source.
    this.Nodes = nodes;

    // Children are added in source order. ValueEquals compares Nodes as an ordered sequence, so
    // keeping the order lets a copy compare value-equal to its source.
    foreach (var node in branch.Nodes)
    {
        // Each child goes in as its TypedClone result rather than as the source's instance.
        var clonedNode = node.TypedClone();
        Nodes.Add(clonedNode);
    }
}

/// <summary>
/// Initializes a new instance of the <see cref="Branch"/> class.
/// This constructor is used in the deserialization process.
/// </summary>
/// <param name="info">The serialization data.</param>
/// <param name="context">The serialization context.</param>
protected Branch([NotNull] SerializationInfo info, StreamingContext context)
    : base(Always.PassThroughNonNull(info, "info"), context)
{
    // "info" was checked for null by this constructor.

    this.Nodes = info.GetObjectNotNull<NodeCollection>("Nodes");
}

/// <summary>
/// Initializes a new instance of the <see cref="Branch"/> class.
/// </summary>
/// <param name="name">The name.</param>
protected Branch([NotNull] string name)
    : base(Always.PassThroughNonNull(name, "name"))
{
    // Every branch starts with an empty collection owned by itself; the default constructor
    // reaches here with an empty name.
    NodeCollection nodes = new NodeCollection(this);
    this.Nodes = nodes;
}

#endregion

#region INode Members

/// <summary>
/// Returns a value indicating whether this node instance is a branch.
/// </summary>
/// <value>
/// Always <c>true</c>.
/// </value>
[DefaultValue(true)]
public override bool IsBranch
{
    // NodeCollection keys nodes with an "is Branch" type test, not with this property, so the two
    // agree only for Branch and its subclasses.
    get { return true; }
}

#endregion

#region Public properties

/// <summary>
/// Gets a collection of sub-nodes (leaves and branches) under this branch.
/// </summary>

[Description("A collection of sub-nodes (leaves and branches) under this branch.")]
[DisplayName("Nodes")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
public NodeCollection Nodes { get; }

#endregion

#region Standard overrides

/// <summary>
/// Returns a string that represents the current object.
/// </summary>
/// <returns>
/// A string that represents the current object.
/// </returns>
public override string ToString()
{
    // The collection summary is appended to the base text. Unless DeclarationString is overridden,
    // a branch named Root with two leaves and one branch gives "Root (2 leaves, 1 branches)".
    return String.Format(CultureInfo.CurrentCulture, "{0} {1}", base.ToString(), Nodes);
}

#endregion

#region Overridden methods

/// <summary>
/// Returns a copy of this instance.
/// </summary>
/// <returns>
/// A copy of the this instance.
/// </returns>
public override object Clone()
{
    // This always produces an object of exactly type Branch, even when called on a subclass. A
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
    // Base data is written first. The "Nodes" key must match the name read back by the
    // deserialization constructor.
    Always.RequiresNotNull(info, "info");
    base.GetObjectData(info, context);
    info.AddValue("Nodes", Nodes);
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
public bool ValueEquals(object other)
{
    if (other == null)
        return false;
    if (ReferenceEquals(this, other))
        return true;
    // The exact runtime type is required, so a Branch is never value-equal to a subclass instance,
    // even with the same name and children.
    if (other.GetType() != GetType())
        return false;
    return ValueEquals((Branch)other);
}

#region Private and protected methods

/// <summary>
/// Returns a value indicating whether this instance is equal to the other instance.
/// All fields are compared.
/// </summary>
/// <param name="other">The instance to compare with.</param>
/// <returns>
/// <b>true</b> if the objects are equal; otherwise, <b>false</b>.
/// </returns>
protected bool ValueEquals([NotNull] Branch other)
{
    Always.RequiresNotNull(other, "other");

    if (ReferenceEquals(other, this))
        return true;

    // The name and base state are checked first. The children are then compared pairwise in order,
    // so the same nodes in a different order are not equal.
    return
        base.ValueEquals(other)
        && Nodes.SequenceEqual(other.Nodes, ValueEqualityComparer<Node>.Default);
}

[NotNull]
private Branch DeepClone()
{
    return new Branch(this);
}

// This is the Reset half of the designer's Reset/ShouldSerialize naming pair. Nodes has no setter,
// so resetting empties the existing list in place.
private void ResetNodes()
{
    Nodes.Clear();
}

// An empty collection is not persisted by the designer; the count is the only criterion.
private bool ShouldSerializeNodes()
{
    return Nodes.Count != 0;
}

#endregion

}

} // namespace BriviNex.BaseLib.ObjectSpace

#pragma warning restore 1591
