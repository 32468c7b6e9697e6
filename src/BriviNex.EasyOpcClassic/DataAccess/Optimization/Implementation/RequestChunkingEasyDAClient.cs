using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation;

/// <summary>
/// Implements chunking of requests of <see cref="IEasyDAClient"/>.
/// </summary>
internal class RequestChunkingEasyDAClient([NotNull] IEasyDAClient innerClient) : ForwardingEasyDAClient(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
{
    /// <summary>
    /// The parameters to use for request chunking.
    /// </summary>
    // Parameters property is using this field as its backing storage.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DARequestChunkingParameters _parameters = new();

    #region Public Properties

    /// <summary>
    /// The parameters to use for request chunking.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public DARequestChunkingParameters Parameters
    {
        // The same instance is returned, so changes made to the object after assignment take
        // effect on the next call without reassigning it.
        get => _parameters;
        // The setter does not reject null even though the property is marked as not null; every
        // forwarded batch call reads the chunk sizes and grouping flag from this object.
        set => _parameters = value;
    }

    #endregion // Public Properties

    #region Public Methods

    /// <summary>
    /// Changes subscription of multiple items on the server, and returns results.
    /// </summary>
    /// <param name="argumentsArray">Operation descriptors in array.
    /// Each operation descriptor contains handle of existing item subscription and also server descriptor with
    /// operation arguments.</param>
    /// <seealso cref="ChangeItemSubscription"/>
    /// <seealso cref="IEasyDAClient.ChangeMultipleItemSubscriptions"/>
    /// <seealso cref="ReadMultipleItems"/>
    /// <remarks>
    /// Note: Not all parameters set originally by
    /// <see cref="IEasyDAClient.ChangeMultipleItemSubscriptions(DAHandleGroupArguments[])"/> can be changed; in
    /// particular, the item list and cannot be changed.
    /// <para/>
    /// If there are 2 or more operation descriptors in the array with the same subscription handle, the behavior
    /// may depend on the server or its access method, e.g., the changes may or may not be consolidated.
    /// </remarks>
    public override void ChangeMultipleItemSubscriptions(params DAHandleGroupArguments[] argumentsArray)
    {
        // Grouping needs the server of each entry, which here is looked up from the existing
        // subscription by handle, because a change request carries only the handle.
        ChunkRequests(
            Check.PassThroughAllNonNull(argumentsArray, nameof(argumentsArray)),
            arguments =>
                GetItemSubscriptionArguments(arguments.Handle).ServerDescriptor,
            list => base.ChangeMultipleItemSubscriptions(list.ToArray()),
            _parameters.ChangeItemSubscriptionsChunkSize);
    }

    /// <summary>
    /// Gets values of multiple standard properties of multiple items from a single given OPC server.
    /// </summary>
    /// <param name="argumentsArray"></param>
    /// <returns>
    /// Results in array.
    /// Each operation result contains pricipal property value and operation status.
    /// </returns>
    /// <seealso cref="IEasyDAClient.GetMultiplePropertyValues(DAPropertyArguments[])"/>
    /// <seealso cref="GetPropertyValue"/>
    public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        // Results come back in chunk order, and chunks are processed in the order produced by the
        // grouping, so with grouping enabled the result order depends on how the extension orders
        // groups.
        return ChunkRequests(
            Check.PassThroughAllNonNull(argumentsArray, nameof(argumentsArray)),
            arguments => arguments.ServerDescriptor,
            chunk => base.GetMultiplePropertyValues(chunk.ToArray()),
            _parameters.GetPropertyValuesChunkSize);
    }

    /// <summary>
    /// Reads values of multiple items from a single given OPC server.
    /// </summary>
    /// <remarks>
    /// The items are read directly from the hardware, skipping the cache.
    /// </remarks>
    /// <param name="argumentsArray">Operation descriptors in array.
    /// Each operation descriptor containing item's descriptor
    /// and also server descriptor with operation arguments.</param>
    /// <returns>
    /// Results in array.
    /// Each operation result contains <see cref="Vtq"/> structure with read value
    /// and its quality, timestamp and operation status.
    /// </returns>
    /// <overloads>Reads value of an item</overloads>
    /// <seealso cref="IEasyDAClient.ReadMultipleItems(DAReadItemArguments[])"/>
    /// <seealso cref="SubscribeMultipleItems"/>
    public override DAVtqResult[] ReadMultipleItems(params DAReadItemArguments[] argumentsArray)
    {
        // Each chunk is materialized into a new array because the inner client accepts arrays
        // only; the chunk size comes from the current parameters at call time.
        return ChunkRequests(
            Check.PassThroughAllNonNull(argumentsArray, nameof(argumentsArray)),
            arguments => arguments.ServerDescriptor,
            chunk => base.ReadMultipleItems(chunk.ToArray()),
            _parameters.ReadItemsChunkSize);
    }

    /// <summary>
    /// Subscribes multiple items and registers a method where data changes of its item are reported.
    /// </summary>
    /// <param name="argumentsArray">
    /// Operation descriptors in array. Each operation descriptor contains object that implements the
    /// <see cref="EasyDAItemChangedEventHandlerObsolete"/> method, descriptors of the items, and also server descriptor with
    /// operation arguments.
    /// </param>
    /// <returns>
    /// Subscription handles of the subscribed items in array. The returned value can be saved for later use with other methods,
    /// until the subscription is cancelled. The value is valid only locally, i.e. in the current instance of EasyOPC object.
    /// </returns>
    /// <seealso cref="IEasyDAClient.SubscribeMultipleItems(EasyDAItemSubscriptionArguments[])"/>
    /// <seealso cref="UnsubscribeMultipleItems"/>
    /// <seealso cref="ReadMultipleItems"/>
    public override int[] SubscribeMultipleItems(params EasyDAItemSubscriptionArguments[] argumentsArray)
    {
        // The returned handles are concatenated across chunks, so their count equals the number of
        // input arguments only if the inner client returns one handle per argument in every chunk.
        return ChunkRequests(
            Check.PassThroughAllNonNull(argumentsArray, nameof(argumentsArray)),
            arguments => arguments.ServerDescriptor,
            chunk => base.SubscribeMultipleItems(chunk.ToArray()),
            _parameters.SubscribeItemsChunkSize);
    }

    /// <summary>
    /// Cancels subscription of multiple items.
    /// </summary>
    /// <param name="handlesToUnsubscribe">
    /// A sequence of subscription handles, in array of the items that are to be unsubscribed.
    /// </param>
    /// <seealso cref="IEasyDAClient.UnsubscribeMultipleItems(System.Collections.Generic.IEnumerable{int})"/>
    public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
    {
        // The handles are not checked element by element, since they are value types; each handle
        // must still belong to an existing subscription so that its server can be looked up for
        // grouping.
        ChunkRequests(
            Check.PassThroughNonNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe)),
            handle => GetItemSubscriptionArguments(handle).ServerDescriptor,
            list => base.UnsubscribeMultipleItems(list),
            _parameters.UnsubscribeItemsChunkSize);
    }

    /// <summary>
    /// Writes VQT attributes of multiple items on a single given OPC server.
    /// </summary>
    /// <param name="argumentsArray">
    /// Operation descriptors in array. Each operation descriptor containing descriptor of the item,
    /// its new VQT attributes, and also server descriptor with operation arguments.
    /// </param>
    /// <returns>
    /// Results in array. Each operation result contains operation status.
    /// </returns>
    /// <seealso cref="IEasyDAClient.WriteMultipleItems(DAItemVtqArguments[])"/>
    public override OperationResult[] WriteMultipleItems(params DAItemVtqArguments[] argumentsArray)
    {
        // Null entries are rejected before any chunk is sent, so a bad argument fails the whole
        // call instead of part way through the batch.
        return ChunkRequests(
            Check.PassThroughAllNonNull(argumentsArray, nameof(argumentsArray)),
            arguments => arguments.ServerDescriptor,
            chunk => base.WriteMultipleItems(chunk.ToArray()),
            _parameters.WriteItemsChunkSize);
    }

    /// <summary>
    /// Writes values of multiple items on a single given OPC server.
    /// </summary>
    /// <param name="argumentsArray">
    /// Operation descriptors in array. Each operation descriptor containing descriptor of the item,
    /// its new value, and also server descriptor with operation arguments.
    /// </param>
    /// <returns>
    /// Results in array. Each operation result contains operation status.
    /// </returns>
    /// <seealso cref="IEasyDAClient.WriteMultipleItemValues(DAItemValueArguments[])"/>
    /// <seealso cref="WriteItemValue"/>
    public override OperationResult[] WriteMultipleItemValues(params DAItemValueArguments[] argumentsArray)
    {
        // Writes are split and sent one chunk after another, so a failure part way through leaves
        // earlier chunks already written.
        return ChunkRequests(
            Check.PassThroughAllNonNull(argumentsArray, nameof(argumentsArray)),
            arguments => arguments.ServerDescriptor,
            chunk => base.WriteMultipleItemValues(chunk.ToArray()),
            _parameters.WriteItemValuesChunkSize);
    }

    #endregion // Public Methods

    #region Private Methods

    /// <summary>
    /// Divides a possibly large request into smaller chunks, then calls specified action with each chunk.
    /// [execution of the operation with a single server]
    /// </summary>
    /// <typeparam name="TInput">Type of argument that is the source of the operation.</typeparam>
    /// <param name="source">Operation arguments.</param>
    /// <param name="keySelector">Function to select the server descriptor as the key for grouping.</param>
    /// <param name="chunkSelector">Function to call with each chunk.</param>
    /// <param name="keyChunkSize">Maximum size of a chunk in a grouping.</param>
    private void ChunkRequests<TInput>(
        [NotNull] IEnumerable<TInput> source,
        [NotNull] Func<TInput, ServerDescriptor> keySelector, [NotNull] Action<IEnumerable<TInput>> chunkSelector,
        int keyChunkSize)
    {
        // A null key selector turns grouping off, and the input is then chunked in its given order
        // without regard to server.
        source.OptionalGroupChunkProcess(
            _parameters.GroupByServer ? keySelector : null, chunkSelector, keyChunkSize);
    }

    /// <summary>
    /// Divides a possibly large request into smaller chunks, then calls specified action with each chunk.
    /// [execution of the operation with a single server]
    /// </summary>
    /// <typeparam name="TInput">Type of argument that is the source of the operation.</typeparam>
    /// <typeparam name="TOutput">Type of result of the operation.</typeparam>
    /// <param name="source">Operation arguments.</param>
    /// <param name="keySelector">Function to select the server descriptor as the key for grouping.</param>
    /// <param name="chunkSelector">Function to call with each chunk.</param>
    /// <param name="keyChunkSize">Maximum size of a chunk in a grouping.</param>
    [ItemNotNull]
    [NotNull]
    private TOutput[] ChunkRequests<TInput, TOutput>(
        [NotNull] IEnumerable<TInput> source,
        [NotNull] Func<TInput, ServerDescriptor> keySelector,
        [NotNull] Func<IEnumerable<TInput>, IEnumerable<TOutput>> chunkSelector,
        int keyChunkSize)
    {
        // ReSharper disable once PossibleMultipleEnumeration
        return
            source.OptionalGroupChunkSelect(
                _parameters.GroupByServer ? keySelector : null, chunkSelector, keyChunkSize)
                .ToArray();
    }

    #endregion // Private Methods

    /// <summary>
    /// Checks invariants of this object.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
