using System.Globalization;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

internal sealed class EasyUAClientSession : UASmartClientSession
{
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [NotNull]
    private readonly object _serializeLastServerConditionChangedEventArgs = new();
    [ElementsNotNull, NotNull]
    private readonly Dictionary<UANodeId, ValueResult<Type>> _dataTypeResultDictionary = new();
    [ElementsNotNull, NotNull]
    private readonly Dictionary<UANodeDescriptor, UATypeInformation> _typeInformationDictionary = new();

    // ------------------------------------------------------------------------
    public EasyUAClientSession(
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] UASmartClientSessionKey smartClientSessionKey)
        : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)),
            Check.PassThroughNonNull(smartClientSessionKey, nameof(smartClientSessionKey)))
    {
        // all the job is done in the constructor of the base class
    }

    // ------------------------------------------------------------------------
    [CanBeNull]
    public EasyUAClientEngine EasyClientEngine { get; private set; }

    // ------------------------------------------------------------------------
    protected override void OnConnectedConditionChanged([NotNull] ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
    {
        // The base handler runs first. When no engine is attached, the event is not forwarded.
        base.OnConnectedConditionChanged(connectedConditionChangedEventArgs);
            
        var serverConditionChangedEventArgs = this.MakeServerConditionChangedEventArgs(connectedConditionChangedEventArgs);
        EasyClientEngine?.SessionServerConditionChanged(this, serverConditionChangedEventArgs);
    }

    // ------------------------------------------------------------------------
    protected override void OnEngineChange(UAClientServerEngineBase oldValue)
    {
        base.OnEngineChange(oldValue);
        // This cast throws if the engine is of another type. A null engine gives a null
        // EasyClientEngine.
        EasyClientEngine = (EasyUAClientEngine) Engine;
    }

    // ------------------------------------------------------------------------
    [NotNull]
    private EasyUAServerConditionChangedEventArgs MakeServerConditionChangedEventArgs([NotNull] ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
    {
        return new EasyUAServerConditionChangedEventArgs(connectedConditionChangedEventArgs, this.EndpointDescriptor);
    }

    // ------------------------------------------------------------------------
    #region Browse Operations
    // ------------------------------------------------------------------------
    [NotNull]
    public IAsyncResult BeginBrowseList(
        [NotNull] List<KeyValuePair<int, UABrowseArguments>> browseList,
        [ElementsCanBeNull, NotNull] UANodeElementCollectionResult[] nodeElementCollectionResultArray,
        [CanBeNull] AsyncCallback userCallback)
    {
        // Null browse arguments are rejected on the calling thread, before the background work
        // starts.
        Check.RequiresAll(browseList, pair => pair.Value != null, nameof(browseList));

        // BeginBrowseListInternal used a custom asynchronous method, we rewrote it here to use Parallelism.Maximum.Start.
        // We can do this since there is nothing asynchronous in the OPC UA SDK in this method.
        // There are other spots where we have not been able to find a better solution, and those still are custom asynchronous methods.
        return Parallelism.Maximum.Start(() => this.BrowseList(browseList, nodeElementCollectionResultArray), userCallback);
    }

    // ------------------------------------------------------------------------
    /// <summary>
    /// Browses a list of nodes.
    /// </summary>
    /// <param name="browseList">
    /// List of key-value pairs where keys are indices into <paramref name="nodeElementCollectionResultArray"/> and
    /// values are browse arguments.
    /// </param>
    /// <param name="nodeElementCollectionResultArray">Array into which the results of the browse operation are to be stored.</param>
    public void BrowseList(
        [NotNull] List<KeyValuePair<int, UABrowseArguments>> browseList,
        [ElementsCanBeNull, NotNull] UANodeElementCollectionResult[] nodeElementCollectionResultArray)
    {
        Check.RequiresAll(browseList, pair => pair.Value != null, nameof(browseList));

        // The entries are built in browseList order so that they line up with the result arrays
        // below.
        var browseEntryArray = new UABrowseEntry[browseList.Count];
        var index = 0;
        foreach (var browseArguments in browseList
            .Select(indicesAndBrowseArguments => indicesAndBrowseArguments.Value))
        {
            var browseEntry = new UABrowseEntry(browseArguments.NodeDescriptor, browseArguments.BrowseParameters);
            browseEntryArray[index] = browseEntry;
            index++;
        }

        // Browse the nodes
        this.BrowseNodes(browseEntryArray, out var exceptionArray, out var subtypeNodeIdListArray, out var warningsArray);

        // The result arrays from BrowseNodes are in browseList order. The running index follows
        // that order, while the key chooses the output slot.
        index = 0;
        foreach (var indicesAndBrowseArguments in browseList)
        {
            var browseArguments = indicesAndBrowseArguments.Value;
            var nodeElementCollectionResult = UANodeElementCollectionResult.Create(exceptionArray[index],
                subtypeNodeIdListArray[index], browseArguments.State);
            var warnings = warningsArray[index];
            nodeElementCollectionResult.Diagnostics = new ExceptionCollection(warnings);
            nodeElementCollectionResultArray[indicesAndBrowseArguments.Key] = nodeElementCollectionResult;
            index++;
        }
    }

    // ------------------------------------------------------------------------
    #endregion
    // ------------------------------------------------------------------------

    // ------------------------------------------------------------------------
    #region Call Operations
    // ------------------------------------------------------------------------
    [CanBeNull]
    private static Exception ConvertArgumentArray(
        [ElementsCanBeNull, NotNull] object[] argumentArray, [ElementsNotNull] [CanBeNull] IList<Type> types,
        [ElementsCanBeNull, CanBeNull] out object[] convertedArgumentArray)
    {
        // With no type list, the input array itself is returned, not a copy.
        if (types == null)
        {
            convertedArgumentArray = argumentArray;
            return null;
        }

        var length = argumentArray.Length;
        var result = new object[length];
        for (var index = 0; index < length; index++)
        {
            object convertedArgument;
            // When there are fewer types than arguments, the extra arguments pass through
            // unconverted. A null type also means no conversion.
            var type = index < types.Count ? types[index] : null;
            if (type != null)
            {
                var exception = UAClientEngine.ConvertValue(argumentArray[index], type, out convertedArgument);
                if (exception != null)
                {
                    // The first failing argument stops the conversion, and the whole call gets
                    // that one exception.
                    convertedArgumentArray = null;
                    return exception;
                }
            }
            else
            {
                convertedArgument = argumentArray[index];
            }

            result[index] = convertedArgument;
        }
        convertedArgumentArray = result;
        return null;
    }

    // ------------------------------------------------------------------------
    [NotNull]
    public IAsyncResult BeginCallList(
        [NotNull] List<KeyValuePair<int, UACallArguments>> callList,
        [ElementsCanBeNull, NotNull] ValueArrayResult[] valueArrayResultArray,
        [CanBeNull] AsyncCallback userCallback)
    {
        // BeginCallListInternal used a custom asynchronous method, we rewrote it here to use Parallelism.Maximum.Start.
        // We can do this since there is nothing asynchronous in the OPC UA SDK in this method.
        // There are other spots where we have not been able to find a better solution, and those still are custom asynchronous methods.
        return Parallelism.Maximum.Start(() => this.CallList(callList, valueArrayResultArray), userCallback);
    }

    // ------------------------------------------------------------------------
    public void CallList(
        [NotNull] List<KeyValuePair<int, UACallArguments>> callList,
        [ElementsCanBeNull, NotNull] ValueArrayResult[] valueArrayResultArray)
    {
        // split CallList into "normal" and "dead" (i.e. erroneous operations)
        var normalCallList = new List<KeyValuePair<int, UACallArguments>>();
        var normalCallEntryList = new List<UACallEntry>();
        foreach (var pair in callList)
        {
            var callArguments = pair.Value;

            var inputTypes = callArguments.InputTypes;
            var convertArgumentArrayException = ConvertArgumentArray(callArguments.InputArguments, inputTypes, out var convertedArgumentArray);
            // A call whose arguments fail to convert gets its result now and is never sent to the
            // server.
            if (convertArgumentArrayException != null)
            {
                // put into dead list
                var result = new ValueArrayResult(callArguments.State, convertArgumentArrayException);
                valueArrayResultArray[pair.Key] = result;
            }
            else
            {
                // create normal entry and put into normal list
                var callEntry = new UACallEntry(callArguments.NodeDescriptor, callArguments.MethodNodeDescriptor, convertedArgumentArray);
                normalCallList.Add(pair);
                normalCallEntryList.Add(callEntry);
            }
        }

        // When every call failed conversion, or the list is empty, no server request is made.
        if (normalCallEntryList.Count == 0)
        {
            // nothing to do here ...
            return;
        }

        // call normal list using SDK session
        var callMethodsExceptionArray = normalCallEntryList.ToArray();
        // The result arrays are aligned with normalCallList, not with the keys, which is why a
        // separate running index is used below.
        this.CallMethods(callMethodsExceptionArray, out var exceptionArray, out var outputArgumentListArray, out var warningsArray);

        // merge all together...
        var index = 0;
        foreach (var pair in normalCallList)
        {
            var callArguments = pair.Value;

            ValueArrayResult result;
            var exception = exceptionArray[index];
            if (exception == null)
            {
                result = new ValueArrayResult(callArguments.State, outputArgumentListArray[index]);
            }
            else
            {
                result = new ValueArrayResult(callArguments.State, exception);
            }
            result.Diagnostics = new ExceptionCollection(warningsArray[index]);
            // pair.Key is the slot in the caller's result array. Keys must be distinct or results
            // overwrite each other.
            valueArrayResultArray[pair.Key] = result;

            index++;
        }
    }

    // ------------------------------------------------------------------------
    #endregion
    // ------------------------------------------------------------------------

    // ------------------------------------------------------------------------
    #region utility methods
    // ------------------------------------------------------------------------

    // ------------------------------------------------------------------------
    // We use with ReadListInternal loop which reads all pairs of Data Type and Value Rank attribute values.
    // For each NodeDescriptor/AttributeId we first add ValueRank attribute to the list, then add DataType so always first item in a pair is the Value Rank and second the Data Type.
    // The index which is the key for the result is therefore (indexOfList * 2) + 0 for Value Rank and (indexOfList * 2) + 1 for Data Type
    private static void AddArgumentsToReadList([NotNull] UANodeArguments nodeArguments, [NotNull] List<KeyValuePair<int, UAReadArguments>> readList)
    {
        // Value Rank attribute
        var valueRankArguments = new UAReadArguments(nodeArguments, UAAttributeId.ValueRank)
        {
            State = nodeArguments.State
        };
        // The key is the position in readList at the time of adding, so keys equal list indices
        // only while every entry of readList is added through this method.
        readList.Add(new KeyValuePair<int, UAReadArguments>(readList.Count, valueRankArguments));

        // Data Type attribute
        var dataTypeArguments = new UAReadArguments(nodeArguments, UAAttributeId.DataType)
        {
            State = nodeArguments.State
        };
        // This entry is added right after the Value Rank entry, so its key is always the Value
        // Rank key plus one.
        readList.Add(new KeyValuePair<int, UAReadArguments>(readList.Count, dataTypeArguments));
    }
    // ------------------------------------------------------------------------
    [CanBeNull]
    private static Exception GetDataTypeId([NotNull] UAAttributeDataResult dataTypeResult, [CanBeNull] out UANodeId dataTypeId)
    {
        dataTypeId = null;

        var exception = dataTypeResult.Exception;
        // An exception from the read is returned before the attribute data is looked at.
        if (exception != null)
        {
            return exception;
        }

        _ = dataTypeResult.AttributeData;
        return UAClientEngine.ObtainUANodeId(dataTypeResult, out dataTypeId);
    }

    // ------------------------------------------------------------------------
    [CanBeNull]
    private static Exception GetValueRank([NotNull] UAAttributeDataResult valueRankResult, out int valueRank)
    {
        // On any failure the reported value rank stays 0.
        valueRank = 0;

        // Read 
        var exception = UAClientEngine.ObtainInt32(valueRankResult, out var valueRankInt32);
        if (exception != null)
        {
            return exception;
        }

        // A value rank that reads correctly as Int32 but is out of range becomes an engine
        // exception with its own error ID.
        if (!valueRankInt32.IsValidValueRank())
        {
            return new EasyUAEngineException($"The OPC-UA server has returned an invalid value ({valueRankInt32}) for the {nameof(UAAttributeId.ValueRank)} attribute.").SetErrorId("BriviNex.{A55E54E7}");
        }

        valueRank = valueRankInt32;
        return null;
    }

    // ------------------------------------------------------------------------
    [NotNull]
    public IEnumerable<ValueResult<UATypeInformation>> ObtainTypeInformation(
        [NotNull] IEnumerable<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsEnumerable)
    {
        // An array input is used as is; any other sequence is enumerated once into an array.
        var nodeDescriptorArgumentsArray = nodeDescriptorArgumentsEnumerable as ValueArguments<UANodeDescriptor>[] ??
            nodeDescriptorArgumentsEnumerable.ToArray();
        var nodeCount = nodeDescriptorArgumentsArray.Length;

        // inherit an array for return values
        var typeInformationResultArray = new ValueResult<UATypeInformation>[nodeCount];

        // An empty request returns at once, without taking the connection lock or touching the
        // cache.
        if (nodeCount == 0)
        {
            // nothing to do ...
            return typeInformationResultArray;
        }

        ObtainTypeInformationInternal(nodeDescriptorArgumentsArray, typeInformationResultArray);
        return typeInformationResultArray;
    }
    // ------------------------------------------------------------------------
    internal override void CheckDataTypes(
        Tuple<UANodeDescriptor, UAAttributeId>[] argumentArray, bool directionToServer,
        out Exception[] exceptionArray, out List<Exception>[] warningsArray)
    {
        // With the option off, the base class check is used unchanged.
        if (!this.EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
        {
            base.CheckDataTypes(argumentArray, directionToServer, out exceptionArray, out warningsArray);
            return;
        }

        var argumentCount = argumentArray.Length;
        exceptionArray = new Exception[argumentCount];
        warningsArray = new List<Exception>[argumentCount];
        if (argumentCount == 0)
        {
            return; // nothing to do...
        }

        // create checking list
        var argumentList = argumentArray
            .Select((argument, i) => new KeyValuePair<int, UAAttributeArguments>(i, new UAAttributeArguments(this.EndpointDescriptor, argument.Item1, argument.Item2)))
            .ToList();

        var resultArray = new OperationResult[argumentCount];
        // The returned argument list is not used here. Only the per-index results are copied out.
        this.CheckDataTypes(argumentList, directionToServer, resultArray, out var newArgumentList);

        // copy check results to exceptionArray and warningsArray
        for (var i = 0; i < argumentCount; i++)
        {
            var result = resultArray[i];
            // A null result means the item passed the check. It gets no exception and an empty
            // warnings list.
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

    private void CheckDataTypes<TArguments, TResult>(
        [NotNull] List<KeyValuePair<int, TArguments>> oldArgumentsList, bool directionToServer,
        [ElementsCanBeNull, NotNull] TResult[] resultArray,
        [NotNull] out List<KeyValuePair<int, TArguments>> newArgumentsList)
        where TArguments : UAAttributeArguments
        where TResult : OperationResult, new()
    {
        if (oldArgumentsList.Count == 0)
        {
            newArgumentsList = new List<KeyValuePair<int, TArguments>>();
            return; // nothing to do...
        }

        var normalArgumentsList = new List<KeyValuePair<int, TArguments>>();
        var normalCheckList = new List<KeyValuePair<int, TArguments>>();
        foreach (var pair in oldArgumentsList)
        {
            // split into "normal" (=value) and "other" attributes
            // Only for value attribute we do check of support. This decision was made not foregoing a thinking, but with internal discussion based on
            // our experiences and best knowledge.
            if (pair.Value.AttributeId == UAAttributeId.Value)
            {
                normalArgumentsList.Add(pair);
            }
            else
            {
                normalCheckList.Add(pair);
            }
        }

        // inherit a list for normalized arguments
        // (see CheckDataTypesInternal for further description of usage)
        this.CheckDataTypesInternal(normalArgumentsList, directionToServer, resultArray, out var additionalNormalCheckList);

        // return the merged argument list
        newArgumentsList = normalCheckList.Concat(additionalNormalCheckList).ToList();
    }

    private void CheckDataTypesInternal<TArguments, TResult>(
        [NotNull] List<KeyValuePair<int, TArguments>> oldArgumentsList, bool directionToServer,
        [ElementsCanBeNull, NotNull] TResult[] resultArray,
        [NotNull] out List<KeyValuePair<int, TArguments>> newArgumentsList)
        where TArguments : UAAttributeArguments
        where TResult : OperationResult, new()
    {
        // inherit a list for normalized arguments
        newArgumentsList = new List<KeyValuePair<int, TArguments>>();

        if (oldArgumentsList.Count == 0)
        {
            return; // nothing to do...
        }

        // create a list for UANodeDescriptor arguments
        // note that we are using UANodeDescriptor here, and not UANodeArguments
        // since the data type detection is only dependent on the node ID and
        // otherwise independent of the endpoint/session
        var nodeDescriptorArgumentsEnumerable = oldArgumentsList
            .Select(pair =>
            {
                var uaAttributeArguments = pair.Value;
                return new ValueArguments<UANodeDescriptor>(pair, uaAttributeArguments.NodeDescriptor);
            });

        // obtain node and type information
        foreach (var typeInformationResult in this.ObtainTypeInformation(nodeDescriptorArgumentsEnumerable))
        {
            // extract operation arguments and type information
            var pair = (KeyValuePair<int, TArguments>) typeInformationResult.State!;
            var index = pair.Key;
            var uaAttributeArguments = pair.Value;
            var exception = typeInformationResult.Exception;
            if (exception == null)
            {
                var typeInformation = typeInformationResult.Value;

                // type information could be retrieved, check if supported
                // and collect the exception, if not supported
                exception = this.CheckSupported(typeInformation, directionToServer);
            }

            // A rejected item gets its result written now at its original key and is left out of
            // newArgumentsList, so the following operation does not touch it.
            if (exception != null)
            {
                // return exception
                resultArray[index] = new TResult
                {
                    State = uaAttributeArguments.State, Exception = exception
                };
            }
            else
            {
                // otherwise return the original operation argument list
                newArgumentsList.Add(new KeyValuePair<int, TArguments>(index, uaAttributeArguments));
            }
        }
    }

    [CanBeNull]
    private Exception CheckSupported([NotNull] UATypeInformation typeInformation, bool directionToServer)
    {
        // With the option off, every type passes. This keeps the method usable from paths that do
        // not check the option themselves.
        if (!this.EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
        {
            return null;
        }

        var dataTypeId = typeInformation.DataTypeId;
        // BaseDataType accepts any value, so it is never rejected. This check comes before the
        // element type test, which would otherwise reject it as object.
        if (dataTypeId == UADataTypeIds.BaseDataType)
        {
            return null; // all data types are supported
        }

        var elementType = typeInformation.ElementType;
        var valueRank = typeInformation.ValueRank;

        string additionalInformation = null;
        // When the element type is object, the method always ends by returning an exception. Value
        // rank 0 only adds extra text to the message.
        if (elementType == typeof(object))
        {
            if (valueRank == 0)
            {
                additionalInformation = "Specifically, ValueRank of OneOrMoreDimensions (0) is not supported in this case.";
            }
        }
        else
        {
            // Any element type outside this list is treated as supported. The types listed here,
            // and object above, fall through to the error.
            if (
                elementType != typeof(object) &&
                elementType != typeof(UAAccessLevels) &&
                elementType != typeof(UALocalizedText) &&
                elementType != typeof(UANodeClass) &&
                elementType != typeof(UANodeId) &&
                elementType != typeof(UAQualifiedName) &&
                elementType != typeof(UAStatusCode) &&
                elementType != typeof(XmlElement)
                )
            {
                return null; // it's a primitive type (but see the condition for object above)
            }
        }

        var messageText = string.Format(
            CultureInfo.CurrentCulture,
            "The data type ID \"{0}\" with value rank {1}, resolving to element type \"{2}\" is not fully supported, and cannot be used when the '{3}' option is set.",
            dataTypeId, valueRank, elementType, nameof(EasyUAEngineParameters.RestrictToSupportedTypes));
        if (!string.IsNullOrEmpty(additionalInformation))
        {
            messageText = messageText + " Additional information: " + additionalInformation;
        }

        return new EasyUAEngineException(messageText).SetErrorId("BriviNex.{B3893FEE}");
    }
    // ------------------------------------------------------------------------
    [CanBeNull]
    private Exception DetermineDataType([NotNull] UANodeId dataTypeId, [CanBeNull] out Type dataType)
    {
        // obtain
        ValueResult<Type> valueResult;
        // Failures are cached as well as successes, so a data type ID that once failed to resolve
        // keeps failing for the life of the session. The lock is held during the supertype browse
        // in DetermineDataTypeInternal, which serializes lookups.
        lock (this._dataTypeResultDictionary)
        {
            if (!this._dataTypeResultDictionary.TryGetValue(dataTypeId, out valueResult))
            {
                // determine
                var exception = this.DetermineDataTypeInternal(dataTypeId, out dataType);
                valueResult = exception != null ? ValueResult.Failure<Type>(exception) : ValueResult.Success(dataType);
                this._dataTypeResultDictionary.AddNew(dataTypeId, valueResult);
                return exception;
            }
        }

        dataType = valueResult.Value;
        return valueResult.Exception;
    }
    // ------------------------------------------------------------------------
    [CanBeNull]
    private Exception DetermineDataTypeInternal([NotNull] UANodeId dataTypeId, [CanBeNull] out Type dataType)
    {
        // At most 10 supertype hops are followed; after that, or on a cycle, a failed browse, or
        // zero or several supertypes, the type falls back to object.
        var cycleLimit = 10;

        var cycleDetector = new HashSet<UANodeId>();
        for (; ; )
        {
            // check whether the data type is known
            if (UAType.FindDataType(dataTypeId, out dataType))
            {
                return null;
            }

            // check that we have not reached the cycle limit
            if (cycleLimit == 0)
            {
                break;
            }
            cycleLimit--;

            // apply cycleDetector
            cycleDetector.AddNew(dataTypeId);

            // make a browse operation for super type
            var browseParameters = new UABrowseParameters(UANodeClass.DataType)
            {
                BrowseDirection = UABrowseDirections.Inverse, ReferenceType = UAReferenceTypeIds.HasSubtype
            };
            var browseEntryArray = new[]{new UABrowseEntry(dataTypeId, browseParameters)};
            this.BrowseNodes(browseEntryArray, out var exceptionArrayForBrowse, out var subtypeNodeIdListArrayBrowse, out var warningsArrayForBrowse);

            // check the browse result
            var exceptionForBrowse = exceptionArrayForBrowse[0];
            var subtypeNodeIdListForBrowse = subtypeNodeIdListArrayBrowse[0];
            var warningsForBrowse = warningsArrayForBrowse[0]; // ignored
            // Only a single supertype can be followed. An empty or ambiguous result ends the walk.
            if (exceptionForBrowse != null || subtypeNodeIdListForBrowse.Count != 1)
            {
                break;
            }

            dataTypeId = subtypeNodeIdListForBrowse[0].NodeId;

            // check cycle
            if (cycleDetector.Contains(dataTypeId))
            {
                break;
            }
        }

        // the main loop above ends with break so we end up here with failure ...
        dataType = typeof(object);
        return null;
    }
    // ------------------------------------------------------------------------
    [CanBeNull]
    private Exception DetermineValueType(
        [NotNull] UAAttributeDataResult dataTypeResult, [NotNull] UAAttributeDataResult valueRankResult,
        [CanBeNull] out UANodeId dataTypeId, out int valueRank, [CanBeNull] out Type elementType)
    {
        dataTypeId = null;
        valueRank = 0;
        elementType = null;

        // get retrieved variables from DataType atrribute
        var exceptionForDataTypeId = GetDataTypeId(dataTypeResult, out var internalDataTypeId);
        // The order is data type, then the data type's element type, then value rank. The first
        // error wins, and the outputs stay at their defaults.
        if (exceptionForDataTypeId != null)
        {
            return exceptionForDataTypeId;
        }

        var exceptionForElementType = this.DetermineDataType(internalDataTypeId, out var internalElementType);
        if (exceptionForElementType != null)
        {
            return exceptionForElementType;
        }

        // get retrieved variables from ValueRank attribute
        var exceptionForValueRank = GetValueRank(valueRankResult, out var internalValueRank);
        if (exceptionForValueRank != null)
        {
            return exceptionForValueRank;
        }
        // The outputs are assigned only after every part has succeeded.
        dataTypeId = internalDataTypeId;
        valueRank = internalValueRank;
        elementType = internalElementType;
        return null;
    }
    // ------------------------------------------------------------------------
    // We use with ReadListInternal loop which reads all pairs of Data Type and Value Rank attribute values.
    // For each NodeDescriptor/AttributeId we first add ValueRank attribute to the list, then add DataType so always first item in a pair is the Value Rank and second the Data Type.
    // The index which is the key for the result is therefore (indexOfList * 2) + 0 for Value Rank and (indexOfList * 2) + 1 for Data Type
    private void ObtainTypeInformationInternal(
        [ElementsNotNull, NotNull] ValueArguments<UANodeDescriptor>[] nodeDescriptorArgumentsArray,
        [ElementsCanBeNull, NotNull] ValueResult<UATypeInformation>[] typeInformationResultArray)
    {
        // open channel
        using var scopeLock = this.ExternalConnectAndLock(out var connectException);
        var nodeCount = nodeDescriptorArgumentsArray.Length;
        if (connectException != null)
        {
            // could not connect, return error result for all items
            _ = Parallel.For(0, nodeCount, i =>
            {
                var nodeDescriptorArguments = nodeDescriptorArgumentsArray[i];
                typeInformationResultArray[i] = new ValueResult<UATypeInformation>(nodeDescriptorArguments.State, connectException);
            });
            return;
        }

        // lock the dictionary so it will be thread-safe
        lock (this._typeInformationDictionary)
        {
            // check cache and collect uncached entries
            var valueArgumentsList = new List<ValueArguments<UANodeDescriptor>>();
            for (var index = 0; index < nodeCount; index++)
            {
                var nodeDescriptorArguments = nodeDescriptorArgumentsArray[index];
                var nodeDescriptor = nodeDescriptorArguments.Value;
                var state = nodeDescriptorArguments.State;
                if (this._typeInformationDictionary.TryGetValue(nodeDescriptor, out var typeInformation))
                {
                    // in cache found, return the result to the output array
                    typeInformationResultArray[index] = new ValueResult<UATypeInformation>(state, typeInformation);
                }
                else
                {
                    // save NodeDescriptor and index
                    valueArgumentsList.Add(new ValueArguments<UANodeDescriptor>(Tuple.Create(state, index), nodeDescriptor));
                }
            }

            // Read type information for uncached nodes
            foreach (var typeInformationResult in this.ReadTypeInformation(valueArgumentsList))
            {
                // The state here is always the Tuple<object, int> built above, and nothing else.
                var tuple = (Tuple<object, int>)typeInformationResult.State!;
                var userState = tuple.Item1;
                var index = tuple.Item2;
                var exception = typeInformationResult.Exception;
                if (exception != null)
                {
                    // return exception
                    typeInformationResultArray[index] = new ValueResult<UATypeInformation>(userState, exception);
                }
                else
                {
                    // return typeInformation as a result to the output array
                    var typeInformation = typeInformationResult.Value;
                    typeInformationResultArray[index] = new ValueResult<UATypeInformation>(userState, typeInformation);

                    // add result to the cache
                    var nodeDescriptor = nodeDescriptorArgumentsArray[index].Value;
                    // Only successful lookups are cached. A failed node is asked for again on the
                    // next call.
                    this._typeInformationDictionary[nodeDescriptor] = typeInformation;
                }
            }
        }
    }
    // ------------------------------------------------------------------------
    [NotNull]
    private IEnumerable<ValueResult<UATypeInformation>> ReadTypeInformation(
        [NotNull] IEnumerable<ValueArguments<UANodeDescriptor>> nodeDescriptorArgumentsEnumerable)
    {
        // inherit list of node descriptors
        var nodeDescriptorArgumentsList = nodeDescriptorArgumentsEnumerable as IList<ValueArguments<UANodeDescriptor>> ??
            nodeDescriptorArgumentsEnumerable.ToList();

        // We use with ReadList loop which reads all pairs of Data Type and Value Rank attribute values.
        // For each NodeDescriptor/AttributeId we first add ValueRankAttribute to the list, then add DataTypeAttribute so always first item in a pair is the Value Rank and second the Data Type.
        // The index which is the key for the result is therefore (indexOfList * 2) + 0 for Value Rank and (indexOfList * 2) + 1 for Data Type
        var readList = new List<KeyValuePair<int, UAReadArguments>>();
        foreach (var nodeDescriptorArguments in nodeDescriptorArgumentsList)
        {
            var nodeDescriptor = nodeDescriptorArguments.Value;
            var nodeArguments = new UANodeArguments(this.EndpointDescriptor, nodeDescriptor)
            {
                State = nodeDescriptorArguments.State
            };
            AddArgumentsToReadList(nodeArguments, readList);
        }

        // read attributes and check for result count
        var attributeDataResultCount = readList.Count;
        // With an empty input no read is issued and the sequence yields nothing, so callers get no
        // results rather than empty ones.
        if (attributeDataResultCount == 0)
        {
            yield break; // nothing to read ...
        }

        var attributeDataResultArray = new UAAttributeDataResult[attributeDataResultCount];
        this.ReadList(readList, attributeDataResultArray);

        // The results hold two entries per node, Value Rank then Data Type, so node n starts at
        // index 2n. For example, three nodes give six results and start at 0, 2 and 4. The loop
        // must walk the nodes in the same order in which they were added to readList.
        var index = 0;
        foreach (var nodeDescriptorArguments in nodeDescriptorArgumentsList)
        {
            // The state is taken from the Value Rank entry. Both entries of a pair carry the same
            // node state, so either would do.
            var state = attributeDataResultArray[index].State;

            // Retrieve variables from DataType and ValueRank attribute
            var exception = this.RetrieveElementType(attributeDataResultArray, index, out var dataTypeId, out var valueRank, out var elementType);
            // This step must stay in line with the two entries added per node in
            // AddArgumentsToReadList. A different stride would pair attributes from different
            // nodes.
            index += 2; // increment by 2 as it counts and reads 2 items in the list

            // return result
            if (exception != null)
            {
                yield return new ValueResult<UATypeInformation>(state, exception);
            }
            else
            {
                var typeInformation = new UATypeInformation(dataTypeId, valueRank, elementType);
                yield return new ValueResult<UATypeInformation>(state, typeInformation);
            }
        }
    }
    // ------------------------------------------------------------------------
    [CanBeNull]
    private Exception RetrieveElementType(
        [ElementsNotNull, NotNull] UAAttributeDataResult[] attributeDataResultArray, int index,
        [CanBeNull] out UANodeId dataTypeId, out int valueRank, [CanBeNull] out Type elementType)
    {
        // we read first Value Rank attribute of the Node followed by Data Type attribute so Value Rank is first and Data Type is the second, so
        // we use index to read Value Rank elementary and index + 1 to read Data Type elementary.
        var valueRankResult = attributeDataResultArray[index];
        var dataTypeResult = attributeDataResultArray[index + 1];

        // attributeDataResult.Exception is handled in DetermineValueType.
        var exception = this.DetermineValueType(dataTypeResult, valueRankResult, out dataTypeId, out valueRank, out elementType);
        if (exception != null)
        {
            return exception;
        }

        return null;
    }
    // ------------------------------------------------------------------------
    protected override void OnSdkSessionCreateFailure()
    {
        base.OnSdkSessionCreateFailure();

        // cancel notification group there, since, if this happens, the UASmartClientSession will not be in a usable state
        this.EasyClientEngine.ClientInteraction.CancelNotificationGroup(this.ServiceProvider, this);
    }
    // ------------------------------------------------------------------------
    protected override bool UserAllowEndpointDomain(UAClientEngine clientEngine, string endpointUrl, string domains,
        IPkiCertificate serverCertificate, bool defaultReply, int millisecondsTimeout)
    {
        return this.EasyClientEngine.ClientInteraction.AllowEndpointDomain(this.ServiceProvider, endpointUrl, domains, serverCertificate,
            defaultReply, millisecondsTimeout);
    }
    // ------------------------------------------------------------------------
    #endregion
    // ------------------------------------------------------------------------

    // ------------------------------------------------------------------------
    #region Read Operations
    // ------------------------------------------------------------------------
    [NotNull]
    public IAsyncResult BeginReadList(
        [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
        [ElementsCanBeNull, NotNull] UAAttributeDataResult[] attributeDataResultArray,
        [CanBeNull] AsyncCallback userCallback)
    {
        Check.RequiresAll(readList, pair => pair.Value != null, nameof(readList));

        // BeginReadListInternal used a custom asynchronous method, we rewrote it here to use Parallelism.Maximum.Start.
        // We can do this since there is nothing asynchronous in the OPC UA SDK in this method.
        // There are other spots where we have not been able to find a better solution, and those still are custom asynchronous methods.
        return Parallelism.Maximum.Start(() => this.ReadList(readList, attributeDataResultArray), userCallback);
    }

    // ------------------------------------------------------------------------
    public void ReadList(
        [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
        [ElementsCanBeNull, NotNull] UAAttributeDataResult[] attributeDataResultArray)
    {
        Check.RequiresAll(readList, pair => pair.Value != null, nameof(readList));

        // If RestrictToSupportedTypes is set, we need to know what we're about to read, and not read Value attribute, which
        // may be unsupported, so use a better mechanism.
        if (this.EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
        {
            // This runs before the actual read, so unsupported Value reads get their error result
            // and are removed from the list.
            this.CheckDataTypes(readList, false, attributeDataResultArray, out var normalReadList);
            readList = normalReadList;
        }

        this.ReadListInternal(readList, attributeDataResultArray);
    }

    private void ReadListInternal([NotNull] List<KeyValuePair<int, UAReadArguments>> readList, [ElementsCanBeNull, NotNull] UAAttributeDataResult[] attributeDataResultArray)
    {
        Check.RequiresAll(readList, pair => pair.Value != null, nameof(readList));

        var readEntryArrayLength = readList.Count;
        var readEntryArray = new UAReadEntry[readEntryArrayLength];
        var maximumAgeArray = new double[readEntryArrayLength];
        // Each iteration writes only its own index, so the arrays can be filled in parallel.
        _ = Parallel.For(0, readEntryArrayLength, i =>
        {
            var readArguments = readList[i].Value!;
            var uaReadEntry = new UAReadEntry(readArguments.NodeDescriptor, readArguments.AttributeId,
                readArguments.IndexRangeList, readArguments.ReadParameters.EncodingName);
            readEntryArray[i] = uaReadEntry;
            maximumAgeArray[i] = readArguments.ReadParameters.MaximumAge;
        });

        this.SmartReadAttributes(readEntryArray, maximumAgeArray, out var exceptionArray, out var attributeDataArray,
            out var warningsArray);

        _ = Parallel.For(0, readEntryArrayLength,
            i =>
            {
                // Copy <exception/warnings, attributeData, userState> to the result array
                var pair = readList[i];
                var readArguments = pair.Value!;
                var attributeDataResult =
                    UAAttributeDataResult.Create(exceptionArray[i], attributeDataArray[i], readArguments.State);
                var warnings = warningsArray[i];
                attributeDataResult.Diagnostics = new ExceptionCollection(warnings);
                // The writes go to pair.Key slots from parallel iterations, so keys must be
                // distinct for the results to be well defined.
                attributeDataResultArray[pair.Key] = attributeDataResult;
            }
        );
    }

    // ------------------------------------------------------------------------
    #endregion
    // ------------------------------------------------------------------------

    #region Write Operations
    // ------------------------------------------------------------------------
    [NotNull]
    public IAsyncResult BeginWriteList(
        [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
        [ElementsCanBeNull, NotNull] UAWriteResult[] writeResultArray,
        [CanBeNull] AsyncCallback userCallback)
    {
        // BeginWriteListInternal used a custom asynchronous method, we rewrote it here to use Parallelism.Maximum.Start.
        // We can do this since there is nothing asynchronous in the OPC UA SDK in this method.
        // There are other spots where we have not been able to find a better solution, and those still are custom asynchronous methods.
        return Parallelism.Maximum.Start(() => this.WriteList(writeList, writeResultArray), userCallback);
    }
    // ------------------------------------------------------------------------
    public void WriteList(
        [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
        [ElementsCanBeNull, NotNull] UAWriteResult[] writeResultArray)
    {
        // If RestrictToSupportedTypes is set, we need to know what we're about to write, and not write Value attribute, which
        // may be unsupported, so use a better mechanism.
        if (this.EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
        {
            // Rejected Value writes get their result here and are dropped from the list before any
            // type resolution or conversion.
            this.CheckDataTypes(writeList, true, writeResultArray, out var normalWriteList);
            writeList = normalWriteList;
        }

        // Split write list
        var resolveWriteList = new List<KeyValuePair<int, UAWriteArguments>>();
        var internalWriteList = new List<KeyValuePair<int, UAWriteArguments>>();
        foreach (var pair in writeList)
        {
            var writeArguments = pair.Value;
            // A Value write without a ValueType needs the node's data type and value rank first,
            // so it is sent through the type lookup path.
            if (writeArguments.AttributeId == UAAttributeId.Value && writeArguments.ValueType == null)
            {
                // attribute value, but without actual type information specification, we need to determine it by reading first
                resolveWriteList.Add(pair);
            }
            else
            {
                internalWriteList.Add(pair);
            }
        }

        // process "resolve" list (i.e. get extra type information and move the items to the "normal" list)
        this.ResolveWriteList(resolveWriteList, internalWriteList, writeResultArray);

        this.WriteListInternal(internalWriteList, writeResultArray);
    }
    // ------------------------------------------------------------------------
    private void ResolveWriteList(
        [NotNull] List<KeyValuePair<int, UAWriteArguments>> resolveWriteList, [NotNull] ICollection<KeyValuePair<int, UAWriteArguments>> internalWriteList,
        [ElementsCanBeNull, NotNull] UAWriteResult[] writeResultArray)
    {
        // note that we are using UANodeDescriptor here, and not UANodeArguments
        // since the data type detection is only dependent on the node ID and
        // otherwise independent of the endpoint/session
        var nodeDescriptorArgumentsEnumerable = resolveWriteList
            .Select(pair =>
            {
                var writeArguments = pair.Value;
                return new ValueArguments<UANodeDescriptor>(pair, writeArguments.NodeDescriptor);
            });

        foreach (var typeInformationResult in this.ObtainTypeInformation(nodeDescriptorArgumentsEnumerable))
        {
            // extract operation arguments and type information
            var pair = (KeyValuePair<int, UAWriteArguments>)typeInformationResult.State!;
            var index = pair.Key;
            var writeArguments = pair.Value;
            var exception = typeInformationResult.Exception;
            if (exception != null)
            {
                // return exception
                writeResultArray[index] = new UAWriteResult(writeArguments.State, exception);
            }
            else
            {
                var typeInformation = typeInformationResult.Value;
                // The value being written is passed along, presumably so the value type can depend
                // on it when the value rank alone does not decide it.
                var attributeType = UAType.GetValueType(typeInformation.ElementType, typeInformation.ValueRank, writeArguments.AttributeData.Value);

                // otherwise put into "normal" list, with the type information returned
                var normalWriteArguments = new UAWriteArguments(writeArguments)
                {
                    DataTypeId = typeInformation.DataTypeId, ValueRank = typeInformation.ValueRank, ValueType = attributeType
                };
                internalWriteList.Add(new KeyValuePair<int, UAWriteArguments>(index, normalWriteArguments));
            }
        }
    }
    // ------------------------------------------------------------------------
    private void WriteListInternal(
        [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
        [ElementsCanBeNull, NotNull] UAWriteResult[] writeResultArray)
    {
        // Split writelist into "normal" and "dead" (=erroneous) lists:
        // Put items whose value type cannot be converted to the "dead" list (from which actual results are obtained much simpler way); others go to the "normal" list
        var normalWriteList = new List<KeyValuePair<int, UAWriteArguments>>();
        var normalWriteEntryList = new List<UAWriteEntry>();
        foreach (var pair in writeList)
        {
            var writeArguments = pair.Value;
            var convertException = ConvertAttributeData(writeArguments.AttributeData, writeArguments.AttributeType,
                writeArguments.DataTypeId, writeArguments.IndexRangeList, out var convertedAttributeData);
            // A conversion failure is final for that item and it is never sent to the server.
            if (convertException != null)
            {
                // put into dead list
                writeResultArray[pair.Key] = new UAWriteResult(writeArguments.State, convertException);
            }
            else
            {
                var writeEntry = new UAWriteEntry(writeArguments.NodeDescriptor, writeArguments.AttributeId,
                    writeArguments.IndexRangeList, convertedAttributeData);

                normalWriteList.Add(pair);
                normalWriteEntryList.Add(writeEntry);
            }
        }

        // When nothing is left to send, no server request is made.
        if (normalWriteEntryList.Count == 0)
        {
            // nothing to do here
            return;
        }

        var writeEntryArray = normalWriteEntryList.ToArray();
        this.WriteAttributes(writeEntryArray, out var exceptionArray, out var writeOutcomeArray, out var warningsArray);

        // Merge all together
        var index = 0;
        // The result arrays from WriteAttributes line up with normalWriteList by position, while
        // pair.Key is the output slot.
        foreach (var pair in normalWriteList)
        {
            var writeArguments = pair.Value;
            var exception = exceptionArray[index];
            var writeOutcome = writeOutcomeArray[index];
            var writeResult = new UAWriteResult(writeArguments.State, exception)
            {
                Diagnostics = new ExceptionCollection(warningsArray[index]),
                Clamped = writeOutcome.Clamped,
                CompletesAsynchronously = writeOutcome.CompletesAsynchronously
            };
            writeResultArray[pair.Key] = writeResult;

            index++;
        }
    }
    // ------------------------------------------------------------------------
    #endregion
    // ------------------------------------------------------------------------
};
