/*
 * Declares the COM contract through which clients read and write per-server parameters of the OPC
 * Alarms&Events client. These cover reconnect and retrial delays, the status check period, queue
 * sizes, the browse chunk size and the COM instantiation settings. The interface is IUnknown-based
 * with a fixed GUID. Its GUID, member order and signatures therefore form the binary layout that
 * COM callers bind to, and changing any of them breaks clients already compiled against it.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.EasyOpc.Engine.ComTypes;

// ReSharper disable InheritdocConsiderUsage

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{

#region Enums

// None
#endregion

#region Interfaces

[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
[Guid("82B958B9-55EA-4843-BBC2-3F3362AF377C")]
[InterfaceKind(ComInterfaceKind.ForOle)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_EasyClientParameters))]
public interface
    _EasyAEClientParameters
{
    /// <summary>
    /// The members of object are declared again here because a COM interface carries no base
    /// members. Without them, COM clients could not call ToString, Equals, GetHashCode or GetType
    /// through this interface.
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
    /// DispId 0 makes this the default member for COM callers. The attribute ties it to
    /// object.ToString, so it yields the same text as ToString.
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
    /// The annotations let a caller assign null, while reads are promised to return a non-null
    /// string.
    /// </summary>
    [NotNull]
    string StandardName
    {
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        get;
        [CanBeNull]
        set;
    }

    int ClientReconnectDelay
    {
        [Description("Client reconnect delay. Number of milliseconds.")]
        get;
        set;
    }

    [NotNull]
    ComInstantiationParameters ComInstantiationParameters
    {
        [Description("Contains parameters that influence instantiation of OPC servers.")]
        get;
        set;
    }

    int ServerFailedReconnectDelay
    {
        [Description("Server failed reconnect delay. Number of milliseconds.")]
        get;
        set;
    }

    int ServerShutdownReconnectDelay
    {
        [Description("Server shutdown reconnect delay. Number of milliseconds.")]
        get;
        set;
    }

    int ServerStatusCheckPeriod
    {
        [Description("Server status check period. Number of milliseconds.")]
        get;
        set;
    }

    /// <summary>
    /// The configuration is typed only as object, so the compiler does not check its kind. Both the
    /// argument and the result are annotated as non-null.
    /// </summary>
    [Description("Determines the effective COM instantiation parameters.")]
    [NotNull]
    ComInstantiationParameters GetEffectiveComInstantiationParameters([NotNull] object comConfiguration);

    int RequestQueueSize
    {
        [Description("The maximum number of requests in a global queue.")]
        get;
        set;
    }

    int LinkCallbackQueueSize
    {
        [Description("Size of the internal queue that holds callback data from the OPC server.")]
        get;
        set;
    }

    int ResponseQueueSize
    {
        [Description("The maximum number of responses in a global queue.")]
        get;
        set;
    }

    /// <summary>
    /// Larger chunks mean fewer calls per browse. For example, 1000 nodes with a chunk of 100 need
    /// 10 calls, and with a chunk of 250 they need 4.
    /// </summary>
    int BrowseNodesChunk
    {
        [Description("Number of nodes requested in one call when browsing for OPC areas or sources.")]
        get;
        set;
    }

    int LinkRetrialPeriod
    {
        [Description("Link retrial period. Number of milliseconds.")]
        get;
        set;
    }
}
#endregion

}
