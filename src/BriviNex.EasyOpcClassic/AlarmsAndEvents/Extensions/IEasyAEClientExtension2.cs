/*
 * Extends the AE client with batch and tree operations built on its single-item calls. BrowseOne
 * turns a failing browse into a failed result object. BrowseTree calls it once for each node, so a
 * browse error marks that node instead of ending the traversal. The BrowseTree overloads narrow
 * step by step to the one that takes a transformer: the predicate form wraps its test in a Where
 * filter, and the forms without a filter pass an accept-all predicate. The multi-item methods keep
 * output index i matched to input element i, and FindEventCondition builds on FindEventCategory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Extensions;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Graphs;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Extensions
{
    ///////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Provides extension methods for <see cref="IEasyAEClient"/> interface.
    /// </summary>
    ///////////////////////////////////////////////////////////////////////////
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    [ComVisible(false)]
    public static class IEasyAEClientExtension2
    {
        #region Extensions

        #region Extensions: BrowseOne

        [NotNull, Throws(typeof(ArgumentNullException))]
        public static AENodeElementCollectionResult BrowseOne(
            [NotNull] this IEasyAEClient client, [NotNull] AEBrowseArguments browseArguments)
        {
            // All argument checks run before the server is contacted, so a rejected argument
            // throws with no browse attempted.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(browseArguments, nameof(browseArguments));

            // Body
            AENodeElementCollection nodeElements;
            try
            {
                // Returns the elements under the given node only, with no recursion; BrowseTree
                // calls this once for each node it expands.
                nodeElements = client.BrowseNodes(
                    browseArguments.ServerDescriptor,
                    browseArguments.NodeDescriptor,
                    browseArguments.BrowseParameters);
            }
            catch (OpcException e)
            {
                // Only OpcException is turned into a result, and the result carries its inner
                // exception, not the wrapper; the first constructor argument is passed as null.
                // Any other exception type propagates to the caller.
                return new AENodeElementCollectionResult(null, e.InnerException);
            }
            // On success the exception slot is null and the collection is the value; BrowseTree
            // reads Succeeded and Value from this object.
            return new AENodeElementCollectionResult(null, null, nodeElements);
        }

        #endregion

        #region Extensions: AcknowledgeMultipleConditions

        [NotNull, ItemNotNull, Throws(typeof(ArgumentNullException))]
        public static OperationResult[] AcknowledgeMultipleConditions(
            [NotNull] this IEasyAEClient client,
            [NotNull, ItemNotNull] AEAcknowledgeConditionArguments[] acknowledgeConditionArgumentsArray)
        {
            Always.RequiresNotNull(client, nameof(client));
            // The checks come before the loop, so a rejected argument stops the call before any
            // condition is acknowledged.
            Always.RequiresAllNotNull(acknowledgeConditionArgumentsArray, nameof(acknowledgeConditionArgumentsArray));

            // Body
            int length = (acknowledgeConditionArgumentsArray).Length;
            // Results are stored at the index of their arguments, and an empty input array yields
            // an empty result array without contacting any server.
            var operationResultsArray = new OperationResult[length];
            for (var i = 0; i < length; i++)
            {
                AEAcknowledgeConditionArguments acknowledgeConditionArguments = (acknowledgeConditionArgumentsArray)[i];
                OperationResult operationResult;
                try
                {
                    client.AcknowledgeCondition(
                        acknowledgeConditionArguments.ServerDescriptor,
                        acknowledgeConditionArguments.SourceDescriptor,
                        acknowledgeConditionArguments.ConditionName,
                        acknowledgeConditionArguments.ActiveTime,
                        acknowledgeConditionArguments.Cookie,
                        acknowledgeConditionArguments.AcknowledgerId,
                        acknowledgeConditionArguments.Comment);
                    // Each result carries back the State of its own arguments, whether the
                    // acknowledgement succeeded or failed.
                    operationResult = new OperationResult(acknowledgeConditionArguments.State);
                }
                catch (OperationException e)
                {
                    // An OperationException for one element is recorded in that element's result
                    // as its inner exception, and the loop goes on with the next element; other
                    // exception types end the whole call.
                    operationResult = new OperationResult(acknowledgeConditionArguments.State, e.InnerException);
                }
                operationResultsArray[i] = operationResult;
            }
            return operationResultsArray;
        }

        #endregion

        #region Extensions: SubscribeMultipleEvents

        [NotNull, Throws(typeof(ArgumentNullException))]
        public static int[] SubscribeMultipleEvents(
            [NotNull] this IEasyAEClient client,
            [NotNull, ItemNotNull] AEEventsSubscriptionArguments[] eventsSubscriptionArgumentsArray)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresAllNotNull(eventsSubscriptionArgumentsArray, nameof(eventsSubscriptionArgumentsArray));

            // Forwards with a null callback to the overload that wraps each element together with
            // the callback.
            return SubscribeMultipleEvents(client, eventsSubscriptionArgumentsArray, null);
        }

        [NotNull, Throws(typeof(ArgumentNullException))]
        public static int[] SubscribeMultipleEvents(
            [NotNull] this IEasyAEClient client,
            [NotNull, ItemNotNull] AEEventsSubscriptionArguments[] eventsSubscriptionArgumentsArray,
            [CanBeNull] EasyAENotificationEventHandler callback)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresAllNotNull(eventsSubscriptionArgumentsArray, nameof(eventsSubscriptionArgumentsArray));

            // Adapt the simpler to use class into a full easy AE one
            var fullEasyEAEventsSubscriptionArgumentsArray = eventsSubscriptionArgumentsArray.ConvertAllWithCheck(
                eventsSubscriptionArguments =>
                    new EasyAEEventsSubscriptionArguments(eventsSubscriptionArguments, callback));

            // The converted array has the EasyAEEventsSubscriptionArguments element type, so this
            // call resolves to the overload below that subscribes element by element, not back to
            // either overload above.
            return SubscribeMultipleEvents(client, fullEasyEAEventsSubscriptionArgumentsArray);
        }

        [NotNull, Throws(typeof(ArgumentNullException))]
        public static int[] SubscribeMultipleEvents(
            [NotNull] this IEasyAEClient client,
            [NotNull, ItemNotNull] EasyAEEventsSubscriptionArguments[] eventsSubscriptionArgumentsArray)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresAllNotNull(eventsSubscriptionArgumentsArray, nameof(eventsSubscriptionArgumentsArray));

            // Body
            int length = (eventsSubscriptionArgumentsArray).Length;
            // Handle i belongs to element i, and an empty input yields an empty array.
            var handlesArray = new int[length];
            for (var i = 0; i < length; i++)
            {
                EasyAEEventsSubscriptionArguments eventsSubscriptionArguments = (eventsSubscriptionArgumentsArray)[i];
                // Subscriptions are made one at a time in array order, and no exception is caught
                // here, so if one subscribe throws, the call ends without returning any handles,
                // including those of subscriptions already made.
                int handle = IEasyAEClientExtension.SubscribeEvents(
                    client,
                    eventsSubscriptionArguments.ServerDescriptor,
                    eventsSubscriptionArguments.SubscriptionParameters,
                    eventsSubscriptionArguments.RefreshWhenActive,
                    eventsSubscriptionArguments.Callback,
                    eventsSubscriptionArguments.State);
                handlesArray[i] = handle;
            }
            return handlesArray;
        }

        #endregion

        #region Extensions: SupportsTechnology

        [Throws(typeof(ArgumentNullException))]
        public static bool SupportsTechnology([NotNull] this IEasyAEClient client,
            OpcTechnologies opcTechnology)
        {
            Always.RequiresNotNull(client, nameof(client));

            // Tests that every flag in opcTechnology is also set in the client's flags. For
            // example, with supported bits 011, a request of 001 gives 011 & 001 = 001, which
            // equals the request, so the result is true; a request of 101 gives 001, which
            // differs, so it is false. A request with no bits set always yields true.
            return (client.SupportedTechnologies & opcTechnology) == opcTechnology;
        }

        #endregion

        #region Extensions: UnsubscribeMultipleEvents

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentException))]
        public static void UnsubscribeMultipleEvents([NotNull] this IEasyAEClient client, [NotNull] IEnumerable<int> handles)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(handles, nameof(handles));

            // Body
            foreach (int handle in handles)
            {
                // The handles sequence is enumerated once, and each handle is unsubscribed in
                // order; if one call throws, the handles after it are not processed, while those
                // before it stay unsubscribed.
                client.UnsubscribeEvents(handle);
            }
        }

        #endregion

        #region Extensions: AE BrowseTree

        /// <summary>
        /// Browses the hierarchic structure of AE nodes.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="browseArguments">The object holding the browse arguments.</param>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ITreeTraversable<AENodeTreePosition> BrowseTree(
            [NotNull] this IEasyAEClient client, [NotNull] AEBrowseArguments browseArguments)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(browseArguments, nameof(browseArguments));

            // Unpacks the argument object and forwards to the overload that takes separate server,
            // node and browse parameters and accepts every element.
            return BrowseTree(client, browseArguments.ServerDescriptor, browseArguments.NodeDescriptor, browseArguments.BrowseParameters);
        }

        /// <summary>
        /// Browses the hierarchic structure of AE nodes.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="browseArguments">The object holding the browse arguments.</param>
        /// <param name="nodeElementsTransformer">The transformer applied to the node elements.</param>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ITreeTraversable<AENodeTreePosition> BrowseTree(
            [NotNull] this IEasyAEClient client, [NotNull] AEBrowseArguments browseArguments,
            [NotNull] Func<IEnumerable<AENodeElement>, IEnumerable<AENodeElement>> nodeElementsTransformer)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(browseArguments, nameof(browseArguments));
            Always.RequiresNotNull(nodeElementsTransformer, nameof(nodeElementsTransformer));

            // Same unpacking as above, but the caller's transformer is kept, so it shapes the
            // children at every level.
            return BrowseTree(client, browseArguments.ServerDescriptor, browseArguments.NodeDescriptor,
                browseArguments.BrowseParameters, nodeElementsTransformer);
        }

        /// <summary>
        /// Traverses the tree of all nodes that the OPC server can provide.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ITreeTraversable<AENodeTreePosition> BrowseTree(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // Starts from a node descriptor converted from an empty string and goes on through the
            // overload that adds default browse parameters.
            return BrowseTree(client, serverDescriptor, (AENodeDescriptor)"");
        }

        /// <summary>
        /// Browses the hierarchic structure of AE nodes.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">The parent node descriptor.</param>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ITreeTraversable<AENodeTreePosition> BrowseTree(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Using AEBrowseParameters.Default gives the same tree as passing those parameters
            // explicitly.
            return BrowseTree(client, serverDescriptor, nodeDescriptor, AEBrowseParameters.Default);
        }

        /// <summary>
        /// Browses the hierarchic structure of AE nodes.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">The parent node descriptor.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ITreeTraversable<AENodeTreePosition> BrowseTree(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor,
            [NotNull] AEBrowseParameters browseParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            // The accept-all predicate goes through the predicate overload, which wraps it as a
            // Where filter, so every level keeps all of its child elements.
            return BrowseTree(client, serverDescriptor, nodeDescriptor, browseParameters, new Predicate<AENodeElement>(element => true));
        }

        /// <summary>
        /// Browses the hierarchic structure of AE nodes.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">The parent node descriptor.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <param name="nodeElementsTransformer">The transformer applied to the node elements.</param>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ITreeTraversable<AENodeTreePosition> BrowseTree(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor,
            [NotNull] AEBrowseParameters browseParameters,
            [NotNull] Func<IEnumerable<AENodeElement>, IEnumerable<AENodeElement>> nodeElementsTransformer)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));
            Always.RequiresNotNull(nodeElementsTransformer, nameof(nodeElementsTransformer));

            // The traversable receives a factory rather than a traverser, so nothing is browsed
            // here; browsing starts only when a traverser is created and its nodes are read. The
            // root traverser has no parent position and wraps an element built from
            // nodeDescriptor.
            ITreeTraversable<AENodeTreePosition> treeTraversable =
                new TreeTraverserCreatorTreeTraversable<AENodeTreePosition>(
                    () => new AENodeTreeTraverser(
                        node =>
                        {
                            // Called by a traverser for each node whose children are needed. The
                            // server descriptor and browse parameters captured here are reused at
                            // every level, and only the node changes.
                            AENodeElementCollectionResult nodeElementsResult = BrowseOne(client,
                                new AEBrowseArguments(serverDescriptor, node, browseParameters));
                            // A failed browse becomes a failed value result that keeps the
                            // exception. The traverser records it on that node's position and
                            // treats the node as having no children instead of throwing.
                            if (!nodeElementsResult.Succeeded)
                                return ValueResult.FromFailed<IEnumerable<AENodeElement>>(nodeElementsResult);
                            // The transformer is applied to each node's children separately. An
                            // element it drops never gets a traverser, so its whole subtree is
                            // never browsed.
                            return ValueResult.Success((
                                nodeElementsTransformer((IEnumerable<AENodeElement>)nodeElementsResult.Value)));
                        },
                        null,
                        new AENodeElement(nodeDescriptor)));
            // The comparer given to PreventRecursion compares positions only by their NodeId
            // string, so two positions with equal NodeId count as the same node there, whatever
            // their other data.
            treeTraversable = treeTraversable.PreventRecursion(
                new SelectorDefinedEqualityComparer<AENodeTreePosition, string>(position => position.NodeId));
            return treeTraversable;
        }

        /// <summary>
        /// Browses the hierarchic structure of AE nodes.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">The parent node descriptor.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <param name="nodeElementPredicate">The searched node predicate.</param>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ITreeTraversable<AENodeTreePosition> BrowseTree(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor nodeDescriptor,
            [NotNull] AEBrowseParameters browseParameters,
            [NotNull] Predicate<AENodeElement> nodeElementPredicate)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));
            Always.RequiresNotNull(nodeElementPredicate, nameof(nodeElementPredicate));

            // Where is deferred, so nodeElementPredicate runs only when a traverser enumerates a
            // node's children, once for each child element reached.
            return BrowseTree(client, serverDescriptor, nodeDescriptor, browseParameters,
                new Func<IEnumerable<AENodeElement>, IEnumerable<AENodeElement>>(elements =>
                    elements.Where(element => nodeElementPredicate(element))));
        }
        #endregion

        #region Extensions: FindEventCategory

        /// <summary>
        /// Finds the description of an event category with specified category ID.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The descriptor of the OPC server.</param>
        /// <param name="categoryId">The category ID.</param>
        /// <param name="categoryElement">The category element that the method returns.</param>
        /// <returns>
        ///    true if the event has been found successfully, false otherwise.
        ///    Out parameter <paramref name="categoryElement"/> is assigned accordingly.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static bool FindEventCategory(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [ValueLimits(0, uint.MaxValue)] long categoryId,
            [CanBeNull] out AECategoryElement categoryElement)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            // The id is validated before any server query. The declared range of 0 to
            // uint.MaxValue does not fit an int, which is why the parameter is a long.
            AEUtilities.ValidateCategoryId(categoryId, nameof(categoryId));

            // The category is looked up by id in the mapping returned by QueryEventCategories. On
            // a miss, TryGetValue sets categoryElement to null and the method returns false.
            // Errors from the query itself are not caught here.
            if (!IEasyAEClientExtension.QueryEventCategories(client, serverDescriptor).TryGetValue(categoryId, out categoryElement))
                return false;

            return true;
        }
        #endregion

        #region Extensions: FindEventCondition

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static bool FindEventCondition(
            [NotNull] this IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [ValueLimits(0, uint.MaxValue)] long categoryId,
            [NotNull] string conditionName,
            [CanBeNull] out AEConditionElement conditionElement)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            AEUtilities.ValidateCategoryId(categoryId, nameof(categoryId));
            Always.RequiresNotNull(conditionName, nameof(conditionName));

            // This call repeats the null and range checks made above, then queries the server.
            if (!FindEventCategory(client, serverDescriptor, categoryId, out AECategoryElement categoryElement))
            {
                // The out parameter must be assigned before returning, so a missing category
                // reports no condition.
                conditionElement = null;
                return false;
            }

            // Condition names are looked up only within the found category's ConditionElements, so
            // the same name under another category does not match. On a miss, conditionElement is
            // set to null.
            if (!(categoryElement.ConditionElements).TryGetValue(conditionName, out conditionElement))
                return false;

            return true;
        }
        #endregion

        #endregion
    }
}
