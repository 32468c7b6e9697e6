/*
 * Resolves, caches and checks the OPC UA type of nodes for the session. ObtainTypeInformation
 * reads each node's ValueRank and DataType attributes in one ReadList batch. It maps the DataType
 * node id to a .NET element type, walking the HasSubtype hierarchy upward until a known type is
 * found, and caches results per node descriptor and per data type id; InvalidateModel clears both
 * caches. When RestrictToSupportedTypes is on, CheckDataTypes uses this information to reject
 * Value-attribute reads and writes that TryCheckSupported refuses. It writes a failed result into
 * the caller's slot and drops that entry from the list that goes on to the server.
 */
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Client;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

internal sealed partial class UAEasyClientSession
{
    [NotNull]
    private readonly object _serializeLastServerConditionChangedEventArgs = new();

    /// <summary>
    /// Receives the trace events of the type resolution below. Its switch default is declared as
    /// Error, while every event traced in this file is Verbose, so they show only when the switch
    /// level is raised.
    /// </summary>
    [NotNull]
    [System.Diagnostics.Switch("BriviNex.EasyOpc.UA.UAEasyClientSession.DataTypes", typeof(SourceSwitch),
        SwitchDescription = "EasyOPC-UA client session: Data types.")]
    [SwitchDefault("BriviNex.EasyOpc.UA.UAEasyClientSession.DataTypes", "Error")]
    [TraceSource("BriviNex.EasyOpc.UA.UAEasyClientSession.DataTypes")]
    internal static TraceSource DataTypesTraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource("BriviNex.EasyOpc.UA.UAEasyClientSession.DataTypes");

    /// <summary>
    /// Cache from DataType node id to the resolved .NET type, holding failures as well as
    /// successes. It is guarded by locking on itself and emptied by InvalidateModel.
    /// </summary>
    [ElementsNotNull, NotNull]
    private readonly Dictionary<UANodeId, ValueResult<Type>> _dataTypeResultDictionary = new();

    /// <summary>
    /// Cache from node descriptor to its type information. Only successful lookups are stored, so a
    /// failed node is read again next time. It is guarded by locking on itself and emptied by
    /// InvalidateModel.
    /// </summary>
    [ElementsNotNull, NotNull]
    private readonly Dictionary<UANodeDescriptor, UATypeInformation> _typeInformationDictionary = new();

    /// <summary>
    /// Returns one result per input, in input order, each carrying that input's State so callers
    /// can map results back. A node's failure is reported in its result rather than thrown.
    /// </summary>
    [NotNull, ItemNotNull]
    public IEnumerable<ValueResult<UATypeInformation>> ObtainTypeInformation
    (
        [NotNull, ItemNotNull] IEnumerable<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsEnumerable
    )
    {
        // Reuses the input when it already is an array, so the enumerable is walked at most once.
        var nodeDescriptorArgumentsArray = nodeDescriptorArgumentsEnumerable as ValueArguments<UANodeDescriptor>[] ?? nodeDescriptorArgumentsEnumerable.ToArray();
        int length = nodeDescriptorArgumentsArray.Length;
        var typeInformationResultArray = new ValueResult<UATypeInformation>[length];

        // If there are no nodes to work with at all, return the empty results array.
        if (length == 0)
        {
            // Empty input skips the connect-and-lock step entirely.
            return typeInformationResultArray;
        }

        // Main part.
        ObtainTypeInformationInternal(nodeDescriptorArgumentsArray, typeInformationResultArray);

        return typeInformationResultArray;
    }

    /// <summary>
    /// Adapts the generic check to the base-class signature: index i of argumentArray maps to index
    /// i of both out arrays. With the restriction off, the base implementation decides instead.
    /// </summary>
    internal override void CheckDataTypes(Tuple<UANodeDescriptor, UAAttributeId>[] argumentArray, bool directionToServer, out Exception[] exceptionArray, out List<Exception>[] warningsArray)
    {
        if (!EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
        {
            base.CheckDataTypes(argumentArray, directionToServer, out exceptionArray, out warningsArray);
            return;
        }

        int length = argumentArray.Length;
        exceptionArray = new Exception[length];
        warningsArray = new List<Exception>[length];

        if (length == 0)
        {
            return;
        }

        // Keys are the plain positions 0..length-1, so the generic check writes failures straight
        // into resultArray[i]. The filtered list it returns is not needed here.
        var oldArgumentsList = argumentArray.Select((argument, i) => new KeyValuePair<int, UAAttributeArguments>(i, new UAAttributeArguments(EndpointDescriptor, argument.Item1, argument.Item2))).ToList();
        OperationResult[] resultArray = new OperationResult[length];

        // Main part
        CheckDataTypes(oldArgumentsList, directionToServer, resultArray, out _);

        // Prepare results
        for (int i = 0; i < length; i++)
        {
            var result = resultArray[i];
            // A null slot means the entry passed: either it is not a Value attribute or its type
            // was accepted. It therefore gets no exception and an empty warnings list.
            if (result is null)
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
    /// Only Value-attribute entries are type-checked; every other attribute goes through unchanged.
    /// A rejected entry gets a failed result in resultArray at its Key and is left out of
    /// newArgumentsList.
    /// </summary>
    private void CheckDataTypes<TArguments, TResult>
    (
        [NotNull] List<KeyValuePair<int, TArguments>> oldArgumentsList,
        bool directionToServer,
        [NotNull, ItemCanBeNull] TResult[] resultArray,
        [NotNull] out List<KeyValuePair<int, TArguments>> newArgumentsList
    )
        where TArguments: UAAttributeArguments
        where TResult: OperationResult, new()
    {
        if (oldArgumentsList.Count == 0)
        {
            newArgumentsList = new List<KeyValuePair<int, TArguments>>();
            return;
        }

        List<KeyValuePair<int, TArguments>> oldReadArguments = new List<KeyValuePair<int, TArguments>>();
        List<KeyValuePair<int, TArguments>> oldNonReadArguments = new List<KeyValuePair<int, TArguments>>();
        foreach (var pair in oldArgumentsList)
        {
            if (pair.Value.AttributeId == UAAttributeId.Value)
            {
                oldReadArguments.Add(pair);
            }
            else
            {
                oldNonReadArguments.Add(pair);
            }
        }

        CheckDataTypesInternal(oldReadArguments, directionToServer, resultArray, out var newReadArguments);

        // Order changes but keys do not. For [(0,Value A),(1,DataType B),(2,Value C)] with C
        // rejected, resultArray[2] gets the failure and the new list is [(1,B),(0,A)]. Callers
        // place results by Key, so the reordering does not move any result.
        newArgumentsList = oldNonReadArguments.Concat(newReadArguments).ToList();
    }

    /// <summary>
    /// For each entry, fetches type information and runs TryCheckSupported; an entry survives only
    /// if both succeed.
    /// </summary>
    private void CheckDataTypesInternal<TArguments, TResult>
    (
        [NotNull] List<KeyValuePair<int, TArguments>> oldArgumentsList,
        bool directionToServer,
        [NotNull, ItemCanBeNull] TResult[] resultArray,
        [NotNull] out List<KeyValuePair<int, TArguments>> newArgumentsList
    )
        where TArguments: UAAttributeArguments
        where TResult: OperationResult, new()
    {
        newArgumentsList = new List<KeyValuePair<int, TArguments>>();

        // If there are no attributes to work with at all, return the empty results array.
        if (oldArgumentsList.Count == 0)
        {
            return;
        }

        var arguments = oldArgumentsList
            .Select(pair =>
            {
                var generalArguments = pair.Value;
                // The whole pair travels as State through ObtainTypeInformation, which is how each
                // result finds its original index and arguments again.
                return new ValueArguments<UANodeDescriptor>(pair, generalArguments.NodeDescriptor);
            });
        foreach (var result in ObtainTypeInformation(arguments))
        {
            var state = (KeyValuePair<int, TArguments>)result.State;
            var i = state.Key;
            var generalArguments = state.Value;
            var exception = result.Exception;
            if (exception is null)
            {
                var typeInformation = result.Value;
                // Only reached when the type information was obtained; a lookup failure is
                // reported as it is.
                exception = TryCheckSupported(typeInformation, directionToServer);
            }

            if (exception is not null)
            {
                // The failure result keeps the user's State from the original arguments.
                resultArray[i] = new TResult
                {
                    State = generalArguments.State,
                    Exception = exception,
                };
            }
            else
            {
                newArgumentsList.Add(new KeyValuePair<int, TArguments>(i, generalArguments));
            }
        }
    }

    /// <summary>
    /// Memoizes DetermineDataTypeInternal per DataType id. The resolution runs while the lock is
    /// held, so concurrent callers for any id wait for it. The stored result, type or exception, is
    /// returned on every later call until InvalidateModel clears the cache.
    /// </summary>
    [CanBeNull]
    private Exception DetermineDataType([NotNull] UANodeId dataTypeId, [CanBeNull] out Type dataType)
    {
        ValueResult<Type> dataTypeResult;
        lock (_dataTypeResultDictionary)
        {
            if (!_dataTypeResultDictionary.TryGetValue(dataTypeId, out dataTypeResult))
            {
                var exception = DetermineDataTypeInternal(dataTypeId, out dataType);
                dataTypeResult = exception is null ? ValueResult.Success(dataType) : ValueResult.Failure<Type>(exception);
                _dataTypeResultDictionary.AddNew(dataTypeId, dataTypeResult);
                return exception;
            }
        }

        dataType = dataTypeResult.Value;
        return dataTypeResult.Exception;
    }

    /// <summary>
    /// Maps a DataType node id to a .NET type, climbing the HasSubtype hierarchy when UAType does
    /// not know the id itself; each step browses inversely for the single DataType parent. If id X
    /// is unknown but its supertype Y is known, one browse moves to Y and the next TryGetDataType
    /// succeeds. The walk stops after 10 browses, on a browse error, on anything but exactly one
    /// parent, or on reaching an id already visited. In all those cases the result is System.Object
    /// with no exception.
    /// </summary>
    [CanBeNull]
    private Exception DetermineDataTypeInternal([NotNull] UANodeId dataTypeId, [CanBeNull] out Type dataType)
    {
        DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,dataTypeId,{1}", nameof(DetermineDataTypeInternal), dataTypeId);

        // A limited-length loop for the event of improper type system structure (i.e. loops in the "supertypes" structure).
        int remainingSteps = 10;
        // Ids already visited; the do-while condition exits when the next supertype is one of
        // them, which ends a cycle.
        HashSet<UANodeId> temporarySet = new HashSet<UANodeId>();

        do
        {
            // Attempt the obvious way first
            if (UAType.TryGetDataType(dataTypeId, out dataType))
            {
                DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},2,dataType,{1}", nameof(DetermineDataTypeInternal), dataType);
                return null;
            }

            // If no suitable type found, try walking up the type hierarchy
            if (remainingSteps == 0)
            {
                break;
            }
            // Counts browses, so at most 10 browse calls and 11 type lookups happen per
            // resolution.
            remainingSteps--;

            // Remember that we have visited this type (and complain if we visit it again).
            temporarySet.AddNew(dataTypeId);

            // Obtain supertype information
            var browseParameters = new UABrowseParameters(UANodeClass.DataType, UABrowseDirections.Inverse, UAReferenceTypeIds.HasSubtype);
            UABrowseEntry[] argumentArray = new []
            {
                new UABrowseEntry(dataTypeId, browseParameters)
            };
            // One entry goes in, so every output array is read at index 0.
            BrowseNodes(argumentArray, out Exception[] exceptionArray, out UANodeElementCollection[] nodeElementCollectionArray, out List<Exception>[] warningsArray);
            Exception exception = exceptionArray[0];
            UANodeElementCollection nodeElementCollection = nodeElementCollectionArray[0];
            List<Exception> warnings = warningsArray[0];

            // Zero parents or several parents cannot be followed to one supertype, so the walk
            // ends here and falls back to System.Object.
            if (exception is not null || nodeElementCollection.Count != 1)
            {
                // Possibly leave it hanging, throw an exception, ... whatever.
                break;
            }

            // Prepare data for the next loop step
            dataTypeId = nodeElementCollection[0].NodeId;
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},3,dataTypeId,{1}", nameof(DetermineDataTypeInternal), dataTypeId);
        } while (!temporarySet.Contains(dataTypeId));

        // We did not manage to find a proper type, so fall back to returning System.Object.
        dataType = typeof(object);

        DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},4,dataType,{1}", nameof(DetermineDataTypeInternal), dataType);
        return null;
    }

    /// <summary>
    /// Combines the two attribute reads into type information in three steps: it takes the DataType
    /// id from its result, maps that id to a .NET element type through the cache, then reads the
    /// ValueRank. The first failing step's exception is returned.
    /// </summary>
    [CanBeNull]
    private Exception DetermineValueType
    (
        [NotNull] UAAttributeDataResult dataTypeResult,
        [NotNull] UAAttributeDataResult valueRankResult,
        [CanBeNull] out UANodeId dataTypeId,
        out int valueRank,
        [CanBeNull] out Type elementType
    )
    {
        DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,dataTypeResult,{1}", nameof(DetermineValueType), dataTypeResult);
        DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,valueRankResult,{1}", nameof(DetermineValueType), valueRankResult);

        // The out values start empty and are assigned together only after all three steps succeed,
        // so on failure they stay null, 0 and null.
        dataTypeId = null;
        valueRank = 0;
        elementType = null;

        // Obtain DataType node identifier from the result
        Exception dataTypeIdException;
        UANodeId tempDataTypeId;
        dataTypeIdException = GetDataTypeId(dataTypeResult, out tempDataTypeId);
        if (dataTypeIdException is not null)
        {
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},2,dataTypeIdException,{1}", nameof(DetermineValueType), dataTypeIdException);
            return dataTypeIdException;
        }
        DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},3,tempDataTypeId,{1}", nameof(DetermineValueType), tempDataTypeId);

        // Now, once we know the DataType node ID, we have to map it to a System.Type.
        Exception dataTypeException;
        Type tempElementType;
        dataTypeException = DetermineDataType(tempDataTypeId, out tempElementType);
        if (dataTypeException is not null)
        {
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},4,dataTypeException,{1}", nameof(DetermineValueType), dataTypeException);
            return dataTypeException;
        }
        DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},5,tempElementType,{1}", nameof(DetermineValueType), tempElementType);

        // Obtain ValueRank attribute content (and check for null again)
        Exception valueRankException;
        int tempValueRank;
        valueRankException = GetValueRank(valueRankResult, out tempValueRank);
        if (valueRankException is not null)
        {
            DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},6,valueRankException,{1}", nameof(DetermineValueType), valueRankException);
            return valueRankException;
        }
        DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},7,tempValueRank,{1}", nameof(DetermineValueType), tempValueRank);

        // Done!
        dataTypeId = tempDataTypeId;
        valueRank = tempValueRank;
        elementType = tempElementType;
        return null;
    }

    /// <summary>
    /// A failed read is returned as it is; otherwise extracting the node id from the attribute data
    /// is left to UAClientEngine.ObtainUANodeId.
    /// </summary>
    [CanBeNull]
    private static Exception GetDataTypeId([NotNull] UAAttributeDataResult dataTypeResult, [CanBeNull] out UANodeId dataTypeId)
    {
        dataTypeId = null;

        var exception = dataTypeResult.Exception;
        if (exception is not null)
        {
            return exception;
        }

        var value = dataTypeResult.AttributeData;

        // Obtain and return the value
        return UAClientEngine.ObtainUANodeId(dataTypeResult, out dataTypeId);
    }

    /// <summary>
    /// Obtains the ValueRank attribute from the result.
    /// </summary>
    /// <param name="valueRankResult">The result.</param>
    /// <param name="valueRank">The ValueRank attribute.</param>
    /// <returns>An exception when the attribute could not be obtained, or <c>null</c> if it was successful.</returns>
    [CanBeNull]
    private static Exception GetValueRank([NotNull] UAAttributeDataResult valueRankResult, out int valueRank)
    {
        valueRank = 0;

        // Obtain content
        Exception exception = UAClientEngine.ObtainInt32(valueRankResult, out int value);
        if (exception is not null)
        {
            return exception;
        }

        // Rejects values that UAUtilities does not accept as a ValueRank. The error message
        // includes the received value, and valueRank stays 0.
        if (!UAUtilities.IsValidValueRank(value))
        {
            return new EasyUAEngineException(String.Format(CultureInfo.CurrentCulture, "The OPC-UA server has returned an invalid value ({0}) for the ValueRank attribute.", value)).SetErrorId("BriviNex.{A55E54E7}");
        }

        valueRank = value;
        return null;
    }

    /// <summary>
    /// Obtains the type information for multiple variables from the UA server using a single read service call.
    /// </summary>
    /// <param name="nodeDescriptorArgumentsArray">The "input" array of arguments with ID's of nodes to be read.</param>
    /// <param name="typeInformationResultArray">The "output" array of results.</param>
    private void ObtainTypeInformationInternal
    (
        [NotNull, ItemNotNull] ValueArguments<UANodeDescriptor>[] nodeDescriptorArgumentsArray,
        [NotNull, ItemCanBeNull] ValueResult<UATypeInformation>[] typeInformationResultArray
    )
    {
        int length = nodeDescriptorArgumentsArray.Length;
        DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},1,length,{1}", nameof(ObtainTypeInformationInternal), length);

        Exception connectException;
        // Everything below runs inside the scope returned by ExternalConnectAndLock, which is
        // disposed when the method returns. On a connection error every input gets that same
        // exception, paired with its own State, and nothing is read.
        using (ExternalConnectAndLock(out connectException))
        {
            // If unsuccessful external connection, fail the operation altogether.
            if (connectException is not null)
            {
                Parallel.For(0, length, i =>
                {
                    var argument = nodeDescriptorArgumentsArray[i];
                    typeInformationResultArray[i] = new ValueResult<UATypeInformation>(argument.State, connectException);
                });
                return;
            }

            // The rest of the operation is a "session lock" context
            lock (_typeInformationDictionary)
            {
                // Prepare results
                List<ValueArguments<UANodeDescriptor>> uncachedArgumentsList = new List<ValueArguments<UANodeDescriptor>>();
                // Cache hits are answered at once, and misses are collected for one batch read.
                // Example: inputs [A cached, B, C] give uncachedArgumentsList [B with state
                // (userState, 1), C with state (userState, 2)].
                for (int i = 0; i < length; i++)
                {
                    var nodeDescriptorArguments = nodeDescriptorArgumentsArray[i];
                    var nodeDescriptor = nodeDescriptorArguments.Value;
                    DataTypesTraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "{0},2,nodeDescriptor,{1}", nameof(ObtainTypeInformationInternal), nodeDescriptor);

                    // Obtain original user state object
                    var userState = nodeDescriptorArguments.State;

                    // If the type attribute is cached, use it.
                    if (_typeInformationDictionary.TryGetValue(nodeDescriptor, out var cachedTypeInformation))
                    {
                        typeInformationResultArray[i] = new ValueResult<UATypeInformation>(userState, cachedTypeInformation);
                        continue;
                    }

                    // Otherwise, put the attribute into list of attributes that have to be actually read
                    var nodeDescriptorArguments2 = new ValueArguments<UANodeDescriptor>(Tuple.Create(userState, i), nodeDescriptor);
                    // The state is wrapped with slot i so that each read result can be put back
                    // into the right slot and the user state restored.
                    uncachedArgumentsList.Add(nodeDescriptorArguments2);
                }

                // Read them
                foreach (var result in ReadTypeInformation(uncachedArgumentsList))
                {
                    // ReadTypeInformation is lazy, so the reads actually happen during this loop,
                    // still inside the dictionary lock. Other type lookups on this session and
                    // InvalidateModel wait until they finish.
                    var state = (Tuple<object, int>) result.State;
                    var userState = state.Item1;
                    var i = state.Item2;
                    var exception = result.Exception;
                    if (exception is not null)
                    {
                        typeInformationResultArray[i] = new ValueResult<UATypeInformation>(userState, exception);       // Nobody else could change the array behind our back!
                    }
                    else
                    {
                        var typeInformation = result.Value;
                        typeInformationResultArray[i] = new ValueResult<UATypeInformation>(userState, typeInformation);

                        // Cache the information.
                        var nodeDescriptor = nodeDescriptorArgumentsArray[i].Value;
                        // Only successes are cached, keyed by the descriptor from the original
                        // input slot.
                        _typeInformationDictionary[nodeDescriptor] = typeInformation;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lazy iterator: nothing is read until the caller enumerates, and it yields one result per
    /// input, in input order, carrying the input's State. For each node it reads ValueRank and
    /// DataType through ReadList in one batch. With nodes [P, Q] the read list is [P.ValueRank 0,
    /// P.DataType 1, Q.ValueRank 2, Q.DataType 3].
    /// </summary>
    [NotNull, ItemNotNull]
    private IEnumerable<ValueResult<UATypeInformation>> ReadTypeInformation
    (
        [NotNull, ItemNotNull] IEnumerable<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsEnumerable
    )
    {
        // Materialized once because the list is walked twice: once to build the reads and once to
        // pair the results.
        IList<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsList = nodeDescriptorArgumentsEnumerable as IList<ValueArguments<UANodeDescriptor>>
            ?? nodeDescriptorArgumentsEnumerable.ToList();

        //
        // Determine which node attributes need to be actually read from the server.
        //
        List<KeyValuePair<int, UAReadArguments>> readList = new List<KeyValuePair<int, UAReadArguments>>();

        foreach (var nodeDescriptorArguments in nodeDescriptorArgumentsList)
        {
            var nodeDescriptor = nodeDescriptorArguments.Value;
            var nodeArguments = new UANodeArguments(EndpointDescriptor, nodeDescriptor)
            {
                State = nodeDescriptorArguments.State,
            };
            AddArgumentsToReadList(nodeArguments, readList);
        }

        //
        // Execute the reads.
        //

        int length = readList.Count;
        if (length == 0)
        {
            // Only reached with no input nodes, since each node adds two reads.
            yield break;
        }

        var attributeDataResultArray = new UAAttributeDataResult[length];
        // Goes through ReadList, so with RestrictToSupportedTypes on these reads pass
        // CheckDataTypes. Not being Value attributes, they are not filtered and trigger no further
        // type lookup.
        ReadList(readList, attributeDataResultArray);

        //
        // Obtain the required item from the result.
        //

        // Because of the way we add to the readList, we can be sure about the element order in the resultArray.
        // When adding more attributes to a node, one must modify the algorithm.
        int index = 0;
        foreach (var nodeDescriptorArguments in nodeDescriptorArgumentsList)
        {
            var nodeDescriptor = nodeDescriptorArguments.Value;
            // The State was copied onto both read arguments, so the ValueRank result of the pair
            // returns the input's State.
            var userState = ((UAAttributeDataResult)attributeDataResultArray[index]).State;
            UANodeId dataTypeId;
            int valueRank;
            Type elementType;
            var exception = RetrieveElementType(
                attributeDataResultArray, index, out dataTypeId, out valueRank, out elementType);
            // Each node occupies two consecutive slots, so index moves on to the next node's
            // ValueRank result.
            index += 2; // ValueRank, DataType
            if (exception is not null)
            {
                yield return new ValueResult<UATypeInformation>(userState, exception);
            }
            else
            {
                yield return new ValueResult<UATypeInformation>(userState, new UATypeInformation(dataTypeId, valueRank, elementType));
            }
        }
    }

    /// <summary>
    /// Appends the two reads for one node, ValueRank first, then DataType; RetrieveElementType
    /// relies on this order. Each key is the list count before adding, so keys equal positions and
    /// the results land in matching slots of the result array.
    /// </summary>
    private static void AddArgumentsToReadList
    (
        [NotNull] UANodeArguments nodeArguments,
        [NotNull] List<KeyValuePair<int, UAReadArguments>> readList
        )
    {
        var valueRankArguments = new UAReadArguments(nodeArguments, UAAttributeId.ValueRank)
        {
            State = nodeArguments.State,
        };
        readList.Add(new KeyValuePair<int, UAReadArguments>(readList.Count, valueRankArguments));

        var dataTypeArguments = new UAReadArguments(nodeArguments, UAAttributeId.DataType)
        {
            State = nodeArguments.State,
        };
        readList.Add(new KeyValuePair<int, UAReadArguments>(readList.Count, dataTypeArguments));
    }

    /// <summary>
    /// Takes the node's pair at index (ValueRank) and index + 1 (DataType) and hands them to
    /// DetermineValueType, returning its exception or null.
    /// </summary>
    [CanBeNull]
    private Exception RetrieveElementType
    (
        [NotNull, ItemNotNull] UAAttributeDataResult[] attributeDataResultArray,
        int index,
        [CanBeNull] out UANodeId dataTypeId,
        out int valueRank,
        [CanBeNull] out Type elementType
    )
    {
        // We always have the two attributes grouped together in each "row".
        var valueRankResult = attributeDataResultArray[index];
        var dataTypeResult = attributeDataResultArray[index + 1];

        // Determine the .NET type from the result
        Exception exception = DetermineValueType(dataTypeResult, valueRankResult, out dataTypeId, out valueRank, out elementType);
        if (exception is not null)
        {
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Returns null when the type is accepted or the restriction is off, otherwise an exception
    /// describing the type. BaseDataType is always accepted. An element type of System.Object is
    /// always refused, with an added detail when ValueRank is 0, so a fallback resolution to
    /// System.Object in DetermineDataTypeInternal ends up refused here. The listed special types
    /// are refused too, and every other element type is accepted.
    /// </summary>
    [CanBeNull]
    private Exception TryCheckSupported([NotNull] UATypeInformation typeInformation, bool directionToServer)
    {
        if (!EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
        {
            return null;
        }

        var dataTypeId = typeInformation.DataTypeId;
        // We quickly let BaseDataType go - because we don't want to play with trying to find associated type... and background here is usually System.Object, too.
        if (dataTypeId == UADataTypeIds.BaseDataType)
        {
            return null;
        }

        var elementType = typeInformation.ElementType;
        var valueRank = typeInformation.ValueRank;

        string additionalDetail = null;
        // System.Object is a broad type; reconcile with ValueRank.
        if (elementType == typeof(object))
        {
            // In OPC UA a ValueRank of 0 means one or more dimensions.
            const int valueRankOneOrMoreDimensions = 0;
            if (valueRank == valueRankOneOrMoreDimensions)
            {
                additionalDetail = "Specifically, ValueRank of OneOrMoreDimensions (0) is not supported in this case.";
            }
        }
        // These types are not really supported.
        else if ((dataTypeId != UADataTypeIds.BaseDataType) &&
            (elementType == typeof(object) || elementType == typeof(UAAccessLevels) || elementType == typeof(UALocalizedText) ||
                elementType == typeof(UANodeClass) || elementType == typeof(UANodeId) || elementType == typeof(UAQualifiedName) ||
                elementType == typeof(UAStatusCode) || elementType == typeof(XmlElement))
            )
        {
            // No more checks necessary.
        }
        // Everything else in the assumed to be fully supported.
        else
        {
            return null;
        }

        // Example: a data type that resolved to System.Object, with ValueRank -1, yields this
        // message naming element type System.Object, with no additional information.
        var exceptionMessage = String.Format(CultureInfo.CurrentCulture,
            "The data type ID \"{0}\" with value rank {1}, resolving to element type \"{2}\" is not fully supported, and cannot be used when the '{3}' option is set.",
            dataTypeId, valueRank, elementType, "RestrictToSupportedTypes");
        if (!string.IsNullOrEmpty(additionalDetail))
        {
            exceptionMessage += " Additional information: " + additionalDetail;
        }

        return new EasyUAEngineException(exceptionMessage).SetErrorId("BriviNex.{B3893FEE}");
    }
}
