/*
 * Declares the COM contract for the arguments of an Alarms&Events browse. It lists the same
 * members as the node-argument interface, namely the server descriptor, the node descriptor and
 * the caller state. It adds browse parameters that choose which nodes are returned. Clone gives an
 * untyped copy, and MemberwiseClone gives a shallow, typed copy. The GUID and member order form
 * the layout that COM callers bind to.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

// ReSharper disable InheritdocConsiderUsage

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{

#region Enums

// None
#endregion

#region Interfaces

[CLSCompliant(false)]
[ComVisible(true)]
[Description("Holds arguments needed to browse OPC A&E server nodes.")]
[Guid("3EBA0F70-721A-492F-81E2-9CBC7262A756")]
[InterfaceKind(ComInterfaceKind.ForOle)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_AENodeArguments))]
public interface
    _AEBrowseArguments
{
    /// <summary>
    /// The members of object are declared again because a COM interface carries no base members.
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
    /// State holds any object the caller chooses, and null is allowed.
    /// </summary>
    [CanBeNull]
    object State
    {
        [Description("An arbitrary object associated with the Handle.")]
        get;
        set;
    }

    /// <summary>
    /// Unlike Clone, this returns an OperationArguments instance. Being memberwise, the copy refers
    /// to the same descriptor and parameter objects as the source.
    /// </summary>
    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    [NotNull]
    OperationArguments MemberwiseClone();

    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    /// <summary>
    /// Assigning null is declared to raise ArgumentNullException, and the same applies to
    /// NodeDescriptor below.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    ServerDescriptor ServerDescriptor
    {
        [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-A&E Server.")]
        get;
        set;
    }

    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    AENodeDescriptor NodeDescriptor
    {
        [Description("A descriptor of a node in a server's address space.")]
        get;
        set;
    }

    /// <summary>
    /// This property is annotated non-null, like the descriptors.
    /// </summary>
    [NotNull]
    AEBrowseParameters BrowseParameters
    {
        [Description("Specifies which nodes will be returned.")]
        get;
        set;
    }
}
#endregion

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
