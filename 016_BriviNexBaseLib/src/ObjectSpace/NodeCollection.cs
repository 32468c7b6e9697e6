#pragma warning disable 1591

namespace BriviNex.BaseLib.ObjectSpace
{

#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ObjectSpace.Implementation;
using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// Represents a collection of nodes. Designed especially for efficient location by name.
/// </summary>
/// <remarks>
/// Although null keys and values are not allowed, KeyValuePair structure
/// cannot be used in a constraint directly.
/// </remarks>
[Description("A collection of nodes (leaves and branches) in the object space.")]

[Designable]
[DisplayName("Node Collection")]
[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[Editor(
    "BriviNex.BaseLib.Forms.Design.NodeCollectionEditor, BriviNex.BaseLibForms, Version=5.61.343.1, " +
    "Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[TypeConverter(typeof(NodeCollectionConverter))]
[CLSCompliant(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class NodeCollection : ObservableKeyedCollection<KeyValuePair<String, Boolean>, Node>, ISupportInitialize
{

#region Construction and destruction

/// <summary>
/// Initializes a new instance of the <see cref="NodeCollection"/> class.
/// </summary>
public NodeCollection()
    : this(null)
{
}

/// <summary>
/// Initializes a new instance of the <see cref="NodeCollection"/> class.
/// </summary>
/// <param name="owner">The owner.</param>
public NodeCollection([CanBeNull] Node owner)
{
    // Owner may be null; then BeginInit and EndInit do nothing.
    this.Owner = owner;
}

/// <summary>
/// Initializes a new instance of the <see cref="NodeCollection"/> class.
/// </summary>
/// <param name="owner">The owner.</param>
/// <param name="dictionaryCreationThreshold">The number of collection elements above which
/// the collection will internally start to use a hashtable to locate the items. If
/// 0 is selected, the hashtable will be used right away. If -1 is selected, the hashtable
/// will not be used.</param>
public NodeCollection([CanBeNull] Node owner, int dictionaryCreationThreshold)
    : base(DefaultComparer, dictionaryCreationThreshold)
{
    // The default comparer is passed explicitly so the collection keys by both name and kind.
    this.Owner = owner;
}

#endregion

/// <summary>
/// Returns a value indicating whether objects are the same.
/// </summary>
/// <param name="left">The instance to compare with.</param>
/// <param name="right">The other instance to compare to.</param>
/// <returns>
///    <c>true</c> if this objects are the same; otherwise, <c>false</c>.
/// </returns>
public static bool operator ==(
    [CanBeNull, ElementsNotNull] NodeCollection left,
    [CanBeNull, ElementsNotNull] NodeCollection right)
{
    // Each side must be null or contain no null elements.
    Always.RequiresNullOrAllNotNull(left, "left");
    Always.RequiresNullOrAllNotNull(right, "right");

    // Object.Equals returns true when both sides are null and false when only one is. Otherwise it
    // calls the Equals override, so == compares by value, not by reference.
    return Object.Equals(left, right);
}

/// <summary>
/// Returns a value indicating whether objects are not the same.
/// </summary>
/// <param name="left">The instance to compare with.</param>
/// <param name="right">The other instance to compare to.</param>
/// <returns>
///    <c>true</c> if this objects are not the same; otherwise, <c>false</c>.
/// </returns>
public static bool operator !=(
    [CanBeNull, ElementsNotNull] NodeCollection left,
    [CanBeNull, ElementsNotNull] NodeCollection right)
{
    Always.RequiresNullOrAllNotNull(left, "left");
    Always.RequiresNullOrAllNotNull(right, "right");

    return !Object.Equals(left, right);
}

[NotNull]
private static IEqualityComparer<KeyValuePair<string, bool>> DefaultComparer
{
    // A key pairs the name with the branch flag, so the same name can appear once as a leaf and
    // once as a branch.
    get { return EqualityComparer<KeyValuePair<string, bool>>.Default; }
}

/// <summary>
/// Gets the number of branches in this node collection.
/// </summary>

[DefaultValue(0)]
[Description("The number of branches in this node collection.")]
[DisplayName("Branch Count")]
public int BranchCount
{
    // The collection is scanned on every access, so the cost grows with Count. Two leaves, one
    // branch and one plain Node give BranchCount 1, LeafCount 2 and Count 4.
    get { return this.Count(node => node.IsBranch); }
}

/// <summary>
/// Gets the EqualityComparer object that is used to determine equality for the values in the list.
/// </summary>
/// <value>
/// The comparer that is used to determine hash values for the keys in the collection.
/// </value>

[Browsable(false)]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DisplayName("Comparer")]
[NotNull]
public new IEqualityComparer<KeyValuePair<string, bool>> Comparer
{
    // This only hides the base property to add designer attributes; it returns the same comparer.
    get { return base.Comparer; }
}

/// <summary>
/// Gets the number of leaves in this node collection.
/// </summary>

[DefaultValue(0)]
[Description("The number of leaves in this node collection.")]
[DisplayName("Leaf Count")]
public int LeafCount
{
    // The collection is scanned on every access, and nodes whose IsLeaf is false are skipped.
    get { return this.Count(node => node.IsLeaf); }
}

/// <summary>
/// Gets or sets the owner of this collection.
/// </summary>
/// <value>
/// The node that owns this collection.
/// </value>

[Browsable(false)]
[DefaultValue((string)null)]
[CanBeNull]
public Node Owner { get; private set; }

// Object

/// <summary>
/// Determines whether the specified object is equal to the current object.
/// </summary>
/// <param name="obj">The object to compare with the current object.</param>
/// <returns>
/// true if the specified object is equal to the current object; otherwise, false.
/// </returns>
public override bool Equals(object obj)
{
    if (obj == null)
        return false;
    if (ReferenceEquals(this, obj))
        return true;
    // The exact runtime type is required, so a subclass collection never equals a NodeCollection.
    if (obj.GetType() != GetType())
        return false;
    return Equals((NodeCollection)obj);
}

// Object

/// <summary>
/// Serves as a hash function for a particular type.
/// </summary>
/// <returns>
/// A hash code for the current <see cref="T:System.Object"/>.
/// </returns>
public override int GetHashCode()
{
    // Equals also requires the Owners to be equal, so including the Owner's hash keeps equal
    // collections at equal hash codes. A null Owner contributes 0.
    return base.GetHashCode() * 397
        ^ (Owner != null ? Owner.GetHashCode() : 0);
}

// Object

/// <summary>
/// Returns a string that represents the current object.
/// </summary>
/// <returns>
/// A string that represents the current object.
/// </returns>
public override string ToString()
{
    // With two leaves and one branch this gives "(2 leaves, 1 branches)"; the wording does not
    // change for the singular.
    return String.Format(CultureInfo.CurrentCulture,
        "({0} leaves, {1} branches)", LeafCount, BranchCount);
}

// ISupportInitialize

/// <summary>
/// Signals the object that initialization is starting.
/// </summary>
/// <remarks>
/// Call this method before beginning to set the properties of this node collection.
/// </remarks>

public void BeginInit()
{
    // Nested BeginInit calls stack through the owner's lock count. Each one needs a matching
    // EndInit.
    if (Owner != null)
    {
        Owner.Lock();
    }
}

// ISupportInitialize

/// <summary>
/// Signals the object that initialization is complete.
/// </summary>
/// <remarks>
/// Call this method after you are completely done setting the properties of a node collection.
/// </remarks>

public void EndInit()
{
    if (Owner != null)
    {
        // Only the EndInit that balances the outermost BeginInit brings the owner's count to zero.
        Owner.Unlock();
    }
}

#region Private and protected methods

/// <summary>
/// Returns a value indicating whether the specified object is equal to this instance.
/// </summary>
/// <param name="other">The object to compare with.</param>
/// <returns>
///    <b>true</b> if the objects are equal; otherwise, <b>false</b>.
/// </returns>
protected bool Equals([ElementsNotNull, NotNull] NodeCollection other)
{
    Always.RequiresAllNotNull(other, "other");

    // Two collections with equal items but different owners are not equal.
    return base.Equals(other) && Equals(Owner, other.Owner);
}

/// <summary>
/// Gets an instance-identifier key for the specified item.
/// </summary>
/// <param name="item">The item to get the key for.</param>
/// <returns>
/// The instance-identifier key for the specified item.
/// </returns>
protected override KeyValuePair<string, bool> GetKeyForItem([NotNull] Node item)
{
    Always.RequiresNotNull(item, "item");
    // The kind is taken from the type test, not from IsBranch, so only Branch and its subclasses
    // are keyed as branches.
    return new KeyValuePair<string, bool>(item.Name, item is Branch);
}

private bool ShouldSerializeComparer()
{
    // The designer persists the comparer only when it differs from the default one.
    return !Comparer.Equals(DefaultComparer);
}

#endregion

}

} // namespace BriviNex.BaseLib.ObjectSpace

#pragma warning restore 1591
