using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using Opc;
using Opc.Da;
using JetBrains.Annotations;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
/// <summary>
/// Implementation of EasyDAClient using underlying Opc.NetApi.Da library.
/// </summary>
internal class NetApiEasyToOpcNetApi : IDisposable
{
    // Lifecycle of this class

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool disposing)
    {
        // Only the first caller gets past this check, so subscriptions are disposed at most once
        // even when Dispose races itself or the finalizer path.
        if (Interlocked.Exchange(ref _disposeEntered, 1) != 0)
            return;

        // Set before taking the lock so that subscription methods already waiting on
        // _subscriptions see it when they re-check after acquiring the lock, and back out.
        _disposing = true;

        // Subscriptions are managed objects and are only touched on the explicit dispose path,
        // never from a finalizer.
        if (disposing)
        {
            lock (_subscriptions)
            {
                // Each subscription is disposed under the lock, so no other thread can add or
                // remove entries while the dictionary is being emptied.
                foreach (var keyValuePair in _subscriptions)
                    keyValuePair.Value.Dispose();

                _subscriptions.Clear();
            }
        }

        // The instance only counts as fully disposed after cleanup ends; while cleanup runs,
        // checks rely on _disposing.
        _disposed = true;
    }

    // Construction and destruction

    volatile bool _disposing;
    /// <summary>
    /// Both flags are volatile because they are read without a lock on many threads as a fast
    /// early-out, and read again inside locks.
    /// </summary>
    volatile bool _disposed;
    /// <summary>
    /// Plain int because Interlocked.Exchange needs a ref int: 0 means Dispose has not started, 1
    /// means it has.
    /// </summary>
    int _disposeEntered;
    [NotNull]
    private readonly NetApiOpcServerCache _opcServerCache;
    [NotNull]
    private readonly NetApiEasyDAClient _netApiEasyDaClient;
    [NotNull]
    private readonly NetApiSubscriptionHandleManager _subscriptionHandleManager;

    /// <summary>
    /// Initializes the instance.
    /// </summary>
    /// <param name="netApiEasyDaClient">Client object (for checking allowed mode)</param>
    /// <param name="subscriptionHandleManager">Subscription handle manager.</param>
    public NetApiEasyToOpcNetApi([NotNull] NetApiEasyDAClient netApiEasyDaClient, [NotNull] NetApiSubscriptionHandleManager subscriptionHandleManager)
    {
        // The server cache is a process-wide shared instance, not owned by this object, so Dispose
        // leaves it alone.
        this._opcServerCache = NetApiOpcServerCache.GlobalNetApiOpcServerCache;
        this._netApiEasyDaClient = netApiEasyDaClient;
        this._subscriptionHandleManager = subscriptionHandleManager;
    }

    // Constants

    // Constants for operation error codes returned from this class when the exact values do not matter..
    private const int ItemNotReturnedOperationErrorCode = -1;
    /// <summary>
    /// These codes are all -1 because callers only need the failure itself, not which path produced
    /// it. ToOperationResult also compares server result codes against
    /// FailedResultDefinedByNameOperationErrorCode, so changing its value changes how such codes
    /// are mapped.
    /// </summary>
    private const int FailedResultDefinedByNameOperationErrorCode = -1;
    private const int ResultIsNotSetOperationErrorCode = -1;
    private const int UndefinedResultOperationErrorCode = -1;
    private const int ReadMultipleItemValuesFromOneServerOperationErrorCode = -1;
    private const int ReadMultipleItemsFromOneServerOperationCode = -1;
    private const int GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode = -1;
    private const int WriteMultipleItemsFromOneServerOperationErrorCode = -1;
    private const int WriteMultipleItemValuesFromOneServerOperationErrorCode = -1;
    internal const int SubscriptionOperationErrorCode = -1;

    // Other

    /// <summary>
    /// All strings that represent schemes supported by this class, beginning
    /// with normalized forms of those notations that are supported by OPC.NET API.
    /// </summary>
    [NotNull]
    private static readonly string[] Schemes = new string[]
    {
        "opcda", "http", "opc.xmlda", "opcae", "opcbatch", "opcdx", "opchda", "opc.http", "opc.tcp", "dcom",
    };

    /// <summary>
    /// Parallel to Schemes: entry i is the scheme written out when Schemes[i] matches, so
    /// "opc.xmlda" becomes "http" and "dcom" becomes "opcda". Both arrays must keep the same length
    /// and order.
    /// </summary>
    [NotNull]
    private static readonly string[] PatchSchemes = new string[]
    {
        "opcda", "http", "http", "opcae", "opcbatch", "opcdx", "opchda", "opc.http", "opc.tcp", "opcda",
    };


    /// <summary>
    /// Raised when information is received from an active subscription.
    /// </summary>
    [field: NonSerialized]
    public event EasyDAItemChangedEventHandler? ItemChanged;

    // Instance data

    [NotNull]
    private readonly Dictionary<ServerDescriptor, NetApiSubscription> _subscriptions = new();

    /// <summary>
    /// Its identity marks the current subscription set. Replacing it makes every subscription
    /// created under the old ID count as inactive.
    /// </summary>
    private Guid _activeSubscriptionSetId = Guid.NewGuid();
    [NotNull]
    private readonly object _activeSubscriptionSetIdLock = new();

    /// <summary>
    /// Converts the specified server description (in string form) to <c>Opc.URL</c> instance.
    /// </summary>
    /// <param name="serverDescriptor">Server description.</param>
    /// <returns><c>Opc.URL</c> instance corresponding to the given server description.</returns>
    [NotNull]
    public static Opc.URL ToUrl([NotNull] ServerDescriptor serverDescriptor)
    {
        // Decoded once so escaped characters in the scheme or path do not defeat the prefix match
        // below; the URL is built from the unescaped form.
        string urlString = Uri.UnescapeDataString(serverDescriptor.UrlString);
        int urlLength = urlString.Length;
        int schemesCount = Schemes.Length;
        for (int i = 0; i < schemesCount; i++)
        {
            string scheme = Schemes[i];
            string patchScheme = PatchSchemes[i];
            // Matching is a case-insensitive prefix test taken in array order, and the first
            // matching entry wins, so the order of Schemes matters when one scheme is a prefix of
            // another.
            if (urlString.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
            {
                int schemeLength = scheme.Length;
                // A bare scheme with nothing after it becomes just the replacement scheme, for
                // example "dcom" becomes "opcda".
                if (urlLength == schemeLength)
                {
                    urlString = patchScheme;
                    break;
                }
                // A prefix that is not followed by ':' is not treated as this scheme, so the loop
                // goes on to the next entry.
                if (urlString[schemeLength] == ':')
                {
                    if (urlLength > schemeLength + 1 && urlString[schemeLength + 1] != '/')
                    {
                        urlString = patchScheme + ":///" + urlString.Substring(schemeLength + 1);
                        break;
                    }

                    urlString = patchScheme + urlString.Substring(schemeLength);
                    break;
                }
            }
        }

        // Note: this will throw ArgumentException when the string form is not valid.
        Opc.URL url = new Opc.URL(urlString);
        // If no scheme matched, the unescaped string is passed on unchanged.
        return url;
    }

    /// <summary>
    /// Converts the specified node descriptor to <c>ItemIdentifier</c> instance.
    /// </summary>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <returns>ItemIdentifier instance corresponding to the given node descriptor.</returns>
    [CanBeNull]
    public static ItemIdentifier? ToItemIdentifier([NotNull] DANodeDescriptor nodeDescriptor)
    {
        // A missing node path is treated as an empty string. Only the item ID decides whether an
        // identifier is produced at all.
        return ToItemIdentifier(nodeDescriptor.NodePath ?? "", nodeDescriptor.ItemId);
    }

    /// <summary>
    /// Converts the specified node descriptor and a client handle to <c>ItemIdentifier</c> instance.
    /// </summary>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="clientHandle">Client handle.</param>
    /// <returns>ItemIdentifier instance corresponding to the given node descriptor and client handle.</returns>
    [CanBeNull]
    public static ItemIdentifier? ToItemIdentifier([NotNull] DANodeDescriptor nodeDescriptor, [CanBeNull] object clientHandle)
    {
        // The client handle is attached only when an identifier exists; a node with no item ID
        // gives null, and the handle is dropped.
        ItemIdentifier? itemIdentifier = ToItemIdentifier(nodeDescriptor.NodePath ?? "", nodeDescriptor.ItemId);
        if (itemIdentifier != null)
            itemIdentifier.ClientHandle = clientHandle;
        return itemIdentifier;
    }

    /// <summary>
    /// Converts the specified node path and item ID to <c>ItemIdentifier</c> instance.
    /// </summary>
    /// <param name="nodePath">Node path.</param>
    /// <param name="itemId">Item ID.</param>
    /// <returns>ItemIdentifier instance corresponding to the given node path and item ID.</returns>
    [CanBeNull]
    private static ItemIdentifier? ToItemIdentifier([LocalizationRequired(false)][NotNull] string nodePath, [CanBeNull][LocalizationRequired(false)] string? itemId)
    {
        // This method is performancewise critical.

        if (string.IsNullOrEmpty(itemId))
            return null;

        // Null or empty item IDs give null rather than an identifier, so callers such as the
        // browse root and GetProperties pass null to mean the server root.
        return new ItemIdentifier(nodePath, itemId);
    }

    /// <summary>
    /// Converts the specified value to Opc.NetApi value.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Opc.NetApi value.</returns>
    [CanBeNull]
    public static object ToNetApiValue([CanBeNull] object value)
    {
        // Values pass through unchanged; this is the single place for any outbound value
        // conversion.
        if (value == null)
            return null;

        // Everything else is fine.
        return value;
    }

    /// <summary>
    /// Converts the specified value to easy DA value.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <param name="isDataType">True if value is data type (as opposed to a generic value).</param>
    /// <returns>Easy DA value.</returns>
    [CanBeNull]
    public static object ToDAValue([CanBeNull] object value, bool isDataType)
    {
        // This method is performancewise critical.

        // First convert no value to default null (if we're not getting data type).
        if (value == null)
        {
            // NetApi sometimes introduces implicit conversions, such as those converting type descriptions to VarType
            // when retrieving property values (DATATYPE property getting a serialized value).
            // This causes a trouble while interpreting the value :-( !!!
            if (isDataType)
                return (short)0;

            // Otherwise, preserve null as null.
            return null;
        }

        // A System.Type coming back as a property value is reported under its runtime type, so the
        // FullName test below catches System.RuntimeType as well as the exact type.
        System.Type valueType = value.GetType();

        if (valueType == typeof(System.Type) || string.Equals(valueType.FullName, "System.RuntimeType"))
            return (short)ToVarType(value as System.Type);
        // Library-specific enum and struct values are flattened to plain integers so that callers
        // never see types from the underlying library.
        if (valueType == typeof(Quality))
            return ((Quality)value).GetCode();
        if (valueType == typeof(accessRights))
            return (int)value; // type conversion
        if (valueType == typeof(euType))
            return (int)value; // type conversion
        // Everything else is fine.
        return value;
    }

    /// <summary>
    /// Converts the specified arguments to the easy DA VTQ result.
    /// </summary>
    /// <param name="state">Associated state.</param>
    /// <param name="itemValueResult">ItemValueResult to convert.</param>
    /// <param name="operationErrorCode">Code to use when operation error occurs.</param>
    /// <param name="technology">Technology</param>
    /// <returns>The easy DA VTQ result.</returns>
    [NotNull]
    public static DAVtqResult ToDAVtqResult([CanBeNull] object? state, [CanBeNull] ItemValueResult? itemValueResult, int operationErrorCode, OpcTechnologies technology)
    {
        // The item-level result code is checked first; a value is only converted when the server
        // reported success for that item.
        var operationResult = ToOperationResult(itemValueResult, state, null, operationErrorCode, false);
        if (operationResult.Succeeded)
        {
            try
            {
                // ToDAVtq can throw InvalidCastException when a timestamp or quality is missing,
                // depending on the technology; this is turned into a failed result instead of
                // being rethrown.
                return new DAVtqResult(state, operationResult.Exception, operationResult.ErrorCode,
                    itemValueResult == null ? (DAVtq?)null : ToDAVtq(itemValueResult, technology));
            }
            catch (InvalidCastException e)
            {
                operationResult = ToOperationResult(null, state, e, operationErrorCode, false);
            }
        }
        // Reached both for failures reported by the server and for failures in conversion, so the
        // result carries no VTQ, only the exception and code.
        return new DAVtqResult(state, operationResult.Exception, operationResult.ErrorCode);
    }

    /// <summary>
    /// Determines whether the specified quality object indicates a good quality.
    /// </summary>
    public static bool IsGoodQuality(Quality quality)
    {
        // This method is performancewise critical.

        if (quality.QualityBits == qualityBits.good)
            return true;

        // Both good and goodLocalOverride count as good; every other quality bit pattern,
        // including uncertain ones, does not.
        if (quality.QualityBits == qualityBits.goodLocalOverride)
            return true;

        return false;
    }

    /// <summary>
    /// Sets the ItemValue instance using given vtq.
    /// </summary>
    public static void SetItemValueByDAVtq([NotNull] ItemValue itemValue, [NotNull] DAVtq vtq)
    {
        // This method is performancewise critical.

        itemValue.Value = ToNetApiValue(vtq.Value);
        // The DA quality is passed to the library as its raw 16-bit code.
        itemValue.Quality = new Quality((short)vtq.Quality.InternalValue);
        itemValue.QualitySpecified = true;

        DateTime sourceTimestamp = vtq.Timestamp;
        // Local times are converted to UTC. Utc and Unspecified kinds are both relabelled as UTC
        // with the same ticks, so an Unspecified time is taken to already be UTC.
        itemValue.Timestamp = sourceTimestamp.Kind == DateTimeKind.Local
            ? sourceTimestamp.ToUniversalTime()
            : new DateTime(sourceTimestamp.Ticks, DateTimeKind.Utc);
        itemValue.TimestampSpecified = true;
    }

    /// <summary>
    /// Sets the ItemValue instance using given value.
    /// </summary>
    public static void SetItemValueByValue([NotNull] ItemValue itemValue, [CanBeNull] object? netApiValue)
    {
        // This method is performancewise critical.

        itemValue.Value = netApiValue;
        // Clearing the Specified flags makes a value-only write leave the server to supply quality
        // and timestamp itself.
        itemValue.QualitySpecified = false;
        itemValue.TimestampSpecified = false;
    }

    // Methods from IEasyDAClient interface representing usual OPC client's functionality.

    /// <summary>
    /// Gets address-space elements
    /// </summary>
    /// <param name="serverDescriptor">Server descriptor that identifies the server.</param>
    /// <param name="parentNodeDescriptor">Node descriptor of the parent node; node path must be complete (cannot be relative).</param>
    /// <param name="browseParameters">Browse parameters.</param>
    /// <returns>Collection of address-space elements.</returns>
    [NotNull]
    public DANodeElementCollection BrowseNodes(
        [NotNull] ServerDescriptor serverDescriptor,
        [NotNull] DANodeDescriptor parentNodeDescriptor,
        [NotNull] DABrowseParameters browseParameters)
    {
        // Elements added so far are returned even if paging fails later, but CheckException runs
        // first and may throw.
        var netApiNodeElements = new DANodeElementCollection();

        Exception? permanentException;
        try
        {
            // Descriptor checks short-circuit: the node descriptor is only checked if the server
            // descriptor passed.
            permanentException =
                _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor)
                ?? NetApiEasyDAClient.CheckNodeDescriptor(parentNodeDescriptor);
            if (permanentException == null)
            {
                bool noBrowse, removeHasChildren, postFiltering;
                Opc.Da.BrowseFilters browseFilters = ToDaBrowseFilters(browseParameters, out noBrowse, out removeHasChildren, out postFiltering);
                // A None browse filter returns an empty collection without ever connecting to the
                // server.
                if (noBrowse)
                    return netApiNodeElements;

                // The link is disposed at the end of the using block, so the goto Exit jumps
                // inside it still release the connection.
                using (NetApiOpcDaServerLink opcDaServerLink = _opcServerCache.CreateOpcServerLink(serverDescriptor, _netApiEasyDaClient))
                {
                    opcDaServerLink.Connect(out permanentException);
                    if (permanentException != null)
                        goto Exit;

                    ItemIdentifier? rootIdentifier = ToItemIdentifier(parentNodeDescriptor);

                    // A null identifier, meaning no item ID, browses from the server root.
                    Opc.Da.BrowseElement[] browseElements = opcDaServerLink.Server.Browse(rootIdentifier, browseFilters, out var browsePosition, out permanentException);
                    if (permanentException != null)
                        goto Exit;

                    // Pages are fetched while the server hands back a continuation position. Each
                    // page is checked for errors and stops the loop if one occurs; elements
                    // already collected are kept.
                    do
                    {
                        if (browseElements != null)
                        {
                            foreach (BrowseElement browseElement in browseElements)
                            {
                                if (browseElement == null)
                                    continue;
                                // Used for the Leaves filter: servers may return items that also
                                // have children, and these are dropped here.
                                if (removeHasChildren && browseElement.HasChildren)
                                    continue;
                                if (postFiltering)
                                {
                                    if (!PostFiltering(browseElement, browseParameters))
                                        continue;
                                }

                                // The parent browse path is passed so each child gets a path
                                // relative to it; if the parent has no browse path, children get
                                // none either.
                                netApiNodeElements.Add(ToDANodeElement(browseElement, parentNodeDescriptor.BrowsePath, opcDaServerLink.Server.Technology));
                            }
                        }
                        if (browsePosition != null)
                            browseElements = opcDaServerLink.Server.BrowseNext(ref browsePosition, out permanentException);
                    }
                    while (permanentException == null && browsePosition != null);
                }
            }
            Exit: ;
        }
        catch (Exception exception)
        {
            permanentException = exception;
        }

        // The second argument is true here and false in the per-item read and write methods, which
        // return error results instead. Browse paths report failures only through this call.
        NetApiEasyDAClient.CheckException(permanentException, true);
        return netApiNodeElements;
    }

    /// <summary>
    /// Gets ID of currently active subscription set.
    /// </summary>
    public Guid ActiveSubscriptionSetId
    {
        get
        {
            // The lock pairs with the write in BeforeUnsubscribeAll so the Guid is never read
            // half-written; a Guid is larger than a word, so plain reads are not atomic.
            lock (_activeSubscriptionSetIdLock)
            {
                return _activeSubscriptionSetId;
            }
        }
    }

    /// <summary>
    /// Disables all active subscriptions.
    /// </summary>
    /// <remarks>
    /// If there are any any asynchronous requests in progress (read, write, ...),
    /// they will be ignored from now on.
    /// </remarks>
    [NotNull]
    public Guid[] BeforeUnsubscribeAll()
    // Important: The business must be thread-safe if this method is called several times!
    // This method can be called when the business is disposing, too. :-(
    {
        // This can happen on background thread and race condition occurs if called by different threads.
        // Therefore, there is evasion of such condition.

        // If disposing entered or disposing done, do not do anything.
        if (_disposing || _disposed)
            return new Guid[0];

        // The set ID is replaced while this lock is held, and _subscriptions is locked inside it.
        // That fixes the order in which the two locks are taken on this path.
        lock (_activeSubscriptionSetIdLock)
        {
            // While we were waiting for lock, disposing entered or disposing done, do not do anything (this must be checked here again).
            if (_disposing || _disposed)
                return new Guid[0];

            // Deactivate subscriptions by replacement of the active subscription set ID.
            _activeSubscriptionSetId = Guid.NewGuid();
            lock (_subscriptions)
            {
                // While we were waiting for lock, disposing entered or disposing done, do not do anything (this must be checked here again).
                if (_disposing || _disposed)
                    return new Guid[0];

                // Create an array of subscription GUIDs so that the caller can wait for cancellation
                // of these, if needed.
                NetApiSubscription[] subscriptions = _subscriptions.Values.ToArray();
                int count = subscriptions.Length;

                // Only IDs are returned, not the subscriptions. Subscriptions stay in the
                // dictionary and are torn down later when they are found outside the active set.
                Guid[] subscriptionIds = new Guid[count];
                for (int i = 0; i < count; i++)
                    subscriptionIds[i] = subscriptions[i].SubscriptionId;

                return subscriptionIds;
            }
        }
    }

    /// <summary>
    /// Gets properties of the given address-space element.
    /// </summary>
    /// <param name="serverDescriptor">Server descriptor that identifies the server.</param>
    /// <param name="nodeDescriptor">Node descriptor that identifies the element; node path must be complete (cannot be relative).</param>
    /// <returns>Collection of properties.</returns>
    [NotNull]
    public DAPropertyElementCollection BrowseProperties([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        DAPropertyElementCollection netApiPropertyElements = new DAPropertyElementCollection();

        Exception? permanentException;
        try
        {
            permanentException =
                _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor)
                ?? NetApiEasyDAClient.CheckNodeDescriptor(nodeDescriptor);
            if (permanentException == null)
            {
                using (NetApiOpcDaServerLink opcDaServerLink = _opcServerCache.CreateOpcServerLink(serverDescriptor, _netApiEasyDaClient))
                {
                    opcDaServerLink.Connect(out permanentException);
                    if (permanentException != null)
                        goto Exit;

                    // The single identifier may be null when the node has no item ID, which asks
                    // the server about the root.
                    ItemIdentifier? identifier = ToItemIdentifier(nodeDescriptor);
                    ItemPropertyCollection[] itemPropertyCollections =
                        opcDaServerLink.Server.GetProperties(new[] { identifier }, null, false, out permanentException);
                    if (permanentException != null)
                        goto Exit;

                    bool gotProperties = false;
                    if (itemPropertyCollections != null)
                    {
                        // Exactly one collection must come back for the one identifier that was
                        // requested; any other count is a permanent failure.
                        if (itemPropertyCollections.Length != 1)
                        {
                            permanentException = new NetApiException(Resource1.OpcNetApiHelper_GetProperties_ReturnsBadCountOfItems_Text);
                            goto Exit;
                        }

                        var itemPropertyCollection = itemPropertyCollections[0];
                        // A null entry leaves the collection empty with no error. It jumps past
                        // the gotProperties check, so it is not reported as a missing result.
                        if (itemPropertyCollection == null)
                            goto Exit;

                        // The collection itself carries the per-item result; a failure there, such
                        // as an unknown item, is reported instead of the properties.
                        var operationResult = ToOperationResult(itemPropertyCollection, null, null, 0, false);
                        if (operationResult.Exception != null)
                        {
                            permanentException = operationResult.Exception;
                            goto Exit;
                        }

                        foreach (ItemProperty itemProperty in itemPropertyCollection)
                        {
                            if (itemProperty == null)
                                continue;

                            netApiPropertyElements.Add(ToDAPropertyElement(itemProperty));
                        }
                        gotProperties = true;
                    }
                    // A null array from the server is reported as a "result is not set" failure.
                    if (!gotProperties)
                        permanentException = ToOperationResult(null, null, null, 0, false).Exception;
                }
            }
            Exit: ;
        }
        catch (Exception exception)
        {
            permanentException = exception;
        }

        NetApiEasyDAClient.CheckException(permanentException, true);
        return netApiPropertyElements;
    }

    /// <summary>
    /// Reads multiple address-space items from one server.
    /// </summary>
    /// <param name="argumentsArray">Arguments for the operation, serving both as input and output; arguments that represent
    /// those items where the operation failed due to permanent failure (as opposed to a transient error) will have
    /// the exception indicating the permanent failure set.</param>
    /// <param name="serverDescriptor">Server descriptor that identifies the server.</param>
    /// <returns>Results of read operation.</returns>
    [NotNull]
    public DAVtqResult[] ReadMultipleItemsFromOneServer(
        [NotNull] DAReadItemArguments[] argumentsArray,
        [NotNull] ServerDescriptor serverDescriptor)
    {
        Exception? permanentException;
        try
        {
            permanentException =
                _netApiEasyDaClient.CheckAllowedMode()
                ?? _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor);
            if (permanentException == null)
            {
                using (NetApiOpcDaServerLink opcDaServerLink = _opcServerCache.CreateOpcServerLink(serverDescriptor, _netApiEasyDaClient))
                {
                    opcDaServerLink.Connect(out permanentException);
                    if (permanentException != null)
                        goto Exit;

                    // Arguments whose descriptors fail validation are marked failed up front but
                    // kept in the array, so result index i always corresponds to
                    // argumentsArray[i].
                    NetApiItemArguments[] itemArguments = ToOpcItemArguments(argumentsArray, serverDescriptor, ReadMultipleItemValuesFromOneServerOperationErrorCode);
                    // The two boolean flags differ from the value-only read below; the results
                    // come back in itemArguments in place.
                    OpcNetApiHelper.ReadMultipleItemsFromOneServer(opcDaServerLink.Server, itemArguments, false, false, ReadMultipleItemsFromOneServerOperationCode);

                    int count = argumentsArray.Length;
                    DAVtqResult[] results = new DAVtqResult[count];
                    for (int i = 0; i < count; i++)
                    {
                        // Each item's own result code decides between a VTQ and an error result,
                        // so one bad item does not fail the rest.
                        results[i] = NetApiEasyToOpcNetApi.ToDAVtqResult(itemArguments[i].State, itemArguments[i].ItemValue,
                            itemArguments[i].Result(ReadMultipleItemValuesFromOneServerOperationErrorCode), ReadMultipleItemValuesFromOneServerOperationErrorCode, opcDaServerLink.Server.Technology);
                    }
                    return results;
                }
            }
            Exit: ;
        }
        catch (Exception exception)
        {
            permanentException = exception;
        }

        // Provide result arrays with error conditions.
        NetApiEasyDAClient.CheckException(permanentException, false);
        // Reached only on a whole-call failure, when every item gets the same exception. By this
        // point permanentException is non-null, because the success path has already returned.
        return GetDAVtqResultWithException(argumentsArray, permanentException, ReadMultipleItemValuesFromOneServerOperationErrorCode);
    }

    /// <summary>
    /// Reads multiple address-space item values from one server.
    /// </summary>
    /// <param name="argumentsArray">Arguments for the operation, serving both as input and output; arguments that represent
    /// those items where the operation failed due to permanent failure (as opposed to a transient error) will have
    /// the exception indicating the permanent failure set.</param>
    /// <param name="serverDescriptor">Server descriptor that identifies the server.</param>
    /// <returns>Results of read operation.</returns>
    [NotNull]
    public ValueResult[] ReadMultipleItemValuesFromOneServer(
        [NotNull] DAReadItemArguments[] argumentsArray,
        [NotNull] ServerDescriptor serverDescriptor)
    {
        Exception? permanentException;
        try
        {
            permanentException =
                _netApiEasyDaClient.CheckAllowedMode()
                ?? _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor);
            if (permanentException == null)
            {
                using (NetApiOpcDaServerLink opcDaServerLink = _opcServerCache.CreateOpcServerLink(serverDescriptor, _netApiEasyDaClient))
                {
                    opcDaServerLink.Connect(out permanentException);
                    if (permanentException != null)
                        goto Exit;

                    NetApiItemArguments[] itemArguments = ToOpcItemArguments(argumentsArray, serverDescriptor, ReadMultipleItemValuesFromOneServerOperationErrorCode);
                    OpcNetApiHelper.ReadMultipleItemsFromOneServer(opcDaServerLink.Server, itemArguments, false, true, ReadMultipleItemsFromOneServerOperationCode);

                    // Values only: quality and timestamp are not part of these results.
                    ValueResult[] results = new ValueResult[argumentsArray.Length];
                    for (int i = 0; i < argumentsArray.Length; i++)
                    {
                        results[i] = NetApiEasyToOpcNetApi.ToValueResult(itemArguments[i].State, itemArguments[i].ItemValue,
                            itemArguments[i].Result(ReadMultipleItemValuesFromOneServerOperationErrorCode), ReadMultipleItemValuesFromOneServerOperationErrorCode, false);
                    }
                    return results;
                }
            }
            Exit: ;
        }
        catch (Exception exception)
        {
            permanentException = exception;
        }

        // Provide result arrays with error conditions.
        NetApiEasyDAClient.CheckException(permanentException, false);
        return GetValueResultWithException(argumentsArray, permanentException, ReadMultipleItemValuesFromOneServerOperationErrorCode);
    }

    /// <summary>
    /// Gets value results for specified arguments and exception.
    /// </summary>
    /// <typeparam name="TArguments">Type of arguments.</typeparam>
    [NotNull]
    public ValueResult[] GetValueResultWithException<TArguments>(
        [NotNull] TArguments[] argumentsArray,
        [NotNull] Exception exception,
        int exceptionErrorCode)
        where TArguments : OperationArguments
    {
        int length = argumentsArray.Length;
        ValueResult[] results = new ValueResult[length];
        for (int i = 0; i < length; i++)
        {
            // The state of each argument is kept so that callers can match error results back to
            // their requests.
            results[i] = ToValueResult(argumentsArray[i].State, null,
                ToOperationResult(null, argumentsArray[i].State, exception, exceptionErrorCode, false), exceptionErrorCode, false);
        }
        return results;
    }

    /// <summary>
    /// Gets operation results for specified arguments and exception.
    /// </summary>
    /// <typeparam name="TArguments">Type of arguments.</typeparam>
    [NotNull]
    public OperationResult[] GetOperationResultWithException<TArguments>(
        [NotNull] TArguments[] argumentsArray,
        [NotNull] Exception exception,
        int exceptionErrorCode)
        where TArguments : OperationArguments
    {
        int length = argumentsArray.Length;
        OperationResult[] results = new OperationResult[length];
        for (int i = 0; i < length; i++)
        {
            results[i] = ToOperationResult(null, argumentsArray[i].State, exception, exceptionErrorCode, false);
        }
        return results;
    }

    /// <summary>
    /// Gets easy DA VTQ results for specified arguments and exception.
    /// </summary>
    /// <typeparam name="TArguments">Type of arguments.</typeparam>
    [NotNull]
    public DAVtqResult[] GetDAVtqResultWithException<TArguments>(
        [NotNull] TArguments[] argumentsArray,
        [NotNull] Exception exception,
        int exceptionErrorCode)
        where TArguments : OperationArguments
    {
        int length = argumentsArray.Length;
        DAVtqResult[] results = new DAVtqResult[length];
        for (int i = 0; i < length; i++)
        {
            // The technology is unknown here because no server was reached; it does not matter,
            // since no value is converted.
            results[i] = ToDAVtqResult(argumentsArray[i].State, null,
                ToOperationResult(null, argumentsArray[i].State, exception, exceptionErrorCode, false),
                exceptionErrorCode, OpcTechnologies.Unknown);
        }
        return results;
    }

    /// <summary>
    /// Gets property values for the specified items, with multiple possibly different properties per item,
    /// from one OPC server.
    /// </summary>
    /// <param name="argumentsArray">Arguments for the operation.</param>
    /// <param name="multipleProperties">Multiple properties for multiple items in one server.</param>
    /// <returns>Results for all items.</returns>
    [NotNull]
    public ValueResult[] GetMultiplePropertyValuesFromOneServerForMultipleProperties(
        [NotNull] DAPropertyArguments[] argumentsArray,
        [NotNull] NetApiMultiplePropertiesKey multipleProperties)
    {
        Exception? permanentException;

        try
        {
            // Every argument must use the server of the key. ToOpcPropertyArguments marks any
            // argument that does not as failed.
            permanentException = _netApiEasyDaClient.CheckServerDescriptor(multipleProperties.ServerDescriptor);
            if (permanentException == null)
            {
                using (NetApiOpcDaServerLink opcDaServerLink = _opcServerCache.CreateOpcServerLink(multipleProperties.ServerDescriptor, _netApiEasyDaClient))
                {
                    opcDaServerLink.Connect(out permanentException);
                    if (permanentException != null)
                        goto Exit;

                    NetApiPropertyArguments[] itemArguments =
                        ToOpcPropertyArguments(argumentsArray, multipleProperties.ServerDescriptor, GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode);
                    OpcNetApiHelper.GetMultiplePropertyValuesFromOneServer(opcDaServerLink.Server, itemArguments, GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode);

                    ValueResult[] results = new ValueResult[argumentsArray.Length];
                    for (int i = 0; i < argumentsArray.Length; i++)
                    {
                        // The DATATYPE property is decoded as a data type, so a missing value
                        // becomes (short)0 instead of null.
                        results[i] = ToValueResult(itemArguments[i].State, itemArguments[i].ItemValue,
                            itemArguments[i].Result(GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode),
                            GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode,
                            itemArguments[i].PropertyID == Opc.Da.Property.DATATYPE);
                    }
                    return results;
                }
            }
            Exit: ;
        }
        catch (Exception exception)
        {
            permanentException = exception;
        }

        // Provide result arrays with error conditions.
        NetApiEasyDAClient.CheckException(permanentException, false);
        return GetValueResultWithException(argumentsArray, permanentException, GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode);
    }

    /// <summary>
    /// Writes multiple address-space items to one server.
    /// </summary>
    /// <param name="argumentsArray">Arguments for the operation, serving both as input and output; arguments that represent
    /// those items where the operation failed due to permanent failure (as opposed to a transient error) will have
    /// the exception indicating the permanent failure set.</param>
    /// <param name="serverDescriptor">Server descriptor that identifies the server.</param>
    /// <returns>Results of write operation.</returns>
    [NotNull]
    public OperationResult[] WriteMultipleItemsFromOneServer(
        [NotNull] DAItemVtqArguments[] argumentsArray,
        [NotNull] ServerDescriptor serverDescriptor)
    {
        Exception? permanentException;
        try
        {
            permanentException =
                _netApiEasyDaClient.CheckAllowedMode()
                ?? _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor);
            if (permanentException == null)
            {
                using (NetApiOpcDaServerLink opcDaServerLink = _opcServerCache.CreateOpcServerLink(serverDescriptor, _netApiEasyDaClient))
                {
                    opcDaServerLink.Connect(out permanentException);
                    if (permanentException != null)
                        goto Exit;

                    // Only DAItemVtqArguments writes carry quality and timestamp; the value-only
                    // overload below leaves them to the server.
                    NetApiItemArguments[] itemArguments = ToOpcItemArguments(argumentsArray, serverDescriptor, WriteMultipleItemsFromOneServerOperationErrorCode);
                    OpcNetApiHelper.WriteMultipleItemsFromOneServer(opcDaServerLink.Server, itemArguments, WriteMultipleItemsFromOneServerOperationErrorCode);

                    int count = argumentsArray.Length;
                    OperationResult[] results = new OperationResult[count];
                    for (int i = 0; i < count; i++)
                    {
                        // Write results carry no value, only the per-item operation result.
                        results[i] = itemArguments[i].Result(WriteMultipleItemsFromOneServerOperationErrorCode);
                    }
                    return results;
                }
            }
            Exit: ;
        }
        catch (Exception exception)
        {
            permanentException = exception;
        }

        // Provide result arrays with error conditions.
        NetApiEasyDAClient.CheckException(permanentException, false);
        return GetOperationResultWithException(argumentsArray, permanentException, WriteMultipleItemsFromOneServerOperationErrorCode);
    }

    /// <summary>
    /// Writes multiple address-space item values to one server.
    /// </summary>
    /// <param name="argumentsArray">Arguments for the operation, serving both as input and output; arguments that represent
    /// those items where the operation failed due to permanent failure (as opposed to a transient error) will have
    /// the exception indicating the permanent failure set.</param>
    /// <param name="serverDescriptor">Server descriptor that identifies the server.</param>
    /// <returns>Results of write operation.</returns>
    [NotNull]
    public OperationResult[] WriteMultipleItemValuesFromOneServer(
        [NotNull] DAItemValueArguments[] argumentsArray,
        [NotNull] ServerDescriptor serverDescriptor)
    {
        Exception? permanentException;
        try
        {
            permanentException =
                _netApiEasyDaClient.CheckAllowedMode()
                ?? _netApiEasyDaClient.CheckServerDescriptor(serverDescriptor);
            if (permanentException == null)
            {
                using (NetApiOpcDaServerLink opcDaServerLink = _opcServerCache.CreateOpcServerLink(serverDescriptor, _netApiEasyDaClient))
                {
                    opcDaServerLink.Connect(out permanentException);
                    if (permanentException != null)
                        goto Exit;

                    NetApiItemArguments[] itemArguments = ToOpcItemArguments(argumentsArray, serverDescriptor, WriteMultipleItemValuesFromOneServerOperationErrorCode);
                    OpcNetApiHelper.WriteMultipleItemsFromOneServer(opcDaServerLink.Server, itemArguments, WriteMultipleItemValuesFromOneServerOperationErrorCode);

                    int count = argumentsArray.Length;
                    OperationResult[] results = new OperationResult[count];
                    for (int i = 0; i < count; i++)
                    {
                        results[i] = itemArguments[i].Result(WriteMultipleItemValuesFromOneServerOperationErrorCode);
                    }
                    return results;
                }
            }
            Exit: ;
        }
        catch (Exception exception)
        {
            permanentException = exception;
        }

        // Provide result arrays with error conditions.
        NetApiEasyDAClient.CheckException(permanentException, false);
        return GetOperationResultWithException(argumentsArray, permanentException, WriteMultipleItemValuesFromOneServerOperationErrorCode);
    }

    // Subscription-related methods

    /// <summary>
    /// Subscribes multiple items from one server using handles.
    /// </summary>
    /// <param name="itemSubscriptionHandleArgumentsArray">Handles for the operation, serving both as input and output; arguments that represent
    /// those items where the operation failed due to permanent failure (as opposed to a transient error) will have
    /// the exception indicating the permanent failure set.</param>
    /// <param name="serverDescriptor">Server descriptor that identifies the server.</param>
    /// <param name="subscriptionSetId">ID of the subscription set.</param>
    public void SubscribeMultipleItemsFromOneServer(
        [NotNull] KeyValuePair<int, EasyDAItemSubscriptionArguments>[] itemSubscriptionHandleArgumentsArray,
        [NotNull] ServerDescriptor serverDescriptor,
        Guid subscriptionSetId)
    {
        // Important: The business must be thread-safe (lock other subscription-related methods too).

        // Subscriptions are served outside of lock.
        if (_disposing || _disposed)
            return;

        // Requests that belong to a set already replaced by BeforeUnsubscribeAll are ignored
        // without reporting an error.
        if (ActiveSubscriptionSetId != subscriptionSetId)
            return; // Drop silently

        // A bad server descriptor does not abort the request: the items still go through the
        // subscription machinery so each gets a permanent error event.
        Exception? permanentException = NetApiEasyDAClient.CheckException(_netApiEasyDaClient.CheckServerDescriptor(serverDescriptor), false);
        NetApiSubscription subscription;

        lock (_subscriptions)
        {
            // While we were waiting for lock, disposing entered or disposing done, do not do anything (this must be checked here again).
            if (_disposing || _disposed)
                return;

            // All requests with an invalid server descriptor share one subscription keyed by
            // ServerDescriptor.Null, so nothing tries to connect to the invalid server.
            if (permanentException != null)
                serverDescriptor = ServerDescriptor.Null;

            // One subscription per server descriptor; later calls for the same server reuse it and
            // add items to it.
            if (!_subscriptions.TryGetValue(serverDescriptor, out subscription!))
            {
                // The subscription records the set ID it was created under, and IsInActiveSet
                // compares against it later.
                subscription = new NetApiSubscription(subscriptionSetId, serverDescriptor, _netApiEasyDaClient, _subscriptionHandleManager, _opcServerCache, OnSubscriptionCanceled);
                subscription.ItemChanged += OnItemChanged;
                _subscriptions.Add(serverDescriptor, subscription);
            }
        }

        // Items are added outside the lock, so a slow server call does not block other
        // subscription methods.
        subscription.AddItems(ToOpcItemSubscriptionItemArguments(itemSubscriptionHandleArgumentsArray, serverDescriptor, permanentException));

        // Checked again after adding, because BeforeUnsubscribeAll may have replaced the set while
        // items were being added; in that case the new subscription is torn down straight away.
        if (ActiveSubscriptionSetId != subscriptionSetId)
            UnsubscribeAllItems(subscription.SubscriptionId);
    }

    /// <summary>
    /// Unsubscribes multiple items from one server.
    /// </summary>
    /// <param name="handles">Handles.</param>
    /// <param name="subscription">Subscription.</param>
    public void UnsubscribeMultipleItems([NotNull] int[] handles, [NotNull] NetApiSubscription subscription)
    {
        // Subscriptions are served outside of lock.
        if (!IsInActiveSet(subscription))
        {
            // A subscription from a replaced set is torn down completely rather than changed item
            // by item.
            UnsubscribeAllItems(subscription);
            return;
        }

        subscription.RemoveItems(handles);
    }

    /// <summary>
    /// Unsubscribes all items from a given server.
    /// </summary>
    public void UnsubscribeAllItems(Guid subscriptionId)
    // Important: The business must be thread-safe - protect _subscriptions, as this method is called also from another threads!
    {
        // Important: The business must be thread-safe (lock any variables/objects here - subscription-related methods might be called from arbitrary threads!).

        if (_disposing || _disposed)
            return;

        NetApiSubscription? subscription;

        lock (_subscriptions)
        {
            // While we were waiting for lock, disposing entered or disposing done, do not do anything (this must be checked here again).
            if (_disposing || _disposed)
                return;

            // Found by ID with a linear scan, because the dictionary is keyed by server
            // descriptor.
            subscription = _subscriptions.Values.FirstOrDefault(candidate => candidate != null && candidate.SubscriptionId == subscriptionId);
            if (subscription == null)
                return; // Already disposed or not found

            // The nested call takes the same lock again; this is allowed because Monitor locks are
            // re-entrant on one thread. It also means CancelSubscription runs while the lock is
            // held on this path.
            UnsubscribeAllItems(subscription);
        }
    }

    /// <summary>
    /// Unsubscribes all items from a given server.
    /// </summary>
    public void UnsubscribeAllItems([NotNull] NetApiSubscription subscription)
    {
        // Important: The business must be thread-safe (lock any variables/objects here - subscription-related methods might be called from arbitrary threads!).

        if (_disposing || _disposed)
            return;

        // Subscriptions are served outside of lock but we need exclusive access to _subscriptions.
        lock (_subscriptions)
        {
            // While we were waiting for lock, disposing entered or disposing done, do not do anything (this must be checked here again).
            if (_disposing || _disposed)
                return;

            // Remove it from the dictionary.
            if (_subscriptions.ContainsKey(subscription.ServerDescriptor))
                _subscriptions.Remove(subscription.ServerDescriptor);
        }

        // Cancelling happens after the entry is removed, and on the direct path outside the lock.
        // OnSubscriptionCanceled then finds no matching entry, or a newer one, and leaves it in
        // place.
        subscription.CancelSubscription();
    }

    /// <summary>
    /// Changes multiple active item subscriptions, on one server.
    /// </summary>
    public void ChangeMultipleItemSubscriptions([NotNull] DAHandleGroupArguments[] argumentsArray, [NotNull] NetApiSubscription subscription)
    {
        if (!IsInActiveSet(subscription))
        {
            UnsubscribeAllItems(subscription);
            return;
        }

        subscription.ModifyItems(argumentsArray);
    }

    /// <summary>
    /// Determines whether the subscription is in the active subscription set.
    /// </summary>
    /// <param name="subscription">Subscription.</param>
    private bool IsInActiveSet([NotNull] NetApiSubscription subscription)
    {
        // Locks the subscription object itself; other code that locks the same instance will wait
        // on this.
        lock (subscription)
        {
            return subscription.SubscriptionSetId == ActiveSubscriptionSetId;
        }
    }

    // Helper methods

    /// <summary>
    /// Converts the specified arguments to an operation result.
    /// </summary>
    /// <param name="result">Result to convert.</param>
    /// <param name="state">Associated state.</param>
    /// <param name="e">Exception to report.</param>
    /// <param name="exceptionErrorCode">Code to use when an exception is not available.</param>
    /// <param name="itemNotReturned">True if item was not returned.</param>
    /// <returns>Operation result.</returns>
    [NotNull]
    public static OperationResult ToOperationResult([CanBeNull] IResult? result, [CanBeNull] object? state, [CanBeNull] Exception? e, int exceptionErrorCode, bool itemNotReturned)
    {
        // The order matters: "not returned" wins over an explicit exception, which wins over a
        // missing result.
        if (itemNotReturned)
            return new OperationResult(state, new NetApiException(Resource1.ToOperationResult_RequestedItemIsNotReturned_Text), ItemNotReturnedOperationErrorCode);

        if (e != null)
            return new OperationResult(state, e, exceptionErrorCode);

        if (result == null)
            return new OperationResult(state, new NetApiException(Resource1.ToOperationResult_ResultIsNotSet_Text), ResultIsNotSetOperationErrorCode);

        // A success code equal to -1 is reported as 0; every other success code is passed through
        // as-is.
        if (result.ResultID.Succeeded())
            return new OperationResult(state, null, result.ResultID.Code == FailedResultDefinedByNameOperationErrorCode ? 0 : result.ResultID.Code);

        if (result.ResultID.Failed())
            return new OperationResult(state, new NetApiResultException(result), result.ResultID.Code == FailedResultDefinedByNameOperationErrorCode ? FailedResultDefinedByNameOperationErrorCode : result.ResultID.Code);

        // Reached when the result ID counts as neither succeeded nor failed.
        return new OperationResult(state, new NetApiResultException(result), UndefinedResultOperationErrorCode);
    }

    /// <summary>
    /// Converts the specified browse parameters to Opc.NetApi.Da.BrowseFilters.
    /// </summary>
    /// <param name="browseParameters">Browse parameters.</param>
    /// <param name="noBrowse">If true, nothing will be browsed.</param>
    /// <param name="removeHasChildren">If true, remove elements that have children.</param>
    /// <param name="postFiltering">If true, do post-browse filtering by property values.</param>
    /// <returns>Opc.NetApi.Da.BrowseFilters instance.</returns>
    [NotNull]
    private static Opc.Da.BrowseFilters ToDaBrowseFilters([NotNull] DABrowseParameters browseParameters, out bool noBrowse, out bool removeHasChildren, out bool postFiltering)
    {
        // All out flags start false, so the early None return leaves them defined.
        noBrowse = false;
        removeHasChildren = false;
        postFiltering = false;

        Opc.Da.BrowseFilters browseFilters = new Opc.Da.BrowseFilters();

        // A property filter cannot be given to the server as a plain browse filter. It is applied
        // after browsing, from property values the browse call is asked to return.
        bool accessRightsSpecified = (browseParameters.AccessRightsFilter != (DAAccessRight)DAAccessRights.None);

        // Browse filter.
        switch (browseParameters.BrowseFilter)
        {
            case DABrowseFilter.None:
                noBrowse = true;
                return browseFilters;
            case DABrowseFilter.Branches:
                browseFilters.BrowseFilter = browseFilter.branch;
                break;
            case DABrowseFilter.Flat:
                // Flat browsing is rejected by throwing. BrowseNodes catches this and reports it
                // through CheckException.
                throw new NotSupportedException(Resource1.ToDaBrowseFilters_DABrowseFilterFlatIsNotSupported_Text);

                // Servers may also return elements that have children; these are removed (by setting removeHasChildren=true).
            case DABrowseFilter.Leaves:
                browseFilters.BrowseFilter = browseFilter.item;
                removeHasChildren = true;
                break;
        }

        // Computed after the switch, because the None case returns before this point.
        bool dataTypeFilterSpecified = (browseParameters.DataTypeFilter != (VarType)VarTypes.Empty);

        // Element name filter.
        browseFilters.ElementNameFilter = string.IsNullOrEmpty(browseParameters.ElementNameFilter) ? null : browseParameters.ElementNameFilter;

        // Vendor filter.
        browseFilters.VendorFilter = string.IsNullOrEmpty(browseParameters.VendorFilter) ? null : browseParameters.VendorFilter;

        // Only the properties needed for the requested filters are asked for, with their values,
        // so PostFiltering can test each element.
        if (accessRightsSpecified || dataTypeFilterSpecified)
        {
            if (accessRightsSpecified && dataTypeFilterSpecified)
                browseFilters.PropertyIDs = new[] { Opc.Da.Property.ACCESSRIGHTS, Opc.Da.Property.DATATYPE };
            else
            {
                if (accessRightsSpecified)
                    browseFilters.PropertyIDs = new[] { Opc.Da.Property.ACCESSRIGHTS };
                else
                    browseFilters.PropertyIDs = new[] { Opc.Da.Property.DATATYPE };
            }

            browseFilters.ReturnPropertyValues = true;
            postFiltering = true;
        }

        return browseFilters;
    }

    private static bool PostFiltering([NotNull] BrowseElement element, [NotNull] DABrowseParameters browseParameters)
    {
        // Apply property filters.
        bool accessRightsFilterSpecified = (browseParameters.AccessRightsFilter != (DAAccessRight)DAAccessRights.None);
        bool dataTypeFilterSpecified = (browseParameters.DataTypeFilter != (VarType)VarTypes.Empty);
        try
        {
            // Every requested access-right bit must be present, for example a filter of 3 fails an
            // element whose rights are 1. The value is read as Int32 and widened for the mask
            // test.
            if (accessRightsFilterSpecified && (GetPropertyValue<Int32>(element.Properties, Property.ACCESSRIGHTS) & (Int64)browseParameters.AccessRightsFilter) != (Int64)browseParameters.AccessRightsFilter)
                return false;

            // The data type arrives converted by ToDAValue, and a missing value becomes (short)0.
            if (dataTypeFilterSpecified && GetPropertyValue<Int16>(element.Properties, Property.DATATYPE) != (int)browseParameters.DataTypeFilter)
                return false;
        }
        catch (InvalidCastException)
        {
            // A property value of an unexpected type excludes the element instead of failing the
            // whole browse.
            return false;
        }
        catch (CustomException)
        {
            // A property that is not present also excludes the element; GetPropertyValue signals
            // this by throwing CustomException.
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gets the value of the specified property.
    /// </summary>
    /// <param name="properties">Properties where the value is found.</param>
    /// <param name="propertyID">Property ID.</param>
    /// <exception cref="CustomException">Value not found.</exception>
    [CanBeNull]
    private static TResult GetPropertyValue<TResult>([CanBeNull] ItemProperty?[]? properties, PropertyID propertyID)
    {
        // A null array and an ID that is not found both lead to the throw below. The first entry
        // that matches wins.
        if (properties != null)
        {
            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i] != null &&
                    properties[i]!.ID == propertyID)
                {
                    // The cast is an unbox or reference conversion, so a boxed short read as Int64
                    // throws InvalidCastException; PostFiltering treats that as no match.
                    return (TResult)ToDAValue(properties[i]!.Value, propertyID == Opc.Da.Property.DATATYPE);
                }
            }
        }
        throw new CustomException();
    }

    /// <summary>
    /// The browse path is built from the display name, which falls back to "Unknown" when the
    /// server gives none.
    /// </summary>
    [NotNull]
    private static DANodeElement ToDANodeElement([NotNull] BrowseElement element, [CanBeNull] BrowsePath? basePath, OpcTechnologies technology)
    {
        // Compute the name of the node.
        string nodeName = element.Name ?? "Unknown";

        // Assemble the node name.
        string nodeCaption = nodeName;

        // Compute the related node path.
        BrowsePath? nodeBrowsePath = basePath == null ? null : new BrowsePath(basePath, nodeName);

        string? nodeLeafId;
        // For non-COM servers the item path is kept, as "" when absent. For COM servers it is
        // null.
        if (technology != OpcTechnologies.Com)
        {
            nodeLeafId = element.ItemPath ?? "";
        }
        else
        {
            nodeLeafId = null;
        }

        // An element counts as a branch when it is not an item or when it has children, so an item
        // with children is both branch and leaf.
        DANodeElement elem = new DANodeElement(
            nodeCaption,
            nodeBrowsePath,
            nodeLeafId,
            element.ItemName,
            !element.IsItem || element.HasChildren,
            element.IsItem,
            element.HasChildren);
        return elem;
    }

    /// <summary>
    /// Null names and strings from the server are replaced by empty values so the element never
    /// holds nulls.
    /// </summary>
    [NotNull]
    private static DAPropertyElement ToDAPropertyElement([NotNull] ItemProperty itemProperty)
    {
        return new DAPropertyElement(
            ToDAPropertyId(itemProperty.ID),
            itemProperty.ID.Name ?? new XmlQualifiedName(),
            ToVarType(itemProperty.DataType),
            itemProperty.Description ?? "",
            itemProperty.ItemName ?? "",
            itemProperty.ItemPath ?? "");
    }

    /// <summary>
    /// Converts the specified data type to VarType.
    /// </summary>
    /// <param name="dataType">Data type to convert.</param>
    /// <returns>VarType.</returns>
    [NotNull]
    private static VarType ToVarType([CanBeNull] System.Type? dataType)
    {
        // These checks mirror ToDAValue, so the advertised type matches the integer shapes values
        // are converted to.
        if (dataType == typeof(System.Type))
            return (VarType)VarTypes.I2;
        if (dataType != null && string.Equals(dataType.FullName, "System.RuntimeType"))
            return (VarType)VarTypes.I2;
        if (dataType == typeof(object))
            return (VarType)VarTypes.Empty;
        if (dataType == typeof(Quality))
            return (VarType)VarTypes.I2;
        if (dataType == typeof(accessRights))
            return (VarType)VarTypes.I4;
        if (dataType == typeof(euType))
            return (VarType)VarTypes.I4;
        if (dataType != null && VarTypeUtilities.FindVarType(dataType, out VarType varType))
            return varType;
        // Well, not possible to differentiate. User will have to inspect the concrete type to act upon it.
        return (VarType)VarTypes.Empty;
    }

    /// <summary>
    /// Converts the specified PropertyID instance to DAPropertyId instance.
    /// </summary>
    /// <param name="propertyID">PropertyID instance to convert.</param>
    /// <returns>DAPropertyId instance.</returns>
    [NotNull]
    private static DAPropertyId ToDAPropertyId(PropertyID propertyID)
    {
        // The 32-bit code is reinterpreted as unsigned before widening, for example a code of -1
        // becomes 4294967295 instead of -1.
        return new DAPropertyId((long)unchecked((uint)propertyID.Code));
    }

    /// <summary>
    /// The library's own PropertyID instances are reused for well-known codes, so equality checks
    /// such as the one against Property.DATATYPE hold for them.
    /// </summary>
    private static PropertyID ToPropertyID([NotNull] DAPropertyDescriptor propertyDescriptor)
    {
        // The reverse of ToDAPropertyId: the numeric ID is truncated back to 32 bits, for example
        // 4294967295 becomes -1. A null ID maps to code 0.
        int propertyCode = propertyDescriptor.PropertyId.IsNull ? 0 : unchecked((int)propertyDescriptor.PropertyId.NumericalValue);

        // Find well-known properties first.
        foreach (FieldInfo fieldInfo in typeof(Opc.Da.Property).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            // Reflection over all public static PropertyID fields runs on every call.
            if (fieldInfo.FieldType != typeof(PropertyID))
                continue;
            PropertyID wellKnownPropertyId = (PropertyID)fieldInfo.GetValue(typeof(PropertyID));
            if (propertyCode == wellKnownPropertyId.Code)
                return wellKnownPropertyId;
        }

        // Otherwise, use what the user says.
        if (propertyDescriptor.QualifiedName.IsEmpty)
            return new PropertyID(propertyCode);

        // A custom property keeps the name and namespace given by the user alongside its code.
        return new PropertyID(propertyDescriptor.QualifiedName.Name, propertyCode, propertyDescriptor.QualifiedName.Namespace);
    }

    /// <summary>
    /// Unlike the public overload, a success without an ItemValue is reported as "item not
    /// returned" rather than as an empty success.
    /// </summary>
    [NotNull]
    private static DAVtqResult ToDAVtqResult([CanBeNull] object? state, [CanBeNull] ItemValue? itemValue, [NotNull] OperationResult operationResult, int operationErrorCode, OpcTechnologies technology)
    {
        // This method is performancewise critical.

        if (operationResult.Succeeded)
        {
            try
            {
                if (itemValue != null)
                    return new DAVtqResult(state, ToDAVtq(itemValue, technology));
                // Reached only when the server reported success but supplied no value for the
                // item.
                operationResult = ToOperationResult(null, state, null, operationErrorCode, true);
            }
            catch (InvalidCastException e)
            {
                operationResult = ToOperationResult(null, state, e, operationErrorCode, false);
            }
        }
        return new DAVtqResult(state, operationResult.Exception, operationResult.ErrorCode);
    }

    /// <summary>
    /// The same ordering as ToDAVtqResult: a conversion failure turns into a per-item error, not an
    /// exception.
    /// </summary>
    [NotNull]
    private static ValueResult ToValueResult([CanBeNull] object? state, [CanBeNull] ItemValue? itemValue, [NotNull] OperationResult operationResult, int operationErrorCode, bool isDataType)
    {
        // This method is performancewise critical.

        if (operationResult.Succeeded)
        {
            try
            {
                if (itemValue != null)
                    return new ValueResult(state, Cls.ConvertToClsType(ToDAValue(itemValue.Value, isDataType)));
                operationResult = ToOperationResult(null, state, null, operationErrorCode, true);
            }
            catch (InvalidCastException e)
            {
                operationResult = ToOperationResult(null, state, e, operationErrorCode, false);
            }
        }
        return new ValueResult(state, operationResult.Exception, operationResult.ErrorCode);
    }

    /// <summary>
    /// Converts the specified NetApi's ItemValue to a easy DA VTQ.
    /// </summary>
    /// <param name="itemValue">NetApi's item value.</param>
    /// <param name="technology">Technology</param>
    /// <returns>DAVtq instance</returns>
    /// <exception cref="InvalidCastException">Returned information could not be cast to the requested type.</exception>
    [NotNull]
    private static DAVtq ToDAVtq([NotNull] ItemValue itemValue, OpcTechnologies technology)
    {
        // This method is performancewise critical.

        System.DateTime timestamp;
        // COM servers may leave out the timestamp, and FromFileTimeUtc(0) then stands for
        // "unknown". Other technologies must supply one or the conversion throws.
        if (technology == OpcTechnologies.Com)
        {
            timestamp = itemValue.TimestampSpecified ? itemValue.Timestamp : System.DateTime.FromFileTimeUtc(0L);
        }
        else
        {
            if (!itemValue.TimestampSpecified)
                throw new InvalidCastException(Resource1.ToDAVtq_TimestampIsNotSpecified_Text);
            timestamp = itemValue.Timestamp;
        }

        System.DateTime sourceTimestamp = timestamp;
        Quality quality;
        // Only XML servers may leave out the quality, which then defaults to Good; COM and other
        // servers must supply it.
        if (technology == OpcTechnologies.Xml)
        {
            Quality defaultQuality = Quality.Good;
            quality = itemValue.QualitySpecified ? itemValue.Quality : defaultQuality;
        }
        else
        {
            if (!itemValue.QualitySpecified)
                throw new InvalidCastException(Resource1.ToDAVtq_QualityIsNotSpecified_Text);
            quality = itemValue.Quality;
        }
        // The timestamp is converted to UTC; an Unspecified kind is treated as local time by
        // ToUniversalTime.
        var vtq = new DAVtq(BriviNex.BaseLib.Runtime.Cls.ConvertToClsType(ToDAValue(itemValue.Value, false)),
             sourceTimestamp.ToUniversalTime(), new DAQuality((ushort)quality.GetCode()));
        return vtq;
    }

    /// <summary>
    /// Converts the specified easy DA item arguments to corresponding NetApi item arguments.
    /// </summary>
    /// <param name="argumentsArray">Easy DA item arguments.</param>
    /// <param name="expectedServerDescriptor">The server descriptor that arguments are expected to use.</param>
    /// <param name="operationErrorCode">Code to use when operation error occurs.</param>
    /// <returns>NetApi item arguments.</returns>
    /// <exception cref="ArgumentException">One or more unexpected arguments were found.</exception>
    [NotNull]
    private static NetApiItemArguments[] ToOpcItemArguments<TArgument>(
        [NotNull] IList<TArgument> argumentsArray,
        [NotNull] ServerDescriptor expectedServerDescriptor,
        int operationErrorCode)
    where TArgument : DAItemArguments
    {
        // The output array is the same length as the input and indexed the same, which callers
        // rely on when pairing results.
        NetApiItemArguments[] itemArguments = new NetApiItemArguments[argumentsArray.Count];
        for (int i = 0; i < argumentsArray.Count; i++)
        {
            // The type switch below tests derived types before the base case, so the case order
            // must be kept.
            DAItemArguments argument = (DAItemArguments)argumentsArray[i];
            // Validation runs on every argument, but a failure only marks that one entry and
            // leaves the others to go ahead.
            Exception? permanentException = NetApiEasyDAClient.CheckException(
                CheckArgumentServerDescriptor(argument.ServerDescriptor, expectedServerDescriptor)
                ?? NetApiEasyDAClient.CheckNodeDescriptor(argument.ItemDescriptor), false);

            switch (argument)
            {
                case DAItemVtqArguments daWriteVtqArguments:
                {
                    itemArguments[i] = new NetApiItemArguments(daWriteVtqArguments.ItemDescriptor, daWriteVtqArguments.State, daWriteVtqArguments.Vtq);
                    if (permanentException != null)
                        itemArguments[i].SetResult(permanentException, operationErrorCode);
                }
                    break;
                case DAItemValueArguments daWriteValueArguments:
                {
                    itemArguments[i] = new NetApiItemArguments(daWriteValueArguments.ItemDescriptor, daWriteValueArguments.State, daWriteValueArguments.Value);
                    if (permanentException != null)
                        itemArguments[i].SetResult(permanentException, operationErrorCode);
                }
                    break;
                case DAReadItemArguments daReadProcessedValueArguments:
                {
                    itemArguments[i] = new NetApiItemArguments(daReadProcessedValueArguments.ItemDescriptor, daReadProcessedValueArguments.ReadParameters, daReadProcessedValueArguments.State);
                    if (permanentException != null)
                        itemArguments[i].SetResult(permanentException, operationErrorCode);
                }
                    break;
                default:
                {
                    itemArguments[i] = new NetApiItemArguments(argument.ItemDescriptor, argument.State);
                    if (permanentException != null)
                        itemArguments[i].SetResult(permanentException, operationErrorCode);
                }
                    break;
            }
        }
        return itemArguments;
    }

    /// <summary>
    /// Converts the specified easy DA property arguments to corresponding NetApi property arguments.
    /// </summary>
    /// <param name="argumentsArray">Easy DA property arguments.</param>
    /// <param name="expectedServerDescriptor">The server descriptor that arguments are expected to use.</param>
    /// <param name="operationErrorCode">Code to use when operation error occurs.</param>
    /// <returns>NetApi property arguments.</returns>
    /// <exception cref="ArgumentException">One or more unexpected arguments were found.</exception>
    [NotNull]
    private static NetApiPropertyArguments[] ToOpcPropertyArguments([NotNull] DAPropertyArguments[] argumentsArray, [NotNull] ServerDescriptor expectedServerDescriptor, int operationErrorCode)
    {
        NetApiPropertyArguments[] propertyArguments = new NetApiPropertyArguments[argumentsArray.Length];
        for (int i = 0; i < argumentsArray.Length; i++)
        {
            DAPropertyArguments arguments = argumentsArray[i];
            Exception? permanentException = NetApiEasyDAClient.CheckException(
                CheckArgumentServerDescriptor(arguments.ServerDescriptor, expectedServerDescriptor)
                ?? NetApiEasyDAClient.CheckNodeDescriptor(arguments.NodeDescriptor)
                ?? NetApiEasyDAClient.CheckPropertyDescriptor(arguments.PropertyDescriptor), false);

            // The property ID is resolved even when validation failed, so ToPropertyID must accept
            // any descriptor without throwing.
            propertyArguments[i] = new NetApiPropertyArguments(arguments.NodeDescriptor, ToPropertyID(arguments.PropertyDescriptor), arguments.State);
            if (permanentException != null)
                propertyArguments[i].SetResult(permanentException, operationErrorCode);
        }

        return propertyArguments;
    }

    /// <summary>
    /// Converts an easy DA node descriptor and group parameters to a NetApi item.
    /// </summary>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="groupParameters">Group parameters.</param>
    /// <returns>Item object with requested parameters.</returns>
    [NotNull]
    public static Item ToItem(
        [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAGroupParameters groupParameters)
    {
        // With no item ID the identifier is null.
        var item = new Item(ToItemIdentifier(nodeDescriptor));
        SetItemParameters(item, groupParameters);
        return item;
    }

    /// <summary>
    /// Sets item parameters according to the provided item group parameters.
    /// </summary>
    /// <param name="item">Item object to modify.</param>
    /// <param name="groupParameters">Group parameters.</param>
    /// <returns>The mask of what was actually genuinely changed.</returns>
    public static int SetItemParameters(
        [NotNull] Item item,
        [NotNull] DAGroupParameters groupParameters)
    {
        // Only the deadband is compared, so the mask can report at most StateMask.Deadband.
        StateMask changed = 0;
        if (item.Deadband.CompareTo(groupParameters.PercentDeadband) != 0)
        {
            changed |= StateMask.Deadband;
            item.Deadband = groupParameters.PercentDeadband;
        }

        // Set on every call, even when nothing changed, so the deadband is always sent to the
        // server.
        item.DeadbandSpecified = true;
        return (int)changed;
    }

    /// <summary>
    /// Sets item group parameters from the Item object of a subscription.
    /// </summary>
    /// <param name="groupParameters">Group parameters to modify.</param>
    /// <param name="item">Item object where the group parameters are stored.</param>
    /// <returns>True if any property has changed, otherwise false.</returns>
    public static bool SetGroupParameters(
        [NotNull] DAGroupParameters groupParameters,
        [NotNull] Item item)
    {
        // The group is updated only from values the item marks as specified.
        bool anyChanged = false;

        // Deadband
        if (item.DeadbandSpecified)
            if (groupParameters.PercentDeadband.CompareTo(item.Deadband) != 0)
            {
                groupParameters.PercentDeadband = item.Deadband;
                anyChanged = true;
            }

        return anyChanged;
    }

    [NotNull]
    private static NetApiDaItemSubscriptionArguments[] ToOpcItemSubscriptionItemArguments(
        [NotNull] KeyValuePair<int, EasyDAItemSubscriptionArguments>[] argumentsArray,
        [NotNull] ServerDescriptor expectedServerDescriptor,
        [CanBeNull] Exception? permanentException)
    {
        // Once an exception has been seen, every remaining item gets the same exception. The first
        // failure, or the failure passed in, carries on to later items.
        NetApiDaItemSubscriptionArguments[] itemHandleArguments = new NetApiDaItemSubscriptionArguments[argumentsArray.Length];
        for (int i = 0; i < argumentsArray.Length; i++)
        {
            int handle = argumentsArray[i].Key;
            EasyDAItemSubscriptionArguments arguments = argumentsArray[i].Value;

            itemHandleArguments[i] = new NetApiDaItemSubscriptionArguments(arguments, handle);

            // The server descriptor check only runs when there is no earlier error, so an invalid
            // descriptor reported by the caller is not replaced by a mismatch error.
            if (permanentException == null)
                if (!expectedServerDescriptor.Equals(arguments.ServerDescriptor))
                    permanentException = NetApiEasyDAClient.CheckException(
                        new ArgumentException(Resource1.ToOpcItemSubscriptionItemArguments_NotExpectedArgument_Text),
                        false);

            if (permanentException == null)
                permanentException = NetApiEasyDAClient.CheckException(NetApiEasyDAClient.CheckNodeDescriptor(arguments.ItemDescriptor), false);

            if (permanentException != null)
            {
                itemHandleArguments[i].Exception = permanentException;
                // Failed items are still handed to the subscription, which then reports the error
                // as an item-changed event instead of throwing.
                itemHandleArguments[i].SubscriptionState = NetApiItemSubscriptionState.PermanentErrorToEvent;
            }
        }

        return itemHandleArguments;
    }

    /// <summary>
    /// Raised with the client as sender rather than this object, so handlers see the public client.
    /// </summary>
    private void OnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
    {
        if (_disposing || _disposed)
            return;

        // The handler is read once into a local by ?., so a handler removed concurrently does not
        // cause a null reference.
        ItemChanged?.Invoke(_netApiEasyDaClient, easyDAItemChangedEventArgs);
    }

    /// <summary>
    /// Called by a subscription when it cancels itself.
    /// </summary>
    private void OnSubscriptionCanceled([NotNull] NetApiSubscription subscription)
    {
        // Important: The business must be thread-safe - protect _subscriptions, as this method is called also from another threads!

        if (_disposing || _disposed)
            return;

        lock (_subscriptions)
        {
            // While we were waiting for lock, disposing entered or disposing done, do not do anything (this must be checked here again).
            if (_disposing || _disposed)
                return;

            // Removed only if the entry is still this exact subscription; a newer one for the same
            // server may already have replaced it.
            if (_subscriptions.TryGetValue(subscription.ServerDescriptor, out var currentSubscription))
                if (subscription.Equals(currentSubscription))
                    _subscriptions.Remove(subscription.ServerDescriptor);
        }
    }

    // Various helper stuff

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Compares with static Equals, so two null descriptors count as equal. A mismatch names the
    /// expected server in the message.
    /// </summary>
    [CanBeNull]
    private static Exception? CheckArgumentServerDescriptor([NotNull] ServerDescriptor argumentServerDescriptor, [NotNull] ServerDescriptor expectedServerDescriptor)
    {
        // Used only internally in this unit - no need for preconditions - checks written as code.
        if (!Equals(argumentServerDescriptor, expectedServerDescriptor))
            return new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.CheckServerDescriptor_NotExpectedServerDescriptor_TextFormat, expectedServerDescriptor));
        return null;
    }

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }
}

}
