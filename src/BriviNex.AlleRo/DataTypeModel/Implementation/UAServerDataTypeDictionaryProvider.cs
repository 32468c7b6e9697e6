using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;
using BriviNex.EasyOpc.UA.DataTypeModel.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Operations;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    /// <summary>
    /// The implementation class for the stateless <i>UAServerDataTypeDictionaryProvider</i> component.
    /// </summary>
    [SurfacesPublicly(typeof(_UADataTypeDictionaryProvider))]
    [SurfacesPublicly(typeof(IUADataTypeDictionaryProvider))]
    internal sealed class UAServerDataTypeDictionaryProvider :
        IUADataTypeDictionaryProvider,
        BriviNex.EasyOpc.UA.DataTypeModel.ComTypes._UADataTypeDictionaryProvider
    {
        #region Constructor and destructor

        /// <summary>
        /// Creates an instance of the class.
        /// </summary>
        /// <param name="operationFactory">The operation factory.</param>
        public UAServerDataTypeDictionaryProvider([NotNull] UAOperationFactory operationFactory)
        {
            // The factory creates every browse and read operation, so all server traffic of this
            // instance goes through it.
            m_operationFactory = operationFactory;
        }
        #endregion

        #region Private methods

        #region Browsing-related

        /// <summary>
        /// Normalizes the result of single-result browse operation.
        /// </summary>
        /// <param name="browseNodesResult">The browse nodes result.</param>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <returns>The normalized result.</returns>
        [NotNull]
        private static ValueResult<UAModelNodeDescriptor> SingleResultSelector([NotNull] ValueResult<UANodeElementCollection> browseNodesResult,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // A failed browse is passed on as a failure of the descriptor type, so the caller
            // receives the original error rather than an empty descriptor.
            if (!browseNodesResult.Succeeded)
            {
                return ValueResult.FromFailed<UAModelNodeDescriptor>(browseNodesResult);
            }

            // SingleResult turns anything but exactly one browsed element into a failure, so zero
            // or several matching references give a failed result instead of a guessed node.
            ValueResult<UANodeElement> valueResult = browseNodesResult.Value.SingleResult();

            if (!valueResult.Succeeded)
            {
                return ValueResult.FromFailed<UAModelNodeDescriptor>(valueResult);
            }

            // The node ID found by the browse is tied to the endpoint of the original request.
            // This lets the next lookup reach the same server.
            return ValueResult.Success(
                new UAModelNodeDescriptor(endpointDescriptor, valueResult.Value.NodeId));
        }

        #endregion

        /// <summary>
        /// Transforms an exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        [NotNull]
        private static Exception TransformException([NotNull] Exception exception)
        {
            // Exceptions are passed through unchanged. The only check is that the exception is not
            // null.
            return Check.PassThroughNonNull(exception, nameof(exception));
        }

        #region Private fields

        /// <summary>
        /// The operation factory.
        /// </summary>
        [NotNull]
        private readonly UAOperationFactory m_operationFactory;

        /// <summary>
        /// <para>Dictionary mapping data type encoding ID (node descriptor) to their description ID results.</para>
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<UAModelNodeDescriptor, ValueResult<UAModelNodeDescriptor>> m_dataTypeDescriptionIdResultDictionary = new Dictionary<UAModelNodeDescriptor, ValueResult<UAModelNodeDescriptor>>();

        /// <summary>
        /// <para>Dictionary mapping data type description IDs to their description results.</para>
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<UAModelNodeDescriptor, ValueResult> m_dataTypeDescriptionResultDictionary = new Dictionary<UAModelNodeDescriptor, ValueResult>();

        /// <summary>
        /// <para>Dictionary mapping data type description ID (node descriptor) to their dictionary ID results.</para>
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<UAModelNodeDescriptor, ValueResult<UAModelNodeDescriptor>> m_dataTypeDictionaryIdResultDictionary = new Dictionary<UAModelNodeDescriptor, ValueResult<UAModelNodeDescriptor>>();

        /// <summary>
        /// <para>Dictionary mapping data type dictionary IDs to their OPC UA dictionaries.</para>
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<UAModelNodeDescriptor, ValueResult<byte[]>> m_dataTypeDictionaryResultDictionary = new Dictionary<UAModelNodeDescriptor, ValueResult<byte[]>>();
        #endregion

        #endregion

        #region Implementation of IUADataTypeDictionaryProvider

        /// <summary>
        /// Returns data type descriptions corresponding to specified data type description IDs.
        /// </summary>
        /// <param name="dataTypeDescriptionIdList">The list of data type description IDs.</param>
        /// <returns>The data type description results.</returns>
        /// <seealso cref="IUADataTypeDictionaryProvider"/>
        public ValueResult[] GetDataTypeDescriptionsFromDataTypeDescriptionIds(IReadOnlyList<UAModelNodeDescriptor> dataTypeDescriptionIdList)
        {
            // A null list or any null element is rejected up front, because a null key would fail
            // in the dictionary lookups below.
            Always.RequiresAllNotNull(dataTypeDescriptionIdList, nameof(dataTypeDescriptionIdList));

            // Each public lookup holds the lock of its own cache for the whole call, including the
            // server round trips made on a miss, so concurrent callers of the same lookup are
            // serialized while the four lookups stay independent of each other. IfThenElse is
            // handed a membership test, a cache projection and a retrieval delegate; the
            // projection reads with the indexer, so it may only be used for IDs the test has
            // found, and a miss goes to RetrieveDataTypeDescriptions, which fills the cache for
            // later calls.
            lock (m_dataTypeDescriptionResultDictionary)
            {
                return dataTypeDescriptionIdList.IfThenElse(
                    dataTypeDescriptionId => m_dataTypeDescriptionResultDictionary.ContainsKey(dataTypeDescriptionId),
                    list => list.Select(dataTypeDescriptionId => m_dataTypeDescriptionResultDictionary[dataTypeDescriptionId]),
                    RetrieveDataTypeDescriptions);
            }
        }

        /// <summary>
        /// Returns data type description IDs corresponding to specified data type encoding IDs.
        /// </summary>
        /// <param name="dataTypeEncodingIdList">The list of data type encoding IDs.</param>
        /// <returns>The data type description ID results.</returns>
        /// <seealso cref="IUADataTypeDictionaryProvider"/>
        public ValueResult<UAModelNodeDescriptor>[] GetDataTypeDescriptionIdsFromDataTypeEncodingIds(IReadOnlyList<UAModelNodeDescriptor> dataTypeEncodingIdList)
        {
            Always.RequiresAllNotNull(dataTypeEncodingIdList, nameof(dataTypeEncodingIdList));

            lock (m_dataTypeDescriptionIdResultDictionary)
            {
                return dataTypeEncodingIdList.IfThenElse(
                    dataTypeEncodingId => m_dataTypeDescriptionIdResultDictionary.ContainsKey(dataTypeEncodingId),
                    list => list.Select(dataTypeEncodingId => m_dataTypeDescriptionIdResultDictionary[dataTypeEncodingId]),
                    RetrieveDataTypeDescriptionIds);
            }
        }

        /// <summary>
        /// Returns OPC UA dictionaries corresponding to specified data type dictionary IDs.
        /// </summary>
        /// <param name="dataTypeDictionaryIdList">The list of data type dictionary IDs.</param>
        /// <returns>The OPC UA dictionary results.</returns>
        /// <seealso cref="IUADataTypeDictionaryProvider"/>
        public ValueResult<byte[]>[] GetDataTypeDictionariesFromDataTypeDictionaryIds(IReadOnlyList<UAModelNodeDescriptor> dataTypeDictionaryIdList)
        {
            Always.RequiresAllNotNull(dataTypeDictionaryIdList, nameof(dataTypeDictionaryIdList));

            lock (m_dataTypeDictionaryResultDictionary)
            {
                return dataTypeDictionaryIdList.IfThenElse(
                    dataTypeDictionaryId => m_dataTypeDictionaryResultDictionary.ContainsKey(dataTypeDictionaryId),
                    list => list.Select(dataTypeDictionaryId => m_dataTypeDictionaryResultDictionary[dataTypeDictionaryId]),
                    RetrieveDataTypeDictionaries);
            }
        }

        /// <summary>
        /// Returns data type dictionary IDs corresponding to specified data type description IDs.
        /// </summary>
        /// <param name="dataTypeDescriptionIdList">The list of data type description IDs.</param>
        /// <returns>The data type dictionary ID results.</returns>
        /// <seealso cref="IUADataTypeDictionaryProvider"/>
        public ValueResult<UAModelNodeDescriptor>[] GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(IReadOnlyList<UAModelNodeDescriptor> dataTypeDescriptionIdList)
        {
            Always.RequiresAllNotNull(dataTypeDescriptionIdList, nameof(dataTypeDescriptionIdList));

            lock (m_dataTypeDictionaryIdResultDictionary)
            {
                return dataTypeDescriptionIdList.IfThenElse(
                    dataTypeDescriptionId => m_dataTypeDictionaryIdResultDictionary.ContainsKey(dataTypeDescriptionId),
                    list => list.Select(dataTypeDescriptionId => m_dataTypeDictionaryIdResultDictionary[dataTypeDescriptionId]),
                    RetrieveDataTypeDictionaryIds);
            }
        }



        #endregion

        #region Implementation of _UADataTypeDictionaryProvider

        /// <summary>
        /// Returns a human-oriented display string.
        /// </summary>
        string _UADataTypeDictionaryProvider.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Returns data type description corresponding to specified data type description ID.
        /// </summary>
        /// <param name="dataTypeDescriptionId">The data type description ID.</param>
        /// <returns>The data type description result.</returns>
        /// <seealso cref="_UADataTypeDictionaryProvider"/>
        ValueResult _UADataTypeDictionaryProvider.GetDataTypeDescriptionFromDataTypeDescriptionId(object dataTypeDescriptionId)
        {
            Always.RequiresNotNull(dataTypeDescriptionId, nameof(dataTypeDescriptionId));

            // The single-ID COM entry points cast to UAModelNodeDescriptor, so a value of any
            // other type throws InvalidCastException. Null is rejected before that.
            return this.GetDataTypeDescriptionFromDataTypeDescriptionId((UAModelNodeDescriptor)dataTypeDescriptionId);
        }

        /// <summary>
        /// Returns data type descriptions corresponding to specified data type description IDs (computer-oriented method).
        /// </summary>
        /// <param name="dataTypeDescriptionIdList">The list of data type description IDs.</param>
        /// <returns>The data type description results.</returns>
        /// <seealso cref="_UADataTypeDictionaryProvider"/>
        object[] _UADataTypeDictionaryProvider.GetDataTypeDescriptionsFromDataTypeDescriptionIds(object dataTypeDescriptionIdList)
        {
            Always.RequiresNotNull(dataTypeDescriptionIdList, nameof(dataTypeDescriptionIdList));

            // COM passes the list as an untyped object, and this cast requires an object array
            // whose elements are all UAModelNodeDescriptor. Any other shape throws
            // InvalidCastException before a lookup is made.
            ValueResult[] array = GetDataTypeDescriptionsFromDataTypeDescriptionIds(
                ((object[]) dataTypeDescriptionIdList).Cast<UAModelNodeDescriptor>().ToList());

            return array;
        }



        /// <summary>
        /// Returns data type description ID corresponding to specified data type encoding ID.
        /// </summary>
        /// <param name="dataTypeEncodingId">The data type encoding ID.</param>
        /// <returns>The data type description ID result.</returns>
        /// <seealso cref="_UADataTypeDictionaryProvider"/>
        ValueResult _UADataTypeDictionaryProvider.GetDataTypeDescriptionIdFromDataTypeEncodingId(object dataTypeEncodingId)
        {
            Always.RequiresNotNull(dataTypeEncodingId, nameof(dataTypeEncodingId));

            return this.GetDataTypeDescriptionIdFromDataTypeEncodingId((UAModelNodeDescriptor) dataTypeEncodingId);
        }

        /// <summary>
        /// Returns data type description IDs corresponding to specified data type encoding IDs (computer-oriented method).
        /// </summary>
        /// <param name="dataTypeEncodingIdList">The list of data type encoding IDs.</param>
        /// <returns>The data type description ID results.</returns>
        /// <seealso cref="_UADataTypeDictionaryProvider"/>
        object[] _UADataTypeDictionaryProvider.GetDataTypeDescriptionIdsFromDataTypeEncodingIds(object dataTypeEncodingIdList)
        {
            Always.RequiresNotNull(dataTypeEncodingIdList, nameof(dataTypeEncodingIdList));

            // The typed result array is returned through array covariance as an object array of
            // ValueResult instances. No element is copied or converted.
            object[] array = GetDataTypeDescriptionIdsFromDataTypeEncodingIds(
                ((object[]) dataTypeEncodingIdList).Cast<UAModelNodeDescriptor>().ToList());

            return array;
        }

        /// <summary>
        /// Returns a data type dictionary corresponding to specified data type dictionary ID.
        /// </summary>
        /// <param name="dataTypeDictionaryId">The data type dictionary ID.</param>
        /// <returns>The OPC UA dictionary result.</returns>
        /// <seealso cref="_UADataTypeDictionaryProvider"/>
        ValueResult _UADataTypeDictionaryProvider.GetDataTypeDictionaryFromDataTypeDictionaryId(object dataTypeDictionaryId)
        {
            Always.RequiresNotNull(dataTypeDictionaryId, nameof(dataTypeDictionaryId));

            ValueResult<byte[]> result = this.GetDataTypeDictionaryFromDataTypeDictionaryId((UAModelNodeDescriptor)dataTypeDictionaryId);
            if (!result.Succeeded) return result;
            // COM callers get the dictionary as an object array with one boxed element per byte. A
            // failed result is returned as it is.
            return ValueResult.Success(((byte[]) result.Value).Cast<object>().ToArray());
        }

        /// <summary>
        /// Returns data type dictionaries corresponding to specified data type dictionary IDs (computer-oriented method).
        /// </summary>
        /// <param name="dataTypeDictionaryIdList">The list of data type dictionary IDs.</param>
        /// <returns>The OPC UA dictionary results.</returns>
        /// <seealso cref="_UADataTypeDictionaryProvider"/>
        object[] _UADataTypeDictionaryProvider.GetDataTypeDictionariesFromDataTypeDictionaryIds(object dataTypeDictionaryIdList)
        {
            Always.RequiresNotNull(dataTypeDictionaryIdList, nameof(dataTypeDictionaryIdList));

            object[] array = GetDataTypeDictionariesFromDataTypeDictionaryIds(
                ((object[]) dataTypeDictionaryIdList).Cast<UAModelNodeDescriptor>().ToList());

            return array;
        }

        /// <summary>
        /// Returns the data type dictionary ID corresponding to specified data type description ID.
        /// </summary>
        /// <param name="dataTypeDescriptionId">The data type description ID.</param>
        /// <returns>The data type dictionary ID result.</returns>
        /// <seealso cref="_UADataTypeDictionaryProvider"/>
        ValueResult _UADataTypeDictionaryProvider.GetDataTypeDictionaryIdFromDataTypeDescriptionId(object dataTypeDescriptionId)
        {
            Always.RequiresNotNull(dataTypeDescriptionId, nameof(dataTypeDescriptionId));

            return this.GetDataTypeDictionaryIdFromDataTypeDescriptionId((UAModelNodeDescriptor)dataTypeDescriptionId);
        }

        /// <summary>
        /// Returns data type dictionary IDs corresponding to specified data type description IDs (computer-oriented method).
        /// </summary>
        /// <param name="dataTypeDescriptionIdList">The list of data type description IDs.</param>
        /// <returns>The data type dictionary ID results.</returns>
        /// <seealso cref="_UADataTypeDictionaryProvider"/>
        object[] _UADataTypeDictionaryProvider.GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(object dataTypeDescriptionIdList)
        {
            Always.RequiresNotNull(dataTypeDescriptionIdList, nameof(dataTypeDescriptionIdList));

            object[] array = GetDataTypeDictionaryIdsFromDataTypeDescriptionIds(
                ((object[]) dataTypeDescriptionIdList).Cast<UAModelNodeDescriptor>().ToList());

            return array;
        }

        /// <summary>
        /// Resolves a data type description from specified type encoding ID.
        /// </summary>
        /// <param name="dataTypeEncodingId">The data type encoding ID.</param>
        /// <returns>The data type description result.</returns>
        /// <seealso cref="_UADataTypeDictionaryProvider"/>
        ValueResult _UADataTypeDictionaryProvider.ResolveDataTypeDescriptorFromDataTypeEncodingId(object dataTypeEncodingId)
        {
            Always.RequiresNotNull(dataTypeEncodingId, nameof(dataTypeEncodingId));

            return this.ResolveDataTypeDescriptorFromDataTypeEncodingId((UAModelNodeDescriptor)dataTypeEncodingId);
        }

        /// <summary>
        /// Resolves data type descriptions from specified type encoding IDs (computer-oriented method).
        /// </summary>
        /// <param name="dataTypeEncodingIdList">The list of data type encoding IDs.</param>
        /// <returns>The data type description results.</returns>
        /// <seealso cref="_UADataTypeDictionaryProvider"/>
        object[] _UADataTypeDictionaryProvider.ResolveDataTypeDescriptorsFromDataTypeEncodingIds(object dataTypeEncodingIdList)
        {
            Always.RequiresNotNull(dataTypeEncodingIdList, nameof(dataTypeEncodingIdList));

            // This goes through the extension method that resolves descriptions in several steps.
            // This class itself only offers the three single-step lookups and the dictionary read.
            object[] array = this.ResolveDataTypeDescriptorsFromDataTypeEncodingIds(
                ((object[]) dataTypeEncodingIdList).Cast<UAModelNodeDescriptor>().ToList());

            return array;
        }

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        /// <returns>The type of the current instance.</returns>
        Type _UADataTypeDictionaryProvider.GetType()
        {
            return GetType();
        }

        #endregion

        /// <summary>
        /// Defines the class invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Retrieves data type description IDs from data type encoding IDs.
        /// </summary>
        /// <param name="dataTypeEncodingIdList">The list of data type encoding IDs.</param>
        /// <returns>The data type description ID results.</returns>
        [NotNull, ItemNotNull]
        private ValueResult<UAModelNodeDescriptor>[] RetrieveDataTypeDescriptionIds(
            [NotNull, ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeEncodingIdList)
        {
            // Browses forward from each encoding node along HasDescription for Variable nodes, one
            // browse operation per ID. Each ToList forces the step before it to finish for all
            // IDs, so every browse operation is created before any result is read. The resulting
            // array has the same length and order as the input, which the Zip below relies on to
            // pair each ID with its own result.
            ValueResult<UAModelNodeDescriptor>[] dataTypeDescriptionIdResults = dataTypeEncodingIdList
                .Select(dataTypeEncodingId => new UABrowseArguments(dataTypeEncodingId,
                    new UABrowseParameters(
                        UANodeClass.Variable,
                        EnumerableUtilities.One(UAReferenceTypeIds.HasDescription),
                        true))).ToList()
                .Select(browseArguments => m_operationFactory.CreateBrowse(browseArguments)).ToList()
                .Select(operation =>
                    SingleResultSelector(operation.Result,
                        ((UANodeArguments)operation.Arguments).EndpointDescriptor)).ToArray();

            foreach (var tuple in dataTypeEncodingIdList.Zip(dataTypeDescriptionIdResults,
                (dataTypeEncodingId, dataTypeDescriptionIdResult) => new Tuple<UAModelNodeDescriptor,
                    ValueResult<UAModelNodeDescriptor>>(dataTypeEncodingId, dataTypeDescriptionIdResult)))
            {
                // The stored copy has State cleared, so a caller's state object is not kept alive
                // by the cache or handed back to a later caller. The array returned to this caller
                // still holds the uncleared results. Failed results are cached too, so a failing
                // encoding ID is not browsed again on later calls. The indexer assignment
                // overwrites, so a duplicate ID in the list leaves the result of its last
                // occurrence.
                m_dataTypeDescriptionIdResultDictionary[tuple.Item1] =
                    new ValueResult<UAModelNodeDescriptor>(tuple.Item2) {State = null};
            }

            return dataTypeDescriptionIdResults;
        }

        /// <summary>
        /// Retrieves data type descriptions from data type description IDs.
        /// </summary>
        /// <param name="dataTypeDescriptionIdList">The list of data type description IDs.</param>
        /// <returns>The data type description results.</returns>
        [NotNull, ItemNotNull]
        private ValueResult[] RetrieveDataTypeDescriptions(
            [NotNull, ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeDescriptionIdList)
        {
            ValueResult[] dataTypeDescriptionResults = dataTypeDescriptionIdList.Select(
                    dataTypeDescriptionId => new UAReadArguments(
                        dataTypeDescriptionId)).ToList()
                .Select(readArguments => m_operationFactory.CreateRead(readArguments)).ToList()
                .Select(operation => operation.Result.ToGoodValueResult(TransformException)).ToArray();

            foreach (var tuple in dataTypeDescriptionIdList.Zip(dataTypeDescriptionResults,
                (dataTypeDescriptionId, dataTypeDescriptionResult) =>
                    Tuple.Create(dataTypeDescriptionId, dataTypeDescriptionResult)))
            {
                // The cached copy has State cleared and later identical IDs overwrite earlier
                // ones. Failed reads stay cached for the lifetime of this instance, with no
                // expiry.
                m_dataTypeDescriptionResultDictionary[tuple.Item1] =
                    new ValueResult(tuple.Item2) {State = null};
            }

            return dataTypeDescriptionResults;
        }

        /// <summary>
        /// Retrieves data type dictionaries from data type dictionary IDs.
        /// </summary>
        /// <param name="dataTypeDictionaryIdList">The list of data type dictionary IDs.</param>
        /// <returns>The OPC UA dictionary results.</returns>
        [NotNull, ItemNotNull]
        private ValueResult<byte[]>[] RetrieveDataTypeDictionaries(
            [NotNull, ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeDictionaryIdList)
        {
            ValueResult<byte[]>[] dataTypeDictionaryResults = dataTypeDictionaryIdList.Select(
                    dataTypeDictionaryId => new UAReadArguments(
                        dataTypeDictionaryId)).ToList()
                .Select(readArguments => m_operationFactory.CreateRead(readArguments)).ToList()
                .Select(operation => operation.Result.ToGoodValueResult<byte[]>(TransformException)).ToArray();

            foreach (var tuple in dataTypeDictionaryIdList.Zip(dataTypeDictionaryResults,
                (dataTypeDictionaryId, dataTypeDictionaryResult) =>
                    Tuple.Create(dataTypeDictionaryId, dataTypeDictionaryResult)))
            {
                // Stores the dictionary bytes per dictionary ID, with State cleared. Successful
                // and failed results are both kept indefinitely.
                m_dataTypeDictionaryResultDictionary[tuple.Item1] =
                    new ValueResult<byte[]>(tuple.Item2) {State = null};
            }

            return dataTypeDictionaryResults;
        }

        /// <summary>
        /// Retrieves data type dictionary IDs from data type description IDs.
        /// </summary>
        /// <param name="dataTypeEncodingIdList">The list of data type description IDs.</param>
        /// <returns>The data type dictionary ID results.</returns>
        [NotNull, ItemNotNull]
        private ValueResult<UAModelNodeDescriptor>[] RetrieveDataTypeDictionaryIds(
            [NotNull, ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeEncodingIdList)
        {
            // Browses inverse HasComponent references for Variable nodes, which finds the parent
            // that holds the given description as a component. As in the description ID lookup,
            // results keep input order and failures are cached as well.
            ValueResult<UAModelNodeDescriptor>[] dataTypeDictionaryIdResults = dataTypeEncodingIdList
                .Select(dataTypeEncodingId => new UABrowseArguments(dataTypeEncodingId,
                    new UABrowseParameters(
                        UANodeClass.Variable,
                        EnumerableUtilities.One(UAReferenceTypeIds.HasComponent),
                        true)
                    { BrowseDirections = UABrowseDirections.Inverse }))
                .ToList().Select(browseArguments => m_operationFactory.CreateBrowse(browseArguments))
                .ToList().Select(operation =>
                    SingleResultSelector(operation.Result,
                        ((UANodeArguments)operation.Arguments).EndpointDescriptor)).ToArray();

            foreach (var tuple in dataTypeEncodingIdList.Zip(dataTypeDictionaryIdResults,
                (dataTypeEncodingId, dataTypeDictionaryIdResult) => Tuple.Create(dataTypeEncodingId,
                    dataTypeDictionaryIdResult)))
            {
                // Caches the parent dictionary ID found for each description ID. A later call with
                // the same ID is answered from here without a server browse.
                m_dataTypeDictionaryIdResultDictionary[tuple.Item1] =
                    new ValueResult<UAModelNodeDescriptor>(tuple.Item2) {State = null};
            }

            return dataTypeDictionaryIdResults;
        }

    }
}
