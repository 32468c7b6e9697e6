/*
 * Declares the COM-visible interface through which COM clients use an object holding an OPC server
 * descriptor, an OPC-DA node descriptor and an OPC-DA property descriptor as the arguments to an
 * operation. The interface is IUnknown-based. It puts System.Object's members, the general
 * argument members (state, cloning, display string) and the three descriptor properties into one
 * interface, so a COM client reaches all of them through it. COM clients bind to an IUnknown-based
 * interface by vtable slot in declaration order, and the Guid is the interface's identity.
 * Reordering members or changing the Guid therefore breaks clients already built against it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
#region Interface _DAPropertyArguments

/// <summary>
/// Holds an OPC server, OPC node and OPC property descriptors, as arguments to some operation.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Holds an OPC server, OPC node and OPC property descriptors, as arguments to some operation.")]
[Guid("AA0109CF-2A43-43E5-81DB-D0442B0B186E")]
[InterfaceKind(ComInterfaceKind.PublicInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_OperationArguments))]
public interface _DAPropertyArguments
{
    /// <summary>
    /// ToString, Equals, GetHashCode and GetType are declared again because a COM client sees no
    /// System.Object members through an interface unless the interface lists them. The implementing
    /// class meets these declarations with the methods it already has.
    /// </summary>
    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId(0) marks DisplayString as the default (value) member in the exported type
    /// information. The attribute names Object.ToString as the method that supplies its text.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Clone returns a plain object, while MemberwiseClone below is typed as OperationArguments, so
    /// a COM caller that needs the typed copy calls the latter.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    [CanBeNull]
    object State
    {
        [Description("An arbitrary object associated with the Handle.")]
        get;
        set;
    }

    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    [NotNull]
    OperationArguments MemberwiseClone();

    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    /// <summary>
    /// The node, server and property descriptors are all declared NotNull and tagged with null as
    /// an invalid value paired with ArgumentNullException. Assign a real descriptor; do not assign
    /// null to clear one.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    DANodeDescriptor NodeDescriptor
    {
        [Description("Gets or sets the OPC node descriptor that is an argument to the operation.")]
        get;
        set;
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    ServerDescriptor ServerDescriptor
    {
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        get;
        set;
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    DAPropertyDescriptor PropertyDescriptor
    {
        [Description("Gets or sets the OPC property descriptor that is an argument to the operation.")]
        get;
        set;
    }
}

#endregion

};
