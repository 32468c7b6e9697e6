/*
 * Runs list-based browse, method call, attribute read and attribute write requests for one OPC UA
 * client session, with Begin variants that run the same work through Parallelism.Maximum. Each
 * request pair carries a Key that names its slot in a caller-supplied result array. When
 * RestrictToSupportedTypes is set, reads and writes of Value attributes first get each node's type
 * information: the DataType and ValueRank attributes are read, the data type is resolved up the
 * HasSubtype hierarchy to a known .NET type, and unsupported types are rejected. Writes that state
 * no value type have it filled from the same information. Type information and resolved data types
 * are kept in two lock-guarded caches that InvalidateModel clears, and EasyClientEngine, set when
 * the engine changes, must be assigned before the read, write and check paths run.
 */
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
#pragma warning disable 1573 // Parameter has no matching param tag in the XML comment (but other parameters do)
#pragma warning disable 0219 // Variable is assigned but its value is never used
#pragma warning disable 0168 // Variable is declared but never used

#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Internal;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationSupport;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Serialization.OperationSupport;
using BriviNex.BaseLib.Threading;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

#endregion

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client
{
    /// <summary>Session object, for the managed .NET environment.</summary>
    internal sealed class UAEasyClientSession : UASmartClientSession
    {
        #region Constructors and destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>You will never call this method directly; always use one of the factory methods instead.</remarks>
        public UAEasyClientSession([NotNull] IServiceProvider serviceProvider, [NotNull] UASmartClientSessionKey smartClientSessionKey) :
            base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)), Check.PassThroughNonNull(smartClientSessionKey, nameof(smartClientSessionKey)))
        {
        }

        #endregion

        #region Public methods and operators

        /// <summary>
        /// Validates the list up front, so a pair with null arguments is rejected on the calling
        /// thread before any work is scheduled. It then hands a delegate running the synchronous
        /// BrowseList to Parallelism.Maximum.Start with the caller's callback and returns the
        /// IAsyncResult it produces. Results land in nodeElementCollectionResultArray only as
        /// BrowseList writes them, so the caller should read that array after the operation
        /// completes.
        /// </summary>
        [NotNull]
        public IAsyncResult BeginBrowseList(
            [NotNull] List<KeyValuePair<int, UABrowseArguments>> browseList,
            [ItemCanBeNull, NotNull] UANodeElementCollectionResult[] nodeElementCollectionResultArray,
            [CanBeNull] AsyncCallback userCallback)
        {
            Check.RequiresAll(browseList, pair => pair.Value != null, nameof(browseList));

            return Parallelism.Maximum.Start(delegate { this.BrowseList(browseList, nodeElementCollectionResultArray); }, userCallback);
        }

        /// <summary>
        /// Browses every entry of the list in one BrowseNodes batch. Each pair's Key is the slot in
        /// nodeElementCollectionResultArray that receives its result, so the list may be a sparse
        /// or reordered subset of a larger request, and the array must be long enough for the
        /// largest Key. For example, pairs with keys 4 and 1 become browse entries 0 and 1, and
        /// their results go to slots 4 and 1.
        /// </summary>
        public void BrowseList(
            [NotNull] List<KeyValuePair<int, UABrowseArguments>> browseList,
            [ItemCanBeNull, NotNull] UANodeElementCollectionResult[] nodeElementCollectionResultArray)
        {
            Check.RequiresAll(browseList, pair => pair.Value != null, nameof(browseList));

            int arrayLength = browseList.Count;
            // The trace message fields are the method name, a step number, a label and a value,
            // separated by commas; the other trace calls in this class use the same layout.
            BrowsingTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,length,{1}", "BrowseList", arrayLength);

            // browseEntryArray is filled in list order, so position i here matches position i of
            // the arrays BrowseNodes returns and of the second loop below.
            UABrowseEntry[] browseEntryArray = new UABrowseEntry[arrayLength];
            int index = 0;
            foreach (var browseArguments in browseList.Select(indicesAndBrowseArguments => indicesAndBrowseArguments.Value))
            {
                UABrowseEntry browseEntry = new UABrowseEntry(browseArguments.NodeDescriptor, browseArguments.BrowseParameters);
                browseEntryArray[index] = browseEntry;
                index++;
            }

            // The three output arrays are index-aligned with browseEntryArray: one exception, one
            // node element collection and one warnings list per entry.
            BrowseNodes(browseEntryArray, out var exceptionArray, out var nodeElementCollectionArray, out var warningsArray);

            // Resetting index and walking browseList in the same order pairs each server result
            // with the arguments that produced it.
            index = 0;
            foreach (var pair in browseList)
            {
                var browseArguments = pair.Value;
                // The arguments' State object travels into the result so the caller can match it.
                var nodeElementCollectionResult = UANodeElementCollectionResult.Create(exceptionArray[index], nodeElementCollectionArray[index], browseArguments.State);
                var warningsList = warningsArray[index];
                // Warnings become the result's Diagnostics even when the browse succeeded.
                nodeElementCollectionResult.Diagnostics = new ExceptionCollection(warningsList);
                nodeElementCollectionResultArray[pair.Key] = nodeElementCollectionResult;
                index++;
            }
        }

        /// <summary>
        /// Converts each method input argument to its declared type and returns the first
        /// conversion exception, or null. A null types list means no conversion at all, and the
        /// same argument array is handed back. When types is shorter than the arguments or holds a
        /// null, those arguments pass through unchanged; for example, three arguments with types
        /// [Int32, null] convert only the first. On failure the output array is null and later
        /// arguments are not attempted.
        /// </summary>
        [CanBeNull]
        private static Exception ConvertArgumentArray([ItemCanBeNull, NotNull] object[] argumentArray, [CanBeNull, ItemNotNull] IList<Type> types, [CanBeNull, ItemCanBeNull] out object[] convertedArgumentArray)
        {
            if (types == null)
            {
                convertedArgumentArray = argumentArray;
                return null;
            }

            int length = argumentArray.Length;
            // A new array is filled, so the caller's input array is left as it was.
            object[] argumentConvertedArray = new object[length];
            for (int index = 0; index < length; index++)
            {
                object argument;
                var argumentType = index < types.Count ? types[index] : null;
                if (argumentType != null)
                {
                    // A type was specified for this argument
                    var exception = UAClientServerEngine.ConvertValue(argumentArray[index], argumentType, out argument);
                    if (exception != null)
                    {
                        convertedArgumentArray = null;
                        return exception;
                    }
                }
                else
                {
                    // No type was specified
                    argument = argumentArray[index];
                }
                argumentConvertedArray[index] = argument;
            }

            convertedArgumentArray = argumentConvertedArray;
            return null;
        }

        /// <summary>
        /// Begins calling a list of methods on the OPC-UA server.
        /// </summary>
        /// <returns>An <b>IAsyncResult</b> object associated with the operation.</returns>
        /// <remarks>Call this method as well as its corresponding End method only if you wish to employ the "asynchronous operation" pattern explained in the General Programming Information.</remarks>
        [NotNull]
        public IAsyncResult BeginCallList(
            [NotNull] List<KeyValuePair<int, UACallArguments>> callList,
            [ItemCanBeNull, NotNull] ValueArrayResult[] valueArrayResultArray,
            [CanBeNull] AsyncCallback userCallback)
        {
            // No validation happens here; CallList does the work, and the caller reads
            // valueArrayResultArray once the IAsyncResult completes.
            return Parallelism.Maximum.Start(delegate { this.CallList(callList, valueArrayResultArray); }, userCallback);
        }

        /// <summary>
        /// Calls a list of methods on the OPC-UA server.
        /// </summary>
        public void CallList(
            [NotNull] List<KeyValuePair<int, UACallArguments>> callList,
            [ItemCanBeNull, NotNull] ValueArrayResult[] valueArrayResultArray)
        {
            // The two lists grow together: entry k of callEntryList came from pair k of
            // notConvertedIndicesList, which is what lets results be mapped back to each pair's
            // Key after CallMethods.
            var notConvertedIndicesList = new List<KeyValuePair<int, UACallArguments>>();
            var callEntryList = new List<UACallEntry>();

            foreach (var pair in callList)
            {
                var callArguments = pair.Value;

                // First convert input arguments
                var inputTypesExist = callArguments.InputTypes;
                // Input arguments are converted before anything is sent. A failure is recorded at
                // pair.Key, and that call is left out of the server batch without affecting the
                // others.
                var exception = ConvertArgumentArray(callArguments.InputArguments, inputTypesExist, out var convertedInputArguments);
                if (exception != null)
                {
                    var valueArrayResult = new ValueArrayResult(callArguments.State, exception);
                    valueArrayResultArray[pair.Key] = valueArrayResult;
                    continue;
                }

                var callEntry = new UACallEntry(callArguments.NodeDescriptor, callArguments.MethodNodeDescriptor, convertedInputArguments);
                notConvertedIndicesList.Add(pair);
                callEntryList.Add(callEntry);
            }

            // If every conversion failed, every slot is already filled and there is nothing to
            // send.
            if (callEntryList.Count == 0)
                return;
            UACallEntry[] callEntryArray = callEntryList.ToArray();
            // The output arrays are aligned with callEntryArray, so the counter i below indexes
            // them while notConvertedIndicesList supplies the Key and State.
            CallMethods(callEntryArray, out var exceptionArray, out var outputArgumentsArray, out var warningsArray);

            int i = 0;
            foreach (var pair in notConvertedIndicesList)
            {
                var callArguments = pair.Value;
                ValueArrayResult valueArrayResult;
                var callException = exceptionArray[i];
                // A null exception means success, and the output arguments become the result's
                // value; otherwise the exception becomes the result.
                if (callException == null)
                {
                    valueArrayResult = new ValueArrayResult(callArguments.State, outputArgumentsArray[i]);
                }
                else
                {
                    valueArrayResult = new ValueArrayResult(callArguments.State, callException);
                }
                // Warnings are attached in both cases.
                valueArrayResult.Diagnostics = new ExceptionCollection(warningsArray[i]);
                valueArrayResultArray[pair.Key] = valueArrayResult;
                i++;
            }
        }
        #endregion

        #region Private methods and operator

        #region Serialization support

        [NotNull]
        private readonly object _serializeLastServerConditionChangedEventArgs = new object();

        #endregion

        #region Constants and read-only fields

        /// <summary>
        /// Cache from a data type node ID to the .NET type it resolves to, or to the exception met
        /// while resolving it. Access is guarded by locking the dictionary itself, and
        /// InvalidateModel clears it.
        /// </summary>
        [ElementsNotNull, NotNull]
        private readonly Dictionary<UANodeId, ValueResult<Type>> _dataTypeResultDictionary = new();

        /// <summary>
        /// Cache from a node descriptor to its type information (data type ID, value rank, element
        /// type). Only successful reads are stored, so a failed read is retried the next time it is
        /// requested. Guarded by locking the dictionary itself and cleared by InvalidateModel.
        /// </summary>
        [ElementsNotNull, NotNull]
        private readonly Dictionary<UANodeDescriptor, UATypeInformation> _typeInformationDictionary = new();
        #endregion

        #region Properties

        /// <summary>
        /// Set in OnEngineChange from Engine, and null until an engine is assigned.
        /// OnConnectedConditionChanged checks it for null, but the read, write, check and other
        /// engine paths dereference it directly.
        /// </summary>
        [CanBeNull]
        public UAEasyClientEngine EasyClientEngine { get; private set; }

        #endregion

        #region Private methods and operators

        /// <summary>
        /// Runs the base handling first, then turns the connection condition change into server
        /// condition event arguments and forwards them to the engine. When no engine has been
        /// assigned yet, the forwarding is skipped.
        /// </summary>
        protected override void OnConnectedConditionChanged(ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
        {
            base.OnConnectedConditionChanged(connectedConditionChangedEventArgs);

            var serverConditionChangedEventArgs = this.MakeServerConditionChangedEventArgs(connectedConditionChangedEventArgs);
            // The following operation is performed in both possible sessions, server session as well as client session
            this.EasyClientEngine?.SessionServerConditionChanged(this, serverConditionChangedEventArgs);
        }

        /// <summary>
        /// Keeps EasyClientEngine in step with Engine after the base class has switched it. A null
        /// Engine leaves EasyClientEngine null, and an engine of any other type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        protected override void OnEngineChange(UAClientServerEngineBase oldValue)
        {
            base.OnEngineChange(oldValue);
            // This cast should succeed
            this.EasyClientEngine = (UAEasyClientEngine)this.Engine;
        }

        /// <summary>
        /// When this session has no CommunicationProfile of its own, the profile from the effective
        /// endpoint selection policy is used instead.
        /// </summary>
        [NotNull]
        private EasyUAServerConditionChangedEventArgs MakeServerConditionChangedEventArgs(
            [NotNull] ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
        {
            return new EasyUAServerConditionChangedEventArgs(
                connectedConditionChangedEventArgs,
                this.EndpointDescriptor,
                this.CommunicationProfile ?? this.EffectiveEndpointSelectionPolicy.CommunicationProfile);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Appends two reads for one node, ValueRank first and DataType second, keyed by the list's
        /// current count so the keys run 0, 1, 2, ... with no gaps. ReadTypeInformation relies on
        /// this layout: node k's ValueRank read lands at slot 2k and its DataType read at 2k+1.
        /// Both reads carry the node's State.
        /// </summary>
        private static void AddArgumentsToReadList(
            [NotNull] UANodeArguments nodeArguments,
            [NotNull] List<KeyValuePair<int, UAReadArguments>> readList)
        {
            // Create the ValueRank argument and add it to the read list
            var valueRankArguments = new UAReadArguments(nodeArguments, UAAttributeId.ValueRank) { State = nodeArguments.State };
            readList.Add(new KeyValuePair<int, UAReadArguments>(readList.Count, valueRankArguments));

            // Create the DataType argument and add it to the read list
            var dataTypeArguments = new UAReadArguments(nodeArguments, UAAttributeId.DataType) { State = nodeArguments.State };
            readList.Add(new KeyValuePair<int, UAReadArguments>(readList.Count, dataTypeArguments));
        }

        /// <summary>
        /// Returns the read's own exception when the DataType read failed, leaving dataTypeId null.
        /// Otherwise it extracts the node ID from the attribute data.
        /// </summary>
        [CanBeNull]
        private static Exception GetDataTypeId([NotNull] UAAttributeDataResult dataTypeResult, [CanBeNull] out UANodeId dataTypeId)
        {
            dataTypeId = null;

            // Look for exception
            var exception = dataTypeResult.Exception;
            if (exception != null)
                return exception;

            // No exception
            var dataTypeAttributeData = dataTypeResult.AttributeData;

            // Obtain the UA NodeID
            return UAClientEngine.ObtainUANodeId(dataTypeResult, out dataTypeId);
        }

        /// <summary>
        /// Extracts the ValueRank as an Int32 and checks it with UAUtilities.IsValidValueRank. An
        /// exception is returned if the read or conversion failed or if the value is out of range,
        /// and valueRank stays 0 unless null is returned.
        /// </summary>
        [CanBeNull]
        private static Exception GetValueRank([NotNull] UAAttributeDataResult valueRankResult, out int valueRank)
        {
            valueRank = 0;

            // Check for exception first
            Exception exception;
            exception = UAClientEngine.ObtainInt32(valueRankResult, out var tempValueRank);
            if (exception != null)
                return exception;

            // Validate value, just in case
            if (!UAUtilities.IsValidValueRank(tempValueRank))
                return new EasyUAEngineException($"The OPC-UA server has returned an invalid value ({tempValueRank}) for the ValueRank attribute.").SetErrorId("BriviNex.{A55E54E7}");

            valueRank = tempValueRank;
            return null;
        }

        /// <summary>
        /// Reads type information on multiple nodes on the OPC-UA server.
        /// </summary>
        /// <returns>An array of type information; or, in case of failure, an array of structures that carry the exception.</returns>
        /// <remarks>
        /// This implementation first tries to read type information from an internal cache.
        /// Only type information that is missing in the cache are then read from the OPC-UA server
        /// and stored in the cache.
        /// </remarks>
        [NotNull]
        public IEnumerable<ValueResult<UATypeInformation>> ObtainTypeInformation(
            [NotNull] IEnumerable<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsEnumerable)
        {
            // The input is materialized once: an array is used as it is, and anything else,
            // including the lazy Select sequences built by the callers, is enumerated here exactly
            // once.
            var nodeDescriptorArgumentsArray = nodeDescriptorArgumentsEnumerable as ValueArguments<UANodeDescriptor>[] ?? nodeDescriptorArgumentsEnumerable.ToArray();
            int numberOfNodeDescriptors = nodeDescriptorArgumentsArray.Length;
            // The result array matches the input length and is filled by position. For an empty
            // input, an empty array is returned without connecting.
            var results = new ValueResult<UATypeInformation>[numberOfNodeDescriptors];
            if (numberOfNodeDescriptors == 0)
                return results;

            this.ObtainTypeInformationInternal(nodeDescriptorArgumentsArray, results);
            return results;
        }

        /// <summary>
        /// With RestrictToSupportedTypes off, the base class check runs. With it on, each (node,
        /// attribute) tuple is wrapped with its position as Key and run through the generic
        /// CheckDataTypes, which writes a result only for tuples that fail. A slot left null
        /// therefore means the tuple passed: no exception and an empty warnings list. For example,
        /// three tuples where only the second fails give exceptions [null, e, null].
        /// </summary>
        internal override void CheckDataTypes(Tuple<UANodeDescriptor, UAAttributeId>[] argumentArray, bool directionToServer, out Exception[] exceptionArray, out List<Exception>[] warningsArray)
        {
            if (EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes == false)
            {
                base.CheckDataTypes(argumentArray, directionToServer, out exceptionArray, out warningsArray);
                return;
            }

            int arrayLength = argumentArray.Length;

            exceptionArray = new Exception[arrayLength];
            warningsArray = new List<Exception>[arrayLength];

            if (arrayLength == 0)
                return;

            var argumentList = argumentArray.Select((argument, i) => new KeyValuePair<int, UAAttributeArguments>(i, new UAAttributeArguments(this.EndpointDescriptor, argument.Item1, argument.Item2))).ToList();

            var results = new OperationResult[arrayLength];
            // The filtered argument list is discarded; only the failures written into results
            // matter here.
            CheckDataTypes(argumentList, directionToServer, results, out _);

            for (int i = 0; i < arrayLength; i++)
            {
                var result = results[i];
                if (result == null)
                {
                    warningsArray[i] = new List<Exception>();
                }
                else
                {
                    exceptionArray[i] = result.Exception;
                    warningsArray[i] = result.Diagnostics.ToList();
                }
            }
        }

        /// <summary>
        /// Splits the arguments by attribute: only Value attributes carry data whose type needs
        /// checking, so every other attribute passes straight through. Value arguments that fail
        /// the check get a TResult written at their Key in resultArray and are dropped.
        /// newArgumentsList holds the pass-through arguments first, then the Value arguments that
        /// passed. The order can differ from the input, but each pair keeps its Key, which later
        /// steps use to place results.
        /// </summary>
        private void CheckDataTypes<TArguments, TResult>(
            [NotNull] List<KeyValuePair<int, TArguments>> oldArgumentsList,
            bool directionToServer, [ItemCanBeNull, NotNull] TResult[] resultArray, [NotNull] out List<KeyValuePair<int, TArguments>> newArgumentsList)
            where TArguments : UAAttributeArguments
            where TResult : OperationResult, new()
        {
            if (oldArgumentsList.Count == 0)
            {
                newArgumentsList = new List<KeyValuePair<int, TArguments>>();
                return;
            }

            // Only "regular" values need to be checked at this point;
            // others (errors, attribute types which do not involve data types) can be passed through.

            var regularOperationList = new List<KeyValuePair<int, TArguments>>();
            var regularOperationBypassResultList = new List<KeyValuePair<int, TArguments>>();
            foreach (var pair in oldArgumentsList)
            {
                if (pair.Value.AttributeId == UAAttributeId.Value)
                    regularOperationList.Add(pair);
                else
                    regularOperationBypassResultList.Add(pair);
            }

            this.CheckDataTypesInternal(regularOperationList, directionToServer, resultArray, out var regularOperationResultList);

            newArgumentsList = regularOperationBypassResultList.Concat(regularOperationResultList).ToList();
        }

        /// <summary>
        /// Obtains type information for each argument's node and checks it with TryCheckSupported
        /// for the given direction. The whole pair is used as the State of each type information
        /// request, so each result leads back to its Key and arguments however
        /// ObtainTypeInformation caches them. A failure to obtain type information and an
        /// unsupported type are treated alike: a new TResult carrying the arguments' State and the
        /// exception is written at the Key.
        /// </summary>
        private void CheckDataTypesInternal<TArguments, TResult>(
            [NotNull] List<KeyValuePair<int, TArguments>> oldArgumentsList,
            bool directionToServer, [ItemCanBeNull, NotNull] TResult[] resultArray, [NotNull] out List<KeyValuePair<int, TArguments>> newArgumentsList)
            where TArguments : UAAttributeArguments
            where TResult : OperationResult, new()
        {
            newArgumentsList = new List<KeyValuePair<int, TArguments>>();

            if (oldArgumentsList.Count == 0)
            {
                return;
            }

            // This Select is lazy; ObtainTypeInformation enumerates it once into an array.
            var nodeDescriptorArgumentsList = oldArgumentsList.Select(pair =>
            {
                TArguments arguments = pair.Value;
                return new ValueArguments<UANodeDescriptor>(pair, arguments.NodeDescriptor);
            });

            foreach (var typeInformationResult in this.ObtainTypeInformation(nodeDescriptorArgumentsList))
            {
                // Unboxes the pair that was stored as State above.
                var pair = (KeyValuePair<int, TArguments>)typeInformationResult.State;
                int index = pair.Key;
                TArguments oldArguments = pair.Value;

                var exception = typeInformationResult.Exception;
                if (exception == null)
                {
                    var typeInformation = typeInformationResult.Value;
                    exception = this.TryCheckSupported(typeInformation, directionToServer);
                }

                if (exception != null)
                {
                    resultArray[index] = new TResult { State = oldArguments.State, Exception = exception };
                    continue;
                }

                newArgumentsList.Add(new KeyValuePair<int, TArguments>(index, oldArguments));
            }
        }

        /// <summary>
        /// Resolves a data type node ID to a .NET type through the _dataTypeResultDictionary cache.
        /// On a miss, the resolution runs while the lock is held, so concurrent callers wait rather
        /// than browsing the same ID twice, and the outcome is stored whether it is a success or an
        /// exception. On a hit, the stored outcome is returned as it is, so a failure is repeated
        /// until InvalidateModel clears the cache.
        /// </summary>
        [CanBeNull]
        private Exception DetermineDataType([NotNull] UANodeId dataTypeId, [CanBeNull] out Type dataType)
        {
            ValueResult<Type> result;

            // Lock the data types dictionary
            lock (this._dataTypeResultDictionary)
            {
                // Look up into the dictionary whether we need to determine the data type
                if (!this._dataTypeResultDictionary.TryGetValue(dataTypeId, out result))
                {
                    // We need to determine the data type
                    Exception exception = this.DetermineDataTypeInternal(dataTypeId, out dataType);
                    // Store the result into the dictionary
                    result = exception == null ? ValueResult.Success(dataType) : ValueResult.Failure<Type>(exception);
                    // AddNew is reached only after TryGetValue missed under the same lock, so the
                    // key is not yet present.
                    this._dataTypeResultDictionary.AddNew(dataTypeId, result);
                    return exception;
                }
            }
            // The result was found in the dictionary
            // (also the case of a problem in determining the data type - the exception from the previous determination attempt would be returned)
            dataType = result.Value;
            return result.Exception;
        }


        /// <summary>
        /// Walks up the data type hierarchy until UAType knows the type. Each step browses the
        /// inverse HasSubtype reference of the current ID, and a browse error or any count other
        /// than exactly one parent ends the walk. For example, if server type X is a subtype of a
        /// type Y that UAType knows, the first pass misses X and browses to Y, and the second pass
        /// returns Y's type. At most ten browses are made, and reaching an ID already visited stops
        /// the loop. Every dead end yields typeof(object) with no exception.
        /// </summary>
        [CanBeNull]
        private Exception DetermineDataTypeInternal([NotNull] UANodeId dataTypeId, [CanBeNull] out Type dataType)
        {
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,dataTypeId,{1}", "DetermineDataTypeInternal", dataTypeId);

            // Set an iteration limit which is a good idea anyway, and
            // also detect cycles even if there should be anything unexpected in the hierarchy
            int iterationLimit = 10;
            var visitedIdSet = new HashSet<UANodeId>();
            do
            {
                // Try to find the type within the Toolkit itself
                if (UAType.TryGetDataType(dataTypeId, out dataType))
                {
                    DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},2,dataType,{1}", "DetermineDataTypeInternal", dataType);
                    return null;
                }

                // With the limit starting at 10, ten browses happen, and the eleventh lookup is
                // the last one before the loop breaks.
                if (iterationLimit == 0)
                    break;
                iterationLimit--;

                // The ID is marked visited before browsing, so a parent that loops back to any ID
                // already seen ends the do-while condition.
                visitedIdSet.AddNew(dataTypeId);

                // Walk up the hierarchy tree
                var browseParameters = new UABrowseParameters(UANodeClass.DataType, UABrowseDirections.Inverse, UAReferenceTypeIds.HasSubtype);
                var browseEntryList = new UABrowseEntry[] { new UABrowseEntry(dataTypeId, browseParameters) };
                BrowseNodes(browseEntryList, out var exceptionArray, out var nodeElementCollectionArray, out _);

                // Protect against failures
                var exception = exceptionArray[0];
                var nodeElementCollection = nodeElementCollectionArray[0];
                // Zero parents and more than one parent are both treated as unresolvable, rather
                // than picking one branch to follow.
                if (exception != null || nodeElementCollection.Count != 1)
                    break;

                // Determine the parent's node ID
                dataTypeId = nodeElementCollection[0].NodeId;
                DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},3,dataTypeId,{1}", "DetermineDataTypeInternal", dataTypeId);
            } while (!visitedIdSet.Contains(dataTypeId));

            // The data type could not be resolved to a known type; resolve it as object instead.
            dataType = typeof(object);
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},4,dataType,{1}", "DetermineDataTypeInternal", dataType);
            return null;
        }

        /// <summary>
        /// Combines the DataType and ValueRank reads into the three parts of type information: the
        /// data type node ID, the .NET element type resolved from it, and the value rank. The steps
        /// run in that order and stop at the first exception, leaving all three outputs at their
        /// defaults (null, 0, null). The outputs are assigned only once every step has succeeded.
        /// </summary>
        [CanBeNull]
        private Exception DetermineValueType([NotNull] UAAttributeDataResult dataTypeResult, [NotNull] UAAttributeDataResult valueRankResult, [CanBeNull] out UANodeId dataTypeId, out int valueRank, [CanBeNull] out Type elementType)
        {
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,dataTypeResult,{1}", "DetermineValueType", dataTypeResult);
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,valueRankResult,{1}", "DetermineValueType", valueRankResult);

            dataTypeId = null;
            valueRank = 0;
            elementType = null;

            // Get and resolve node ID of the data type
            Exception exception;
            exception = GetDataTypeId(dataTypeResult, out var tempDataTypeId);
            if (exception != null)
            {
                DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},2,dataTypeIdException,{1}", "DetermineValueType", exception);
                return exception;
            }
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},3,tempDataTypeId,{1}", "DetermineValueType", tempDataTypeId);

            // Determine the data type corresponding to the node ID of the data type
            exception = this.DetermineDataType(tempDataTypeId, out var tempElementType);
            if (exception != null)
            {
                DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},4,dataTypeException,{1}", "DetermineValueType", exception);
                return exception;
            }
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},5,tempElementType,{1}", "DetermineValueType", tempElementType);

            // Get ValueRank
            exception = GetValueRank(valueRankResult, out var tempValueRank);
            if (exception != null)
            {
                DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},6,valueRankException,{1}", "DetermineValueType", exception);
                return exception;
            }
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},7,tempValueRank,{1}", "DetermineValueType", tempValueRank);

            dataTypeId = tempDataTypeId;
            valueRank = tempValueRank;
            elementType = tempElementType;

            return null;
        }

        /// <summary>
        /// Fills typeInformationResultArray by position. It first connects and locks the session,
        /// and if that fails every slot gets the connection exception. Otherwise, under the
        /// _typeInformationDictionary lock, cached descriptors are answered directly and the rest
        /// are read from the server in one batch. Each request's State is a Tuple of the original
        /// State and the position, so each server result finds its slot. The lock stays held during
        /// the server read, because ReadTypeInformation is an iterator enumerated inside it.
        /// </summary>
        private void ObtainTypeInformationInternal(
            [ItemNotNull, NotNull] ValueArguments<UANodeDescriptor>[] nodeDescriptorArgumentsArray,
            [ItemCanBeNull, NotNull] ValueResult<UATypeInformation>[] typeInformationResultArray
            )
        {
            int arrayLength = nodeDescriptorArgumentsArray.Length;
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,length,{1}", "ObtainTypeInformationInternal", arrayLength);

            using (this.ExternalConnectAndLock(out var connectException))
            {
                if (connectException != null)
                {
                    // Store connection exception in case of giving up
                    Parallel.For(0, arrayLength, delegate (int i)
                    {
                        var nodeDescriptorArguments = nodeDescriptorArgumentsArray[i];
                        typeInformationResultArray[i] = new ValueResult<UATypeInformation>(nodeDescriptorArguments.State, connectException);
                    });
                    return;
                }

                // We need to go to read or calculate the results. Use the lock.

                // The set of arguments we will be really querying upon the server
                var argumentsForServerList = new List<ValueArguments<UANodeDescriptor>>();

                lock (this._typeInformationDictionary)
                {
                    for (int i = 0; i < arrayLength; i++)
                    {
                        var nodeDescriptorArguments = nodeDescriptorArgumentsArray[i];
                        var nodeDescriptor = nodeDescriptorArguments.Value;
                        DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},2,nodeDescriptor,{1}", "ObtainTypeInformationInternal", nodeDescriptor);

                        // Try to get info from the dictionary
                        var state = nodeDescriptorArguments.State;
                        if (this._typeInformationDictionary.TryGetValue(nodeDescriptor, out var typeInformation))
                        {
                            // The result is available in the dictionary
                            typeInformationResultArray[i] = new ValueResult<UATypeInformation>(state, typeInformation);
                        }
                        else
                        {
                            // We need to retrieve the result from the server
                            // Add to the list of those arguments
                            argumentsForServerList.Add(new ValueArguments<UANodeDescriptor>(Tuple.Create(state, i), nodeDescriptor));
                        }
                    }

                    // Read the missing type info from the server
                    foreach (var typeInformationResult in this.ReadTypeInformation(argumentsForServerList))
                    {
                        // Unpacks the Tuple(state, position) built above.
                        var tuple = (Tuple<object, int>)typeInformationResult.State;
                        var state = tuple.Item1;
                        int index = tuple.Item2;
                        var exception = typeInformationResult.Exception;
                        if (exception != null)
                        {
                            // Exception is forwarded
                            typeInformationResultArray[index] = new ValueResult<UATypeInformation>(state, exception);
                            continue;
                        }

                        var typeInformation = typeInformationResult.Value;
                        // Add the result to the result array as requested
                        typeInformationResultArray[index] = new ValueResult<UATypeInformation>(state, typeInformation);
                        // Store the result into the dictionary
                        // (Also the not-specified types are stored in the type information array, to avoid trying to re-read the same attributes over and over)
                        // Only if there is no exception (to allow re-trying to read the missing value later, when the server has relaxed).
                        var nodeDescriptor = nodeDescriptorArgumentsArray[index].Value;
                        // The indexer is used rather than Add, so a descriptor that appears more
                        // than once in one request overwrites its earlier entry instead of
                        // throwing.
                        this._typeInformationDictionary[nodeDescriptor] = typeInformation;
                    }
                }
            }
        }

        /// <summary>
        /// Iterator that reads the ValueRank and DataType attributes of every node in one ReadList
        /// call and yields one type information result per node, in input order. Because it is an
        /// iterator, nothing runs until it is enumerated, and an empty input yields nothing. For
        /// example, three nodes give a six-entry read, and the second node's two results sit at
        /// slots 2 and 3.
        /// </summary>
        [NotNull]
        private IEnumerable<ValueResult<UATypeInformation>> ReadTypeInformation(
            [NotNull] IEnumerable<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsEnumerable
            )
        {
            // Materialized once because the input is enumerated twice: once to build the read list
            // and once to collect the results.
            var nodeDescriptorArgumentsList = nodeDescriptorArgumentsEnumerable as IList<ValueArguments<UANodeDescriptor>> ?? nodeDescriptorArgumentsEnumerable.ToList();

            // Form the list of attribute IDs to read
            var readList = new List<KeyValuePair<int, UAReadArguments>>();
            foreach (var nodeDescriptorArguments in nodeDescriptorArgumentsList)
            {
                var nodeDescriptor = nodeDescriptorArguments.Value;
                AddArgumentsToReadList(new UANodeArguments(this.EndpointDescriptor, nodeDescriptor) { State = nodeDescriptorArguments.State }, readList);
            }

            // Execute the read operation
            int numberOfArguments = readList.Count;
            if (numberOfArguments == 0)
                yield break;
            var attributeDataResultArray = new UAAttributeDataResult[numberOfArguments];
            // ReadList is used rather than ReadListInternal, so with RestrictToSupportedTypes on
            // these reads still pass through CheckDataTypes. ValueRank and DataType are not Value
            // attributes, so they go straight through.
            this.ReadList(readList, attributeDataResultArray);

            // Collect the results
            int index = 0;
            foreach (var nodeDescriptorArguments in nodeDescriptorArgumentsList)
            {
                var nodeDescriptor = nodeDescriptorArguments.Value;
                // Both reads of a node carry the node's State, so the first one's State serves for
                // the result.
                var state = attributeDataResultArray[index].State;

                var exception = RetrieveElementType(attributeDataResultArray, index, out var dataTypeId, out var valueRank, out var elementType);
                // Moves past this node's two reads whether or not they succeeded, which keeps the
                // next node aligned.
                index += 2;
                if (exception != null)
                {
                    // Pass through the exception
                    yield return new ValueResult<UATypeInformation>(state, exception);
                    continue;
                }

                yield return new ValueResult<UATypeInformation>(state, new UATypeInformation(dataTypeId, valueRank, elementType));
            }

            yield break;
        }

        /// <summary>
        /// Interprets the two consecutive results of one node. Following AddArgumentsToReadList,
        /// the element at index is that node's ValueRank read and the element at index + 1 is its
        /// DataType read. The call below passes the index + 1 element first and the index element
        /// second, which is the order DetermineValueType takes: DataType, then ValueRank.
        /// </summary>
        [CanBeNull]
        private Exception RetrieveElementType(
            [ItemNotNull, NotNull] UAAttributeDataResult[] attributeDataResultArray,
            int index, [CanBeNull] out UANodeId dataTypeId, out int valueRank, [CanBeNull] out Type elementType)
        {
            // Get and preprocess the data type
            var dataTypeResult = attributeDataResultArray[index];
            var valueRankResult = attributeDataResultArray[index + 1];
            var exception = this.DetermineValueType(valueRankResult, dataTypeResult, out dataTypeId, out valueRank, out elementType);
            if (exception != null)
                return exception;
            return null;
        }

        /// <summary>
        /// Returns null when the type may be used, or an exception explaining why not. Nothing is
        /// rejected when RestrictToSupportedTypes is off, and BaseDataType is always accepted. An
        /// element type of object is rejected, with an extra note when the value rank is 0. Any
        /// other element type is accepted unless it is one of the listed types (access levels,
        /// localized text, node class, node ID, qualified name, status code, XmlElement), which are
        /// rejected. For example, Int32 passes and UALocalizedText fails.
        /// </summary>
        [CanBeNull]
        private Exception TryCheckSupported(
            [NotNull] UATypeInformation typeInformation, bool directionToServer)
        {
            if (!this.EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
                return null;

            var dataTypeId = typeInformation.DataTypeId;
            if (dataTypeId == UADataTypeIds.BaseDataType)
            {
                // We always accept the type which represents "any" type by definition.
                return null;
            }

            var elementType = typeInformation.ElementType;
            int valueRank = typeInformation.ValueRank;
            // Let's look whether this type is known to be restricted somehow.
            string additionalReason = null;
            // Object is also what DetermineDataTypeInternal falls back to when no known type is
            // found in the hierarchy.
            if (elementType == typeof(object))
            {
                if (valueRank == 0) // OneOrMoreDimensions
                    additionalReason = "Specifically, ValueRank of OneOrMoreDimensions (0) is not supported in this case.";
            }
            else
            if (!(elementType == typeof(object)
                || elementType == typeof(UAAccessLevels)
                || elementType == typeof(UALocalizedText)
                || elementType == typeof(UANodeClass)
                || elementType == typeof(UANodeId)
                || elementType == typeof(UAQualifiedName)
                || elementType == typeof(UAStatusCode)
                || elementType == typeof(XmlElement)
                ))
                return null;
            // Otherwise: it is not a fully supported type and cannot be used.

            string reason = string.Format(CultureInfo.CurrentCulture,
                "The data type ID \"{0}\" with value rank {1}, resolving to element type \"{2}\" is not fully supported, and cannot be used when the '{3}' option is set.",
                dataTypeId, valueRank, elementType,
                "RestrictToSupportedTypes");
            // The note is appended only in the case of an object element type with value rank 0.
            if (!string.IsNullOrEmpty(additionalReason))
                reason = reason + " Additional information: " + additionalReason;
            return new EasyUAEngineException(reason).SetErrorId("BriviNex.{B3893FEE}");
        }

        /// <summary>
        /// Runs the base handling first, then asks the engine's ClientServerInteraction to cancel
        /// this session's notification group.
        /// </summary>
        protected override void OnVirtualSessionOpenFailure()
        {
            base.OnVirtualSessionOpenFailure();
            // Explicitly cancel the group in case that there is no (better) chance for automatic cancelation coming
            this.EasyClientEngine.ClientServerInteraction.CancelNotificationGroup(this.ServiceProvider, this);
        }

        /// <summary>
        /// Answers the endpoint domain question by delegating to the engine's
        /// ClientServerInteraction, passing this session's service provider along with the URL,
        /// domains, certificate, default reply and timeout.
        /// </summary>
        protected internal override bool UserAllowEndpointDomain(UAClientEngine clientEngine, string endpointUrl, string domains, IPkiCertificate serverCertificate, bool defaultReply, int millisecondsTimeout)
        {
            return this.EasyClientEngine.ClientServerInteraction.AllowEndpointDomain(this.ServiceProvider, endpointUrl, domains, serverCertificate, defaultReply, millisecondsTimeout);
        }

        /// <summary>
        /// Same pattern as BeginBrowseList: the list is validated on the calling thread, then
        /// ReadList runs through Parallelism.Maximum.Start and fills attributeDataResultArray.
        /// </summary>
        [NotNull]
        public IAsyncResult BeginReadList(
            [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
            [ItemCanBeNull, NotNull] UAAttributeDataResult[] attributeDataResultArray,
            [CanBeNull] AsyncCallback userCallback)
        {
            Check.RequiresAll(readList, pair => pair.Value != null, nameof(readList));

            return Parallelism.Maximum.Start(delegate { this.ReadList(readList, attributeDataResultArray); }, userCallback);
        }

        /// <summary>
        /// Reads a list of attributes and writes each result at its pair's Key. With
        /// RestrictToSupportedTypes on, Value reads of unsupported or unresolvable types have their
        /// failure written first and are removed from the list, so only the rest reach the server.
        /// Reads of other attributes are never filtered.
        /// </summary>
        public void ReadList(
            [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
            [ItemCanBeNull, NotNull] UAAttributeDataResult[] attributeDataResultArray)
        {
            Check.RequiresAll(readList, pair => pair.Value != null, nameof(readList));

            if (this.EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
            {
                this.CheckDataTypes(readList,
                    /*directionToServer=*/false, attributeDataResultArray,
                    out var checkedReadList);

                // The parameter is reassigned to the surviving pairs; their Keys still point at
                // the caller's result slots.
                readList = checkedReadList;
            }

            this.ReadListInternal(readList, attributeDataResultArray);
        }

        /// <summary>
        /// Converts each read argument into a read entry plus its maximum age, makes one
        /// SmartReadAttributes call, and writes each result at its pair's Key. Both conversions use
        /// Parallel.For because each iteration writes a distinct slot: position i in the entry
        /// arrays and the pair's Key in the result array, which relies on the Keys being distinct.
        /// </summary>
        private void ReadListInternal(
            [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
            [ItemCanBeNull, NotNull] UAAttributeDataResult[] attributeDataResultArray)
        {
            Check.RequiresAll(readList, pair => pair.Value != null, nameof(readList));

            // Convert from native representation to internal representation
            var readEntryArray = new UAReadEntry[readList.Count];
            var maximumAgeArray = new double[readList.Count];
            Parallel.For(0, readList.Count, delegate (int i)
            {
                var arguments = readList[i].Value;
                var readEntry = new UAReadEntry(arguments.NodeDescriptor, arguments.AttributeId, arguments.IndexRangeList, arguments.ReadParameters.EncodingName);
                readEntryArray[i] = readEntry;
                maximumAgeArray[i] = arguments.ReadParameters.MaximumAge;
            });

            // The output arrays are aligned with readEntryArray, so position i here matches
            // readList[i].
            this.SmartReadAttributes(readEntryArray, maximumAgeArray, out var exceptionArray, out var attributeDataArray, out var warningsArray);

            // Convert from internal representation into the resulting collection (of the original size)
            Parallel.For(0, readList.Count, delegate (int i)
            {
                var pair = readList[i];
                var arguments = pair.Value;
                var result = UAAttributeDataResult.Create(exceptionArray[i], attributeDataArray[i], arguments.State);
                var warningsList = warningsArray[i];
                result.Diagnostics = new ExceptionCollection(warningsList);
                attributeDataResultArray[pair.Key] = result;
            });
        }

        /// <summary>
        /// Begins writing a list of values into OPC-UA node attributes.
        /// </summary>
        /// <returns>An <b>IAsyncResult</b> object associated with the operation.</returns>
        /// <remarks>Call this method as well as its corresponding End method only if you wish to employ the "asynchronous operation" pattern explained in the General Programming Information.</remarks>
        [NotNull]
        public IAsyncResult BeginWriteList(
            [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
            [ItemCanBeNull, NotNull] UAWriteResult[] writeResultArray,
            [CanBeNull] AsyncCallback userCallback)
        {
            // WriteList runs through Parallelism.Maximum.Start and fills writeResultArray; the
            // caller reads it once the IAsyncResult completes.
            return Parallelism.Maximum.Start(delegate { this.WriteList(writeList, writeResultArray); }, userCallback);
        }

        /// <summary>
        /// Writes a list of values into OPC-UA node attributes.
        /// </summary>
        public void WriteList(
            [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
            [ItemCanBeNull, NotNull] UAWriteResult[] writeResultArray)
        {
            // With RestrictToSupportedTypes on, Value writes whose node type fails the check have
            // their failure written at their Key and are removed from the list.
            if (this.EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
            {
                this.CheckDataTypes(writeList,
                    /*directionToServer=*/true, writeResultArray,
                    out var checkedWriteList);

                writeList = checkedWriteList;
            }

            var internalList = new List<ValueTuple<int, UAWriteArguments, UATypeInformation>>();
            var resolveList = new List<ValueTuple<int, UAWriteArguments>>();

            foreach (var pair in writeList)
            {
                // A write is sent as given when it targets an attribute other than Value or
                // already states a ValueType; its type information slot stays null.
                var arguments = pair.Value;
                // We can transmit the request as-is if any of the following is true.
                if (arguments.AttributeId != UAAttributeId.Value
                   || arguments.ValueType != null)
                {
                    internalList.Add(new ValueTuple<int, UAWriteArguments, UATypeInformation>(pair.Key, pair.Value, null));
                    continue;
                }

                // Otherwise, we need to determine data type and value rank.
                resolveList.Add(new ValueTuple<int, UAWriteArguments>(pair.Key, pair.Value));
            }

            // If there are any requests found with the missing data that need to be resolved somehow
            if (resolveList.Count > 0)
            {
                // Resolution appends successful writes to internalList and writes failures
                // straight into writeResultArray.
                this.ResolveWriteList(resolveList, internalList, writeResultArray);
            }

            // Write "internal form values" and transform from that to the final result
            this.WriteListInternal(internalList, writeResultArray);
        }

        /// <summary>
        /// Clears both type caches after the base class has invalidated its model, each under its
        /// own lock, so later reads and writes resolve types from the server again.
        /// </summary>
        protected override void InvalidateModel()
        {
            base.InvalidateModel();
            lock (this._dataTypeResultDictionary)
            {
                this._dataTypeResultDictionary.Clear();
            }

            lock (this._typeInformationDictionary)
            {
                this._typeInformationDictionary.Clear();
            }
        }

        /// <summary>
        /// For writes with no ValueType, obtains the node's type information and builds a copy of
        /// the arguments with DataTypeId, ValueRank and ValueType filled in. The index and the
        /// original arguments travel as the request State and are unboxed from each result. A
        /// failure is written at the index, and a success is appended to internalWriteList together
        /// with its type information.
        /// </summary>
        private void ResolveWriteList(
            [NotNull] List<ValueTuple<int, UAWriteArguments>> resolveWriteList,
            [NotNull, ItemNotNull] ICollection<ValueTuple<int, UAWriteArguments, UATypeInformation>>  internalWriteList,
            [ItemCanBeNull, NotNull] UAWriteResult[] writeResultArray)
        {
            var nodeDescriptorArgumentsEnumerable = resolveWriteList.Select(delegate (ValueTuple<int, UAWriteArguments> tuple)
            {
                var arguments = tuple.Item2;
                return new ValueArguments<UANodeDescriptor>(tuple, arguments.NodeDescriptor);
            });

            foreach (var typeInformationResult in this.ObtainTypeInformation(nodeDescriptorArgumentsEnumerable))
            {
                // Get the original arguments back
                var tuple = (ValueTuple<int, UAWriteArguments>)typeInformationResult.State;
                int index = tuple.Item1;
                var arguments = tuple.Item2;

                var exception = typeInformationResult.Exception;
                if (exception != null)
                {
                    // Exceptions are propagated
                    writeResultArray[index] = new UAWriteResult(arguments.State, exception);
                    continue;
                }

                var typeInformation = typeInformationResult.Value;

                // Add the resolved write argument to the internal list
                var resolvedValueType = UAType.GetValueType(typeInformation.ElementType, typeInformation.ValueRank, arguments.AttributeData.Value);
                var resolvedArguments = new UAWriteArguments(arguments)
                {
                    DataTypeId = typeInformation.DataTypeId,
                    ValueRank = typeInformation.ValueRank,
                    ValueType = resolvedValueType,
                };
                internalWriteList.Add(new ValueTuple<int, UAWriteArguments, UATypeInformation>(index, resolvedArguments, typeInformation));
            }
        }

        /// <summary>
        /// Converts each write's attribute data into the form sent to the server; a conversion
        /// failure is written at the index, and that write is left out. The rest go to the server
        /// in one WriteAttributes call. notConvertedIndicesList and writeEntryList grow together,
        /// so position i of the server's output arrays maps back through it. If every conversion
        /// failed, nothing is sent.
        /// </summary>
        private void WriteListInternal(
            [NotNull, ItemNotNull] List<ValueTuple<int, UAWriteArguments, UATypeInformation>> writeList,
            [ItemCanBeNull, NotNull] UAWriteResult[] writeResultArray)
        {
            // Convert from native representation to internal representation
            var writeEntryList = new List<UAWriteEntry>();
            var notConvertedIndicesList = new List<ValueTuple<int, UAWriteArguments, UATypeInformation>>();
            foreach (var pair in writeList)
            {
                var arguments = pair.Item2;
                // Convert NativeValue - an object of any type - to UAAttributeData object instance
                var exception = ConvertAttributeData(arguments.AttributeData, arguments.AttributeType,
                    arguments.DataTypeId, arguments.IndexRangeList, out var attributeData);
                if (exception != null)
                {
                    var writeResult = new UAWriteResult(arguments.State, exception);
                    writeResultArray[pair.Item1] = writeResult;
                    continue;
                }

                var writeEntry = new UAWriteEntry(
                    arguments.NodeDescriptor, arguments.AttributeId,
                    arguments.IndexRangeList, attributeData,
                    pair.Item3);
                notConvertedIndicesList.Add(pair);
                writeEntryList.Add(writeEntry);
            }

            if (writeEntryList.Count == 0)
                return;
            var writeEntryArray = writeEntryList.ToArray();
            this.WriteAttributes(writeEntryArray, out var exceptionArray, out var writeOutcomeArray, out var warningsArray);

            int i = 0;
            foreach (var pair in notConvertedIndicesList)
            {
                var arguments = pair.Item2;
                var exception = exceptionArray[i];
                var writeOutcome = writeOutcomeArray[i];
                // The exception may be null, which yields a successful result; in either case the
                // warnings and the Clamped and CompletesAsynchronously flags of the outcome are
                // copied.
                var writeResult = new UAWriteResult(arguments.State, exception)
                {
                    Diagnostics = new ExceptionCollection(warningsArray[i]),
                    Clamped = writeOutcome.Clamped,
                    CompletesAsynchronously = writeOutcome.CompletesAsynchronously,
                };
                writeResultArray[pair.Item1] = writeResult;
                i++;
            }
        }

        /// <summary>
        /// Trace source for the data type resolution steps. Its switch is declared with the default
        /// level "Error", while the data type steps in this class trace at Verbose.
        /// </summary>
        [NotNull]
        [Switch(DataTypesTraceSourceName, typeof(SourceSwitch), SwitchDescription = "EasyOPC-UA client session: Data types.")]
        [SwitchDefault(DataTypesTraceSourceName, "Error")]
        [TraceSource(DataTypesTraceSourceName)]
        internal static TraceSource DataTypesTraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(DataTypesTraceSourceName);

        private const string TraceSourceName = "BriviNex.EasyOpc.UA.UAEasyClientSession";

        private const string DataTypesTraceSourceName = "BriviNex.EasyOpc.UA.UAEasyClientSession.DataTypes";

        #endregion

        #endregion
    }
}
