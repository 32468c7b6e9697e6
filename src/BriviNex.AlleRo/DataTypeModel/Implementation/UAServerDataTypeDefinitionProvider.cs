/*
 * Resolves OPC UA data type node IDs, possibly on several endpoints, into data type info objects
 * for enumerations, simple types and structures. It fetches each type's description from a
 * per-endpoint schema and converts it. Control goes from the public list method through a cache
 * check, then a per-endpoint schema lookup, then conversion. During conversion, each base type or
 * structure field type that must be known is recorded as a deferred patch-up and resolved by a
 * recursive call back into the same cached lookup. Results are cached by node descriptor and
 * supertype-search flag, with whether base types were required when they were built. A nesting
 * counter caps the recursion at 100 levels, both dictionaries are guarded by locks, and each batch
 * of descriptions is converted in parallel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;
using BriviNex.EasyOpc.UA.DataTypeModel.Extensions;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.DataTypeSchema.Implementation;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Operations;
using UAModelNodeDescriptor = BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    // ----------------------------------------------------------------------
    /// <summary>
    /// OPC UA Server data type definition provider.
    /// </summary>
    // ----------------------------------------------------------------------
    [SurfacesPublicly(typeof(_UADataTypeDefinitionProvider))]
    [SurfacesPublicly(typeof(IUADataTypeDefinitionProvider))]
    internal sealed class UAServerDataTypeDefinitionProvider : IUADataTypeDefinitionProvider,
        _UADataTypeDefinitionProvider
    {
        #region Private fields

        /// <summary>
        /// Used only to construct the per-endpoint schema objects in ObtainDataTypeInfosOnEndpoint.
        /// </summary>
        [NotNull]
        private readonly UAOperationFactory _operationFactory;

        /// <summary>
        /// Result cache keyed by (data type ID, searchSupertypes). The bool in the value records
        /// the requireBaseDataTypes flag the result was built with, so a result built without base
        /// types is not reused by a caller that needs them. Failures are stored as well as
        /// successes. It is only touched while its lock is held in
        /// InternalGetDataTypeInfosFromDataTypeIds; the writes in RetrieveDataTypeInfos happen
        /// inside that lock, through the same call chain.
        /// </summary>
        [NotNull]
        private readonly Dictionary<(UAModelNodeDescriptor, bool), (bool, ValueResult<UADataTypeInfo>)>
            _dataTypeInfoResultDictionary =
                new Dictionary<(UAModelNodeDescriptor, bool), (bool, ValueResult<UADataTypeInfo>)>();

        /// <summary>
        /// One schema per endpoint, created on first use and kept for the provider's lifetime,
        /// since nothing in this class removes entries.
        /// </summary>
        [NotNull] [ElementsNotNull]
        private readonly Dictionary<UAEndpointDescriptor, IUADataTypeSchema> _dataTypeSchemaDictionary =
            new Dictionary<UAEndpointDescriptor, IUADataTypeSchema>();

        #endregion

        #region Public properties

        /// <summary>
        /// When true (the default), a structure field with a null DataTypeId is treated as
        /// BaseDataType. When false, that structure's result becomes a failure.
        /// </summary>
        public bool Relaxed { get; set; } = true;

        #endregion

        #region Construction

        // ----------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="UAServerDataTypeDefinitionProvider"/> class.
        /// </summary>
        // ----------------------------------------------------------------------
        public UAServerDataTypeDefinitionProvider([NotNull] UAOperationFactory operationFactory)
        {
            _operationFactory = operationFactory;
        }

        #endregion

        // ----------------------------------------------------------------------
        public ValueResult<UADataTypeInfo>[] GetDataTypeInfosFromDataTypeIds([NotNull] [ItemNotNull]
            IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList, bool searchSupertypes, bool requireBaseDataTypes)
        {
            Always.RequiresAllNotNull(dataTypeIdList, nameof(dataTypeIdList));

            // The nesting counter starts at 0 here, so the first server retrieval runs at level 1.
            return GetDataTypeInfosFromDataTypeIds(dataTypeIdList, searchSupertypes, requireBaseDataTypes, 0);
        }

        #region Private methods

        // ----------------------------------------------------------------------
        [NotNull]
        [ItemNotNull]
        private ValueResult<UADataTypeInfo>[] GetDataTypeInfosFromDataTypeDescriptions(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] [ItemNotNull] IReadOnlyList<UADataTypeDescription> dataTypeDescriptionList,
            bool requireBaseDataTypes, int nestingLevel)
        {
            // Each slot is filled by index from the parallel loop below. It may later be
            // overwritten when a patch-up for that type fails.
            var resultsArray = new ValueResult<UADataTypeInfo>[dataTypeDescriptionList.Count];
            // Deferred lookups: each entry pairs the node to resolve with the callback that
            // applies its result. The order in which parallel iterations add entries varies, but
            // results are matched back to entries by position, so the order does not matter.
            var patchUpList =
                new List<(UANodeDescriptor Id, Action<ValueResult<UADataTypeInfo>> Action)>();

            // Iterations write to distinct array indices, so only the shared patch-up list needs
            // the lock.
            Parallel.ForEach(dataTypeDescriptionList, (dataTypeDescription, _, i) =>
            {
                DataTypeInfoFromDataTypeDescription(endpointDescriptor, dataTypeDescription, requireBaseDataTypes,
                    result =>
                    {
                        resultsArray[i] = result;
                    },
                    (id, action) =>
                    {
                        lock (patchUpList)
                        {
                            patchUpList.Add((id, action));
                        }
                    });
            }); // Parallel.ForEach

            // All deferred IDs of the batch are resolved in one call on this endpoint, with
            // supertype search on; a type that is not found becomes a failure. This runs on the
            // calling thread after the parallel loop, so it re-enters the cache lock already held
            // by the caller, which C# locks allow.
            var baseResults = GetRequiredDataTypeInfosFromDataTypeIds(
                patchUpList.Select(tuple => new UAModelNodeDescriptor(endpointDescriptor, tuple.Id)).ToList(),
                true, requireBaseDataTypes, nestingLevel);

            // Patch-ups run only after every description in the batch was converted. Each one
            // either overwrites the success set during conversion with its base type's failure, or
            // fills the resolved info into the already-created info object.
            for (var i = 0; i < patchUpList.Count; i++)
            {
                patchUpList[i].Action(baseResults[i]);
            }

            return resultsArray;
        } // GetDataTypeInfosFromDataTypeDescriptions

        // ----------------------------------------------------------------------
        [NotNull]
        [ItemNotNull]
        private ValueResult<UADataTypeInfo>[] GetDataTypeInfosFromDataTypeIds(
            [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
            bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
        {
            return
                dataTypeIdList.OptimizingSelect(list =>
                    InternalGetDataTypeInfosFromDataTypeIds(list, searchSupertypes, requireBaseDataTypes,
                        nestingLevel));
        } // GetDataTypeInfosFromDataTypeIds

        // ----------------------------------------------------------------------
        [NotNull]
        [ItemNotNull]
        private ValueResult<UADataTypeInfo>[] GetRequiredDataTypeInfosFromDataTypeIds(
            [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
            bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
        {
            // Like the cache-aware lookup, but for IDs that must exist. A successful result with a
            // null value, meaning no description was found, becomes a failure naming the ID;
            // failures and found infos pass through. Zip pairs each input ID with its result by
            // position.
            return
                dataTypeIdList
                    .Zip(InternalGetDataTypeInfosFromDataTypeIds(dataTypeIdList, searchSupertypes,
                        requireBaseDataTypes, nestingLevel), (descriptor, result) =>
                    {
                        return
                            result.Succeeded && result.Value == null
                                ? ValueResult.Failure<UADataTypeInfo>(new CustomException(
                                        $"A required data type info not found for data type ID \"{descriptor}\"."
                                    ).SetErrorId("BriviNex.{177195E9}"))
                                : result;
                    }).ToArray();
        } // GetRequiredDataTypeInfosFromDataTypeIds

        // ----------------------------------------------------------------------
        [NotNull]
        [ItemNotNull]
        private ValueResult<UADataTypeInfo>[] InternalGetDataTypeInfosFromDataTypeIds(
            [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
            bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
        {
            // The whole lookup holds this lock, including any recursive retrieval and cache writes
            // below it. Concurrent callers are therefore serialized, while nested calls from the
            // same thread re-enter it.
            lock (_dataTypeInfoResultDictionary)
            {
                // Cached IDs whose entry is usable (base types not required now, or the entry was
                // built with them required) are answered from the cache. Cached entries built
                // without base types that are now required are retrieved again, as are uncached
                // IDs. Example: an entry stored with flag false serves a call with
                // requireBaseDataTypes false, but is fetched anew for true; one stored with true
                // serves both.
                return
                    dataTypeIdList.IfThenElse(dataTypeId =>
                        _dataTypeInfoResultDictionary.ContainsKey((dataTypeId, searchSupertypes)), list =>
                            list.IfThenElse(
                                dataTypeId => !requireBaseDataTypes ||
                                              _dataTypeInfoResultDictionary[(dataTypeId, searchSupertypes)].Item1,
                                usableCachedIds => usableCachedIds.Select(dataTypeId => _dataTypeInfoResultDictionary[
                                    (dataTypeId, searchSupertypes)].Item2),
                                incompleteCachedIds => RecursiveRetrieveDataTypeInfos(incompleteCachedIds, searchSupertypes,
                                    requireBaseDataTypes, nestingLevel)),
                        list => RecursiveRetrieveDataTypeInfos(list, searchSupertypes, requireBaseDataTypes,
                            nestingLevel));
            }
        } // InternalGetDataTypeInfosFromDataTypeIds

        // ----------------------------------------------------------------------
        [NotNull] [ItemNotNull]
        private ValueResult<UADataTypeInfo>[] ObtainDataTypeInfos(
            [NotNull] [ItemNotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList,
            bool searchSupertypes, bool requireBaseDataTypes, int nestingLevel)
        {
            // The IDs are split by endpoint, and each endpoint's node descriptors are looked up
            // through that endpoint's schema.
            return
                dataTypeIdList
                    .SwitchCase(
                        dataTypeId => dataTypeId.EndpointDescriptor,
                        (endpoint, list) => ObtainDataTypeInfosOnEndpoint(endpoint,
                            list.Select(dataTypeId => dataTypeId.NodeDescriptor).ToList(),
                            searchSupertypes, requireBaseDataTypes, nestingLevel));
        } // ObtainDataTypeInfos

        // ----------------------------------------------------------------------
        [NotNull] [ItemNotNull]
        private ValueResult<UADataTypeInfo>[] ObtainDataTypeInfosOnEndpoint(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] [ItemNotNull] IReadOnlyList<UANodeDescriptor> dataTypeIdList, bool searchSupertypes,
            bool requireBaseDataTypes, int nestingLevel)
        {
            IUADataTypeSchema dataTypeSchema;
            // Gets or lazily creates the endpoint's schema; the lock guards only the dictionary,
            // not the lookup that follows.
            lock (_dataTypeSchemaDictionary)
            {
                if (!_dataTypeSchemaDictionary.TryGetValue(endpointDescriptor, out dataTypeSchema))
                {
                    dataTypeSchema =
                        new UAEndpointDataTypeSchema(_operationFactory, endpointDescriptor);
                    _dataTypeSchemaDictionary.AddNew(endpointDescriptor, dataTypeSchema);
                }
            } // lock

            // Failed lookups are passed on as failures of the info type. Successful lookups that
            // found no description become successful null results, which callers needing the type
            // turn into failures. Found descriptions are converted as one batch.
            return dataTypeSchema
                .FindDataTypeDescriptions(dataTypeIdList.Select(descriptor => descriptor.NodeId).ToList(),
                    searchSupertypes)
                // Pass failures through
                .IfThenElse(result => !result.Succeeded,
                    list => list.Select(ValueResult.FromFailed<UADataTypeInfo>),
                    // Got only successes
                    list => list.IfThenElse(result => result.Value == null,
                        // Descriptions not found - corresponding empty results
                        results => Enumerable.Repeat(ValueResult.Success<UADataTypeInfo>(null), results.Count),
                        // Descriptions found - continue with descriptions
                        results => GetDataTypeInfosFromDataTypeDescriptions(endpointDescriptor,
                            results.Select(result => result.Value).ToList(), requireBaseDataTypes, nestingLevel)));
        } // ObtainDataTypeInfosOnEndpoint

        // ----------------------------------------------------------------------
        [NotNull]
        [ItemNotNull]
        private ValueResult<UADataTypeInfo>[] RecursiveRetrieveDataTypeInfos(
            [ItemNotNull] [NotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList, bool searchSupertypes,
            bool requireBaseDataTypes, int nestingLevel)
        {
            // The level is incremented before the check. A top-level call (0) retrieves at 1, and
            // each nested batch of base or field types not served from the cache adds one level.
            // At 101, every ID of that batch gets a maximum-nesting-level failure instead of a
            // server lookup.
            nestingLevel++;
            return (nestingLevel <= 100)
                ? RetrieveDataTypeInfos(dataTypeIdList, searchSupertypes, requireBaseDataTypes, nestingLevel)
                : dataTypeIdList.Select(descriptor => ValueResult.Failure<UADataTypeInfo>(new UAEngineException(
                    UADataTypeModelErrorCodes.ServerDefinitionProviderMaximumNestingLevelExceeded,
                    $"OPC UA server data type definition provider has exceeded the maximum allowed nesting level ({100}) for data type \""
                    + descriptor + "\"."))).ToArray();
        } // RecursiveRetrieveDataTypeInfos

        // ----------------------------------------------------------------------
        [NotNull]
        [ItemNotNull]
        private ValueResult<UADataTypeInfo>[] RetrieveDataTypeInfos(
            [ItemNotNull] [NotNull] IReadOnlyList<UAModelNodeDescriptor> dataTypeIdList, bool searchSupertypes,
            bool requireBaseDataTypes, int nestingLevel)
        {
            var dataTypeInfoResultArray = ObtainDataTypeInfos(dataTypeIdList, searchSupertypes, requireBaseDataTypes,
                nestingLevel);

            // Every result, success or failure, is cached under its requested ID with this call's
            // requireBaseDataTypes flag. The cache holds a new ValueResult built from it with
            // State set to null, while the caller receives the array as obtained.
            foreach (var tuple in dataTypeIdList.Zip(dataTypeInfoResultArray, Tuple.Create))
            {
                // Note; if there are multiple simultaneous lookups for the same data type ID, they will all carry the same result.
                // This is not a concern though, as the cache is keyed with the requireBaseDataTypes boolean as well, which assures
                // that meaning of the result is always valid.
                _dataTypeInfoResultDictionary[(tuple.Item1, searchSupertypes)] =
                    (requireBaseDataTypes, new ValueResult<UADataTypeInfo>(tuple.Item2) { State = null });
            }

            return dataTypeInfoResultArray;
        } // RetrieveDataTypeInfos

        // ----------------------------------------------------------------------
        private void DataTypeInfoFromDataTypeDescription([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UADataTypeDescription dataTypeDescription, bool requireBaseTypes,
            [NotNull] Action<ValueResult<UADataTypeInfo>> setResultAction,
            [NotNull] Action<UANodeDescriptor, Action<ValueResult<UADataTypeInfo>>> addPatchUpAction)
        {
            // Registers a deferred lookup of a base or field type. When it resolves, a failure
            // replaces the whole result of the type being converted, and a missing type becomes a
            // not-in-the-model failure. Otherwise the action stores the found info.
            void ApplyFollowingBaseInfo(UANodeDescriptor descriptor, Action<UADataTypeInfo> action)
            {
                addPatchUpAction(descriptor, result =>
                {
                    if (!result.Succeeded)
                    {
                        setResultAction(result);
                        return;
                    }

                    var baseDataTypeInfo = result.Value;
                    if (baseDataTypeInfo == null)
                    {
                        setResultAction(ValueResult.Failure<UADataTypeInfo>(new UAEngineException(
                            UADataTypeModelErrorCodes.ServerDefinitionProviderDataTypeNotInTheModel,
                            $"Data type ID \"{descriptor}\" does not participate in data type definition model.")));
                        return;
                    }

                    action(baseDataTypeInfo);
                });
            } // ApplyFollowingBaseInfo

            // Enumerations are built completely here, with no patch-ups. Simple types and
            // structures may register patch-ups, and any other description class yields a failure
            // and null.
            var dataTypeInfo = dataTypeDescription switch
            {
                UAEnumDescription enumDescription => new UAEnumTypeInfo(
                    new UAModelNodeDescriptor(endpointDescriptor, dataTypeDescription.DataTypeId),
                    enumDescription.Name,
                    enumDescription.EnumDefinition.Fields
                        .Select(field => new UAEnumFieldInfo
                        {
                            Description = field.Description,
                            DisplayName = field.DisplayName,
                            Name = field.Name,
                            Value = field.Value
                        }).ToArray(),
                    enumDescription.BuiltInType),

                UASimpleTypeDescription description => HandleSimpleTypeDescription(description),

                UAStructureDescription structureDescription => HandleStructureDescription(structureDescription),

                _ => HandleNone(),
            };

            // A null info means a failure result has already been set, and no success may
            // overwrite it.
            if (dataTypeInfo == null)
                return;

            // This success can still be replaced by a failure from a patch-up, because patch-ups
            // run after the whole batch is converted.
            setResultAction(ValueResult.Success(dataTypeInfo));

            // -----------------------------------------
            UADataTypeInfo HandleNone()
            {
                // Sets the failure itself and returns null, so the caller skips setting a success.
                setResultAction(ValueResult.Failure<UADataTypeInfo>(new UAEngineException(
                    UADataTypeModelErrorCodes.ServerDefinitionProviderDataTypeDescriptionClassUnknown,
                    $"Unknown data type description class \"{dataTypeDescription.GetType()}\" for data type ID \"{new UAModelNodeDescriptor(endpointDescriptor, dataTypeDescription.DataTypeId)}\".")));
                return null;
            }

            UADataTypeInfo HandleSimpleTypeDescription(UASimpleTypeDescription description)
            {
                // The base info starts as null and is filled by a patch-up only when base types
                // are required. Otherwise the info carries only the base type's ID.
                var simpleTypeInfo = new UASimpleTypeInfo(
                    new UAModelNodeDescriptor(endpointDescriptor, description.DataTypeId),
                    description.Name,
                    new UAModelNodeDescriptor(endpointDescriptor, description.BaseDataTypeId), null,
                    description.BuiltInType);

                if (requireBaseTypes)
                {
                    ApplyFollowingBaseInfo(description.BaseDataTypeId, info =>
                    {
                        simpleTypeInfo.BaseDataTypeInfo = info;
                    });
                } // if

                return simpleTypeInfo;
            }

            UADataTypeInfo HandleStructureDescription(UAStructureDescription description)
            {
                // Each field's type is resolved through a patch-up whether or not base types are
                // required.
                var fieldCount = description.StructureDefinition.Fields.Count;
                var fieldInfoArray = new UAStructureFieldInfo[fieldCount];
                for (var i = 0; i < fieldCount; i++)
                {
                    var field = description.StructureDefinition.Fields[i];
                    var baseDataTypeId = field.DataTypeId;
                    if (baseDataTypeId.IsNull)
                    {
                        // Relaxed substitutes the generic BaseDataType for a missing field type;
                        // otherwise the whole structure fails.
                        if (Relaxed)
                        {
                            baseDataTypeId = UADataTypeIds.BaseDataType;
                        }
                        else
                        {
                            setResultAction(ValueResult.Failure<UADataTypeInfo>(new UAEngineException(
                                UADataTypeModelErrorCodes.ServerDefinitionProviderStructureFieldDataTypeIdNull,
                                $"Null StructureField.DataTypeId for field #{i} \"{field.Name}\" of StructureDefinition for data type ID \"{new UAModelNodeDescriptor(endpointDescriptor, dataTypeDescription.DataTypeId)}\".")));
                            // Returning null makes the caller skip the success, so this failure
                            // stays the result unless a later patch-up replaces it.
                            return null;
                        }
                    }

                    // UADataTypeInfo.Void is a placeholder until the field's patch-up assigns the
                    // resolved type.
                    var fieldInfo = new UAStructureFieldInfo(field.Name, field.Description, UADataTypeInfo.Void,
                        field.ValueRank, field.ArrayDimensions, field.MaximumStringLength, field.IsOptional);

                    ApplyFollowingBaseInfo(baseDataTypeId, info =>
                    {
                        fieldInfo.DataTypeInfo = info;
                    });

                    fieldInfoArray[i] = fieldInfo;
                }

                // As with simple types, the base info is null here and is filled by a patch-up
                // only when base types are required.
                var structureTypeInfo =
                    new UAStructureTypeInfo(
                        new UAModelNodeDescriptor(endpointDescriptor, description.DataTypeId),
                        description.Name,
                        new UAModelNodeDescriptor(endpointDescriptor, description.StructureDefinition.BaseDataTypeId),
                        null,
                        description.StructureDefinition.StructureType,
                        fieldInfoArray);

                if (requireBaseTypes)
                {
                    ApplyFollowingBaseInfo(description.StructureDefinition.BaseDataTypeId, info =>
                    {
                        structureTypeInfo.BaseDataTypeInfo = info;
                    });
                } // if

                return structureTypeInfo;
            }
        } // DataTypeInfoFromDataTypeDescription

        #endregion

        #region _UADataTypeDefinitionProvider implementation

        /// <summary>
        /// Hidden from debugger views; it just returns ToString().
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADataTypeDefinitionProvider.DisplayString => ToString();

        /// <summary>
        /// Non-generic entry point: the object argument is cast to UAModelNodeDescriptor, so an
        /// argument of any other type throws InvalidCastException.
        /// </summary>
        ValueResult _UADataTypeDefinitionProvider.GetDataTypeInfoFromDataTypeId(object dataTypeId,
            bool searchSupertypes, bool requireBaseDataTypes)
        {
            Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));
            return
                this.GetDataTypeInfoFromDataTypeId((UAModelNodeDescriptor) dataTypeId, searchSupertypes,
                    requireBaseDataTypes);
        }

        /// <summary>
        /// Expects an object[] whose elements are UAModelNodeDescriptor, and returns the typed
        /// results as an object array.
        /// </summary>
        object[] _UADataTypeDefinitionProvider.GetDataTypeInfosFromDataTypeIds(object dataTypeIdList,
            bool searchSupertypes, bool requireBaseDataTypes)
        {
            Always.RequiresNotNull(dataTypeIdList, nameof(dataTypeIdList));
            return GetDataTypeInfosFromDataTypeIds(((object[]) dataTypeIdList).Cast<UAModelNodeDescriptor>().ToList(),
                    searchSupertypes, requireBaseDataTypes).Cast<object>()
                .ToArray();
        }

        /// <summary>
        /// Forwards to the runtime type, so the interface member reports the actual class.
        /// </summary>
        Type _UADataTypeDefinitionProvider.GetType() => GetType();

        #endregion
    } // UAServerDataTypeDefinitionProvider
} // BriviNex.EasyOpc.UA.DataTypeModel.Implementation.UAServerDataTypeDefinitionProvider
