/*
 * Lets callers use their own monitored-item handles while the inner client uses different ones, by
 * forwarding each call and translating handles in both directions. ForwardingDictionary holds the
 * pairing: the key is the inner client's handle and the value is the caller's handle. Reads
 * translate caller handles to inner ones and write the caller's handle back onto the returned
 * arguments, and unsubscribes drop the pairing as well as the inner subscription.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel.SpeedOptimized;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Implementation;

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// AlleRo Client class that handles handle mapping.
/// </summary>
////////////////////////////////////////////////////////////////////////////////
internal partial class HandleMappingEasyUAClient : ForwardingEasyUAClient
{
    #region Construction

    public HandleMappingEasyUAClient([NotNull] CookieManager cookieManager,
        [NotNull] IEasyUAClient innerClient)
        : base(innerClient)
    {
        this._cookieManager = cookieManager;
    }

    #endregion

    #region Methods overridden from ForwardingEasyUAClient

    public override EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
    {
        var targetHandle = this.TargetHandleFromHandle(handle);
        var result = this.InnerClient.GetMonitoredItemArguments(targetHandle);
        // The inner client's arguments carry the inner handle, so a new instance is returned with
        // Handle set back to the handle the caller asked about.
        return new EasyUAMonitoredItemArguments(result) { Handle = handle };
    }

    public override EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
    {
        var result = new EasyUAMonitoredItemArgumentsDictionary();
        // Each pair's key is the inner handle used for the lookup, and its value is the caller's
        // handle under which the result is filed, so the returned dictionary is keyed by the
        // handles callers know.
        foreach (var pair in this.ForwardingDictionary)
        {
            var handle = pair.Value;
            var monitoredItemArguments = this.InnerClient.GetMonitoredItemArguments(pair.Key);
            monitoredItemArguments.Handle = handle;
            result.AddNew(handle, monitoredItemArguments);
        }

        return result;
    }

    public override bool IsKnownMonitoredItemSubscriptionHandle(int handle)
    {
        return this.TargetHandleExists(handle);
    }

    public override void UnsubscribeAllMonitoredItems()
    {
        this.ForwardingDictionary.Clear();
        this.InnerClient.UnsubscribeAllMonitoredItems();
    }

    public override void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
    {
        // AsArray runs the lazy Select now, while the mappings still exist; if it ran after
        // RemoveHandleMapping, the same translation would work against removed entries.
        var targetHandlesArray = handlesToUnsubscribe.Select(this.TargetHandleFromHandle)
            .AsArray();
        this.RemoveHandleMapping(handlesToUnsubscribe);
        this.InnerClient.UnsubscribeMultipleMonitoredItems(targetHandlesArray);
    }

    #endregion
}
