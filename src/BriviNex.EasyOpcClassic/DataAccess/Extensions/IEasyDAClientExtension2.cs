using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Extensions;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Generic;
using BriviNex.EasyOpc.DataAccess.Graphs;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;


namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IEasyDAClient"/>.
    /// </summary>
    [ExceptionContractVerification(true)]
    [ExceptionContractAnnotation(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public static partial class IEasyDAClientExtension2
    {
        #region Constants

        /// <summary>
        /// Default wait timeout that means no timeout (infinite).
        /// </summary>
        public const int DefaultWaitMillisecondsTimeout = -1;

        /// <summary>
        /// Default requested update rate.
        /// </summary>
        public const int DefaultWaitRequestedUpdateRate = 1000;

        #endregion

        #region Instance methods - hierarchical operations

        /// <summary>
        /// Browses address space nodes below the specified node.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="browseArguments">The browse arguments.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="browseArguments"/> is set to <b>null</b>.</exception>
        /// <returns>An instance of <see cref="DANodeElementCollectionResult"/>. Its
        /// value is the collection of address space elements.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static DANodeElementCollectionResult BrowseOne([NotNull] this IEasyDAClient client,
            [NotNull] DABrowseArguments browseArguments)
        {
            // Both arguments are checked before any server call, so a null argument never reaches
            // BrowseNodes.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(browseArguments, nameof(browseArguments));

            DANodeElementCollection elements;
            try
            {
                // Only this call is inside the try, and only OpcException is caught. Any other
                // exception type from the browse still propagates to the caller.
                elements = client.BrowseNodes(browseArguments.ServerDescriptor, browseArguments.NodeDescriptor,
                    browseArguments.BrowseParameters);
            }
            catch (OpcException e)
            {
                // A failed browse is returned as a failed result, not thrown. The result carries
                // the inner exception of the OpcException, not the OpcException itself.
                return new DANodeElementCollectionResult(null, e.InnerException);
            }

            // On success, the result holds the browsed elements and no exception.
            return new DANodeElementCollectionResult(null, null, elements);
        }

        #endregion

        #region Instance methods - capabilities

        /// <summary>
        /// Tests whether the <i>IEasyDAClient</i> supports the specified technology.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="opcTechnology">The technology to probe.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <returns><b>true</b> if the client supports the technology; <b>false</b> otherwise.</returns>
        [Throws(typeof(ArgumentNullException))]
        public static bool SupportsTechnology([NotNull] this IEasyDAClient client,
            OpcTechnologies opcTechnology)
        {
            Always.RequiresNotNull(client, nameof(client));

            // Every flag in opcTechnology must be supported, not just one. For example, asking for
            // two technologies when only one is supported returns false. Passing no flags (zero)
            // always returns true.
            return (client.SupportedTechnologies & opcTechnology) == opcTechnology;
        }

        #endregion

        #region Instance methods - recursive operations

        /// <summary>
        /// Produces a tree obtained by recursive browsing starting from the root node of the server.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="browseArguments">The browse arguments.</param>
        /// <returns>An instance of <see cref="ITreeTraversable{T}"/> where <b>T</b> is the type
        /// of <see cref="DANodeTreePosition"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="browseArguments"/> is set to <b>null</b>.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public static ITreeTraversable<DANodeTreePosition> BrowseTree([NotNull] this IEasyDAClient client,
            [NotNull] DABrowseArguments browseArguments)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(browseArguments, nameof(browseArguments));

            return client.BrowseTree(browseArguments.ServerDescriptor, browseArguments.NodeDescriptor,
                browseArguments.BrowseParameters);
        }

        /// <summary>
        /// Produces a tree obtained by recursive browsing starting from the root node of the server.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="browseArguments">The browse arguments.</param>
        /// <param name="nodeElementsTransformer">A delegate that does the transformation of
        /// the collection of address space elements obtained by browsing a particular address space node.</param>
        /// <returns>An instance of <see cref="ITreeTraversable{T}"/> where <b>T</b> is the type
        /// of <see cref="DANodeTreePosition"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="browseArguments"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeElementsTransformer"/> is set to <b>null</b>.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("BriviNexRules.Names", "OL0205:ConvenientlyCalledMethodDifferentiatedByNullability")]
        public static ITreeTraversable<DANodeTreePosition> BrowseTree([NotNull] this IEasyDAClient client,
            [NotNull] DABrowseArguments browseArguments,
            [NotNull] Func<IEnumerable<DANodeElement>, IEnumerable<DANodeElement>> nodeElementsTransformer)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(browseArguments, nameof(browseArguments));
            Always.RequiresNotNull(nodeElementsTransformer, nameof(nodeElementsTransformer));

            return client.BrowseTree(browseArguments.ServerDescriptor, browseArguments.NodeDescriptor,
                browseArguments.BrowseParameters, nodeElementsTransformer);
        }

        /// <summary>
        /// Produces a tree with the node with the specified descriptor as the root node,
        /// and containing its descendant nodes obtained by recursive browsing.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <returns>An instance of <see cref="ITreeTraversable{T}"/> where <b>T</b> is the type
        /// of <see cref="DANodeTreePosition"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> is set to <b>null</b>.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public static ITreeTraversable<DANodeTreePosition> BrowseTree([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            return client.BrowseTree(serverDescriptor, (DANodeDescriptor)"");
        }

        /// <summary>
        /// Produces a tree with the node with the specified descriptor as the root node,
        /// and containing its descendant nodes obtained by recursive browsing.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <returns>An instance of <see cref="ITreeTraversable{T}"/> where <b>T</b> is the type
        /// of <see cref="DANodeTreePosition"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor"/> is set to <b>null</b>.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public static ITreeTraversable<DANodeTreePosition> BrowseTree([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // DABrowseParameters.Default is used when the caller gives no browse parameters.
            return client.BrowseTree(serverDescriptor, nodeDescriptor, DABrowseParameters.Default);
        }

        /// <summary>
        /// Produces a tree with the node with the specified descriptor as the root node,
        /// and containing its descendant nodes obtained by recursive browsing.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <returns>An instance of <see cref="ITreeTraversable{T}"/> where <b>T</b> is the type
        /// of <see cref="DANodeTreePosition"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="browseParameters"/> is set to <b>null</b>.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public static ITreeTraversable<DANodeTreePosition> BrowseTree([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DABrowseParameters browseParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            // A predicate that accepts every element keeps all browsed children, so the tree is
            // unfiltered.
            return client.BrowseTree(serverDescriptor, nodeDescriptor, browseParameters, element => true);
        }

        /// <summary>
        /// Produces a tree with the node with the specified descriptor as the root node,
        /// and containing its descendant nodes obtained by recursive browsing.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <param name="nodeElementsTransformer">A delegate that does the transformation of
        /// the collection of address space elements obtained by browsing a particular address space node.</param>
        /// <returns>An instance of <see cref="ITreeTraversable{T}"/> where <b>T</b> is the type
        /// of <see cref="DANodeTreePosition"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="browseParameters"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeElementsTransformer"/> is set to <b>null</b>.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public static ITreeTraversable<DANodeTreePosition> BrowseTree([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DABrowseParameters browseParameters,
            [NotNull] Func<IEnumerable<DANodeElement>, IEnumerable<DANodeElement>> nodeElementsTransformer)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));
            Always.RequiresNotNull(nodeElementsTransformer, nameof(nodeElementsTransformer));

            // Create TreeTraversable
            ITreeTraversable<DANodeTreePosition> treeTraversable =
                // Create TreeTraverser
                new TreeTraverserCreatorTreeTraversable<DANodeTreePosition>(
                    delegate ()
                    {
                        // This delegate runs each time a traverser is created, so every new
                        // traversal of the returned tree builds a fresh traverser. Nothing browsed
                        // earlier is shared between traversals.
                        return new DANodeTreeTraverser(
                            delegate (DANodeDescriptor node)
                            {
                                // The server is browsed here, once for each node the traverser
                                // expands, and only when it expands it. The tree is not read from
                                // the server when BrowseTree returns.
                                DANodeElementCollectionResult nodeElementCollectionResult = client.BrowseOne(
                                    new DABrowseArguments(serverDescriptor, node, browseParameters));
                                if (!nodeElementCollectionResult.Succeeded)
                                {
                                    // A browse failure on one node is passed to the traverser as a
                                    // failed value result rather than thrown. What happens to the
                                    // rest of the tree is up to DANodeTreeTraverser.
                                    return ValueResult.FromFailed<IEnumerable<DANodeElement>>(nodeElementCollectionResult);
                                }

                                // The transformer is applied only to successful browses, and its
                                // output becomes the node's children as returned.
                                return ValueResult.Success<IEnumerable<DANodeElement>>(
                                    nodeElementsTransformer(nodeElementCollectionResult.Value));
                            },
                            null,
                            new DANodeElement(nodeDescriptor));
                    });

            // Create extended TreeTraversable
            return treeTraversable.PreventRecursion(new SelectorDefinedEqualityComparer<DANodeTreePosition, string>(
                position => position.NodeId));
        }

        /// <summary>
        /// Produces a tree with the node with the specified descriptor as the root node,
        /// and containing its descendant nodes obtained by recursive browsing.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <param name="nodeElementPredicate">A delegate to a method that tests an address space element for
        /// a condition, and returns <b>true</b> or <b>false</b>.</param>
        /// <returns>An instance of <see cref="ITreeTraversable{T}"/> where <b>T</b> is the type
        /// of <see cref="DANodeTreePosition"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="browseParameters"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeElementPredicate"/> is set to <b>null</b>.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public static ITreeTraversable<DANodeTreePosition> BrowseTree([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DABrowseParameters browseParameters,
            [NotNull] Predicate<DANodeElement> nodeElementPredicate)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));
            Always.RequiresNotNull(nodeElementPredicate, nameof(nodeElementPredicate));

            // Where is lazy, so the predicate runs only when the traverser enumerates a node's
            // children, once per element per browse.
            return client.BrowseTree(serverDescriptor, nodeDescriptor, browseParameters,
                (IEnumerable<DANodeElement> elements) => elements.Where(element => nodeElementPredicate(element)));
        }

        #endregion

        #region Instance methods - synchronous value operations

        /// <summary>
        /// Reads a value(Vtq) of an item when properties such as matching value type, date timestamp, etc.,
        /// are known in advance.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <typeparam name="TValue">The type of the value to read.</typeparam>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor"/> is set to <b>null</b>.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        /// <returns>An instance of <see cref="DAVtq{TValue}"/>.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static DAVtq<TValue> ReadItem<TValue>([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // DAReadParameters.Default is used when the caller gives no read parameters.
            return client.ReadItem<TValue>(serverDescriptor, nodeDescriptor, DAReadParameters.Default);
        }

        /// <summary>
        /// Reads a value(Vtq) of an item when properties such as matching value type, date timestamp, etc.,
        /// are known in advance.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="readParameters">The parameters of the read.</param>
        /// <typeparam name="TValue">The type of the value to read.</typeparam>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="serverDescriptor"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="readParameters"/> is set to <b>null</b>.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        /// <returns>An instance of <see cref="DAVtq{TValue}"/>.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static DAVtq<TValue> ReadItem<TValue>([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(readParameters, nameof(readParameters));

            // The non-generic result is copied into a DAVtq<TValue> by FromDAVtq, which checks
            // that the value fits TValue.
            return DAVtq<TValue>.FromDAVtq(IEasyDAClientExtension.ReadItem(client, serverDescriptor,
                new DAItemDescriptor(nodeDescriptor, VarTypeUtilities.VarTypeFromType(typeof(TValue))), readParameters));
        }

        /// <summary>
        /// Reads a value(Vtq) of an item when properties such as matching value type, date timestamp, etc.,
        /// are known in advance.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="machineName">A DNS or UNC name of the computer where the server is running.
        /// If <b>null</b>, or <b>String.Empty</b>, <b>"localhost"</b> is assumed.</param>
        /// <param name="serverClass">A server ClassID (CLSID) or ProgID in the string form.</param>
        /// <param name="itemId">An item ID.</param>
        /// <returns>An instance of <see cref="DAVtq{TValue}"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">One of the non-Optional arguments is set to <b>null</b>.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static DAVtq<TValue> ReadItem<TValue>([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // The machine name and server class form a new ServerDescriptor. The item ID is
            // converted to a node descriptor.
            return client.ReadItem<TValue>(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
        }

        /// <summary>
        /// Reads a value(Vtq) of an item when properties such as matching value type, date timestamp, etc.,
        /// are known in advance.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="machineName">A DNS or UNC name of the computer where the server is running.
        /// If <b>null</b>, or <b>String.Empty</b>, <b>"localhost"</b> is assumed.</param>
        /// <param name="serverClass">A server ClassID (CLSID) or ProgID in the string form.</param>
        /// <param name="itemId">An item ID.</param>
        /// <param name="valueAge">The value age, in milliseconds. -1 for Optimal Speed, 0 for Optimal Freshness.</param>
        /// <returns>An instance of <see cref="DAVtq{TValue}"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">One of the non-Optional arguments is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="valueAge"/> is out of range.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static DAVtq<TValue> ReadItem<TValue>([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId,
            [ValueLimits(-1, int.MaxValue)] int valueAge)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The value age is validated before any descriptor is built, so an out-of-range value
            // fails with ArgumentOutOfRangeException and no server call is made. The accepted
            // range is -1 through int.MaxValue.
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

            // The value age reaches the read through the explicit conversion from int to
            // DAReadParameters.
            return client.ReadItem<TValue>(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId,
                (DAReadParameters)valueAge);
        }


        /// <summary>
        /// Reads a value of an item of predictable type.
        /// This is a convenience method that returns only the value, leaving out quality and timestamp.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <typeparam name="TValue">The type of the value to read.</typeparam>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">One of the non-Optional arguments is set to <b>null</b>.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static TValue ReadItemValue<TValue>([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // DAReadParameters.Default is used when the caller gives no read parameters.
            return client.ReadItemValue<TValue>(serverDescriptor, nodeDescriptor, DAReadParameters.Default);
        }

        /// <summary>
        /// Reads a value of an item of predictable type.
        /// This is a convenience method that returns only the value, leaving out quality and timestamp.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="readParameters">The parameters of the read.</param>
        /// <typeparam name="TValue">The type of the value to read.</typeparam>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">One of the non-Optional arguments is set to <b>null</b>.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static TValue ReadItemValue<TValue>([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAReadParameters readParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(readParameters, nameof(readParameters));

            // The untyped value read with the VarType of TValue is converted to TValue by
            // ConvertToNonNull.
            return OpcUtilities.ConvertToNonNull<TValue>(IEasyDAClientExtension.ReadItemValue(client,
                serverDescriptor,
                new DAItemDescriptor(nodeDescriptor, VarTypeUtilities.VarTypeFromType(typeof(TValue))),
                readParameters));
        }

        /// <summary>
        /// Reads a value of an item of predictable type.
        /// This is a convenience method that returns only the value, leaving out quality and timestamp.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="machineName">A DNS or UNC name of the computer where the server is running.
        /// If <b>null</b>, or <b>String.Empty</b>, <b>"localhost"</b> is assumed.</param>
        /// <param name="serverClass">A server ClassID (CLSID) or ProgID in the string form.</param>
        /// <param name="itemId">An item ID.</param>
        /// <typeparam name="TValue">The type of the value to read.</typeparam>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">One of the non-Optional arguments is set to <b>null</b>.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static TValue ReadItemValue<TValue>([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // The machine name and server class form a new ServerDescriptor. The item ID is
            // converted to a node descriptor.
            return client.ReadItemValue<TValue>(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId);
        }

        /// <summary>
        /// Reads a value of an item of predictable type.
        /// This is a convenience method that returns only the value, leaving out quality and timestamp.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="machineName">A DNS or UNC name of the computer where the server is running.
        /// If <b>null</b>, or <b>String.Empty</b>, <b>"localhost"</b> is assumed.</param>
        /// <param name="serverClass">A server ClassID (CLSID) or ProgID in the string form.</param>
        /// <param name="itemId">An item ID.</param>
        /// <param name="valueAge">The value age, in milliseconds. -1 for Optimal Speed, 0 for Optimal Freshness.</param>
        /// <typeparam name="TValue">The type of the value to read.</typeparam>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">One of the non-Optional arguments is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="valueAge"/> is out of range.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static TValue ReadItemValue<TValue>([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [ValueLimits(-1, int.MaxValue)] int valueAge)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The value age is validated the same way as in ReadItem, before the server descriptor
            // is created.
            DAUtilities.ValidateValueAge(valueAge, nameof(valueAge));

            // The value age is passed on through the explicit conversion from int to
            // DAReadParameters.
            return client.ReadItemValue<TValue>(new ServerDescriptor(machineName, serverClass), (DANodeDescriptor)itemId,
                (DAReadParameters)valueAge);
        }

        #endregion

        #region Instance methods - synchronous write operations

        /// <summary>
        /// Writes a value(Vtq).
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="vtq">The value timestamp and quality.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">One of the non-Optional arguments is set to <b>null</b>.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItem<TValue>([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAVtq<TValue> vtq)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(vtq, nameof(vtq));

            // The typed Vtq is converted to the non-generic DAVtq before the call. The item
            // descriptor carries the VarType derived from TValue.
            IEasyDAClientExtension.WriteItem(client, serverDescriptor,
                new DAItemDescriptor(nodeDescriptor, VarTypeUtilities.VarTypeFromType(typeof(TValue))), (DAVtq)vtq);
        }

        /// <summary>
        /// Writes a value(Vtq).
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="machineName">A DNS or UNC name of the computer where the server is running.
        /// If <b>null</b>, or <b>String.Empty</b>, <b>"localhost"</b> is assumed.</param>
        /// <param name="serverClass">A server ClassID (CLSID) or ProgID in the string form.</param>
        /// <param name="itemId">An item ID.</param>
        /// <param name="vtq">The value timestamp and quality.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">One of the non-Optional arguments is set to <b>null</b>.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItem<TValue>([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [NotNull] DAVtq<TValue> vtq)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            Always.RequiresNotNull(vtq, nameof(vtq));

            // The item ID goes through a DAItemDescriptor and is then converted to a node
            // descriptor. The generic overload called here then attaches the VarType derived from
            // TValue.
            client.WriteItem<TValue>(new ServerDescriptor(machineName, serverClass),
                (DANodeDescriptor)new DAItemDescriptor(itemId), vtq);
        }


        /// <summary>
        /// Writes a value(Vtq).
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="machineName">A DNS or UNC name of the computer where the server is running.
        /// If <b>null</b>, or <b>String.Empty</b>, <b>"localhost"</b> is assumed.</param>
        /// <param name="serverClass">A server ClassID (CLSID) or ProgID in the string form.</param>
        /// <param name="itemId">An item ID.</param>
        /// <param name="value">The value to write.</param>
        /// <param name="timestamp">A timestamp value to write.</param>
        /// <param name="quality">A quality value to write.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException">One of the non-Optional arguments is set to <b>null</b>.</exception>
        /// <exception cref="ArgumentException"><paramref name="timestamp"/> is out of range.</exception>
        /// <exception cref="OpcException">An OPC exception occurred.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static void WriteItem<TValue>([NotNull] this IEasyDAClient client,
            [NotNull, ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [CanBeNull] TValue value,
            DateTime timestamp,
            [NotNull] DAQuality quality)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));
            // The timestamp is checked before quality. An out-of-range timestamp therefore raises
            // ArgumentException even when quality is also null.
            DAUtilities.ValidateTime(timestamp, nameof(timestamp));
            Always.RequiresNotNull(quality, nameof(quality));


            // Unlike the overload that takes a DAVtq<TValue>, this item descriptor is built from
            // the item ID only, with no VarType derived from TValue.
            IEasyDAClientExtension.WriteItem(client,
                new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId),
                new DAVtq(value, timestamp, quality));
        }

        #endregion
    }
}
