using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{

/// <summary>
/// Represents a client-side, <b>smart</b> session to an OPC UA endpoint.
/// </summary>
/// <remarks>
/// <para>
/// Objects of this class are usually managed internally by an instance of the <see cref="UASmartClientEngine"/> class.
/// </para>
/// </remarks>
/// <seealso cref="UASmartClientEngine.GetClientSession"/>
/// <seealso cref="UASmartClientEngine.ReleaseClientSession"/>
class UASmartClientSession : UAEnhancedClientSession
{

    /// <summary>
    /// Gets or sets the client monitored item parameters.
    /// </summary>
    /// <value>
    /// The client monitored item parameters.
    /// </value>
    /// <remarks>
    /// <para>
    /// All the properties in the <see cref="UAClientMonitoredItemParameters"/> class are required,
    /// i.e. they may not be <c>null</c> or any other <c>Nothing</c> substitute.
    /// 
    /// Properties on this object may be modified, to the extent allowed by their
    /// <see cref="UAClientMonitoredItemParameters.IsReadOnly"/> properties.
    /// Alternatively, the entire object may be replaced, by setting a new object to the property value.
    /// </para>
    /// </remarks>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAClientMonitoredItemParameters ClientMonitoredItemParameters
    {
        [Pure]
        get {  return _clientMonitoredItemParameters;  }
        set {  _clientMonitoredItemParameters = Check.PassThroughNonNull(value, "value");  }
    }

    /// <summary>
    /// Gets or sets the client subscription parameters.
    /// </summary>
    /// <value>
    /// The client subscription parameters.
    /// </value>
    /// <remarks>
    /// <para>
    /// All the properties in the <see cref="UAClientSubscriptionParameters"/> class are required,
    /// i.e. they may not be <c>null</c> or any other <c>Nothing</c> substitute.
    /// 
    /// Properties on this object may be modified, to the extent allowed by their
    /// <see cref="UAClientSubscriptionParameters.IsReadOnly"/> properties.
    /// Alternatively, the entire object may be replaced, by setting a new object to the property value.
    /// </para>
    /// </remarks>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAClientSubscriptionParameters ClientSubscriptionParameters
    {
        [Pure]
        get {  return _clientSubscriptionParameters;  }
        set {  _clientSubscriptionParameters = Check.PassThroughNonNull(value, "value");  }
    }

    /// <summary>
    /// Gets the OPC UA client engine with which this <see cref="UAEnhancedClientSession"/> is associated.
    /// </summary>
    /// <value>
    /// The OPC UA client engine with which this <see cref="UAEnhancedClientSession"/> is associated.
    /// This property returns a <c>null</c> (<c>Nothing</c> in Visual Basic) reference if the object
    /// is not currently associated with any client engine.
    /// </value>
    /// <seealso cref="Engine"/>
    [CanBeNull]
    public UASmartClientEngine SmartClientEngine
    {
        [Pure]
        get { return smartClientEngine; }
        private set { smartClientEngine = value; }
    }

    /// <summary>
    /// Gets the smart OPC UA client session key.
    /// </summary>
    /// <value>
    /// The session key.
    /// </value>
    /// <remarks>
    /// <para>
    /// The client session key uniquely identifies the instance of the
    /// <see cref="UASmartClientSession"/> class within
    /// the smart OPC UA client engine (see <see cref="SmartClientEngine"/>).
    /// </para>
    /// </remarks>
    /// <seealso cref="UASmartClientEngine.GetClientSession"/>
    /// <seealso cref="UASmartClientEngine.ReleaseClientSession"/>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UASmartClientSessionKey SmartClientSessionKey
    {
        [Pure]
        get { return smartClientSessionKey; }
    }

    /// <summary>
    /// Gets the session parameters.
    /// </summary>
    /// <value>
    /// The session parameters.
    /// </value>
    /// <remarks>
    /// <para>
    /// Properties on this object may be modified, to the extent allowed by their
    /// <see cref="UASmartClientSessionParameters.IsReadOnly"/> properties.
    /// </para>
    /// </remarks>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UASmartClientSessionParameters SmartSessionParameters
    {
        [Pure]
        get { return (UASmartClientSessionParameters)ClientSessionParameters; }
    }

    /// <summary>
    /// Browses nodes.
    /// </summary>
    /// <param name="browseEntryArray">An array of browse entries, each representing a set of information about a querying request.</param>
    /// <param name="exceptionArray">An array to be filled with exception information, element by element. An element contains a non-<c>null</c> exception if the operation on the <b>same</b> element in the request array has failed.</param>
    /// <param name="nodeElementCollectionArray">An array to be filled with the resulting node element collections, element by element. An element contains a non-<c>null</c> reference to a node element collection if the operation on the <b>same</b> element in the request array has succeeded, <c>null</c> otherwise.</param>
    /// <param name="warningsArray">An array to be filled with warning information (<see cref="System.Exception"/> objects), element by element. An element is non-<c>null</c> and contains a list of warnings if at least one warning has occurred during processing of the <b>same</b> element in the request array.</param>
    /// <exception cref="System.ArgumentNullException">
    /// when <paramref name="browseEntryArray"/> is <c>null</c>.
    /// </exception>
    /// <remarks>
    /// <para>
    /// Browses the tree of nodes that starts at specified nodes in a remote OPC UA server.
    /// The request specified in the <paramref name="browseEntryArray"/> parameter is notionally converted
    /// to a (network) service request, and is sent to the underlying OPC UA session, which usually means it is sent over the network.
    /// </para>
    /// <para>
    /// Full error handling (return code checking) is provided for both the result of the service request (exceptionArray elements)
    /// as well as for each individual operation result (errors+warnings in nodeElementCollectionArray elements).
    /// </para>
    /// </remarks>
    /// <seealso cref="BrowseNode"/>
    /// <seealso cref="BrowseChildrenAndClose"/>
    public override void BrowseNodes(UABrowseEntry[] browseEntryArray, out Exception[] exceptionArray,
        out UANodeElementCollection[] nodeElementCollectionArray, out List<Exception>[] warningsArray)
    {
        // While a logon failure from an identity change is being imputed, no request reaches the
        // server; every element fails with that same exception instead.
        if (imputedConnectException != null)
        {
            // Result arrays match the request length so callers can index them element by element;
            // node collections stay null and each warnings list is empty but not null.
            var count = browseEntryArray.Length;

            exceptionArray = new Exception[count];
            nodeElementCollectionArray = new UANodeElementCollection[count];
            warningsArray = new List<Exception>[count];
            for (var index = 0; index < count; index++)
            {
                exceptionArray[index] = imputedConnectException;
                warningsArray[index] = new List<Exception>();
            }

            return;
        }

        base.BrowseNodes(browseEntryArray, out exceptionArray, out nodeElementCollectionArray, out warningsArray);
    }

    /// <summary>
    /// Calls methods.
    /// </summary>
    /// <param name="callEntryArray">An array of objects, each representing a set of information about a data reading request.</param>
    /// <param name="exceptionArray">An array to be filled with exception information, element by element. An element contains a non-<c>null</c> exception if the operation on the <b>same</b> element in the request array has failed.</param>
    /// <param name="valueArrayArray">An array to be filled with the resulting value array objects, element by element. An element contains a non-<c>null</c> value if the operation on the <b>same</b> element in the request array has succeeded, <c>null</c> otherwise.</param>
    /// <param name="warningsArray">An array to be filled with warning information (<see cref="System.Exception"/> objects), element by element. An element is non-<c>null</c> and contains a list of warnings if at least one warning has occurred during processing of the <b>same</b> element in the request array.</param>
    /// <remarks>
    /// <para>
    /// Calls (/invokes) on methods. The request specified in the <paramref name="callEntryArray"/>
    /// parameter is notionally converted to a (network) service request, and is sent to the underlying OPC UA session,
    /// which usually means it is sent over the network.
    /// </para>
    /// <para>
    /// Full error handling (return code checking) is provided for both the result of the service request,
    /// (exceptionArray elements), as well as for each individual operation result
    /// (errors+warnings in dataValueArray elements).
    /// </para>
    /// </remarks>
    /// <seealso cref="CallMethod"/>
    public override void CallMethods(UACallEntry[] callEntryArray, out Exception[] exceptionArray, out object[][] valueArrayArray, out List<Exception>[] warningsArray)
    {
        // Same short-circuit as in browsing: every call fails with the imputed exception and no
        // request is sent.
        if (imputedConnectException != null)
        {
            var count = callEntryArray.Length;

            exceptionArray = new Exception[count];
            for (var index = 0; index < count; index++)
            {
                exceptionArray[index] = imputedConnectException;
            }

            // Value arrays stay null for every element, as for any failed call.
            valueArrayArray = new object[count][];
            warningsArray = new List<Exception>[count];
            for (var index = 0; index < count; index++)
            {
                warningsArray[index] = new List<Exception>();
            }

            return;
        }

        base.CallMethods(callEntryArray, out exceptionArray, out valueArrayArray, out warningsArray);
    }

    /// <summary>
    /// Reads attributes.
    /// </summary>
    /// <param name="readEntryArray">An array of objects, each representing a set of information about a data reading request.</param>
    /// <param name="maximumAge">The maximum age of data to be read, in milliseconds.</param>
    /// <param name="sdkTimestampsToReturn">The code of timestamps to be returned.</param>
    /// <param name="exceptionArray">An array to be filled with exception information, element by element. An element contains a non-<c>null</c> exception if the operation on the <b>same</b> element in the request array has failed.</param>
    /// <param name="attributeDataArray">An array to be filled with the resulting attribute data objects, element by element. An element contains a non-<c>null</c> reference to an attribute data object if the operation on the <b>same</b> element in the request array has succeeded, <c>null</c> otherwise.</param>
    /// <param name="warningsArray">An array to be filled with warning information (<see cref="System.Exception"/> objects), element by element. An element is non-<c>null</c> and contains a list of warnings if at least one warning has occurred during processing of the <b>same</b> element in the request array.</param>
    /// <remarks>
    /// <para>
    /// Reads attributes of nodes from a remote OPC UA server.
    /// The request specified in the <paramref name="readEntryArray"/> parameter is notionally converted
    /// to a (network) service request, and is sent to the underlying OPC UA session, which usually means it is sent over the network,
    /// unless the engine's cache is used to satisfy the request.
    /// </para>
    /// <para>
    /// Full error handling (return code checking) is provided for both the result of the service request (exceptionArray elements)
    /// as well as for each individual operation result (errors+warnings in attributeDataArray elements).
    /// </para>
    /// </remarks>
    /// <seealso cref="ReadAttribute"/>
    public override void ReadAttributes(UAReadEntry[] readEntryArray, double maximumAge, Opc.Ua.TimestampsToReturn sdkTimestampsToReturn,
        out Exception[] exceptionArray, out UAAttributeData[] attributeDataArray, out List<Exception>[] warningsArray)
    {
        // Same short-circuit as in browsing; attribute data stays null for every element.
        if (imputedConnectException != null)
        {
            var count = readEntryArray.Length;

            exceptionArray = new Exception[count];
            attributeDataArray = new UAAttributeData[count];
            warningsArray = new List<Exception>[count];
            for (var index = 0; index < count; index++)
            {
                exceptionArray[index] = imputedConnectException;
                warningsArray[index] = new List<Exception>();
            }

            return;
        }

        base.ReadAttributes(readEntryArray, maximumAge, sdkTimestampsToReturn, out exceptionArray, out attributeDataArray, out warningsArray);
    }

    [NotNull]
    public UASmartClientSubscription RequestSmartSubscription([NotNull] UASubscriptionParameters subscriptionParameters, [CanBeNull] object subscriptionIsolator)
    {
        // The parameters are copied into the key, so a caller changing its own object later cannot
        // change a key already held in the dictionary.
        var subscriptionKey = new UASmartSubscriptionKey(new UASubscriptionParameters(subscriptionParameters!), subscriptionIsolator);
        // A key maps to a list because one subscription can hold only so many monitored items;
        // further requests with the same key spill into extra subscriptions.
        if (!smartSubscriptionListDictionary.TryGetValue(subscriptionKey, out var subscriptionList))
        {
            subscriptionList = new List<UASmartClientSubscription>();
            smartSubscriptionListDictionary.Add(subscriptionKey, subscriptionList);
        }
        var maximumMonitoredItemsPerSubscription = GetMaximumMonitoredItemsPerSubscription();
        // The first subscription below the per-subscription item limit is reused, so sharing
        // depends on list order.
        var result = subscriptionList.FirstOrDefault(subscription => subscription.MonitoredItemCount < maximumMonitoredItemsPerSubscription);
        // A subscription is created only when none with this key has room, and it is added to the
        // session before it goes into the list.
        if (result is null)
        {
            result = CreateSmartSubscription(subscriptionKey);
            AddSubscription(result);
            subscriptionList.Add(result);
        }
        // Every successful request must be matched by exactly one ReleaseSmartSubscription call,
        // or the subscription is never disposed.
        result.UsageCount++;
        return result;
    }

    public void ReleaseSmartSubscription([NotNull] UASmartClientSubscription smartClientSubscription)
    {
        // Releases are counted down; the subscription is torn down only when the last user
        // releases it.
        smartClientSubscription.UsageCount--;
        if (smartClientSubscription.UsageCount == 0)
        {
            var subscriptions = smartSubscriptionListDictionary[smartClientSubscription.SmartSubscriptionKey];
            subscriptions.RemoveReference(smartClientSubscription);
            // An empty list is removed with its key, so the next request for that key starts a new
            // list instead of finding an empty one.
            if (subscriptions.Count == 0)
            {
                smartSubscriptionListDictionary.RemoveExisting(smartClientSubscription.SmartSubscriptionKey);
            }
            // The subscription is removed from the session before it is disposed, so the session
            // never holds a disposed subscription.
            RemoveSubscription(smartClientSubscription);
            smartClientSubscription.Dispose();
        }
    }

    /// <summary>
    /// Reads attributes, using caching.
    /// </summary>
    /// <param name="readEntryArray">An array of objects, each representing a set of information about a data reading request.</param>
    /// <param name="maximumAgeArray">The maximum age of data to be read, in milliseconds.</param>
    /// <param name="exceptionArray">An array to be filled with exception information, element by element. An element contains a non-<c>null</c> exception if the operation on the <b>same</b> element in the request array has failed.</param>
    /// <param name="attributeDataArray">An array to be filled with the resulting attribute data objects, element by element. An element contains a non-<c>null</c> reference to an attribute data object if the operation on the <b>same</b> element in the request array has succeeded, <c>null</c> otherwise.</param>
    /// <param name="warningsArray">An array to be filled with warning information (<see cref="System.Exception"/> objects), element by element. An element is non-<c>null</c> and contains a list of warnings if at least one warning has occurred during processing of the <b>same</b> element in the request array.</param>
    public void SmartReadAttributes([ItemNotNull] [NotNull] UAReadEntry[] readEntryArray, [NotNull] double[] maximumAgeArray,
        [ItemCanBeNull] [NotNull] out Exception[] exceptionArray, [ItemCanBeNull] [NotNull] out UAAttributeData[] attributeDataArray, [ItemNotNull] [NotNull] out List<Exception>[] warningsArray)
    {
        // maximumAgeArray must be at least as long as readEntryArray. An empty request gives three
        // empty arrays and no read.
        var count = readEntryArray.Length;
        exceptionArray = new Exception[count];
        attributeDataArray = new UAAttributeData[count];
        warningsArray = new List<Exception>[count];

        // Entries are grouped by maximum age because a single read takes only one maximum age.
        // Each entry keeps its original index so results can be put back in place.
        var maximumAgeDictionary = new Dictionary<double, List<KeyValuePair<int, UAReadEntry>>>(); // Key: maximumAge
        for (var index = 0; index < count; index++)
        {
            var readEntry = readEntryArray[index];
            var maximumAge = maximumAgeArray[index];
            if (!maximumAgeDictionary.TryGetValue(maximumAge, out var indexReadEntryPairList))
            {
                indexReadEntryPairList = new List<KeyValuePair<int, UAReadEntry>>();
                maximumAgeDictionary.AddNew(maximumAge, indexReadEntryPairList);
            }
            indexReadEntryPairList.Add(new KeyValuePair<int, UAReadEntry>(index, readEntry));
        }

        // One read per distinct age. For example, ages [100, 0, 100] give two reads: age 100 for
        // entries 0 and 2, and age 0 for entry 1.
        foreach (var keyValue in maximumAgeDictionary)
        {
            var maximumAge = keyValue.Key;
            var indexReadEntryPairList = keyValue.Value;

            var readEntryFewerArray = new UAReadEntry[indexReadEntryPairList.Count];
            var index = 0;
            foreach (var indexReadEntryPair in indexReadEntryPairList)
            {
                readEntryFewerArray[index++] = indexReadEntryPair.Value;
            }

            // Both server and source timestamps are always requested here.
            this.ReadAttributes(readEntryFewerArray, maximumAge, Opc.Ua.TimestampsToReturn.Both, out var exceptionFewerArray, out var attributeDataFewerArray, out var warningsFewerArray);

            index = 0;
            // The indexes follow the order the entries were added to the group, which is the order
            // of the smaller request, so position index in the results maps back to idx in the
            // caller's arrays.
            var indexArray = indexReadEntryPairList.Select(indexDescriptor => indexDescriptor.Key).ToArray();
            foreach (var idx in indexArray)
            {
                var exception = exceptionFewerArray[index];
                var attributeData = attributeDataFewerArray[index];
                var warnings = warningsFewerArray[index];

                exceptionArray[idx] = exception;
                attributeDataArray[idx] = attributeData;
                warningsArray[idx] = warnings;
                index++;
            }
        }
    }

    /// <summary>
    /// Registers nodes, if not registered already.
    /// </summary>
    /// <param name="nodeDescriptors">The node descriptors.</param>
    public void SmartRegisterNodes([ItemNotNull] [NotNull] IEnumerable<UANodeDescriptor> nodeDescriptors)
    {
        // An empty input returns at once without taking the lock or calling the base.
        var nodeDescriptorList = nodeDescriptors.AsIReadOnlyList();
        if (nodeDescriptorList.Count == 0)
        {
            return;
        }

        var notRegisteredNodeDescriptors = new List<UANodeDescriptor>();
        // Counts are kept per node so that several users can register the same node. Only a node's
        // first registration reaches the server.
        lock (nodeRegistrationCountDictionary)
        {
            foreach (var nodeDescriptor in nodeDescriptorList)
            {
                // A node that appears twice in one call is counted twice but sent only once,
                // because the first occurrence has already stored its count.
                if (!nodeRegistrationCountDictionary.TryGetValue(nodeDescriptor, out var registrationCount))
                {
                    registrationCount = 0;
                    notRegisteredNodeDescriptors.Add(nodeDescriptor);
                }
                registrationCount++;
                nodeRegistrationCountDictionary[nodeDescriptor] = registrationCount;
            }
        }

        // Called outside the lock, and possibly with an empty list when every node was already
        // registered.
        this.AddRegisteredNodes(notRegisteredNodeDescriptors);
    }

    /// <summary>
    /// Unregisters nodes.
    /// </summary>
    /// <param name="nodeDescriptors">The node descriptors.</param>
    public void SmartUnregisterNodes([ItemNotNull] [NotNull] IEnumerable<UANodeDescriptor> nodeDescriptors)
    {
        // An empty input returns at once.
        var nodeDescriptorList = nodeDescriptors.AsIReadOnlyList();
        if (nodeDescriptorList.Count == 0)
        {
            return;
        }

        var unregisteredNodeDescriptors = new List<UANodeDescriptor>();
        lock (nodeRegistrationCountDictionary)
        {
            foreach (var nodeDescriptor in nodeDescriptorList)
            {
                // Every node must have been registered through SmartRegisterNodes; for an unknown
                // node the dictionary indexer throws KeyNotFoundException.
                var registrationCount = nodeRegistrationCountDictionary[nodeDescriptor];
                registrationCount--;
                // A node is unregistered on the server only when its count reaches zero; until
                // then only the count drops.
                if (registrationCount == 0)
                {
                    nodeRegistrationCountDictionary.RemoveExisting(nodeDescriptor);
                    unregisteredNodeDescriptors.Add(nodeDescriptor);
                }
                else
                {
                    nodeRegistrationCountDictionary[nodeDescriptor] = registrationCount;
                }
            }
        }

        // Called outside the lock, and possibly with an empty list.
        this.RemoveRegisteredNodes(unregisteredNodeDescriptors);
    }

    /// <summary>
    /// Writes attributes.
    /// </summary>
    /// <param name="writeEntryArray">An array of objects, each representing a set of information about a data writing request.</param>
    /// <param name="exceptionArray">An array to be filled with exception information, element by element. An element contains a non-<c>null</c> exception if the operation on the <b>same</b> element in the request array has failed.</param>
    /// <param name="outcomeArray">An array to be filled with outcome informations, element by element. Each element is set only if the operation on the <b>same</b> element in the request array has succeeded.</param>
    /// <param name="warningsArray">An array to be filled with warning information (<see cref="System.Exception"/> objects), element by element. An element is non-<c>null</c> and contains a list of warnings if at least one warning has occurred during processing of the <b>same</b> element in the request array.</param>
    /// <remarks>
    /// <para>
    /// Writes attributes of nodes in a remote OPC UA server.
    /// The request specified in the <paramref name="writeEntryArray"/> parameter is notionally converted
    /// to a (network) service request, and is sent to the underlying OPC UA session, which usually means it is sent over the network.
    /// </para>
    /// <para>
    /// Full error handling (return code checking) is provided for both the result of the service request (exceptionArray elements)
    /// as well as for each individual operation result (errors+warnings in outcomeArray elements).
    /// </para>
    /// </remarks>
    /// <seealso cref="WriteAttribute"/>
    public override void WriteAttributes(UAWriteEntry[] writeEntryArray, out Exception[] exceptionArray, out UAWriteOutcome[] outcomeArray, out List<Exception>[] warningsArray)
    {
        // Same short-circuit as in browsing. Unlike the other operations, each element gets an
        // empty outcome object rather than null.
        if (imputedConnectException != null)
        {
            var count = writeEntryArray.Length;

            exceptionArray = new Exception[count];
            outcomeArray = new UAWriteOutcome[count];
            warningsArray = new List<Exception>[count];
            for (var index = 0; index < count; index++)
            {
                outcomeArray[index] = new UAWriteOutcome();
                warningsArray[index] = new List<Exception>();
                exceptionArray[index] = imputedConnectException;
            }

            return;
        }

        base.WriteAttributes(writeEntryArray, out exceptionArray, out outcomeArray, out warningsArray);
    }

    /// <summary>
    /// Closes a virtual session.
    /// </summary>
    /// <param name="virtualSession"></param>
    protected override void CloseVirtualSession(UAVirtualSession virtualSession)
    {
        // Serialization is not absolutely sure.
        lock (serializeSdkSession)
        {
            // Both fields are cleared under the same lock as the identity callback. After that, a
            // later identity change finds no active session to reactivate.
            base.CloseVirtualSession(virtualSession);

            activatedVirtualSession = null;
            successfulUserIdentityInfo = null;
        }
    }

    [NotNull]
    protected override UAClientSessionParameters CreateClientSessionParameters()
    {
        // Smart sessions start from the smart default parameters. The constructor then replaces
        // them with a copy taken from the key.
        return UASmartClientSessionParameters.Default;
    }

    /// <summary>
    /// Creates a new smart client subscription.
    /// </summary>
    /// <param name="smartSubscriptionKey"></param>
    /// <returns></returns>
    /// <remarks>
    /// This factory method can be overridden in derived classes, to return another type of subscription.
    /// </remarks>
    [NotNull]
    protected virtual UASmartClientSubscription NewSmartSubscription([NotNull] UASmartSubscriptionKey smartSubscriptionKey)
    {
        return new UASmartClientSubscription(smartSubscriptionKey);
    }

    /// <summary>
    /// Called when the engine changes.
    /// </summary>
    /// <param name="oldValue"></param>
    protected override void OnEngineChange([CanBeNull] UAClientServerEngineBase? oldValue)
    {
        base.OnEngineChange(oldValue);
        // The smart engine reference follows the base engine and becomes null when the session
        // leaves its engine.
        this.SmartClientEngine = (UASmartClientEngine?)this.Engine;
    }

    /// <summary>
    /// Opens a virtual session.
    /// </summary>
    /// <param name="virtualSession"></param>
    protected override Exception? OpenVirtualSession(UAVirtualSession virtualSession)
    {
        // Serialization is not absolutely sure.
        lock (serializeSdkSession)
        {
            // On failure the imputed exception and the stored identity stay as they were.
            var exception = base.OpenVirtualSession(virtualSession);
            if (exception != null)
            {
                return exception;
            }

            // A successful open clears any imputed failure and records a copy of the identity
            // used. The identity callback compares against this copy to avoid needless
            // reactivation.
            activatedVirtualSession = virtualSession;
            imputedConnectException = null;
            // Relies on AddingToEngine having set the resolved result before any session is
            // opened.
            successfulUserIdentityInfo = userIdentityAliasResolvedResult!.Value.TypedClone();
            return null;
        }
    }

    protected virtual void SetupClientSubscription([NotNull] UASmartClientSubscription smartClientSubscription)
    {
        // Each subscription gets its own copies, so later edits to the session's parameters do not
        // affect subscriptions that already exist.
        smartClientSubscription.ClientMonitoredItemParameters = new UAClientMonitoredItemParameters(this.ClientMonitoredItemParameters);
        smartClientSubscription.ClientSubscriptionParameters = new UAClientSubscriptionParameters(this.ClientSubscriptionParameters);
    }

    protected internal override void AddingToEngine()
    {
        base.AddingToEngine();

        // With an alias resolver and an aliased identity, the identity is resolved through a
        // subscription that reports every change. Otherwise the endpoint's identity is used as a
        // fixed, successful result.
        if (smartClientSessionKey!.AliasResolver != null && EndpointDescriptor!.UserIdentityInfo.IsAliased)
        {
            userIdentityAliasResolvedSubscription = smartClientSessionKey.AliasResolver.SubscribeTo(EndpointDescriptor.UserIdentityInfo.AliasName!, UserIdentityAliasResolvedAction);
        }
        else
        {
            this.userIdentityAliasResolvedResult = new ValueResult<UserIdentityInfo>(null, this.EndpointDescriptor!.UserIdentityInfo);
        }
    }

    protected internal override void OnDataChangeNotification(UAClientMonitoredItem clientMonitoredItem, Exception? exception, UAAttributeData? attributeData, List<Exception>? warnings)
    {
        // While an imputed logon failure is in effect, data changes from the server are dropped,
        // so items see only the exception notification.
        if (imputedConnectException == null)
        {
            base.OnDataChangeNotification(clientMonitoredItem, exception, attributeData, warnings);
        }
    }

    protected internal override void OnEventNotification(UAClientMonitoredItem clientMonitoredItem,
        Exception? exception, bool refresh, bool refreshComplete, bool refreshInitiated, UAEventData? eventData, List<Exception>? warnings)
    {
        // Events are dropped in the same way as data changes while a failure is imputed.
        if (imputedConnectException == null)
        {
            base.OnEventNotification(clientMonitoredItem, exception, refresh, refreshComplete, refreshInitiated, eventData, warnings);
        }
    }

    protected internal override void RemovedFromEngine()
    {
        base.RemovedFromEngine();

        // Stops alias change callbacks once the session has left its engine.
        if (userIdentityAliasResolvedSubscription != null)
        {
            userIdentityAliasResolvedSubscription.Dispose();
            userIdentityAliasResolvedSubscription = null;
        }
    }

    protected internal override Exception? ResolveUserIdentity(out UserIdentityInfo? resolvedUserIdentityInfo)
    {
        resolvedUserIdentityInfo = null;

        // A failed alias resolution is returned as the logon error, and the resolved identity
        // stays null.
        var exception = userIdentityAliasResolvedResult!.Exception;
        if (exception != null)
        {
            return exception;
        }

        resolvedUserIdentityInfo = userIdentityAliasResolvedResult.Value;
        return null;
    }

    /// <summary>
    /// Gets or sets the instantiation number.
    /// </summary>
    internal int InstantiationNumber
    {
        [Pure]
        get { return instantiationNumber; }
        private set { instantiationNumber = value; }
    }

    /// <summary>
    /// With dormancy at zero, the dormant window shrinks to the hold window.
    /// </summary>
    internal void CancelDormancy()
    {
        dormancyPeriod = 0;
    }


    /// <summary>
    /// Gets or sets the hold tick value.
    /// </summary>
    internal long HoldTick { get; private set; } = -1;

    /// <summary>
    /// Example: hold 5000 and dormancy 60000 at tick T mean the session is held until T+5000 and
    /// dormant until T+65000.
    /// </summary>
    internal void HoldFor(long holdPeriod, long dormancyPeriod)
    {
        var holdTick = Timing.GetTickCount64();
        HoldTick = holdTick;
        this.holdPeriod = holdPeriod;
        this.dormancyPeriod = dormancyPeriod;
    }

    internal bool IsDormantAt(long tickCount)
    {
        // A HoldTick of -1 means not held, so the session is neither held nor dormant.
        return HoldTick >= 0 && !TickCountUtilities.IsIntervalOver(HoldTick, holdPeriod + dormancyPeriod, tickCount);
    }

    internal bool IsHeldAt(long tickCount)
    {
        return HoldTick >= 0 && !TickCountUtilities.IsIntervalOver(HoldTick, holdPeriod, tickCount);
    }

    internal void Unhold()
    {
        // Resets to the not-held marker that both IsHeldAt and IsDormantAt check.
        HoldTick = -1;
    }

    /// <summary>
    /// Gets or sets the count of usages of this session.
    /// </summary>
    internal int UsageCount
    {
        [Pure]
        get { return usageCount; }
        set { usageCount = value; }
    }

    [NotNull]
    private UASmartClientSubscription CreateSmartSubscription([NotNull] UASmartSubscriptionKey smartSubscriptionKey)
    {
        // The key is copied again, so each subscription owns a key separate from the dictionary's
        // key.
        var clientSubscription = NewSmartSubscription(new UASmartSubscriptionKey(smartSubscriptionKey));
        SetupClientSubscription(clientSubscription);
        return clientSubscription;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void UserIdentityAliasResolvedAction([CanBeNull] ValueResult<UserIdentityInfo?> valueResult)
    {
        // Serialization is not absolutely sure.
        lock (serializeSdkSession)
        {
            // The latest result is always stored, even with no active session, so the next open
            // uses it.
            this.userIdentityAliasResolvedResult = valueResult;

            var virtualSession = activatedVirtualSession;
            if (virtualSession != null)
            {
                var userIdentityInfo = this.userIdentityAliasResolvedResult!.Value;
                // An identity equal to the one that last logged on needs no reactivation; it only
                // lifts any imputed failure.
                if (userIdentityInfo != null && userIdentityInfo.Equals(successfulUserIdentityInfo))
                {
                    imputedConnectException = null;
                    return;
                }

                // Any other identity, including a null one, makes the active session log on again.
                var reactivateException = virtualSession.Reactivate();
                if (reactivateException == null)
                {
                    imputedConnectException = null;
                    successfulUserIdentityInfo = userIdentityInfo.TypedClone();
                }
                else
                {
                    // On failure every monitored item in every subscription is told about the
                    // exception. Until a later success, operations fail and server notifications
                    // are dropped.
                    ClientSubscriptionSet.SelectMany(subscription => subscription.GetClientMonitoredItemSet()).ForAll(item => item.SendExceptionNotification(reactivateException));
                    imputedConnectException = reactivateException;
                }
            }
        }
    }

    #region Instance fields

    private static int instantiationCount; // for debugging

    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<UASmartSubscriptionKey, IList<UASmartClientSubscription>> smartSubscriptionListDictionary = new Dictionary<UASmartSubscriptionKey, IList<UASmartClientSubscription>>();

    [CanBeNull]
    private UASmartClientEngine? smartClientEngine;
    [NotNull]
    private readonly UASmartClientSessionKey smartClientSessionKey;

    private int instantiationNumber;
    private int usageCount;

    [NotNull]
    private readonly Dictionary<UANodeDescriptor, int> nodeRegistrationCountDictionary = new Dictionary<UANodeDescriptor, int>();
    [CanBeNull]
    private UAVirtualSession? activatedVirtualSession;
    [NotNull]
    private readonly object serializeSdkSession = new object();
    private long dormancyPeriod;
    private long holdPeriod;

    [NotNull]
    private UAClientMonitoredItemParameters _clientMonitoredItemParameters;

    [NotNull]
    private UAClientSubscriptionParameters _clientSubscriptionParameters;

    [CanBeNull]
    private Exception? imputedConnectException;

    [CanBeNull]
    private UserIdentityInfo? successfulUserIdentityInfo;

    [CanBeNull]
    private ValueResult<UserIdentityInfo?>? userIdentityAliasResolvedResult;

    [CanBeNull]
    private IDisposable? userIdentityAliasResolvedSubscription;

    #endregion

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="serviceProvider">The service provider.</param>
    /// <param name="smartClientSessionKey">The smart client session key.</param>
    public UASmartClientSession([NotNull] IServiceProvider serviceProvider, [NotNull] UASmartClientSessionKey smartClientSessionKey)
        : base(
            Check.PassThroughNonNull(serviceProvider, "serviceProvider"),
            Check.PassThroughNonNull(smartClientSessionKey, "smartClientSessionKey").EndpointDescriptor)
    {
        // Interlocked keeps the numbers unique when sessions are built on several threads at once.
        this.InstantiationNumber = Interlocked.Increment(ref instantiationCount);

        // Create required property values
        this.ClientSessionParameters = new UASmartClientSessionParameters(smartClientSessionKey.AdaptableParameters.SessionParameters);
        // Parameters are copied from the key, so changes through this session never reach the
        // key's shared parameters.
        this._clientSubscriptionParameters = new UAClientSubscriptionParameters(smartClientSessionKey.AdaptableParameters.SubscriptionParameters);
        this._clientMonitoredItemParameters = new UAClientMonitoredItemParameters(smartClientSessionKey.AdaptableParameters.MonitoredItemParameters);
        this.smartClientSessionKey = smartClientSessionKey;
    }
}

}
