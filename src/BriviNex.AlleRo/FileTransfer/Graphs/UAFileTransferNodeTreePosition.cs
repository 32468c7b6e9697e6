/*
 * Represents one file or directory node in a browsed OPC UA file tree: its name, whether it is a
 * directory, and the node descriptor used to reach it, layered on a base tree position that holds
 * the parent and any browse exception. Positions are built by the two-argument-plus constructor
 * during traversal, copied through the copy constructor for Clone, and round-tripped through
 * GetObjectData and the private deserialization constructor. Equality, the == and != operators,
 * and the hash code all build on the base position's equality and then add this type's own fields.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.FileTransfer.Graphs
{

/// <summary>
/// A position is immutable except for IsDirectory, which has a public setter.
/// </summary>
[Serializable]
[ComVisible(false)]
[Description("A position in a tree of OPC UA file system nodes.")]
[DisplayName("OPC UA File Transfer Node Tree Position")]
[DefaultProperty(nameof(Name))]
public sealed class UAFileTransferNodeTreePosition: BrowseTreePosition
{

///////////////////////////////////////////////////////////////////////////
// Constructor

public UAFileTransferNodeTreePosition([NotNull] UAFileTransferNodeTreePosition fileTransferNodeTreePosition):
    base(Always.PassThroughNonNull(fileTransferNodeTreePosition, nameof(fileTransferNodeTreePosition)))
{
    // Only the three fields declared here are copied; the parent and browse exception come from
    // the base copy constructor.
    this.IsDirectory = fileTransferNodeTreePosition.IsDirectory;
    this.Name = fileTransferNodeTreePosition.Name;
    this.NodeDescriptor = fileTransferNodeTreePosition.NodeDescriptor;
}
public UAFileTransferNodeTreePosition([CanBeNull] UAFileTransferNodeTreePosition parentPosition, [CanBeNull] Exception browseException,
    [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] string name, bool isDirectory):
    base(parentPosition, browseException)
{
    // Both checks run after the base constructor has already stored the parent and exception, so a
    // null argument fails only after that base work.
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
    Always.RequiresNotNull(name, nameof(name));
    this.IsDirectory = isDirectory;
    this.Name = name;
    this.NodeDescriptor = nodeDescriptor;
}

///////////////////////////////////////////////////////////////////////////
// Operators

public static bool operator ==([CanBeNull] UAFileTransferNodeTreePosition left, [CanBeNull] UAFileTransferNodeTreePosition right)
{
    // The static object.Equals returns true for two nulls, false for exactly one null, and
    // otherwise calls the Equals(object) override.
    return Equals(left, right);
}

public static bool operator !=([CanBeNull] UAFileTransferNodeTreePosition left, [CanBeNull] UAFileTransferNodeTreePosition right)
{
    return !Equals(left, right);
}

///////////////////////////////////////////////////////////////////////////
// Constructor for deserialization

private UAFileTransferNodeTreePosition([NotNull] SerializationInfo info, StreamingContext context):
    base(Check.PassThroughNonNull(info, nameof(info)), context)
{
    // The keys read here must match those written in GetObjectData, since each value is looked up
    // by property name.
    this.IsDirectory = info.GetBoolean(nameof(IsDirectory));
    this.Name = info.GetStringNotNull(nameof(Name));
    this.NodeDescriptor = info.GetObjectNotNull<UANodeDescriptor>(nameof(NodeDescriptor));
}

///////////////////////////////////////////////////////////////////////////
// Properties (public)

[Display(AutoGenerateField = true, Order = 3, ShortName = "Is Directory")]
[ColumnDisplay(MaximumWidth = 9)]
[PropertyBehavior(true)]
[DisplayName("Is Directory")]
[Description("Determines whether the node represents a directory.")]
[DefaultValue(true)]
public bool IsDirectory { get; set; }

/// <summary>
/// Name is part of equality and the only field of this type mixed into the hash code.
/// </summary>
[Display(AutoGenerateField = true, Order = 2, ShortName = "Name")]
[PropertyBehavior(true)]
[DisplayName("Name")]
[Description("Name of the file or directory represented by this position.")]
[DefaultValue("")]
[NotNull]
public string Name { get; }

/// <summary>
/// NodeDescriptor takes part in equality but not in the hash code; NodeId is derived from it.
/// </summary>
[Display(AutoGenerateField = false, Order = 4, ShortName = "Node Descriptor")]
[PropertyBehavior(true)]
[DisplayName("Node Descriptor")]
[Description("The node descriptor of the file or directory object.")]
[NotNull]
public UANodeDescriptor NodeDescriptor { get; }

/// <summary>
/// NodeId reads through NodeDescriptor on each access, so it always matches the descriptor.
/// </summary>
[Display(AutoGenerateField = true, Order = 5, ShortName = "Node Id")]
[PropertyBehavior(true)]
[DisplayName("Node Id")]
[Description("The node Id of the file or directory object.")]
[NotNull]
public UANodeId NodeId => this.NodeDescriptor.NodeId;

///////////////////////////////////////////////////////////////////////////
// Properties (non-browsable)

[Display(AutoGenerateField = false, Order = 1, ShortName = "Parent Position")]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[Description("Gets the parent object in the tree.")]
[CanBeNull]
public new UAFileTransferNodeTreePosition ParentPosition => (UAFileTransferNodeTreePosition)base.ParentPosition;

///////////////////////////////////////////////////////////////////////////
// Methods (public)

public override object Clone()
{
    // Clone returns a new position through the copy constructor, so the result equals the original
    // under Equals.
    return DeepClone();
}

/// <summary>
/// The reference check gives a quick true for the same instance; any object not of this type,
/// including null, yields false.
/// </summary>
public override bool Equals(object obj)
{
    if (ReferenceEquals(this, obj))
        return true;
    // This calls the private Equals overload, because other has the more specific type.
    return obj is UAFileTransferNodeTreePosition other && Equals(other);
}

/// <summary>
/// The hash code combines the base hash and Name only; objects equal under Equals share both, so
/// their hashes match. For example, a base hash of 5 becomes 5 * 397 = 1985, which is then XORed
/// with the name's hash, and any overflow wraps inside unchecked.
/// </summary>
public override int GetHashCode()
{
    unchecked
    {
        const int prime = 397;
        var hashCode = base.GetHashCode();
        hashCode = (hashCode * prime) ^ this.Name.GetHashCode();
        return hashCode;
    }
}

public override string ToString()
{
    var itemTypeLabel = this.IsDirectory ? "Directory " : "File ";
    return itemTypeLabel + " \"" + this.Name + "\"";
}

/// <summary>
/// The base data is written first and the three fields of this type after it, under the same keys
/// the deserialization constructor reads.
/// </summary>
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
    Always.RequiresNotNull(info, nameof(info));
    base.GetObjectData(info, context);
    info.AddValue(nameof(IsDirectory), this.IsDirectory);
    info.AddValue(nameof(Name), this.Name);
    info.AddValue(nameof(NodeDescriptor), this.NodeDescriptor);
}

///////////////////////////////////////////////////////////////////////////
// Methods (privates)

[NotNull]
private UAFileTransferNodeTreePosition DeepClone()
{
    return new UAFileTransferNodeTreePosition(this);
}

/// <summary>
/// The base comparison runs first, and &amp;&amp; stops at the first mismatch; NodeDescriptor is
/// compared with the static Equals, so two null descriptors count as equal.
/// </summary>
private bool Equals([NotNull] UAFileTransferNodeTreePosition other)
{
    return base.Equals(other) && this.IsDirectory == other.IsDirectory &&
           this.Name == other.Name && Equals(this.NodeDescriptor, other.NodeDescriptor);
}

/// <summary>
/// Under the System.ComponentModel ShouldSerialize convention, this tells designers to persist
/// NodeDescriptor only when it is not a null descriptor.
/// </summary>
private bool ShouldSerializeNodeDescriptor()
{
    return !this.NodeDescriptor.IsNull;
}

/// <summary>
/// NodeId is serialized only when the node ID is not null.
/// </summary>
private bool ShouldSerializeNodeId()
{
    return !this.NodeId.IsNull;
}


} // class UAFileTransferNodeTreePosition
} // namespace BriviNex.EasyOpc.UA.FileTransfer.Graphs
