#pragma warning disable 1591

namespace BriviNex.BaseLib.ObjectSpace
{
#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml.Extensions;

#endregion

/// <summary>
/// A node in an object space.
/// </summary>

[Designable]
[DesignTimeVisible(false)]
[DisplayName("Node")]
[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[PropertyTab("System.Windows.Forms.Design.EventsTab, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", PropertyTabScope.Component)]
[CLSCompliant(true)]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.ObjectSpace.NodeInstances, BriviNex.BaseLibFactory, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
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
public class Node : Widget, INode, INotifyPropertyChanged, INotifyPropertyChanging, IValueEquatable
{

#region Construction and destruction

// ReSharper disable EmptyConstructor
/// <summary>
/// Initializes a new instance of the <see cref="Node"/> class.
/// </summary>
public Node()
    : this(String.Empty)
{
}
// ReSharper restore EmptyConstructor

/// <summary>
/// Initializes a new instance of the <see cref="Node"/> class.
/// This constructor is used in the deserialization process.
/// </summary>
/// <param name="info">The serialization data.</param>
/// <param name="context">The serialization context.</param>
protected Node([NotNull] SerializationInfo info, StreamingContext context)
    : base(Always.PassThroughNonNull(info, "info"), context)
{
    // "info" was checked for null by this constructor.

    this._name = info.GetStringNotNull("Name");
}

/// <summary>
/// Initializes a new instance of the <see cref="Node"/> class.
/// </summary>
/// <param name="name">The name.</param>
protected Node([NotNull] String name)
{
    // Null is rejected, but an empty name is allowed; the default constructor passes String.Empty.
    Always.RequiresNotNull(name, "name");

    this._name = name;
}

/// <summary>
/// Initializes a new instance of the <see cref="Node"/> class by copying another instance.
/// </summary>
/// <param name="node">The instance to copy.</param>
protected internal Node([NotNull] Node node)
    : base(Always.PassThroughNonNull(node, "node"))
{
    // "node" was checked for null by this constructor.

    this._name = node.Name;
}

#endregion

#region Public and protected methods

/// <summary>
/// Increases the number of <see cref="Unlock"/> method calls that have to be made before
/// the node objects are unlocked and perform their commmunication (if any).
/// </summary>
/// <remarks>
/// This method is thread-safe.
/// </remarks>
public void Lock()
{
    // The lock count can be raised from several threads. Only the caller whose increment produced
    // exactly 1 runs the hook. With Lock, Lock, Unlock, Unlock, the hook runs once on the first
    // Lock, and OnLastUnlock runs once on the last Unlock.
    var newLockCount = Interlocked.Increment(ref this._lockCount);
    if (newLockCount == 1)
    {
        OnFirstUnlock();
    }
}

/// <summary>
/// Returns a string that represents the current object.
/// </summary>
/// <returns>
/// A string that represents the current object.
/// </returns>
public override String ToString()
{
    // ToString follows DeclarationString, so overriding that property also changes this text.
    return DeclarationString;
}

/// <summary>
/// Decreases the number of <see cref="Unlock"/> method calls that have to be made before
/// the node objects are unlocked and perform their commmunication (if any). Thus, when
/// all locks are balanced by the appropriate unlocks, the node collection will be unlocked when
/// the last unlock takes place.
/// </summary>
/// <remarks>
/// This method is thread-safe.
/// </remarks>
public void Unlock()
{
    // Every Unlock must pair with an earlier Lock. The hook fires only when the count reaches
    // exactly 0.
    var newLockCount = Interlocked.Decrement(ref this._lockCount);
    if (newLockCount == 0)
    {
        // The hook runs after the count has changed and is not synchronized with another thread's
        // Lock, which may already have raised the count again.
        OnLastUnlock();
    }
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
    // This always produces an object of exactly type Node. Each subclass overrides Clone to keep
    // its own type.
    return DeepClone();
}

#endregion

/// <summary>
/// A string identifying the object in a declaration.
/// </summary>

[Browsable(false)]
[DefaultValue("")]
public virtual String DeclarationString
{
    // This defaults to Name, which is why its DefaultValue matches the empty default name.
    [Pure]
    get { return Name; }
}

/// <summary>
/// Returns a value indicating whether this node instance is a branch.
/// </summary>

[Browsable(false)]
[DefaultValue(false)]
[Category("Classification")]
public virtual Boolean IsBranch
{
    // A plain Node reports neither branch nor leaf, so NodeCollection's BranchCount and LeafCount
    // both skip it.
    [Pure]
    get { return false; }
}

/// <summary>
/// Returns a value indicating whether this node instance is a leaf.
/// </summary>

[Browsable(false)]
[DefaultValue(false)]
[Category("Classification")]
public virtual Boolean IsLeaf
{
    [Pure]
    get { return false; }
}

/// <summary>
/// Returns a value indicating whether this node instance is a root.
/// </summary>

[Browsable(false)]
[DefaultValue(false)]
[Category("Classification")]
public virtual Boolean IsRoot
{
    [Pure]
    get { return false; }
}

/// <summary>
/// Gets or sets the name of the node.
/// </summary>

[Description("The name of this node in the node space.")]
[DisplayName("Name")]
[DefaultValue("")]
[InvalidValue(null, typeof(ArgumentNullException))]
[PropertyBehavior(true)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public virtual String Name
{
    [Pure]
    get { return this._name; }
    set
    {
        // Null is rejected before the comparison, so assigning null always throws, as the
        // InvalidValue attribute declares.
        Always.RequiresNotNull(value, "value");
        // String == is an ordinal, case-sensitive comparison. Setting "a" to "A" raises both
        // events; setting the same text raises none.
        if (value == this._name)
            return;
        //  Always raise PropertyChanging before any modification.
        PropertyChangingEventHandler propertyChanging = PropertyChanging;
        // The handler is copied to a local first, so an unsubscribe on another thread between the
        // null check and the call cannot cause a null invocation.
        if (propertyChanging != null)
            propertyChanging(this, new PropertyChangingEventArgs("Name"));
        // If a PropertyChanging handler throws, this line is never reached and the name keeps its
        // old value.
        this._name = value;
        // PropertyChanged is raised only after the assignment, so handlers read the new Name.
        PropertyChangedEventHandler propertyChanged = PropertyChanged;
        if (propertyChanged != null)
            propertyChanged(this, new PropertyChangedEventArgs("Name"));
    }
}

/// <summary>
/// Occurs when a property value has been changed.
/// </summary>

[field: NonSerialized]
[Browsable(false)]
public event PropertyChangedEventHandler PropertyChanged;

/// <summary>
/// Occurs when a property value is changing.
/// </summary>

[field: NonSerialized]
[Browsable(false)]
public event PropertyChangingEventHandler PropertyChanging;

#region ISerializable methods

/// <summary>
/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
/// </summary>
/// <param name="info">The serialization information.</param>
/// <param name="context">The serialization context.</param>
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
    // Base data is written first. The "Name" key must match the one read by the deserialization
    // constructor.
    Always.RequiresNotNull(info, "info");
    base.GetObjectData(info, context);
    info.AddValue("Name", this._name);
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
    // The exact runtime type is required, so a Node never value-equals a Leaf or a Branch with the
    // same name.
    if (other.GetType() != GetType())
        return false;
    return ValueEquals((Node)other);
}

#region Private and protected methods

/// <summary>
/// Gets a value indicating whether this instance is locked.
/// </summary>
/// <value>
/// If <c>true</c>, this instance is locked.
/// </value>
protected Boolean IsLocked
{
    // Lock and Unlock change the count. A count of 0 or below reads as unlocked.
    get { return this._lockCount >= 1; }
}

/// <summary>
/// When overridden in a derived class, reads XML element attributes and inner content.
/// </summary>
/// <remarks>
/// Do not read beyond your element.
/// </remarks>

protected override void ReadXmlElement(XmlReader reader)
{
    Always.RequiresNotNull(reader, "reader");

    // The base content is read before Name. This order must mirror WriteXmlElement, which writes
    // the base content first and then Name.
    base.ReadXmlElement(reader);

    // Name is read in the same namespace that WriteXmlElement uses.
    this._name = reader.ReadElementStringNonNull("Name", XmlNs);
}

/// <summary>
/// Returns a value indicating whether this instance is equal to the other instance.
/// All fields are compared.
/// </summary>
/// <param name="other">The instance to compare with.</param>
/// <returns>
/// <b>true</b> if the objects are equal; otherwise, <b>false</b>.
/// </returns>
protected Boolean ValueEquals([NotNull] Node other)
{
    Always.RequiresNotNull(other, "other");

    if (ReferenceEquals(other, this))
        return true;

    // String.Equals(string) is ordinal and case-sensitive, so "Item" and "item" make two nodes
    // unequal.
    return
        base.ValueEquals(other) &&
        this._name.Equals(other._name);
}

/// <summary>
/// When overridden in a derived class, writes XML element attributes and inner content.
/// </summary>
protected override void WriteXmlElement(XmlWriter writer)
{
    Always.RequiresNotNull(writer, "writer");

    base.WriteXmlElement(writer);

    // The order must stay base content first, then Name, matching ReadXmlElement.
    writer.WriteElementString("Name", XmlNs, this._name);
}

/// <summary>
/// Gets called by the <see cref="Lock"/> method when the lock count is changing from zero to one.
/// </summary>
protected virtual void OnFirstUnlock()
{
}

/// <summary>
/// Gets called by the <see cref="Unlock"/> method when the lock count is changing from one to zero.
/// </summary>
protected virtual void OnLastUnlock()
{
}

// Read and write both take the namespace from here, so the Name element round-trips.
[NotNull]
private String XmlNs
{
    get { return ObjectUtilities.DataContractStaticNamespace(this); }
}

[NotNull]
private Node DeepClone()
{
    // The copy takes only the name. The lock count is not copied, so a copy always starts
    // unlocked.
    return new Node(this);
}

// The UsedImplicitly attribute keeps this member from being reported as unused.
[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion

#region Private and protected fields

// This is changed only through Interlocked in Lock and Unlock. It is not written by GetObjectData,
// so a deserialized node starts at 0.
private Int32 _lockCount;

#endregion

// This is never null: every constructor and the setter check for null or read through a non-null
// reader.
[NotNull]
private String _name;

}

} // namespace BriviNex.BaseLib.ObjectSpace

#pragma warning restore 1591
