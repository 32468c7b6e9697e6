/*
 * Declares the COM-visible, IUnknown-based interface for an object that carries what an OPC-DA
 * item read needs: the server descriptor, the item descriptor and the read parameters.
 * System.Object's members and the general argument members are listed again so a COM client can
 * call everything through this one interface. COM clients bind by vtable position in declaration
 * order, and the Guid identifies the interface. Inserting, removing or reordering members, or
 * changing the Guid, breaks COM clients built against the current layout.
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
#region Interface _DAReadItemArguments

/// <summary>
/// Holds information necessary to read an OPC item, such OPC server and item descriptor, and read parameters.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Holds information necessary to read an OPC item, such OPC server and item descriptor, and read parameters.")]
[Guid("F1406104-BED0-4D5B-9A42-BFBBD3587C67")]
[InterfaceKind(ComInterfaceKind.PublicInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_DAItemArguments))]
public interface _DAReadItemArguments
{
    /// <summary>
    /// These Object members are listed so they become callable through COM. An implementing class
    /// meets them with the ToString, Equals, GetHashCode and GetType it already has.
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
    /// DispId(0) makes DisplayString the default member in COM type information. The
    /// ImplementedThrough attribute names Object.ToString as its source.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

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

    /// <summary>
    /// Unlike Clone, which returns object, this returns the OperationArguments type.
    /// </summary>
    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    [NotNull]
    OperationArguments MemberwiseClone();

    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    /// <summary>
    /// ServerDescriptor, ItemDescriptor and ReadParameters are all NotNull and list null as
    /// invalid, with ArgumentNullException as the paired exception. Replace a value with another
    /// instance rather than setting it to null.
    /// </summary>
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
    DAItemDescriptor ItemDescriptor
    {
        [Description("Gets or sets the OPC item descriptor that is an argument to the operation.")]
        get;
        set;
    }

    /// <summary>
    /// ReadParameters belongs to the read arguments themselves, so two reads of the same item can
    /// carry different read parameters.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    DAReadParameters ReadParameters
    {
        [Description("Contains parameters for OPC read operations, such as the data source or value age.")]
        get;
        set;
    }
}

#endregion

};
