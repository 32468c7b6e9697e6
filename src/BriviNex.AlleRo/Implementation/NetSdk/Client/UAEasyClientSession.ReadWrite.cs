using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

partial class UAEasyClientSession
{
    #region Core methods

    /// <summary>
    /// Begins to asynchronously read data from a multiple variables.
    /// </summary>
    /// <param name="readList">The "input" array with read arguments.</param>
    /// <param name="attributeDataResultArray">The resulting attribute values.</param>
    /// <param name="userCallback">The user callback to be called when the operation finishes.</param>
    /// <returns>The async result through which the results can be obtained.</returns>
    [NotNull]
    public IAsyncResult BeginReadList
    (
        [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
        [NotNull, ItemCanBeNull] UAAttributeDataResult[] attributeDataResultArray,
        [CanBeNull] AsyncCallback userCallback
    )
    {
        readList.RequiresAll(pair => pair.Value is not null, nameof(readList));

        return Parallelism.Maximum.Start(() => ReadList(readList, attributeDataResultArray), userCallback);
    }

    /// <summary>
    /// Executes multiple read operations (OPC-UA attribute reads) at a single call.
    /// </summary>
    /// <param name="readList">The "input" array with read arguments.</param>
    /// <param name="attributeDataResultArray">The resulting attribute values.</param>
    public void ReadList
    (
        [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
        [NotNull, ItemCanBeNull] UAAttributeDataResult[] attributeDataResultArray
    )
    {
        readList.RequiresAll(pair => pair.Value is not null, nameof(readList));

        // Reads that fail the type check get their result immediately and are removed from the
        // list before anything is sent to the server.
        if (EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
        {
            CheckDataTypes(readList, false, attributeDataResultArray, out var newReadList);
            readList = newReadList;
        }

        ReadListInternal(readList, attributeDataResultArray);
    }

    private void ReadListInternal
    (
        [NotNull] List<KeyValuePair<int, UAReadArguments>> readList,
        [NotNull, ItemCanBeNull] UAAttributeDataResult[] attributeDataResultArray
    )
    {
        // The arrays below are indexed by position in readList. The pair Key is used only when
        // storing the final result.
        readList.RequiresAll(pair => pair.Value is not null, nameof(readList));

        // Parameterize UAReadEntry array (on client side).
        var readEntryArray = new UAReadEntry[readList.Count];
        var maximumAgeArray = new double[readList.Count];
        // Each iteration writes only to its own index, so filling the arrays in parallel does not
        // cause conflicts.
        Parallel.For(0, readList.Count, i =>
        {
            UAReadArguments arguments = readList[i].Value;
            UAReadEntry readEntry = new UAReadEntry(arguments.NodeDescriptor, arguments.AttributeId, arguments.IndexRangeList, arguments.ReadParameters.EncodingName);
            readEntryArray[i] = readEntry;
            maximumAgeArray[i] = arguments.ReadParameters.MaximumAge;
        });

        // Make the read (on client side).
        SmartReadAttributes(readEntryArray, maximumAgeArray, out Exception[] exceptionArray, out UAAttributeData[] attributeDataArray, out List<Exception>[] warningsArray);

        // Process the results (on client side).
        Parallel.For(0, readList.Count, i =>
        {
            var pair = readList[i];
            var arguments = pair.Value;
            UAAttributeDataResult result = UAAttributeDataResult.Create(exceptionArray[i], attributeDataArray[i], arguments.State);
            var resultWarnings = warningsArray[i];
            result.Diagnostics = new ExceptionCollection(resultWarnings);
            // Keys must be distinct. Otherwise parallel iterations would write the same slot.
            attributeDataResultArray[pair.Key] = result;
        });
    }
    #endregion


    #region Write

    /// <summary>
    /// Begins to asynchronously write data to a multiple variables of the OPC-UA server.
    /// </summary>
    /// <param name="writeList">The "input" array with write arguments.</param>
    /// <param name="writeResultArray">The resulting results.</param>
    /// <param name="userCallback">The user callback to be called when the operation finishes.</param>
    /// <returns>The async result through which the results can be obtained.</returns>
    [NotNull]
    public IAsyncResult BeginWriteList
    (
        [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
        [NotNull, ItemCanBeNull] UAWriteResult[] writeResultArray,
        [CanBeNull] AsyncCallback userCallback
    )
    {
        return Parallelism.Maximum.Start(() => WriteList(writeList, writeResultArray), userCallback);
    }

    /// <summary>
    /// Executes multiple write operations at a single call.
    /// </summary>
    /// <param name="writeList">The "input" array with write arguments.</param>
    /// <param name="writeResultArray">The resulting results.</param>
    public void WriteList
    (
        [NotNull] List<KeyValuePair<int, UAWriteArguments>> writeList,
        [NotNull, ItemCanBeNull] UAWriteResult[] writeResultArray
    )
    {
        // EasyClientEngine must not be null here. Writes rejected by the type check get their
        // result now and are left out of the rest of the operation.
        if (EasyClientEngine.SharedParameters.EngineParameters.RestrictToSupportedTypes)
        {
            CheckDataTypes(writeList, true, writeResultArray, out var newWriteList);
            writeList = newWriteList;
        }

        // The input list needs to be split
        var resolveWriteList = new List<(int Index, UAWriteArguments WriteArguments)>();
        var internalWriteList = new List<(int Index, UAWriteArguments WriteArguments, UATypeInformation TypeInformation)>();
        foreach (var pair in writeList)
        {
            var writeArguments = pair.Value;
            // Only Value writes with no ValueType set need a type lookup on the server. All other
            // writes go straight through, with no type information.
            if ((writeArguments.AttributeId == UAAttributeId.Value) && (writeArguments.ValueType is null))
            {
                // If we are writing to a Nodes "Value" attribute, we may need to resolve the nodes ValueType first.
                resolveWriteList.Add((pair.Key, pair.Value));
            }
            else
            {
                internalWriteList.Add((pair.Key, pair.Value, null));
            }
        }

        ResolveWriteList(resolveWriteList, internalWriteList, writeResultArray);

        // The rest of the operation operates on the 'internalWriteList'
        WriteListInternal(internalWriteList, writeResultArray);
    }

    /// <summary>
    /// The base invalidation runs first. Then both caches are cleared, each under its own lock, so
    /// later lookups read the server again.
    /// </summary>
    protected override void InvalidateModel()
    {
        base.InvalidateModel();
        lock (_dataTypeResultDictionary)
        {
            _dataTypeResultDictionary.Clear();
        }
        lock (_typeInformationDictionary)
        {
            _typeInformationDictionary.Clear();
        }
    }

    private void ResolveWriteList
    (
        [NotNull] List<(int Index, UAWriteArguments WriteArguments)> resolveWriteList,
        [NotNull] ICollection<(int Index, UAWriteArguments WriteArguments, UATypeInformation TypeInformation)> internalWriteList,
        [NotNull, ItemCanBeNull] UAWriteResult[] writeResultArray
    )
    {
        // Obtain the node types (DataType and ValueRank attributes)
        var arguments = resolveWriteList
            .Select(tuple =>
            {
                var generalArguments = tuple.WriteArguments;
                // The tuple is passed as state, so the result can be matched back to its write
                // index and arguments.
                return new ValueArguments<UANodeDescriptor>(tuple, generalArguments.NodeDescriptor);
            });
        var results = ObtainTypeInformation(arguments);
        foreach (var result in results)
        {
            // This cast relies on State coming back unchanged from ObtainTypeInformation.
            var state = (ValueTuple<int, UAWriteArguments>)result.State;
            var i = state.Item1;
            var generalArguments = state.Item2;
            var exception = result.Exception;
            if (exception is not null)
            {
                var writeResult = new UAWriteResult(generalArguments.State, exception);
                writeResultArray[i] = writeResult;
            }
            else
            {
                var typeInformation = result.Value;
                // The value type comes from the element type, the value rank and the value being
                // written.
                var valueType = UAType.GetValueType(typeInformation.ElementType, typeInformation.ValueRank, ((UADataValue)generalArguments.AttributeData).Value);
                // Update the write arguments with data type ID and value type
                var newGeneralArguments = new UAWriteArguments(generalArguments)
                {
                    DataTypeId = typeInformation.DataTypeId,
                    ValueRank = typeInformation.ValueRank,
                    ValueType = valueType,
                };
                // Resolved writes are appended after the direct ones. Their Index keeps them
                // mapped to the right result slot.
                internalWriteList.Add((i, newGeneralArguments, typeInformation));
            }
        }
    }

    private void WriteListInternal
    (
        [NotNull] List<(int Index, UAWriteArguments WriteArguments, UATypeInformation TypeInformation)> writeList,     // Always in non-null list form!
        [NotNull, ItemCanBeNull] UAWriteResult[] writeResultArray
    )
    {
        //
        // Convert the write arguments to WriteEntry's, and prepare keyList and writeEntryList for mapping
        // between semi-results and WriteEntry's.
        //

        var keyList = new List<(int Index, UAWriteArguments WriteArguments, UATypeInformation TypeInformation)>();
        var writeEntryList = new List<UAWriteEntry>();
        foreach (var pair in writeList)
        {
            var arguments = pair.WriteArguments;

            var attributeType = arguments.AttributeType;
            var attributeData = arguments.AttributeData;

            // Try to convert the attribute data to the attribute type.
            UAAttributeData convertedAttributeData;
            // A conversion failure gives that write an error result, and it is not sent to the
            // server.
            var exception = ConvertAttributeData(attributeData, attributeType, arguments.DataTypeId, arguments.IndexRangeList, out convertedAttributeData);
            if (exception is not null)
            {
                var originalType = ((UADataValue)attributeData).Value?.GetType();
                if (originalType is not null)
                {
                    // When the mismatch is between a scalar and an array, a detail is added to the
                    // exception to explain it.
                    if (attributeType.IsArray && !originalType.IsArray)
                    {
                        exception.AddDetail("Attempt to write scalar value into an OPC UA array.");
                    }
                    if ((!attributeType.IsArray) && originalType.IsArray)
                    {
                        exception.AddDetail("Attempt to write array value into an OPC UA scalar.");
                    }
                }

                UAWriteResult result = new UAWriteResult(arguments.State, exception);
                writeResultArray[pair.Index] = result;
            }
            else
            {
                // Otherwise add the write entry to the list, and also the original index to the keys list.
                UAWriteEntry writeEntry = new UAWriteEntry(arguments.NodeDescriptor, arguments.AttributeId, arguments.IndexRangeList,
                    convertedAttributeData, pair.TypeInformation);
                keyList.Add(pair);
                writeEntryList.Add(writeEntry);
            }
        }

        // If we have no write entries, we are done.
        if (writeEntryList.Count == 0)
        {
            return;
        }

        //
        // Make the write (on client side).
        //
        UAWriteEntry[] writeArray = writeEntryList.ToArray();

        // The outcome arrays are parallel to writeArray and keyList, not to the caller's indices.
        WriteAttributes(writeArray, out Exception[] exceptionArray, out UAWriteOutcome[] intermediateOutcomeArray, out List<Exception>[] intermediateWarningsArray);

        //
        // Process the results (on client side).
        //
        int i = 0;
        foreach (var pair in keyList)
        {
            var arguments = pair.WriteArguments;
            var exception = exceptionArray[i];
            var intermediateOutcome = intermediateOutcomeArray[i];
            var result = new UAWriteResult(arguments.State, exception)
            {
                Diagnostics = new ExceptionCollection(intermediateWarningsArray[i]),
                // Outcome
                Clamped = intermediateOutcome.Clamped,
                CompletesAsynchronously = intermediateOutcome.CompletesAsynchronously,
            };
            writeResultArray[pair.Index] = result;
            i++;
        }
    }
    #endregion
}
