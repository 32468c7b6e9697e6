/*
 * Resolves OPC UA data type identifiers into enum, simple or structure type infos. It asks a
 * per-endpoint data type schema for type descriptions and converts them, caching each result. A
 * request goes from the public entry to the cache check and then to a depth-limited retrieval that
 * groups ids by endpoint. The descriptions found there are converted in parallel. Types they refer
 * to, such as field and base types, are queued as patch-ups, resolved by one recursive batched
 * lookup, and then written into the info objects already built. The result cache and the schema
 * dictionary each have their own lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;
using BriviNex.EasyOpc.UA.DataTypeModel.Extensions;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.DataTypeSchema.Implementation;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Operations;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// Provides definitions of OPC UA data types, using an OPC UA server.
/// </summary>
[SurfacesPublicly(typeof(_UADataTypeDefinitionProvider))]
[SurfacesPublicly(typeof(IUADataTypeDefinitionProvider))]
internal sealed class UAServerDataTypeDefinitionProvider: IUADataTypeDefinitionProvider,
                                                          _UADataTypeDefinitionProvider
{
    #region Private fields

    /// <summary>
    ///     The operation factory to use.
    /// </summary>
    [NotNull]
    private readonly UAOperationFactory _operationFactory;

    /// <summary>
    ///     If true, a relaxed error-tolerant behavior should be used.
    /// </summary>
    public bool Relaxed { get; set; } = true;

    /// <summary>
    ///     The dictionary containing already retrieved results.
    /// </summary>
    [NotNull]
    private readonly Dictionary<(UAModelNodeDescriptor dataTypeId, bool searchSupertypes), (bool requireBaseDataTypes,  ValueResult<UADataTypeInfo> result)>
        _dataTypeInfoResultDictionary
            = new Dictionary<(UAModelNodeDescriptor dataTypeId, bool searchSupertypes), (bool requireBaseDataTypes,  ValueResult<UADataTypeInfo> result)>();

    /// <summary>
    /// Data type schemas, for each endpoint descriptor.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<UAEndpointDescriptor, IUADataTypeSchema>
        // ReSharper disable once InconsistentlySynchronizedField
        _dataTypeSchemaDictionary = new Dictionary<UAEndpointDescriptor, IUADataTypeSchema>();

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the object.
    /// </summary>
    /// <param name="operationFactory">The operation factory to use.</param>
    public UAServerDataTypeDefinitionProvider([NotNull] UAOperationFactory operationFactory)
    {
        // The factory is kept only to build one data type schema per endpoint, when that endpoint
        // is first queried.
        _operationFactory = operationFactory;
    }
#endregion

    #region IUADataTypeDefinitionProvider Members

    /// <summary>
    /// Obtains information about data types from their identifiers.
    /// </summary>
    /// <param name="dataTypeIdList">A list of data type identifiers.</param>
    /// <param name="searchSupertypes">If true, search for the closest supertypes in case a data type definition
    ///     corresponding to the data type identifier is not found.</param>
    /// <param name="requireBaseDataTypes">If true, properties of built-in data types are required in the returned
    ///     <see cref="UADataTypeInfo"/>. If false, they are allowed to contain null.</param>
    public ValueResult<UADataTypeInfo>[] GetDataTypeInfosFromDataTypeIds(
        IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
        bool searchSupertypes, bool requireBaseDataTypes)
    {
        Always.RequiresAllNotNull(dataTypeIdList);
        // Top-level requests start at nesting level 0, and each recursive retrieval adds one, so
        // types referenced from this request are resolved at level 1 and deeper.
        return GetDataTypeInfosFromDataTypeIds(dataTypeIdList, searchSupertypes, requireBaseDataTypes, 0);
    }
#endregion

    #region _UADataTypeDefinitionProvider Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UADataTypeDefinitionProvider.DisplayString => ToString();

    /// <summary>
    /// The single-id form takes an object that must be a UAModelNodeDescriptor, or the cast throws
    /// InvalidCastException. The extension method it calls receives this instance and the typed
    /// descriptor.
    /// </summary>
    ValueResult _UADataTypeDefinitionProvider.GetDataTypeInfoFromDataTypeId(object dataTypeId,
        bool searchSupertypes, bool requireBaseDataTypes)
    {
        Always.RequiresNotNull(dataTypeId);
        return IUADataTypeDefinitionProviderExtension.GetDataTypeInfoFromDataTypeId(this,
            (UAModelNodeDescriptor) dataTypeId, searchSupertypes, requireBaseDataTypes);
    }

    object[] _UADataTypeDefinitionProvider.GetDataTypeInfosFromDataTypeIds(object dataTypeIdList,
        bool searchSupertypes, bool requireBaseDataTypes)
    {
        Always.RequiresNotNull(dataTypeIdList);

        // The argument must be an object[] whose elements are all UAModelNodeDescriptor, because
        // Cast throws on any other element type.
        var valueResults = GetDataTypeInfosFromDataTypeIds(((object[]) dataTypeIdList).Cast<UAModelNodeDescriptor>().ToList(),
            searchSupertypes, requireBaseDataTypes);

        // Array covariance lets the typed result array be returned as object[], which the compiler
        // allows only because ValueResult<T> is a reference type.
        object[] information = valueResults;
        return information;
    }

    /// <summary>
    /// This explicit implementation returns the runtime type of this instance.
    /// </summary>
    Type _UADataTypeDefinitionProvider.GetType()
    {
        return GetType();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Converts one schema description into a type info and reports it through setResultAction.
    /// References to other data types are not resolved here. Each one goes to addPatchUpAction with
    /// a callback that later fills the referenced info into the object already reported, or
    /// replaces the reported result with a failure. This lets the method run on many descriptions
    /// at once without touching the cache.
    /// </summary>
    private void DataTypeInfoFromDataTypeDescription(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UADataTypeDescription dataTypeDescription,
        bool requireBaseTypes,
        [NotNull] Action<ValueResult<UADataTypeInfo>> setResultAction,
        [NotNull] Action<UANodeDescriptor, Action<ValueResult<UADataTypeInfo>>> addPatchUpAction)
    {
        UADataTypeInfo information;

        // Every referenced id below is paired with this same endpoint, so referenced types are
        // looked up on the server that described this type.
        var dataTypeModelNodeDescriptor = new UAModelNodeDescriptor(endpointDescriptor, dataTypeDescription.DataTypeId);
        switch (dataTypeDescription)
        {
            case UAEnumDescription enumDescription:
                information = new UAEnumTypeInfo(dataTypeModelNodeDescriptor, enumDescription.Name,
                    enumDescription.EnumDefinition.Fields.Select(@field => new UAEnumFieldInfo
                    {
                        Description = field.Description,
                        DisplayName = field.DisplayName,
                        Name = field.Name,
                        Value = field.Value
                    }).ToArray(), enumDescription.BuiltInType);
                break;
            case UASimpleTypeDescription simpleTypeDescription:
                // The base type info starts as null and is filled in only when base types are
                // required. Otherwise only the base type descriptor is set.
                var simpleTypeInfo = new UASimpleTypeInfo(dataTypeModelNodeDescriptor, simpleTypeDescription.Name,
                    new UAModelNodeDescriptor(endpointDescriptor, simpleTypeDescription.BaseDataTypeId), null,
                    simpleTypeDescription.BuiltInType);
                if (requireBaseTypes)
                {
                    AddPatchUp(simpleTypeDescription.BaseDataTypeId, info => simpleTypeInfo.BaseDataTypeInfo = info);
                }
                information = simpleTypeInfo;
                break;
            case UAStructureDescription structureDescription:
                int fieldCount = structureDescription.StructureDefinition.Fields.Count;
                var structureFieldInfos = new UAStructureFieldInfo[fieldCount];
                for (int i = 0; i < fieldCount; i++)
                {
                    var structureField = structureDescription.StructureDefinition.Fields[i];
                    var structureFieldDataTypeId = structureField.DataTypeId;
                    // Hack to work with some mangled servers
                    if (structureFieldDataTypeId.IsNull)
                    {
                        // Relaxed defaults to true, so by default a missing field type becomes
                        // BaseDataType instead of failing the whole structure.
                        if (Relaxed)
                        {
                            structureFieldDataTypeId = UADataTypeIds.BaseDataType;
                        }
                        else
                        {
                            // In strict mode a null field type fails the entire structure. The
                            // return skips the structure info and the patch-ups for the remaining
                            // fields.
                            setResultAction(ValueResult.Failure<UADataTypeInfo>(new UAEngineException(UAEngineError.NullStructureFieldDataTypeId,
                                $"Null StructureField.DataTypeId for field #{i} \"{structureField.Name}\" of StructureDefinition for data type ID \"{dataTypeModelNodeDescriptor}\".")));
                            return;
                        }
                    }
                    // Void is a placeholder, which the field patch-up below replaces once the
                    // field's data type is resolved.
                    var structureFieldInfo = new UAStructureFieldInfo(structureField.Name, structureField.Description,
                        UADataTypeInfo.Void, structureField.ValueRank, structureField.ArrayDimensions,
                        structureField.MaximumStringLength, structureField.IsOptional);
                    structureFieldInfos[i] = structureFieldInfo;
                    // Field types are patched up whatever requireBaseTypes says; only the base
                    // type link depends on that flag.
                    AddPatchUp(structureFieldDataTypeId, info => structureFieldInfo.DataTypeInfo = info);
                }
                var structureTypeInfo = new UAStructureTypeInfo(dataTypeModelNodeDescriptor, structureDescription.Name,
                    new UAModelNodeDescriptor(endpointDescriptor, structureDescription.StructureDefinition.BaseDataTypeId), null,
                    structureDescription.StructureDefinition.StructureType, structureFieldInfos);
                if (requireBaseTypes)
                {
                    AddPatchUp(structureDescription.StructureDefinition.BaseDataTypeId, info => structureTypeInfo.BaseDataTypeInfo = info);
                }
                information = structureTypeInfo;
                break;
            default:
                setResultAction(ValueResult.Failure<UADataTypeInfo>(new UAEngineException(UAEngineError.UnknownSdkDataTypeClass,
                    $"Unknown data type description class \"{dataTypeDescription.GetType()}\" for data type ID \"{dataTypeModelNodeDescriptor}\".")));
                return;
        }
        // Success is reported before any patch-up runs. The patch-ups later change this same
        // object in place, or overwrite this result with a failure.
        setResultAction(ValueResult.Success(information));

        // Wraps a typed setter. A failed lookup of the referenced type becomes this type's result,
        // and a successful lookup without an info becomes a DataTypeNotInDefinitionModel failure.
        // Only a real info reaches the setter.
        void AddPatchUp(UANodeDescriptor descriptor, Action<UADataTypeInfo> action)
        {
            addPatchUpAction(descriptor, result =>
            {
                if (result.Succeeded)
                {
                    UADataTypeInfo dataTypeInfo = result.Value;
                    if (dataTypeInfo is null)
                    {
                        setResultAction(ValueResult.Failure<UADataTypeInfo>(new UAEngineException(UAEngineError.DataTypeNotInDefinitionModel,
                            $"Data type ID \"{descriptor}\" does not participate in data type definition model.")));
                        return;
                    }
                    action(dataTypeInfo);
                    return;
                }
                // The referenced type's failure is passed on unchanged as this type's own result.
                setResultAction(result);
            });
        }
    }

    /// <summary>
    /// Converts a batch of descriptions from one endpoint in three passes. The first converts all
    /// descriptions in parallel and collects patch-ups. The second resolves all referenced ids in
    /// one recursive lookup. The third hands each resolved result to its callback. For example, a
    /// structure with fields of types A and B queues two patch-ups, then one lookup of [A, B] sets
    /// each field's DataTypeInfo.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<UADataTypeInfo>[] GetDataTypeInfosFromDataTypeDescriptions(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] [ItemNotNull] IReadOnlyList<UADataTypeDescription> dataTypeDescriptionList,
        bool requireBaseDataTypes, int nestingLevel)
    {
        var resultArray = new ValueResult<UADataTypeInfo>[dataTypeDescriptionList.Count];

        var patchUpList = new List<(UANodeDescriptor id, Action<ValueResult<UADataTypeInfo>> action)>();
        // The loop index i gives each description its own slot in resultArray, so results keep
        // input order even though conversion runs concurrently.
        Parallel.ForEach(dataTypeDescriptionList, (dataTypeDescription, _, i) =>
        {
            DataTypeInfoFromDataTypeDescription(endpointDescriptor,
                dataTypeDescription, requireBaseDataTypes,
                result => resultArray[i] = result,
                (id, action) =>
                {
                    // List<T> is not thread-safe, so additions from the parallel workers are
                    // serialized. Their order varies from run to run, but each id stays paired
                    // with its callback in one tuple.
                    lock (patchUpList) patchUpList.Add((id, action));
                });
        });

        // Referenced types are looked up with supertype search on and through the required
        // variant, so a referenced type that is not found becomes a failure, not a null success.
        var patchUpResults = GetRequiredDataTypeInfosFromDataTypeIds(
            patchUpList.Select(tuple => new UAModelNodeDescriptor(endpointDescriptor, tuple.id)).ToList(), true,
            requireBaseDataTypes, nestingLevel);

        for (int i = 0; i < patchUpList.Count; i++)
        {
            // patchUpResults lines up by index with patchUpList, so entry i resolves exactly the
            // id queued in tuple i.
            patchUpList[i].action(patchUpResults[i]);
        }

        return resultArray;
    }

    /// <summary>
    /// This list entry point carries the nesting level, and OptimizingSelect hands the list to the
    /// cached internal lookup.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<UADataTypeInfo>[] GetDataTypeInfosFromDataTypeIds(
        [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
        bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
    {
        return dataTypeIdList.OptimizingSelect(
            list => InternalGetDataTypeInfosFromDataTypeIds(list, searchSupertypes, requireBaseDataTypes, nestingLevel));
    }

    /// <summary>
    /// Works like the internal lookup, except that a successful result with a null value, meaning
    /// no definition was found, becomes a failure naming the descriptor. It is used for ids that
    /// must resolve, such as field and base types.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<UADataTypeInfo>[] GetRequiredDataTypeInfosFromDataTypeIds(
        [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
        bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
    {
        return dataTypeIdList.Zip(InternalGetDataTypeInfosFromDataTypeIds(dataTypeIdList, searchSupertypes,
                requireBaseDataTypes, nestingLevel),
            (descriptor, result) => result is { Succeeded: true, Value: null }
                ? ValueResult.Failure<UADataTypeInfo>(new CustomException(
                        $"A required data type info not found for data type ID \"{descriptor}\".")
                    .SetErrorId("BriviNex.{177195E9}"))
                : result)
            .ToArray();
    }

    /// <summary>
    /// Serves ids from the cache under the key (id, searchSupertypes), but only if the request does
    /// not require base types or the entry was built with them. All other ids are retrieved again.
    /// For example, an entry stored with requireBaseDataTypes false serves later false requests. A
    /// true request retrieves the id again and overwrites it with a true entry, which then serves
    /// both.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<UADataTypeInfo>[] InternalGetDataTypeInfosFromDataTypeIds(
        [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
        bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
    {
        // The lock is held for the whole retrieval, including nested lookups, which run on this
        // thread after the parallel conversion ends. Monitor locks are reentrant, so those nested
        // calls take it again. RetrieveDataTypeInfos writes the cache under this lock.
        lock (_dataTypeInfoResultDictionary)
        {
            return
                dataTypeIdList.IfThenElse(
                    dataTypeId => _dataTypeInfoResultDictionary.ContainsKey((dataTypeId, searchSupertypes)),
                    list =>
                        list.IfThenElse(
                            dataTypeId => !requireBaseDataTypes || _dataTypeInfoResultDictionary[(dataTypeId, searchSupertypes)].requireBaseDataTypes,
                            list2 => list2.Select(dataTypeId => _dataTypeInfoResultDictionary[(dataTypeId, searchSupertypes)].result),
                            list2 => RecursiveRetrieveDataTypeInfos(list2, searchSupertypes, requireBaseDataTypes, nestingLevel)),
                    list => RecursiveRetrieveDataTypeInfos(list, searchSupertypes, requireBaseDataTypes, nestingLevel));
        }
    }

    [ItemNotNull]
    [NotNull]
    private ValueResult<UADataTypeInfo>[] ObtainDataTypeInfos(
        [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
        bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
    {
        // Groups ids by endpoint and sends each group, reduced to node descriptors, to that
        // endpoint's lookup.
        return dataTypeIdList.SwitchCase(
            dataTypeId => dataTypeId.EndpointDescriptor,
            (endpoint, list) => ObtainDataTypeInfosOnEndpoint(endpoint,
                list.Select(dataTypeId => dataTypeId.NodeDescriptor).ToList(), searchSupertypes, requireBaseDataTypes, nestingLevel));
    }

    /// <summary>
    /// Gets or creates the endpoint's schema and asks it for descriptions of all ids. A failed
    /// lookup becomes a failed info, and a lookup that found nothing becomes a successful null. The
    /// found descriptions are converted as one batch, so their referenced types are resolved
    /// together.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<UADataTypeInfo>[] ObtainDataTypeInfosOnEndpoint(
        [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] [ItemNotNull] IReadOnlyList<UANodeDescriptor> dataTypeIdList,
        bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
    {
        IUADataTypeSchema dataTypeSchema;
        // The lock keeps concurrent callers from creating two schemas for one endpoint, and the
        // stored schema is reused for every later lookup there.
        lock (_dataTypeSchemaDictionary)
        {
            if (!_dataTypeSchemaDictionary.TryGetValue(endpointDescriptor, out dataTypeSchema))
            {
                dataTypeSchema = new UAEndpointDataTypeSchema(_operationFactory, endpointDescriptor);
                _dataTypeSchemaDictionary.AddNew(endpointDescriptor, dataTypeSchema);
            }
        }
        return dataTypeSchema.FindDataTypeDescriptions(
                dataTypeIdList.Select(descriptor => descriptor.NodeId).ToList(), searchSupertypes)
            .IfThenElse(
                result => !result.Succeeded,
                list => list.Select(ValueResult.FromFailed<UADataTypeInfo>),
                list =>
                {
                    var results = list;
                    return results.IfThenElse(
                        result => result.Value == null,
                        list2 => Enumerable.Repeat(
                            ValueResult.Success<UADataTypeInfo>(null),
                            list2.Count),
                        list2 => GetDataTypeInfosFromDataTypeDescriptions(endpointDescriptor,
                            list2.Select(result => result.Value).ToList(), requireBaseDataTypes, nestingLevel));
                });
    }

    /// <summary>
    /// Limits recursion depth. Each nested lookup of referenced types passes through here and
    /// raises the level by one. Past 100, every id in the list fails with
    /// DataTypeNestingLevelTooDeep and the server is not queried. For example, a top-level call is
    /// at level 1 here, its field types at level 2, and the 101st nested lookup fails.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private ValueResult<UADataTypeInfo>[] RecursiveRetrieveDataTypeInfos(
        [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
        bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
    {
        nestingLevel++;
        if (nestingLevel > 100)
        {
            return dataTypeIdList.Select(descriptor => ValueResult.Failure<UADataTypeInfo>(new UAEngineException(
                    UAEngineError.DataTypeNestingLevelTooDeep,
                    $"OPC UA server data type definition provider has exceeded the maximum allowed nesting level ({100}) for data type \"{descriptor}\".")))
                .ToArray();
        }

        return RetrieveDataTypeInfos(dataTypeIdList, searchSupertypes, requireBaseDataTypes, nestingLevel);
    }

    [ItemNotNull]
    [NotNull]
    private ValueResult<UADataTypeInfo>[] RetrieveDataTypeInfos(
        [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
        bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
    {
        var results = ObtainDataTypeInfos(dataTypeIdList, searchSupertypes, requireBaseDataTypes, nestingLevel);

        foreach (var tuple in dataTypeIdList.Zip(results, Tuple.Create))
        {
            // Each result is cached under (id, searchSupertypes) with the requireBaseDataTypes
            // flag it was built with. The write comes after the full nested retrieval, so
            // referenced types are cached before the types that use them. The cached entry is a
            // new ValueResult built from the returned one with State set to null, and the caller
            // receives the original.
            _dataTypeInfoResultDictionary[(tuple.Item1, searchSupertypes)] = (requireBaseDataTypes, new ValueResult<UADataTypeInfo>(tuple.Item2) { State = null });
        }

        return results;
    }
    #endregion
}
