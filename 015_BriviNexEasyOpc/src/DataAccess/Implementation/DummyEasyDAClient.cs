using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{

#region Enumerations

#endregion


#region Interfaces

#endregion


#region Delegates

#endregion


#region Classes


/// <summary>
/// A "dummy" client class, for unsupported DA implementations.
/// All method calls generate exceptions.
/// </summary>
internal class DummyEasyDAClient : IEasyDAClient, IServiceProvider
{
    #region IServiceProvider Members

    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <param name="serviceType">
    /// An object that specifies the type of service object to get.
    /// </param>
    /// <returns>
    /// A service object of type <paramref name="serviceType"/>.
    /// -or-
    /// null if there is no service object of type <paramref name="serviceType"/>.
    /// </returns>
    [CanBeNull]
    public object? GetService([NotNull] Type serviceType)
    {
        // Returns null for every service type, so lookups for optional features such as dequeuing
        // or exception transforming find nothing on this client.
        return null;
    }

    #endregion

    #region IEasyDAClient Members

    /// <summary>
    /// Technologies that this server supports.
    /// The dummy client supports none.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This property can be used on the client side to
    /// short-circuit calls to unsupported operations, to avoid or reduce
    /// unnecessary server roundtrips.
    /// </para>
    /// </remarks>
    public OpcTechnologies SupportedTechnologies
    {
        // None lets callers skip every operation up front instead of catching
        // NotSupportedException from each call.
        get { return OpcTechnologies.None; }
    }

    /// <summary>
    /// The only member that neither throws nor returns a constant; it stores whatever value is set
    /// and nothing here reads it back.
    /// </summary>
    public int PullItemChangedQueueCapacity
    {
        get { return _pullItemChangedQueueCapacity; }
        set { _pullItemChangedQueueCapacity = value; }
    }

    /// <summary>
    /// Get the <see cref="EasyDAItemSubscriptionArguments"/> object used to create a subscription.
    /// </summary>
    /// <param name="handle">
    /// The item subscription handle.
    /// </param>
    /// <returns>
    /// The <see cref="EasyDAItemSubscriptionArguments"/> object used to create a subscription.
    /// </returns>
    /// <remarks>
    /// <para>
    ///   If the handle <paramref name="handle"/> is unknown to the <b>EasyDAClient</b> object,
    /// the exception <see cref="KeyNotFoundException"/> is thrown.
    /// </para>
    /// <para>
    /// Note that this functionality is only available when using the .NET client-side implementation.
    /// When a native or .NET service client is used, the exception <see cref="NotSupportedException"/> is thrown.
    /// To check if a handle is known to type <b>EasyDAClient</b>,
    /// use the method <see cref="IsKnownItemSubscriptionHandle"/>.
    /// </para>
    /// </remarks>
    public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
    {
        // Every operation below throws NotSupportedException regardless of arguments, including
        // null or empty arrays.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Whether an item subscription handle is known to the client object.
    /// </summary>
    /// <param name="handle">
    /// The item subscription handle.
    /// </param>
    /// <returns>
    /// <b>true</b> if the handle is known to the client object; <b>false</b> otherwise.
    /// </returns>
    /// <remarks>
    /// <para>
    /// You can use this method to find out whether it is possible to
    /// use the request method <see cref="GetItemSubscriptionArguments"/>
    /// with the specified handle.
    /// </para>
    /// <para>
    /// Note that this functionality is only available when using the .NET client-side implementation.
    /// When a native or .NET service client is used, the exception <see cref="NotSupportedException"/> is thrown.
    /// </para>
    /// </remarks>
    public bool IsKnownItemSubscriptionHandle(int handle)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Read multiple items from the OPC data source synchronously, with caching specification.
    /// </summary>
    /// <param name="argumentsArray">
    /// Arguments for the read, for each item.
    /// The parameter must not be <b>null</b> and all elements in the array must not be <b>null</b>.
    /// The number of elements in the array determines the number of return values and for loops in out parameters.
    /// </param>
    /// <returns>
    /// Array of results for each operation, in order.
    /// The array is always a new single-dimensional array, with zero-based indexing.
    /// The length of the array is the number of elements in the parameter <paramref name="argumentsArray"/>.
    /// If the parameter <paramref name="argumentsArray"/> is empty, an array with zero elements is returned.
    /// </returns>
    /// <remarks>
    /// <para>
    ///   In case the OPC client implementation and the server are in different address spaces
    /// (on different computers and/or in different processes), <b>ReadMultipleItems</b> minimizes the roundtrips
    /// needed to be made between these address spaces.
    /// It is recommended to use <b>ReadMultipleItems</b> (or <see cref="ISyncIOExtension.ReadMultiple{T}(string,IEnumerable{string})"/>,
    /// which uses <b>ReadMultipleItems</b> behind the scenes) to retrieve data from server, especially if many items are to be read.
    /// </para>
    /// <para>
    /// The method uses OPC-DA Synchronous I/O Read, passing device as data source.
    /// </para>
    /// </remarks>
    public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Retrieve properties of multiple items on the OPC server synchronously.
    /// </summary>
    /// <param name="argumentsArray">
    /// Arguments for the read, for each item.
    /// The parameter must not be <b>null</b> and all elements in the array must not be <b>null</b>.
    /// The number of elements in the array determines the number of return values and for loops in out parameters.
    /// </param>
    /// <returns>
    /// Array of results for each operation, in order.
    /// The array is always a new single-dimensional array, with zero-based indexing.
    /// The length of the array is the number of elements in the parameter <paramref name="argumentsArray"/>.
    /// If the parameter <paramref name="argumentsArray"/> is empty, an array with zero elements is returned.
    /// </returns>
    /// <remarks>
    /// <para>
    ///   In case the OPC client implementation and the server are in different address spaces
    /// (on different computers and/or in different processes), <b>GetMultiplePropertyValues</b> minimizes the roundtrips
    /// needed to be made between these address spaces.
    /// It is recommended to use <b>GetMultiplePropertyValues</b> (or <see cref="ISyncIOExtension.ReadMultipleProperties{T}(string,IEnumerable{string})"/>,
    /// which uses <b>GetMultiplePropertyValues</b> behind the scenes) to retrieve data from server, especially if many items are to be read.
    /// </para>
    /// <para>
    /// The method uses OPC-DA Synchronous I/O Read, passing device as data source.
    /// </para>
    /// </remarks>
    public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Write a value to multiple items on the OPC server synchronously, including VTQ (Value-Timestamp-Quality) support.
    /// </summary>
    /// <param name="argumentsArray">
    /// Arguments for the write, for each item.
    /// The parameter must not be <b>null</b> and all elements in the array must not be <b>null</b>.
    /// The number of elements in the array determines the number of return values and for loops in out parameters.
    /// </param>
    /// <returns>
    /// Array of results for each operation, in order.
    /// The array is always a new single-dimensional array, with zero-based indexing.
    /// The length of the array is the number of elements in the parameter <paramref name="argumentsArray"/>.
    /// If the parameter <paramref name="argumentsArray"/> is empty, an array with zero elements is returned.
    /// </returns>
    /// <remarks>
    /// <para>
    ///   In case the OPC client implementation and the server are in different address spaces
    /// (on different computers and/or in different processes), <b>WriteMultipleItems</b> minimizes the roundtrips
    /// needed to be made between these address spaces.
    /// It is recommended to use <b>WriteMultipleItems</b> (or <see cref="ISyncIOExtension.Write(string,IEnumerable{System.Collections.Generic.KeyValuePair{string,object}})" />,
    /// which uses <b>WriteMultipleItems</b> behind the scenes) to send data to server, especially if many items are to be written.
    /// </para>
    /// <para>
    /// The method uses OPC-DA Synchronous I/O Write, passing device as data source.
    /// </para>
    /// <para>The method is also known as "Write VTQ".</para>
    /// </remarks>
    public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Write values to multiple items on the OPC server synchronously.
    /// </summary>
    /// <param name="argumentsArray">
    /// Arguments for the write, for each item.
    /// The parameter must not be <b>null</b> and all elements in the array must not be <b>null</b>.
    /// The number of elements in the array determines the number of return values and for loops in out parameters.
    /// </param>
    /// <returns>
    /// Array of results for each operation, in order.
    /// The array is always a new single-dimensional array, with zero-based indexing.
    /// The length of the array is the number of elements in the parameter <paramref name="argumentsArray"/>.
    /// If the parameter <paramref name="argumentsArray"/> is empty, an array with zero elements is returned.
    /// </returns>
    /// <remarks>
    /// <para>
    ///   In case the OPC client implementation and the server are in different address spaces
    /// (on different computers and/or in different processes), <b>WriteMultipleItemValues</b> minimizes the roundtrips
    /// needed to be made between these address spaces.
    /// It is recommended to use <b>WriteMultipleItemValues</b> (or <see cref="ISyncIOExtension.Write(string,IEnumerable{System.Collections.Generic.KeyValuePair{string,object}})" />,
    /// which uses <b>WriteMultipleItemValues</b> behind the scenes) to send data to server, especially if many items are to be written.
    /// </para>
    /// <para>
    /// The method uses OPC-DA Synchronous I/O Write, passing device as data source.
    /// </para>
    /// </remarks>
    public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Browse servers as elements.
    /// </summary>
    /// <param name="location">
    /// The remote server host IP or DNS name (e.g. "Host00123")
    /// where the servers reside, or <b>null</b> for the local host.
    /// Alternatively, if the servers were discovered using the OPC Discovery service, the URI can be used.
    /// If the value is set to the string "DisplayBrowse",
    /// the <c>OpcEnumeration</c> dialog is displayed (ActiveX client only).
    /// It is recommended to use <see cref="LocationValueDomain.DisplayBrowse"/> for this purpose.
    /// Note that you cannot browse both local and remote servers at the same time.
    /// It is not possible to browse remote servers when the client uses native API
    /// or browse local servers when the client uses .NET API.
    /// </param>
    /// <param name="technologies">
    /// Technologies to include. This allows to reject technologies that are not important
    /// for the current purpose, in order to minimize unnecessary traffic.
    /// </param>
    /// <returns>
    /// Collection of server elements.
    /// </returns>
    public ServerElementCollection BrowseServers(
        [ValueDomain(typeof(LocationValueDomain))] string location,
        OpcTechnologies technologies)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Browse the address space of the server.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Server descriptor containing the connection information for the server.
    /// </param>
    /// <param name="parentNodeDescriptor">
    /// Descriptor identifying node that is the parent of the node(s) to be browsed.
    /// </param>
    /// <param name="browseParameters">
    /// Parameters controlling descent behavior and element filtering when browsing.
    /// </param>
    /// <returns>
    /// Collection of node elements.
    /// </returns>
    /// <remarks>
    /// <para>
    /// Descent behavior and element filtering is controlled by parameters that can be specified in the <c>browseParameters</c> object.
    /// If the object is <b>null</b>, then defaults are used when browsing.
    /// </para>
    /// <para>
    /// If the value of the parameter <c>nodeDescriptor.ItemId</c> is
    /// either an empty string or null, the root of the server address space is browsed.
    /// </para>
    /// </remarks>
    public DANodeElementCollection BrowseNodes(
        ServerDescriptor serverDescriptor,
        DANodeDescriptor parentNodeDescriptor,
        DABrowseParameters browseParameters)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Get access path strings for an item.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Server descriptor containing the connection information for the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// Descriptor identifying node.
    /// </param>
    /// <returns>
    /// Array of strings containing the access paths, or an empty array if there are no access paths available.
    /// </returns>
    public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Browse all properties valid for an item.
    /// </summary>
    /// <param name="serverDescriptor">
    /// Server descriptor containing the connection information for the server.
    /// </param>
    /// <param name="nodeDescriptor">
    /// Descriptor identifying node.
    /// </param>
    /// <returns>
    /// Collection of property elements
    /// containing the properties available for the item,
    /// or an empty array if there are no properties available.
    /// </returns>
    public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Subscribe multiple items for change notification (including data access properties).
    /// </summary>
    /// <param name="itemSubscriptionArgumentsArray">
    /// Arguments for the subscription, for each item.
    /// The parameter must not be <b>null</b> and all elements in the array must not be <b>null</b>.
    /// The number of elements in the array determines the number of return values and for loops in out parameters.
    /// </param>
    /// <returns>
    /// An array of unique integer handles identifying the subscriptions for later referencing.
    /// The array is always a new single-dimensional array, with zero-based indexing.
    /// The length of the array is the number of elements in the parameter <b>ItemDescriptors</b>.
    /// If the parameter <b>ItemDescriptors</b> is empty, an array with zero elements is returned.
    /// </returns>
    /// <remarks>
    /// <para>
    /// For the method to succeed, each subscription request must specify
    /// either arguments for data access items (<c>itemSubscriptionArgumentsArray[i].Arguments.ItemDescriptor</c>)
    /// (for normal use), or arguments for properties (<c>itemSubscriptionArgumentsArray[i].Arguments.PropertyDescriptor</c>)
    /// to subscribe to a property without creating an item.
    /// </para>
    /// <para>
    /// To get item change events, the application must declare
    /// that the event <see cref="IEasyDAClient.ItemChanged" /> is handled (or that a callback is specified in
    /// <see cref="EasyDAItemSubscriptionArguments"/>),
    /// and the application must regularly call the method <b>PullMultipleItemChanges</b>, typically in a loop.
    /// </para>
    /// <para>In OPC terminology, <b>ItemSubscribe</b> corresponds to adding an item to the Active State (of the group).</para>
    /// </remarks>
    public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Change subscriptions of multiple items for change notification.
    /// </summary>
    /// <param name="argumentsArray">
    /// Arguments for the change, for each group of items.
    /// The parameter must not be <b>null</b> and all elements in the array must not be <b>null</b>.
    /// Each <see cref="DAHandleGroupArguments"/> object element contains an array of items.
    /// No particular ordering of item properties between multiple items is required.
    /// </param>
    /// <remarks>
    /// <para>
    /// Each list <see cref="DAHandleGroupArguments.Handles"/> specifies item IDs of those items that are already in the
    /// active state, i.e. they were already activated by the method <see cref="SubscribeMultipleItems"/>.
    /// Note that all of the requested item subscriptions must be on the same group.
    /// </para>
    /// <para>In OPC terminology, <b>ItemMgt.SetItemsActive</b> corresponds to setting the Active State (of the group).</para>
    /// </remarks>
    public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Unsubscribe multiple items from change notification.
    /// </summary>
    /// <param name="handlesToUnsubscribe">
    /// List of item subscription handles to unsubscribe.
    /// </param>
    /// <remarks>
    /// <para>
    /// Note that all of the items to unsubscribe must be on the same group.
    /// </para>
    /// <para>In OPC terminology, <b>ItemUnsubscribe</b> corresponds to removing an item from the Active State (of the group).</para>
    /// </remarks>
    public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Unsubscribe all items for change notification.
    /// </summary>
    public void UnsubscribeAllItems()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Retrieve multiple change notifications stored in the internal queue.
    /// Optional timeout.
    /// </summary>
    /// <param name="maximumCount">
    /// Maximum number of items to return.
    /// Use <b>int.MaxValue</b> to get all items. If zero is returned, no items are returned.
    /// </param>
    /// <param name="millisecondsTimeout">
    ///   The amount of time to wait in case the queue is empty (has no items to return) at the beginning when the method is called.
    /// If <see cref="Timeout.DelayForever"/> (-1) is specified, the method waits indefinitely.
    /// If 0 is given, the method returns immediately.
    /// All other values represent time in milliseconds.
    /// </param>
    /// <returns>
    /// Array (single-dimensional) of <see cref="EasyDAItemChangedEventArgs"/> objects.
    /// </returns>
    public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
    {
        // Throws even with a zero timeout or zero count, so a pull loop placed over this client
        // fails on its first call.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Occurs when the value changes for <b>DAClient</b> component or material derived from the
    /// <b>OpcDaClient</b> ActiveX class.
    /// </summary>
    /// <param name="sender">
    /// The sender of the event.
    /// </param>
    /// <param name="e">
    /// An <see cref="EasyDAItemChangedEventArgs" /> object that contains the event data.
    /// </param>
    /// <remarks>
    /// <para>
    ///   The items that are monitored are specified using the methods <see cref="SubscribeMultipleItems"/> and
    ///   <see cref="UnsubscribeMultipleItems"/>.
    /// </para>
    /// </remarks>
    [field: NonSerialized]
    public event EasyDAItemChangedEventHandler ItemChanged;

    /// <summary>
    /// Occurs when a failure in the eventing infrastructure occurs (such a Component Services connection breakup).
    /// </summary>
    /// <remarks>
    /// <para>
    /// Typically, the application should record this event into an operator log,
    /// as this could occure also when there is no <see cref="IEasyDAClient.ItemChanged"/> event handler declared,
    /// and the event <see cref="IEasyDAClient.ItemChanged"/> would not be triggered at all.
    /// </para>
    /// </remarks>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    #endregion

    #region Private Fields

    /// <summary>
    /// Backs PullItemChangedQueueCapacity only; it has no effect because no queue exists here.
    /// </summary>
    private int _pullItemChangedQueueCapacity;

    #endregion
}

#endregion
}
