/*
 * Identifies a node in the OPC DA model by combining three parts: a server descriptor, a node
 * descriptor and a property descriptor, none of which may be null. The other constructors funnel
 * into the three-argument constructor, which validates the parts and stores them as given, while
 * the copy constructor builds fresh copies of all three. Equality compares all three parts. The
 * same parts travel through binary serialization under their property names and through XML under
 * matching element names, with the Null instances as defaults. The designer Reset and
 * ShouldSerialize methods treat a part equal to its Null instance as unset.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
// ReSharper disable SuggestBaseTypeForParameter

namespace BriviNex.EasyOpc.DataAccess.InformationModel
{

#region Class DAModelNodeDescriptor

[Serializable]
[ComVisible(false)]
[Description("Identifies a node in OPC DA information model.")]
[Designable]
[DisplayName("OPC-DA Model Node Descriptor")]
[Guid("07AE517C-7832-46E1-882E-7D27E578786F")]
[InheritTesters(false)]
[Instances(typeof(DAModelNodeDescriptor))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class DAModelNodeDescriptor : BriviNex.BaseLib.Info
{

[NotNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private ServerDescriptor _serverDescriptor;

[NotNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private DANodeDescriptor _nodeDescriptor;

[NotNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private DAPropertyDescriptor _propertyDescriptor;

/// <summary>
/// The default constructor yields the all-Null descriptor, so IsNull is true for a fresh instance.
/// </summary>
public DAModelNodeDescriptor() : this(ServerDescriptor.Null, DANodeDescriptor.Null, DAPropertyDescriptor.Null)
{
}

/// <summary>
/// Copies each of the three parts through its own copy constructor, so later changes to the
/// source's parts do not reach the new instance; the argument is checked before each dereference.
/// </summary>
public DAModelNodeDescriptor(
    [NotNull] DAModelNodeDescriptor modelNodeDescriptor)
        : this(new ServerDescriptor(Always.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).ServerDescriptor),
            new DANodeDescriptor(Always.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).NodeDescriptor),
            new DAPropertyDescriptor(Always.PassThroughNonNull(modelNodeDescriptor, nameof(modelNodeDescriptor)).PropertyDescriptor))
{
}

public DAModelNodeDescriptor(
    [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    : this(
        Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
        Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
        DAPropertyDescriptor.Null)
{
}

/// <summary>
/// Stores the given references without copying, so the caller and this instance share the same
/// descriptor objects.
/// </summary>
public DAModelNodeDescriptor(
    [NotNull] ServerDescriptor serverDescriptor,
    [NotNull] DANodeDescriptor nodeDescriptor,
    [NotNull] DAPropertyDescriptor propertyDescriptor)
{
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
    Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));

    _nodeDescriptor = nodeDescriptor;
    _propertyDescriptor = propertyDescriptor;
    _serverDescriptor = serverDescriptor;
}

/// <summary>
/// For a property on a server with no node, the node part is set to the Null node descriptor.
/// </summary>
public DAModelNodeDescriptor(
    [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAPropertyDescriptor propertyDescriptor)
    : this(
        Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
        DANodeDescriptor.Null,
        Always.PassThroughNonNull(propertyDescriptor, nameof(propertyDescriptor)))
{
}

/// <summary>
/// Reads the three parts by their property names, which are the names GetObjectData writes; the two
/// must stay in step for a round trip to work.
/// </summary>
protected DAModelNodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
    : base(Always.PassThroughNonNull(info, nameof(info)), context)
{
    _nodeDescriptor = info.GetObjectNotNull<DANodeDescriptor>(nameof(NodeDescriptor));
    _propertyDescriptor = info.GetObjectNotNull<DAPropertyDescriptor>(nameof(PropertyDescriptor));
    _serverDescriptor = info.GetObjectNotNull<ServerDescriptor>(nameof(ServerDescriptor));
}

/// <summary>
/// A new instance is created on every access, so a caller that mutates the returned object does not
/// affect later callers.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
public static DAModelNodeDescriptor Null
    => new DAModelNodeDescriptor();

/// <summary>
/// The same reference, including two nulls, is equal; exactly one null is unequal; otherwise the
/// part-by-part Equals decides.
/// </summary>
public static bool operator ==([CanBeNull] DAModelNodeDescriptor first, [CanBeNull] DAModelNodeDescriptor second)
{
    if (ReferenceEquals(first, second))
        return true;
    if (first is null || second is null)
        return false;
    return first.Equals(second);
}

public static bool operator !=([CanBeNull] DAModelNodeDescriptor first, [CanBeNull] DAModelNodeDescriptor second) =>
    !(first == second);

[Description("The server descriptor of the model node.")]
[DisplayName("Server Descriptor")]
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
[PropertyBehavior(true)]
public ServerDescriptor ServerDescriptor
{
    get => _serverDescriptor;
    set
    {
        Always.RequiresNotNull(value, nameof(value));
        _serverDescriptor = value;
    }
}

/// <summary>
/// True only when all three parts are null; for example, a descriptor with just a server set is not
/// null.
/// </summary>
[Category("Classification")]
[DefaultValue(true)]
[Description("Determines whether the model node descriptor is null, i.e. specifies neither server descriptor nor node descriptor nor property descriptor.")]
[DisplayName("Is Null")]
[XmlIgnore]
public bool IsNull => ServerDescriptor.IsNull && NodeDescriptor.IsNull && PropertyDescriptor.IsNull;

[Description("The node descriptor of the model node.")]
[DisplayName("Node Descriptor")]
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
[PropertyBehavior(true)]
public DANodeDescriptor NodeDescriptor
{
    get => _nodeDescriptor;
    set
    {
        Always.RequiresNotNull(value, nameof(value));
        _nodeDescriptor = value;
    }
}

[Description("The property descriptor of the model node.")]
[DisplayName("Property Descriptor")]
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
[PropertyBehavior(true)]
public DAPropertyDescriptor PropertyDescriptor
{
    get => _propertyDescriptor;
    set
    {
        Always.RequiresNotNull(value, nameof(value));
        _propertyDescriptor = value;
    }
}

/// <summary>
/// Requires the exact same runtime type, so an instance of a derived class never equals a base
/// instance even when all parts match.
/// </summary>
public override bool Equals(object obj)
{
    if (obj is null)
        return false;
    if (ReferenceEquals(this, obj))
        return true;
    if (obj.GetType() != GetType())
        return false;
    return Equals((DAModelNodeDescriptor) obj);
}

/// <summary>
/// Compares the parts with their own == operators, and all three must match.
/// </summary>
public bool Equals([CanBeNull] DAModelNodeDescriptor other)
{
    if (other is null)
        return false;
    return other.ServerDescriptor == ServerDescriptor
           && other.NodeDescriptor == NodeDescriptor && other.PropertyDescriptor == PropertyDescriptor;
}

/// <summary>
/// Hashes only the node part, so instances that differ only in server or property share a hash code
/// while Equals still tells them apart.
/// </summary>
public override int GetHashCode() => NodeDescriptor.GetHashCode();

/// <summary>
/// Gives "server; node", and appends "; property" only when the property part is not null.
/// </summary>
public override string ToString()
{
    string result = $"{ServerDescriptor}; {NodeDescriptor}";
    if (!PropertyDescriptor.IsNull)
        result += "; " + PropertyDescriptor;
    return result;
}
#region ICloneable Members

/// <summary>
/// The clone is deep in that all three parts are copied too, through the copy constructor.
/// </summary>
public override object Clone() => DeepClone();

#endregion
#region ISerializable Members

/// <summary>
/// Writes the three parts under the names that the serialization constructor reads back via nameof.
/// </summary>
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
    Always.RequiresNotNull(info, nameof(info));

    base.GetObjectData(info, context);
    info.AddValue("NodeDescriptor", NodeDescriptor);
    info.AddValue("ServerDescriptor", ServerDescriptor);
    info.AddValue("PropertyDescriptor", PropertyDescriptor);
}

#endregion
#region IXmlSerializable Members

/// <summary>
/// Reads the parts in the same order that WriteXmlElement writes them, with each part's Null
/// instance as the default. Assignment goes through the setters, which reject null.
/// </summary>
protected override void ReadXmlElement(XmlReader reader)
{
    Always.RequiresNotNull(reader, nameof(reader));

    base.ReadXmlElement(reader);
    ServerDescriptor = reader.DeserializeWithDefault(nameof(ServerDescriptor), XmlNs, ServerDescriptor.Null);
    NodeDescriptor = reader.DeserializeWithDefault(nameof(NodeDescriptor), XmlNs, DANodeDescriptor.Null);
    PropertyDescriptor = reader.DeserializeWithDefault(nameof(PropertyDescriptor), XmlNs, DAPropertyDescriptor.Null);
}

protected override void WriteXmlElement(XmlWriter writer)
{
    Always.RequiresNotNull(writer, nameof(writer));

    base.WriteXmlElement(writer);
    writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, ServerDescriptor.Null);
    writer.SerializeWithDefault("NodeDescriptor", XmlNs, NodeDescriptor, DANodeDescriptor.Null);
    writer.SerializeWithDefault("PropertyDescriptor", XmlNs, PropertyDescriptor, DAPropertyDescriptor.Null);
}

#endregion
#region Helper Methods

/// <summary>
/// Yields the same server, node and property, with the node's browse path set to null. The copy
/// constructor gives the result its own node descriptor, so this instance's browse path stays as it
/// was.
/// </summary>
[NotNull]
internal DAModelNodeDescriptor ToAbsoluteModelNodeDescriptor() =>
    new DAModelNodeDescriptor(this) { NodeDescriptor = { BrowsePath = null } };

#endregion

[NotNull]
private DAModelNodeDescriptor DeepClone() => new DAModelNodeDescriptor(this);

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

[UsedImplicitly]
private void ObjectInvariant()
{
}

/// <summary>
/// The component model designer finds these Reset and ShouldSerialize pairs by name. A part equal
/// to its Null instance is left out of designer serialization, and Reset restores that Null value.
/// </summary>
private void ResetNodeDescriptor() => NodeDescriptor = DANodeDescriptor.Null;

private bool ShouldSerializeNodeDescriptor() => NodeDescriptor != DANodeDescriptor.Null;

private void ResetPropertyDescriptor() => PropertyDescriptor = DAPropertyDescriptor.Null;

private bool ShouldSerializePropertyDescriptor() => PropertyDescriptor != DAPropertyDescriptor.Null;

private void ResetServerDescriptor() => ServerDescriptor = ServerDescriptor.Null;

private bool ShouldSerializeServerDescriptor() => ServerDescriptor != ServerDescriptor.Null;

}

#endregion

}
