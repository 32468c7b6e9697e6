namespace BriviNex.EasyOpc.UA.Internal
{

#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

#pragma warning restore 1591

#endregion

/// <summary>
/// An implementation that does not support any action.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[ComVisible(false)]
public sealed partial class UnsupportedEasyUAClient :
    IEasyUAClient, IServiceProvider
{
    /// <summary>
    /// Passed as the error code of every UAException this class throws, so callers can tell a
    /// rejected operation from a server-reported failure only by this value and the inner
    /// NotSupportedException.
    /// </summary>
    private const int ErrorCode = -1;
    /// <summary>
    /// Handed to the handle manager as its offset, so handles it gives out start from this value
    /// and not from zero.
    /// </summary>
    private const int HandleOffset = -524285296;

    /// <summary>
    /// Holds monitored item arguments by handle even though nothing here subscribes, so unsubscribe
    /// and the dictionary snapshot behave like a real client's and stay empty.
    /// </summary>
    [NotNull]
    private readonly HandleManager<EasyUAMonitoredItemArguments> _handleManager = new
        HandleManager<EasyUAMonitoredItemArguments>(HandleOffset);
    /// <summary>
    /// Private lock object that guards every access to the handle manager; no outside code can take
    /// it.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new
        object();

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Both fields are readonly and set by their initializers, so these invariants hold from
        // construction on.
        Contract.Invariant(_handleManager != null);
        Contract.Invariant(_serialize != null);
    }

    /// <summary></summary>
    [CanBeNull]
    object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        // A null service type is rejected here and not compared to the interface type below.
        NoContract.RequiresNotNull(serviceType, nameof(serviceType));

        // Only the client interface is served; any other service type gives null, because this
        // class has no base to ask.
        return (serviceType == typeof(IEasyUAClient)) ? this : null;
    }

    /// <summary></summary>
    public UAApplicationElementCollection DiscoverApplications(UADiscoveryQuery discoveryQuery)
    {
        // Discovery is always rejected with a UAException wrapping a NotSupportedException,
        // whatever query is passed, null included.
        throw CreateUAException();
    }

    /// <summary></summary>
    public UANodeElementCollection BrowseNodes(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor,
        UABrowseParameters browseParameters)
    {
        // Browsing is always rejected the same way, so callers that already handle UAException
        // from a real client need no extra case.
        throw CreateUAException();
    }

    /// <summary></summary>
    public void UnsubscribeAllMonitoredItems()
    {
        // Taken under the same lock as the snapshot below, so a snapshot never sees the handles
        // half freed.
        lock (_serialize)
        {
            _handleManager.FreeAllHandles();
        }
    }

    /// <summary></summary>
    public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
    {
        // A new dictionary is built on every call, so the caller owns it and later frees do not
        // change it.
        var dictionary = new EasyUAMonitoredItemArgumentsDictionary();
        lock (_serialize)
        {
            // Copied entry by entry under the lock, since the manager's own dictionary is not
            // handed out.
            foreach (KeyValuePair<int, EasyUAMonitoredItemArguments> pair in _handleManager.GetObjectDictionary())
            {
                dictionary.Add(pair.Key, pair.Value);
            }
        }
        return dictionary;
    }

#pragma warning disable 67

    /// <summary>
    /// Raised for a change of monitored item result (probably status).
    /// </summary>
    [field: NonSerialized]
    public event EasyUAMonitoredItemChangedEventHandler MonitoredItemChanged;

    /// <summary>
    /// Raised for every significant data change in a subscribed OPC monitored item.
    /// </summary>
    [field: NonSerialized]
    public event EasyUADataChangeNotificationEventHandler DataChangeNotification;

    /// <summary>
    /// Raised for every event generated by a subscribed OPC monitored item.
    /// </summary>
    [field: NonSerialized]
    public event EasyUAEventNotificationEventHandler EventNotification;

    /// <summary>
    /// Raised for a change in the condition of an OPC server.
    /// </summary>
    [field: NonSerialized]
    public event EasyUAServerConditionChangedEventHandler ServerConditionChanged;

#pragma warning restore 67

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout)
    {
        // Pull methods throw NotSupportedException directly, not the UAException used by discovery
        // and browsing.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Builds a new exception on every call, so no thrown instance or its stack trace is shared
    /// between callers.
    /// </summary>
    [NotNull]
    private static UAException CreateUAException()
    {
        ContractUtils.EnsuresNotNullResult<Exception>();

        // The outer message says the operation is not implemented; the inner exception carries the
        // not-supported message.
        return new UAException(Resource1.EasyUAClientBase_NotImplementedMessage, ErrorCode, CreateInnerException());
    }

    [NotNull]
    private static Exception CreateInnerException()
    {
        ContractUtils.EnsuresNotNullResult<Exception>();

        return new NotSupportedException(Resource1.EasyUAClientBase_NotSupportedMessage);
    }
}
}
