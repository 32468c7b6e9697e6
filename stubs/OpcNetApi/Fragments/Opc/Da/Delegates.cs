/*
 * Declares delegate signatures for asynchronous browse, read, write, subscription, status and
 * result-filter calls, and for completion and data-change callbacks.
 */
namespace Opc.Da;

delegate BrowseElement[] BrowseAsyncDelegate(ItemIdentifier itemID, BrowseFilters filters, out BrowsePosition position);

delegate BrowseElement[] BrowseNextAsyncDelegate(ref BrowsePosition position);

delegate void CancelCompleteEventHandler(object requestHandle);

delegate void CancelSubscriptionAsyncDelegate(ISubscription subscription);

delegate ISubscription CreateSubscriptionAsyncDelegate(SubscriptionState state);

delegate void DataChangedEventHandler(object subscriptionHandle, object requestHandle, ItemValueResult[] values);

delegate ItemPropertyCollection[] GetPropertiesAsyncDelegate(ItemIdentifier[] itemIDs, PropertyID[] propertyIDs, string itemPath, bool returnValues);

/// <summary>
/// A delegate to asynchronously get the result filters.
/// </summary>
public delegate int GetResultFiltersAsyncDelegate();

delegate ServerStatus GetStatusAsyncDelegate();

delegate ItemValueResult[] ReadAsyncDelegate(Item[] items);

delegate void ReadCompleteEventHandler(object requestHandle, ItemValueResult[] results);

delegate void SetResultFiltersAsyncDelegate(int filters);

delegate IdentifiedResult[] WriteAsyncDelegate(ItemValue[] items);

delegate void WriteCompleteEventHandler(object requestHandle, IdentifiedResult[] results);
