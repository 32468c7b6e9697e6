/*
 * Declares the COM-visible, IUnknown-based interface for the arguments of an OPC-DA item
 * subscription. These are the server descriptor, the item descriptor and the OPC group parameters,
 * plus caller State and cloning. Object's members are listed again so COM clients can call them
 * through this interface. COM clients bind to IUnknown-based members by vtable slot in declaration
 * order, and the Guid identifies the interface, so neither the member order nor the Guid may
 * change without breaking existing clients.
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
#region Interface _EasyDAItemSubscriptionArguments

/// <summary>
/// Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method,
/// as arguments to subscription operation.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method, as arguments to subscription operation.")]
[Guid("9745195E-AA4E-4810-9025-2105D6F45DCA")]
[InterfaceKind(ComInterfaceKind.PublicInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_DAItemGroupArguments))]
public interface _EasyDAItemSubscriptionArguments
{
    /// <summary>
    /// Object's members are declared here so COM clients can call them through this interface. The
    /// implementing class satisfies them with the methods it already has.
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
    /// DispId(0) makes DisplayString the default member in COM type information. The attribute ties
    /// it to Object.ToString.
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

    /// <summary>
    /// The State getter and setter, and the SetState method, give COM callers a place to attach
    /// their own object to the subscription arguments.
    /// </summary>
    [CanBeNull]
    object State
    {
        [Description("An arbitrary object associated with the Handle.")]
        get;
        set;
    }

    /// <summary>
    /// This returns the OperationArguments type, while Clone returns object.
    /// </summary>
    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    [NotNull]
    OperationArguments MemberwiseClone();

    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    /// <summary>
    /// The server and item descriptors identify what is subscribed. Both are NotNull and list null
    /// as invalid, paired with ArgumentNullException.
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
    /// GroupParameters is also NotNull and rejects null. It travels with each subscription's
    /// arguments, not with the client, so different subscriptions can carry different group
    /// parameters.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    DAGroupParameters GroupParameters
    {
        [Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
        get;
        set;
    }
}

#endregion

};
