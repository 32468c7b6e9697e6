using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes;

/// <exclude/>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains information gathered about a node in OPC server's address space.")]
[Guid("6D3A4DCC-A15C-43B6-9472-3BF8339144E9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Info))]
[InterfaceKind(ComInterfaceKind.IncompleteDual)]
public interface _UANodeElement
{
    /// <summary>Returns a string that represents the current object.</summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>Returns a hash code for the current object.</summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>Gets the Type of the current instance.</summary>
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    new Type GetType();

    /// <summary>The display string for the current object.</summary>
    [ImplementedThrough(typeof(Object), "ToString")]
    [DispId(0)]
    [CanBeNull]
    string DisplayString
    {
        // DispId 0 makes this the default member for COM clients; its value is taken from
        // Object.ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>Creates a new object that is a copy of the current instance.</summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    Object Clone();

    /// <summary>Browse name of the node (this string is intended for programmatic use).</summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    UAQualifiedName BrowseName
    {
        // BrowseName is for programmatic use, whereas DisplayName is the localized, human-readable
        // text. Code that matches nodes should use this one.
        [Description("Browse name of the node (this string is intended for programmatic use).")]
        get;

        // Assigning null raises ArgumentNullException, which keeps the getter's NotNull promise.
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    /// <summary>Specifies the browse path for the OPC-UA node.</summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    BriviNex.EasyOpc.UA.Navigation.UABrowsePath BrowsePath
    {
        // The getter is marked NotNull, so a client never receives null from it.
        [Description("Specifies the browse path for the OPC-UA node.")]
        get;

        // Null is rejected with ArgumentNullException.
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    /// <summary>Node Id of this node.</summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    UANodeId NodeId
    {
        // The getter is marked NotNull; a node element always carries a node Id object.
        [Description("Node Id of this node.")]
        get;

        // Null raises ArgumentNullException. A node Id that is itself "null" in the OPC UA sense
        // must be passed as an object whose IsNull reports true.
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    /// <summary>The node has been reached by following a forward reference.</summary>
    bool IsForward
    {
        // This records the direction of the reference that led to this node, not a property of the
        // node itself. It has no validation and accepts either value.
        [Description("The node has been reached by following a forward reference.")]
        get;

        set;
    }

    /// <summary>The display name of the node (this string is localized and intended to be human readable).</summary>
    [NotNull]
    string DisplayName
    {
        // This text is localized, so it can vary by locale and should not be used for matching
        // nodes.
        [Description("The display name of the node (this string is localized and intended to be human readable).")]
        get;

        // Null is accepted on input, while the getter never returns null. Other unacceptable
        // values raise ArgumentException.
        [param: CanBeNull]
        [Throws(typeof(ArgumentException))]
        set;
    }

    /// <summary>The class of the node.</summary>
    BriviNex.EasyOpc.UA.AddressSpace.UANodeClass NodeClass
    {
        // The setter below rejects values outside the UANodeClass enumeration.
        [Description("The class of the node.")]
        get;

        // An undefined enumeration value, such as an arbitrary integer from a COM client, raises
        // InvalidEnumArgumentException.
        [Throws(typeof(InvalidEnumArgumentException))]
        set;
    }

    /// <summary>Type Id of the reference that was used to reach the node.</summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    BriviNex.EasyOpc.UA.AddressSpace.UANodeId ReferenceTypeId
    {
        // This describes the reference that led to the node, so it depends on how the node was
        // reached.
        [Description("Type Id of the reference that was used to reach the node.")]
        get;
        // Null raises ArgumentNullException.
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    /// <summary>Type Id of the type of this node.</summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    UANodeId TypeDefinition
    {
        // This is the Id of the node's type, as opposed to ReferenceTypeId, which is the Id of the
        // reference used to reach it.
        [Description("Type Id of the type of this node.")]
        get;
        // Null raises ArgumentNullException.
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    /// <summary>Converts a UANodeElement to a node descriptor.</summary>
    [Description("Converts a UANodeElement to a node descriptor.")]
    [NotNull]
    UANodeDescriptor ToUANodeDescriptor();
}
