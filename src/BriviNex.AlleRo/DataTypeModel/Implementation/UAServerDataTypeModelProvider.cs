/*
 * Finds OPC UA data type and encoding nodes on a server and caches each answer by key. Data type
 * ids come from an encoding id, by browsing the inverse HasEncoding reference to a DataType node,
 * or from any node, by reading its DataType attribute. Encoding nodes come from a data type id, by
 * browsing HasEncoding references to Object nodes. Each public batch method locks its own
 * dictionary and passes IfThenElse a cache test, a branch that reads stored results, and a branch
 * that calls a private Obtain method and stores what it returns. The explicit
 * _UADataTypeModelProvider members cast untyped arguments and forward them to the typed methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;
using BriviNex.EasyOpc.UA.DataTypeModel.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Operations;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    #region Class UAServerDataTypeModelProvider

    /// <summary>
    /// Nothing in the class removes a cache entry, so a stored result, even a failed one, is
    /// returned on later calls for the instance's whole lifetime.
    /// </summary>
    [SurfacesPublicly(typeof(_UADataTypeModelProvider))]
    [SurfacesPublicly(typeof(IUADataTypeModelProvider))]
    internal sealed class UAServerDataTypeModelProvider : _UADataTypeModelProvider, IUADataTypeModelProvider
    {
        #region Private Fields

        ///<summary>The operation factory instance.</summary>
        [NotNull]
        private readonly UAOperationFactory _operationFactory;

        /// <summary>
        /// Maps an encoding node descriptor to the data type descriptor found by the inverse
        /// browse, or to that browse's failure; it also serves as the lock for
        /// GetDataTypeIdsFromDataTypeEncodingIds.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<UAModelNodeDescriptor, ValueResult<UAModelNodeDescriptor>> _dataTypeIdResultFromDataTypeEncodingIdDictionary =
            new Dictionary<UAModelNodeDescriptor, ValueResult<UAModelNodeDescriptor>>();

        /// <summary>
        /// Maps any node descriptor to the data type descriptor read from its DataType attribute,
        /// or to the read failure; it is also the lock for GetDataTypeIdsFromModelNodeDescriptors.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<UAModelNodeDescriptor, ValueResult<UAModelNodeDescriptor>> _dataTypeIdResultFromModelNodeDescriptorDictionary =
            new Dictionary<UAModelNodeDescriptor, ValueResult<UAModelNodeDescriptor>>();

        /// <summary>
        /// Maps a data type descriptor to the whole browse result of its encoding nodes; it is also
        /// the lock for GetEncodingNodeElementCollectionsFromDataTypeIds.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<UAModelNodeDescriptor, ValueResult<UANodeElementCollection>> _encodingNodeElementCollectionResultDictionary =
            new Dictionary<UAModelNodeDescriptor, ValueResult<UANodeElementCollection>>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAServerDtmpParameters _parameters = new UAServerDtmpParameters();

        #endregion

        #region Construction

        /// <summary>
        /// The factory creates every Browse and Read operation this class issues.
        /// </summary>
        public UAServerDataTypeModelProvider([NotNull] UAOperationFactory operationFactory)
        {
            _operationFactory = operationFactory;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reduces one browse result to a single data type descriptor. A failed browse is passed on
        /// unchanged. SingleResult must then succeed on the returned elements. The chosen element's
        /// NodeId is joined with the endpoint that was browsed, so the id stays bound to the server
        /// it came from.
        /// </summary>
        [NotNull]
        private static ValueResult<UAModelNodeDescriptor> SingleResultSelector([NotNull] ValueResult<UANodeElementCollection> browseNodesResult,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // Check overall operation result.
            if (!browseNodesResult.Succeeded)
            {
                return ValueResult.FromFailed<UAModelNodeDescriptor>(browseNodesResult);
            }

            var singleResult = browseNodesResult.Value.SingleResult(null);
            if (!singleResult.Succeeded)
            {
                return ValueResult.FromFailed<UAModelNodeDescriptor>(singleResult);
            }

            return ValueResult.Success(new UAModelNodeDescriptor(endpointDescriptor, singleResult.Value.NodeId));
        }

        /// <summary>
        /// Serves as the exception transform for ToGoodValueResult on the Read path, returning what
        /// Check.PassThroughNonNull gives for the exception.
        /// </summary>
        [NotNull]
        private static Exception TransformException([NotNull] Exception exception)
        {
            return Check.PassThroughNonNull(exception, "exception");
        }

        #endregion

        #region IUADataTypeModelProvider Members

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public UAServerDtmpParameters Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        public ValueResult<UAModelNodeDescriptor>[] GetDataTypeIdsFromDataTypeEncodingIds(
            IReadOnlyList<UAModelNodeDescriptor> dataTypeEncodingIdList)
        {
            // The non-null check matters here because Dictionary.ContainsKey and the indexer throw
            // ArgumentNullException on a null key.
            Always.RequiresAllNotNull(dataTypeEncodingIdList, "dataTypeEncodingIdList");

            // Locking this dictionary serializes concurrent calls of this method, so cache tests,
            // stores and the browsing started inside do not overlap. The other two batch methods
            // lock their own dictionaries and are not blocked.
            lock (_dataTypeIdResultFromDataTypeEncodingIdDictionary)
            {
                return dataTypeEncodingIdList.IfThenElse(
                    (modelNodeDescriptor) => _dataTypeIdResultFromDataTypeEncodingIdDictionary.ContainsKey(modelNodeDescriptor),
                    (list) => list.Select((modelNodeDescriptor) => _dataTypeIdResultFromDataTypeEncodingIdDictionary[modelNodeDescriptor]),
                    (list) => list.Zip(
                        ObtainDataTypeIdsFromDataTypeEncodingIds(list),
                        (modelNodeDescriptor, result) =>
                        {
                            // The stored copy has State cleared, while this first caller receives
                            // the result exactly as the Obtain method produced it. Results are
                            // stored whether they succeeded or failed, and a key listed twice is
                            // simply overwritten.
                            _dataTypeIdResultFromDataTypeEncodingIdDictionary[modelNodeDescriptor] =
                                new ValueResult<UAModelNodeDescriptor>(result) { State = null };
                            return result;
                        }));
            }
        }

        public ValueResult<UAModelNodeDescriptor>[] GetDataTypeIdsFromModelNodeDescriptors(
            IReadOnlyList<UAModelNodeDescriptor> modelNodeDescriptorList)
        {
            Always.RequiresAllNotNull(modelNodeDescriptorList, "modelNodeDescriptorList");

            // Works the same way as the encoding-id method, but guards its own cache, so both
            // methods can run at once.
            lock (_dataTypeIdResultFromModelNodeDescriptorDictionary)
            {
                return modelNodeDescriptorList.IfThenElse(
                    (modelNodeDescriptor) => _dataTypeIdResultFromModelNodeDescriptorDictionary.ContainsKey(modelNodeDescriptor),
                    (list) => list.Select((modelNodeDescriptor) => _dataTypeIdResultFromModelNodeDescriptorDictionary[modelNodeDescriptor]),
                    (list) => list.Zip(
                        ObtainDataTypeIdsFromModelNodeDescriptors(list),
                        (modelNodeDescriptor, result) =>
                        {
                            // The cleared State matters on this path, because the fresh result may
                            // still carry the endpoint descriptor used to build it.
                            _dataTypeIdResultFromModelNodeDescriptorDictionary[modelNodeDescriptor] =
                                new ValueResult<UAModelNodeDescriptor>(result) { State = null };
                            return result;
                        }));
            }
        }

        /// <summary>
        /// Gets the encoding Node elements for a given set of dataType Node Ids.
        /// </summary>
        /// <param name="dataTypeIdList">List of dataType Ids.</param>
        /// <returns>Array of encoding Node element collection results corresponding to the input list.</returns>
        public ValueResult<UANodeElementCollection>[] GetEncodingNodeElementCollectionsFromDataTypeIds(
            IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList)
        {
            Always.RequiresAllNotNull(dataTypeIdList, "dataTypeIdList");

            // Like the two methods above, but what is cached is the full browse outcome rather
            // than a single descriptor.
            lock (_encodingNodeElementCollectionResultDictionary)
            {
                return dataTypeIdList.IfThenElse(
                    (dataTypeId) => _encodingNodeElementCollectionResultDictionary.ContainsKey(dataTypeId),
                    (list) => list.Select((dataTypeId) => _encodingNodeElementCollectionResultDictionary[dataTypeId]),
                    (list) => list.Zip(
                        ObtainEncodingNodeElementCollections(list),
                        (dataTypeId, result) =>
                        {
                            _encodingNodeElementCollectionResultDictionary[dataTypeId] =
                                new ValueResult<UANodeElementCollection>(result) { State = null };
                            return result;
                        }));
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// In OPC UA a DataType points to its encodings with HasEncoding, so browsing that
        /// reference backwards from an encoding, limited to DataType nodes, reaches the data type.
        /// ToList creates every operation before any Result is read, and the output array lines up
        /// with the input by index.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private ValueResult<UAModelNodeDescriptor>[] ObtainDataTypeIdsFromDataTypeEncodingIds(
            [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeEncodingIdList)
        {
            return dataTypeEncodingIdList
                .Select(
                    (dataTypeEncodingId) => new UABrowseArguments(
                        dataTypeEncodingId,
                        new UABrowseParameters(
                            UANodeClass.DataType,
                            UABrowseDirections.Inverse,
                            EnumerableUtilities.One(UAReferenceTypeIds.HasEncoding),
                            true)))
                .Select((browseArguments) => _operationFactory.CreateBrowse(browseArguments))
                .ToList()
                .Select((operation) => SingleResultSelector(operation.Result, operation.Arguments.EndpointDescriptor))
                .ToArray();
        }

        /// <summary>
        /// The DataType attribute yields only a bare UANodeId, so the endpoint descriptor travels
        /// in the read arguments' State. It is cast back from result.State, which relies on that
        /// State reaching the result. ToGoodValueResult turns each read into a UANodeId result,
        /// using TransformException for exceptions.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private ValueResult<UAModelNodeDescriptor>[] ObtainDataTypeIdsFromModelNodeDescriptors(
            [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> modelNodeDescriptorList)
        {
            // Perform Read operation on all the UAModelNodeDescriptors.
            return modelNodeDescriptorList
                .Select((modelNodeDescriptor) => new UAReadArguments(modelNodeDescriptor, UAAttributeId.DataType) { State = modelNodeDescriptor.EndpointDescriptor })
                .Select((readArguments) => _operationFactory.CreateRead(readArguments))
                .ToList()
                .Select((operation) => operation.Result.ToGoodValueResult<UANodeId>(TransformException))
                .Select(
                    (result) => result.Succeeded
                        ? ValueResult.Success(new UAModelNodeDescriptor((UAEndpointDescriptor) result.State, result.Value))
                        : ValueResult.FromFailed<UAModelNodeDescriptor>(result))
                .ToArray();
        }

        /// <summary>
        /// Browses HasEncoding references from each data type to Object nodes. Each browse result
        /// is returned whole, so a data type with several encodings yields a collection with
        /// several elements. Unlike the inverse browse above, no direction is given here.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private ValueResult<UANodeElementCollection>[] ObtainEncodingNodeElementCollections(
            [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList)
        {
            return dataTypeIdList
                .Select(
                    (dataTypeId) => new UABrowseArguments(
                        dataTypeId,
                        new UABrowseParameters(
                            UANodeClass.Object,
                            EnumerableUtilities.One(UAReferenceTypeIds.HasEncoding),
                            true)))
                .Select((browseArguments) => _operationFactory.CreateBrowse(browseArguments))
                .ToList()
                .Select((operation) => operation.Result)
                .ToArray();
        }

        #endregion

        #region Typed Members for use in non-.NET environments

        /// <summary>
        /// Description of the object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataTypeModelProvider.DisplayString
        {
            // The class does not override ToString, so this yields the type's full name.
            get { return this.ToString(); }
        }

        /// <summary>
        /// Casts the untyped argument and forwards it to the typed single-item form; an argument of
        /// another type throws InvalidCastException.
        /// </summary>
        ValueResult _UADataTypeModelProvider.GetDataTypeIdFromDataTypeEncodingId(object dataTypeEncodingId)
        {
            Always.RequiresNotNull(dataTypeEncodingId, "dataTypeEncodingId");

            return this.GetDataTypeIdFromDataTypeEncodingId((UAModelNodeDescriptor)dataTypeEncodingId);
        }

        /// <summary>
        /// Expects an object[] whose elements are all UAModelNodeDescriptor. ToList runs the Cast
        /// at once, so a bad element throws InvalidCastException here. The typed result array is
        /// returned as object[] through array covariance.
        /// </summary>
        object[] _UADataTypeModelProvider.GetDataTypeIdsFromDataTypeEncodingIds(object dataTypeEncodingIdList)
        {
            Always.RequiresNotNull(dataTypeEncodingIdList, "dataTypeEncodingIdList");

            var result = GetDataTypeIdsFromDataTypeEncodingIds(
                ((object[]) dataTypeEncodingIdList).Cast<UAModelNodeDescriptor>().ToList()
                );
            return result;
        }

        ValueResult _UADataTypeModelProvider.GetDataTypeIdFromModelNodeDescriptor(object modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");

            return this.GetDataTypeIdFromModelNodeDescriptor((UAModelNodeDescriptor)modelNodeDescriptor);
        }

        /// <summary>
        /// Uses the same cast-and-forward pattern as the encoding-id list form, but for the
        /// DataType-attribute path.
        /// </summary>
        object[] _UADataTypeModelProvider.GetDataTypeIdsFromModelNodeDescriptors(object modelNodeDescriptorList)
        {
            Always.RequiresNotNull(modelNodeDescriptorList, "modelNodeDescriptorList");

            var result = GetDataTypeIdsFromModelNodeDescriptors(
                ((object[]) modelNodeDescriptorList).Cast<UAModelNodeDescriptor>().ToList()
                );
            return result;
        }

        ValueResult _UADataTypeModelProvider.GetEncodingNodeElementCollectionFromDataTypeId(object dataTypeId)
        {
            Always.RequiresNotNull(dataTypeId, "dataTypeId");

            return this.GetEncodingNodeElementCollectionFromDataTypeId((UAModelNodeDescriptor)dataTypeId);
        }

        /// <summary>
        /// Uses the same list handling as the other list forms; each returned element is a
        /// ValueResult of UANodeElementCollection.
        /// </summary>
        object[] _UADataTypeModelProvider.GetEncodingNodeElementCollectionsFromDataTypeIds(object dataTypeIdList)
        {
            Always.RequiresNotNull(dataTypeIdList, "dataTypeIdList");

            var result = GetEncodingNodeElementCollectionsFromDataTypeIds(
                ((object[]) dataTypeIdList).Cast<UAModelNodeDescriptor>().ToList()
                );
            return result;
        }

        /// <summary>
        /// Both arguments must be non-null before the casts, and encodingName must be a
        /// UAQualifiedName.
        /// </summary>
        ValueResult _UADataTypeModelProvider.ResolveEncodingIdFromDataTypeId(object dataTypeId, object encodingName)
        {
            Always.RequiresNotNull(dataTypeId, "dataTypeId");
            Always.RequiresNotNull(encodingName, "encodingName");

            return this.ResolveEncodingIdFromDataTypeId((UAModelNodeDescriptor)dataTypeId, (UAQualifiedName)encodingName);
        }

        /// <summary>
        /// The encoding name is cast once and applies to every data type id in the list.
        /// </summary>
        object[] _UADataTypeModelProvider.ResolveEncodingIdsFromDataTypeIds(object dataTypeIdList, object encodingName)
        {
            Always.RequiresNotNull(dataTypeIdList, "dataTypeIdList");
            Always.RequiresNotNull(encodingName, "encodingName");

            var result = this.ResolveEncodingIdsFromDataTypeIds(
                ((object[]) dataTypeIdList).Cast<UAModelNodeDescriptor>().ToList(),
                (UAQualifiedName)encodingName
                );
            return result;
        }

        /// <summary>
        /// Takes any node descriptor rather than a data type id; otherwise the checks and casts
        /// match the method above.
        /// </summary>
        ValueResult _UADataTypeModelProvider.ResolveEncodingIdFromModelNodeDescriptor(object modelNodeDescriptor, object encodingName)
        {
            Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
            Always.RequiresNotNull(encodingName, "encodingName");

            return this.ResolveEncodingIdFromModelNodeDescriptor((UAModelNodeDescriptor)modelNodeDescriptor, (UAQualifiedName)encodingName);
        }

        /// <summary>
        /// Casts the list elementwise and the name once, then returns the typed array as object[].
        /// </summary>
        object[] _UADataTypeModelProvider.ResolveEncodingIdsFromModelNodeDescriptors(object modelNodeDescriptorList, object encodingName)
        {
            Always.RequiresNotNull(modelNodeDescriptorList, "modelNodeDescriptorList");
            Always.RequiresNotNull(encodingName, "encodingName");

            var result = this.ResolveEncodingIdsFromModelNodeDescriptors(
                ((object[]) modelNodeDescriptorList).Cast<UAModelNodeDescriptor>().ToList(),
                (UAQualifiedName)encodingName
                );
            return result;
        }

        /// <summary>
        /// Inside the class, the simple name GetType resolves to object.GetType, not to this
        /// explicit member, so there is no recursion and the runtime type is returned.
        /// </summary>
        Type _UADataTypeModelProvider.GetType()
        {
            return GetType();
        }

        #endregion
    }

    #endregion
}
