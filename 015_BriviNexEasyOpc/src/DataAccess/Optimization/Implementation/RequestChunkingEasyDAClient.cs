using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Implementation;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation
{
    /// <summary>
    /// Provides chunking of Data Access requests.
    /// </summary>
    internal class RequestChunkingEasyDAClient : ForwardingEasyDAClient
    {
        /// <summary>
        /// Request chunking parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DARequestChunkingParameters _parameters = new DARequestChunkingParameters();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">Inner client.</param>
        public RequestChunkingEasyDAClient([NotNull] IEasyDAClient innerClient)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
        }

        /// <summary>
        /// Request chunking parameters.
        /// </summary>
        /// <value>
        /// The property value is an instance of
        /// <see cref="DARequestChunkingParameters"/>.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public DARequestChunkingParameters Parameters
        {
            // Chunk sizes and GroupByServer are read from this object on every call, so a replaced
            // instance takes effect for the next request.
            get => _parameters;
            set => _parameters = value;
        }

        /// <summary>
        /// Changes the buffering method or subscription state of multiple subscription objects.
        /// </summary>
        /// <param name="argumentsArray">
        /// An array of arguments to the operation.
        /// The array has to contain at least one element;
        /// each element has to have the <see cref="DAHandleGroupArguments.ServerDescriptor" /> property
        /// specifying the server.
        /// </param>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            // Subscription-change arguments carry only a handle, so the server used for grouping
            // is looked up from the stored subscription arguments of that handle rather than read
            // from the element itself.
            ChunkRequests(
                argumentsArray.PassThroughAllNonNull(nameof(argumentsArray)),
                arguments => GetItemSubscriptionArguments(arguments.Handle).ServerDescriptor,
                list => base.ChangeMultipleItemSubscriptions(list.ToArray()),
                _parameters.ChangeItemSubscriptionsChunkSize);
        }

        /// <summary>
        /// Gets the values of properties represented by multiple <see cref="DAPropertyIdAddress" /> objects.
        /// The objects are part of multiple <see cref="DAPropertyArguments" /> objects.
        /// </summary>
        /// <param name="argumentsArray">
        /// An array of arguments to the operation.
        /// The array has to contain at least one element.
        /// </param>
        /// <returns>
        /// An array of <see cref="ValueResult" /> objects, one per each element in
        /// the <paramref name="argumentsArray" /> argument.
        /// Unless an error occurred, each <see cref="ValueResult" /> object contains
        /// the final value as well as the quality and timestamp associated with it, as
        /// provided by the OPC server.
        /// </returns>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Property value requests are grouped by their own server descriptor and split by the
            // property-values chunk size; each chunk is copied to an array because the inner
            // client takes arrays.
            return ChunkRequests<DAPropertyArguments, ValueResult>(
                argumentsArray.PassThroughAllNonNull(nameof(argumentsArray)),
                arguments => arguments.ServerDescriptor,
                chunk => base.GetMultiplePropertyValues(chunk.ToArray()),
                _parameters.GetPropertyValuesChunkSize);
        }

        /// <summary>
        /// Reads values represented by multiple <see cref="DAItemDescriptor"/> objects.
        /// The objects are part of multiple <see cref="DAReadItemArguments"/> objects.
        /// </summary>
        /// <param name="argumentsArray">
        /// An array of arguments to the operation.
        /// The array has to contain at least one element.
        /// </param>
        /// <returns>
        /// An array of <see cref="DAVtqResult"/> objects, one per each element in
        /// the <paramref name="argumentsArray"/> argument.
        /// Unless an error occurred, each <see cref="DAVtqResult"/> object contains
        /// the final value as well as the quality and timestamp associated with it, as
        /// provided by the OPC server.
        /// </returns>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Reads are chunked by the read-items chunk size; with a chunk size of 0 or less the
            // whole batch stays in one group as described for ChunkRequests.
            return ChunkRequests<DAReadItemArguments, DAVtqResult>(
                argumentsArray.PassThroughAllNonNull(nameof(argumentsArray)),
                arguments => arguments.ServerDescriptor,
                chunk => base.ReadMultipleItems(chunk.ToArray()),
                _parameters.ReadItemsChunkSize);
        }

        /// <summary>
        /// Creates multiple subscriptions represented by multiple <see cref="DAItemDescriptor"/> objects, buffered
        /// to the extent possible.
        /// The objects are part of multiple <see cref="EasyDAItemSubscriptionArguments"/> objects.
        /// </summary>
        /// <param name="argumentsArray">
        /// An array of arguments to the operation.
        /// The array has to contain at least one element.
        /// </param>
        /// <returns>
        /// An array of integer values, one per each element in the <paramref name="argumentsArray" /> argument.
        /// The integer values are identifiers of the client subscription objects with respect to the client object;
        /// they can be passed e.g. to the
        /// <see cref="IEasyDAClient.SetItemSubscriptionState(int,ItemSubscriptionState)"/> method.
        /// </returns>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] argumentsArray)
        {
            // Subscription handles from all chunks are joined in input order, so the handle at
            // each position still belongs to the argument at the same position.
            return ChunkRequests<EasyDAItemSubscriptionArguments, int>(
                argumentsArray.PassThroughAllNonNull(nameof(argumentsArray)),
                arguments => arguments.ServerDescriptor,
                chunk => base.SubscribeMultipleItems(chunk.ToArray()),
                _parameters.SubscribeItemsChunkSize);
        }

        /// <summary>
        /// Cancels multiple subscriptions represented by multiple client subscription object handles.
        /// </summary>
        /// <param name="handlesToUnsubscribe">
        /// What client subscription handles to unsubscribe.
        /// The list has to contain at least one non-null element.
        /// </param>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override void UnsubscribeMultipleItems(
            IEnumerable<int> handlesToUnsubscribe)
        {

            // Handles carry no server either, so each handle is resolved to its subscription
            // arguments to find the server key; the sequence is passed on as is, without copying
            // it to an array first.
            ChunkRequests(
                handlesToUnsubscribe.PassThroughNonNull(nameof(handlesToUnsubscribe)),
                handle => GetItemSubscriptionArguments(handle).ServerDescriptor,
                list => base.UnsubscribeMultipleItems(list),
                _parameters.UnsubscribeItemsChunkSize);
        }

        /// <summary>
        /// Writes values to multiple <see cref="DAItemDescriptor"/> objects.
        /// The objects are part of multiple <see cref="DAItemVtqArguments"/> objects.
        /// </summary>
        /// <param name="argumentsArray">
        /// An array of arguments to the operation.
        /// The array has to contain at least one element.
        /// </param>
        /// <returns>
        /// An array of <see cref="OperationResult"/> objects, one per each element in
        /// the <paramref name="argumentsArray"/> argument.
        /// Unless an error occurred, each <see cref="OperationResult"/> object signifies completion with a success code.
        /// </returns>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // Writes are chunked by the write-items chunk size; a failure thrown by one chunk
            // stops the remaining chunks, while earlier chunks have already been written.
            return ChunkRequests<DAItemVtqArguments, OperationResult>(
                argumentsArray.PassThroughAllNonNull(nameof(argumentsArray)),
                arguments => arguments.ServerDescriptor,
                chunk => base.WriteMultipleItems(chunk.ToArray()),
                _parameters.WriteItemsChunkSize);
        }

        /// <summary>
        /// Writes item values to multiple <see cref="DAItemDescriptor"/> objects.
        /// The objects are part of multiple <see cref="DAItemVtqArguments"/> objects.
        /// </summary>
        /// <param name="argumentsArray">
        /// An array of arguments to the operation.
        /// The array has to contain at least one element.
        /// </param>
        /// <returns>
        /// An array of <see cref="OperationResult"/> objects, one per each element in
        /// the <paramref name="argumentsArray"/> argument.
        /// Unless an error occurred, each <see cref="OperationResult"/> object signifies completion with a success code.
        /// </returns>
        [SuppressMessage("ReSharper", "AccessToModifiedClosure", Justification = AnalysisJustifications.AssumingNoSubclasses)]
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Value-only writes use their own chunk size, separate from full
            // value-quality-timestamp writes.
            return ChunkRequests<DAItemValueArguments, OperationResult>(
                argumentsArray.PassThroughAllNonNull(nameof(argumentsArray)),
                arguments => arguments.ServerDescriptor,
                chunk => base.WriteMultipleItemValues(chunk.ToArray()),
                _parameters.WriteItemValuesChunkSize);
        }

        /// <summary>
        /// Chunks the requests in the specified <paramref name="source"/>, using the specified
        /// <paramref name="keySelector"/>, the <see cref="DARequestChunkingParameters.GroupByServer"/>,
        /// and the specified <paramref name="keyChunkSize"/> as arguments. Calls
        /// the specified <paramref name="chunkSelector"/> for each chunk. Caller
        /// must ensure that all <paramref name="source"/> objects have distinct
        /// corresponding keys.
        /// </summary>
        /// <typeparam name="TInput">The type of elements of the <paramref name="source"/>.</typeparam>
        /// <param name="source">A sequence of values to chunk.</param>
        /// <param name="keySelector">
        /// A function to extract the key for each <typeparamref name="TInput"/> element.
        /// </param>
        /// <param name="chunkSelector">The action to perform to each chunk.</param>
        /// <param name="keyChunkSize">
        /// The maximum number of keys in a group (a.k.a. chunk).
        /// When 0 or negative, it means no limit - all elements, if any, of the <paramref name="source" />
        /// are mapped to a single input key and thus form a single group - unless the <see cref="DARequestChunkingParameters.GroupByServer"/>
        /// is false and <paramref name="keyChunkSize" /> is not positive, in which case each individual
        /// input element forms its own group.
        /// </param>
        private void ChunkRequests<TInput>(
            [NotNull] IEnumerable<TInput> source,
            [NotNull] Func<TInput, ServerDescriptor> keySelector,
            [NotNull] Action<IEnumerable<TInput>> chunkSelector,
            int keyChunkSize)
        {
            // When GroupByServer is false no key selector is passed, so requests for different
            // servers may share a chunk; with GroupByServer true, each chunk holds elements of one
            // server only.
            source.OptionalGroupChunkProcess(_parameters.GroupByServer ? keySelector : null, chunkSelector, keyChunkSize);
        }

        /// <summary>
        /// Chunks the requests in the specified <paramref name="source"/>, using the specified
        /// <paramref name="keySelector"/>, the <see cref="DARequestChunkingParameters.GroupByServer"/>,
        /// and the specified <paramref name="keyChunkSize"/> as arguments. Calls
        /// the specified <paramref name="chunkSelector"/> for each chunk. Caller
        /// must ensure that all <paramref name="source"/> objects have distinct
        /// corresponding keys. Returns the result concatenated from all chunk results.
        /// </summary>
        /// <typeparam name="TInput">The type of elements of the <paramref name="source" />.</typeparam>
        /// <typeparam name="TOutput">The type of elements of the returned sequence.</typeparam>
        /// <param name="source">A sequence of values to chunk.</param>
        /// <param name="keySelector">
        /// A function to extract the key for each <typeparamref name="TInput" /> element.
        /// </param>
        /// <param name="chunkSelector">The function to perform to each chunk.</param>
        /// <param name="keyChunkSize">
        /// The maximum number of keys in a group (a.k.a. chunk).
        /// When 0 or negative, it means no limit - all elements, if any, of the <paramref name="source" />
        /// are mapped to a single input key and thus form a single group - unless the <see cref="DARequestChunkingParameters.GroupByServer"/>
        /// is false and <paramref name="keyChunkSize" /> is not positive, in which case each individual
        /// input element forms its own group.
        /// </param>
        /// <returns>
        /// Result of chunking, concatenated from all chunk results.
        /// </returns>
        [BriviNex.BaseLib.Annotations.ElementsNotNull]
        [NotNull]
        private TOutput[] ChunkRequests<TInput, TOutput>(
            [NotNull] IEnumerable<TInput> source,
            [NotNull] Func<TInput, ServerDescriptor> keySelector,
            [NotNull] Func<IEnumerable<TInput>, IEnumerable<TOutput>> chunkSelector,
            int keyChunkSize)
        {
            // Chunk results are concatenated in chunk order, so the returned array keeps one
            // result per input element only if each chunk call returns exactly one result per
            // element it was given; the array is built eagerly, so every chunk is sent before this
            // method returns.
            return source.OptionalGroupChunkSelect(_parameters.GroupByServer ? keySelector : null, chunkSelector, keyChunkSize).ToArray();
        }

        /// <summary>
        /// Defines object invariants.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void ObjectInvariant()
        {
        }
    }
}
