/*
 * Wraps another client and hands callers its own outer handles instead of the inner client's
 * handles. Outer handles come from a cookie manager, and a dictionary maps each outer handle to
 * the handle the inner client returned. Subscribing obtains a fresh outer handle per item,
 * forwards the arguments and records the pairs. Other calls translate outer handles to inner ones
 * under a lock and then forward to the inner client outside it. Derived classes can enumerate,
 * reserve or remap outer handles through the protected members.
 */
namespace BriviNex.EasyOpc.UA.Implementation;

using BaseLib.Identification;
using BaseLib.Annotations;
using BaseLib.Collections.Generic.Internal.Extensions;
using BaseLib.Extensions.Internal;
using OperationModel;
using BaseLib.Testing;
using BriviNex.BaseLib;

/// <summary>
/// Specialized worker class for Easy OPC clients that translates to/from inner handles and handles returned
/// to the outer world.
/// </summary>
[Designable(false)]
[InheritTesters(false)]
internal class HandleMappingEasyUAClient : UA.Internal.ForwardingEasyUAClient
{
    /// <summary>
    /// Source of outer handles; ObtainNewHandle asks it for the next value not already a key in
    /// _innerHandleDictionary.
    /// </summary>
    [NotNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly CookieManager _cookieManager;
    /// <summary>
    /// Maps each outer handle to the inner client's handle; read and written only under _serialize.
    /// </summary>
    [NotNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly Dictionary<int, int> _innerHandleDictionary = new();
    [NotNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly object _serialize = new();

    public HandleMappingEasyUAClient([NotNull] CookieManager cookieManager, [NotNull] IEasyUAClient innerClient)
      : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(innerClient, "innerClient"))
    {
        _cookieManager = cookieManager;
    }

    /// <summary>
    /// Builds the cookie manager from the offset and then delegates to the other constructor.
    /// </summary>
    public HandleMappingEasyUAClient(int offset, [NotNull] IEasyUAClient innerClient)
      : this(CookieManager.Create(offset, true), BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(innerClient, "innerClient"))
    {
    }

    /// <summary>
    /// The dictionary keys become the outer handles returned to the caller. Keys and Values are
    /// read separately, and key i is paired with the inner handle returned for value i. An empty
    /// dictionary returns at once, without calling the inner client.
    /// </summary>
    [NotNull]
    public int[] MappedSubscribeMultipleMonitoredItems(
      [NotNull, ElementsNotNull] Dictionary<int, EasyUAMonitoredItemArguments> monitoredItemArgumentsDictionary)
    {
        if (monitoredItemArgumentsDictionary.Count == 0)
        {
            return Array.Empty<int>();
        }
        // The inner client is called outside the lock and returns one handle per value, in the
        // same order.
        int[] array = base.SubscribeMultipleMonitoredItems(monitoredItemArgumentsDictionary.Values.ToArray());
        int[] innerHandleArray = monitoredItemArgumentsDictionary.Keys.ToArray();
        lock (_serialize)
        {
            for (int length = array.Length, i = 0; i < length; ++i)
            {
                int innerHandle = innerHandleArray[i];
                _innerHandleDictionary[innerHandle] = array[i];
            }
        }
        return innerHandleArray;
    }

    [Pure, MustUseReturnValue]
    public override EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
    {
        int innerHandle;
        // Only the translation happens under the lock; an unknown outer handle throws before the
        // inner client is asked.
        lock (this._serialize)
            innerHandle = this.GetInnerHandle(handle);
        return base.GetMonitoredItemArguments(innerHandle);
    }

    public override EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
    {
        lock (this._serialize)
        {
            EasyUAMonitoredItemArgumentsDictionary monitoredItemArgumentsDictionary = base.GetMonitoredItemArgumentsDictionary();
            // Rekeys the inner client's dictionary by outer handle. With the mapping {1→100} and
            // inner entry 100→args, the result holds 1→args.
            return new EasyUAMonitoredItemArgumentsDictionary(this._innerHandleDictionary.Select(pair => new KeyValuePair<int, EasyUAMonitoredItemArguments>(pair.Key, monitoredItemArgumentsDictionary[pair.Value])));
        }
    }

    [Pure, MustUseReturnValue]
    public override bool IsKnownMonitoredItemSubscriptionHandle(int handle)
    {
        lock (_serialize)
        {
            // Answered from the mapping alone; the inner client is not consulted.
            return _innerHandleDictionary.ContainsKey(handle);
        }
    }

    public override int[] SubscribeMultipleMonitoredItems(
      EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
    {
        // Assigns a fresh outer handle to each item and lets MappedSubscribeMultipleMonitoredItems
        // do the forwarding and recording.
        var dictionary = new Dictionary<int, EasyUAMonitoredItemArguments>(monitoredItemArgumentsArray.Length);
        foreach (EasyUAMonitoredItemArguments monitoredItemArguments in monitoredItemArgumentsArray)
        {
            int newHandle = this.ObtainNewHandle();
            dictionary.AddNew(newHandle, monitoredItemArguments);
        }
        return this.MappedSubscribeMultipleMonitoredItems(dictionary);
    }

    public override void ChangeMultipleMonitoredItemSubscriptions(
      EasyUASubscriptionChangeArguments[] argumentsArray)
    {
        EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray;
        lock (_serialize)
        {
            int length = argumentsArray.Length;
            subscriptionChangeArgumentsArray = new EasyUASubscriptionChangeArguments[length];
            for (int index = 0; index < length; ++index)
            {
                EasyUASubscriptionChangeArguments changeArguments = argumentsArray[index];
                int innerHandle = this.GetInnerHandle(changeArguments.Handle);
                // Each argument is cloned and only the clone's Handle is replaced, so the caller's
                // objects keep their outer handles. Any unknown handle throws before the inner
                // client is called.
                var subscriptionChangeArguments = (EasyUASubscriptionChangeArguments)changeArguments.MemberwiseClone();
                subscriptionChangeArguments.Handle = innerHandle;
                subscriptionChangeArgumentsArray[index] = subscriptionChangeArguments;
            }
        }
        base.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
    }

    public override void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
    {
        List<int> innerHandleList;
        lock (_serialize)
        {
            List<int> outerHandleList;
            // Translation happens before any removal, so an unknown handle throws with the mapping
            // unchanged. The mappings are removed before the inner client unsubscribes.
            this.GetOuterAndInnerHandleLists(handlesToUnsubscribe, out outerHandleList, out innerHandleList);
            _innerHandleDictionary.RemoveRange(outerHandleList);
        }
        base.UnsubscribeMultipleMonitoredItems(innerHandleList);
    }

    public override void UnsubscribeAllMonitoredItems()
    {
        // The inner client is cleared first, and the mapping only after that call returns.
        base.UnsubscribeAllMonitoredItems();
        lock (_serialize)
            _innerHandleDictionary.Clear();
    }

    [NotNull]
    protected IEnumerable<int> GetMonitoredItemHandles()
    {
        // Returns the dictionary's own key collection rather than a copy; the lock covers only
        // fetching it.
        lock (this._serialize)
            return this._innerHandleDictionary.Keys;
    }

    /// <summary>
    /// Virtual so that derived classes can mark further values as taken, which ObtainNewHandle will
    /// then skip.
    /// </summary>
    protected virtual bool IsMonitoredItemHandleTaken(int handle)
    {
        lock (this._serialize)
            return this._innerHandleDictionary.ContainsKey(handle);
    }

    protected int ObtainNewHandle()
    {
        return _cookieManager.NextCookieValueThat(h => !this.IsMonitoredItemHandleTaken(h));
    }

    /// <summary>
    /// Moves an existing inner handle to a new outer key. A missing oldHandle makes the indexer
    /// throw KeyNotFoundException before anything is removed.
    /// </summary>
    protected void RemapHandle(int oldHandle, int newHandle)
    {
        lock (this._serialize)
        {
            int result = this._innerHandleDictionary[oldHandle];
            this._innerHandleDictionary.RemoveExisting(oldHandle);
            this._innerHandleDictionary.AddNew(newHandle, result);
        }
    }

    /// <summary>
    /// Callers hold _serialize around this lookup.
    /// </summary>
    private int GetInnerHandle(int handle)
    {
        int innerHandle;
        if (!_innerHandleDictionary.TryGetValue(handle, out innerHandle))
        {
            throw new ArgumentException($"Monitored item subscription handle {handle} is unknown in handle mapping OPC UA client.").SetErrorId("BriviNex.{5ACABE5A}");
        }
        return innerHandle;
    }

    /// <summary>
    /// Given a list of outer handles, it translates them into inner handles and returns both lists.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    private void GetOuterAndInnerHandleLists(
      [NotNull] IEnumerable<int> outerHandles,
      [NotNull] out List<int> outerHandleList,
      [NotNull] out List<int> innerHandleList)
    {
        // Both lists follow the input order, and the method stops at the first unknown handle by
        // letting GetInnerHandle throw.
        outerHandleList = new List<int>();
        innerHandleList = new List<int>();
        foreach (int outerHandle in outerHandles)
        {
            outerHandleList.Add(outerHandle);
            int innerHandle = this.GetInnerHandle(outerHandle);
            innerHandleList.Add(innerHandle);
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
