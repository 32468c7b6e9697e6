/*
 * Resolves OPC UA data type node ids on one endpoint into data type descriptions and the built-in
 * types behind them. FindDataTypeDescriptions answers intrinsic ids at once. For each other id it
 * reads the browse name, the OptionSetValues property and the DataTypeDefinition attribute, then
 * builds an enum, structure or simple description from what it finds. When a built-in type is
 * needed, it walks the HasSubtype hierarchy upward by browsing, one recursion level per step,
 * until it meets an intrinsic simple type or a cached entry. Those built-in type results, failures
 * included, are kept in a locked per-instance dictionary that the constructor seeds.
 */
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.Operations;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel.Internal;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.Implementation;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A data type schema on the endpoint.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[global::BriviNex.BaseLib.Annotations.DesignableAttribute(false)]
[global::System.ComponentModel.DisplayNameAttribute("OPC UA Endpoint Data Type Schema")]
internal class UAEndpointDataTypeSchema : UADataTypeSchema
{
    /// <summary>
    /// Creates every browse and read operation this schema issues; the copy constructor gives each
    /// copy its own factory built from this one.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute]
    private readonly UAOperationFactory _operationFactory;

    /// <summary>
    /// Maps a data type id to its built-in type result. A null value means the type has no built-in
    /// type, which differs from an absent id that has not been looked up yet. Failed results are
    /// stored too, so a lookup that failed once is answered from here for the life of the instance.
    /// After construction, all reads and writes happen while FindBuiltInTypes holds a lock on this
    /// dictionary.
    /// </summary>
    [global::BriviNex.BaseLib.Annotations.ElementsCanBeNullAttribute]
    [global::JetBrains.Annotations.NotNullAttribute]
    private readonly global::System.Collections.Generic.Dictionary<UANodeId, ValueResult<UABuiltInType>> _builtInTypeResultDictionary = new();

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="operationFactory">
    /// Operation factory to use.
    /// </param>
    /// <param name="endpointDescriptor">
    /// Endpoint descriptor to associate with.
    /// </param>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    public UAEndpointDataTypeSchema([global::JetBrains.Annotations.NotNullAttribute] UAOperationFactory operationFactory,
        [global::JetBrains.Annotations.NotNullAttribute] UAEndpointDescriptor endpointDescriptor)
    {
        EndpointDescriptor = endpointDescriptor;
        _operationFactory = operationFactory;

        // BaseDataType is seeded with null so the upward walk stops there with no built-in type
        // instead of browsing past it. Structure is seeded with ExtensionObject, so any type whose
        // walk reaches Structure resolves to ExtensionObject. FindBuiltInTypes checks this
        // dictionary before anything else, so these seeds win over any intrinsic description for
        // the same ids.
        _builtInTypeResultDictionary[UADataTypeIds.BaseDataType] = null!;
        _builtInTypeResultDictionary[UADataTypeIds.Structure] = ValueResult.Success(UABuiltInType.ExtensionObject);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="endpointDataTypeSchema">
    /// Endpoint data type schema to copy.
    /// </param>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    public UAEndpointDataTypeSchema([global::JetBrains.Annotations.NotNullAttribute] UAEndpointDataTypeSchema endpointDataTypeSchema)
        // The copy gets its own endpoint descriptor and operation factory, built from the
        // source's. The cache is not carried over; the other constructor seeds it afresh.
        : this(new UAOperationFactory(endpointDataTypeSchema._operationFactory),
            new UAEndpointDescriptor(endpointDataTypeSchema.EndpointDescriptor))
    {
    }

    /// <summary>
    /// Endpoint descriptor of this schema.
    /// </summary>

    [global::JetBrains.Annotations.NotNullAttribute]
    public UAEndpointDescriptor EndpointDescriptor { get; }

    /// <summary>
    /// This member overrides <see cref="UADataTypeSchema.Clone"/>.
    /// </summary>
    public override object Clone()
    {
        // Goes through the copy constructor, so the clone's built-in type cache starts with only
        // the two seeded entries, whatever this instance has already looked up.
        return DeepClone();
    }

    /// <summary>
    /// This member overrides <see cref="UADataTypeSchema.Equals(object)"/>.
    /// </summary>
    /// 
    /// <param name="obj">
    /// The object to be compared to the current object.
    /// </param>
    /// 
    /// <returns>
    /// true when equal.
    /// </returns>
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The run-time types must match exactly, so an instance of a derived class never equals an
        // instance of this class, even with the same endpoint.
        if (obj.GetType() != GetType())
            return false;
        // The checks above guarantee a non-null object of the same run-time type, so this cast
        // cannot fail.
        return Equals((UAEndpointDataTypeSchema)obj);
    }

    /// <summary>
    /// This member overrides <see cref="UADataTypeSchema.GetHashCode"/>.
    /// </summary>
    /// 
    /// <returns>
    /// The hash code to be used by hashing algorithms.
    /// </returns>
    public override int GetHashCode()
    {
        // Multiplication binds tighter than XOR, so this is (base hash × 397) XOR the endpoint
        // descriptor hash. It mixes the same two parts that the typed Equals compares.
        return base.GetHashCode() * 397 ^ EndpointDescriptor.GetHashCode();
    }

    /// <summary>
    /// This member overrides <see cref="UADataTypeSchema.FindDataTypeDescriptions"/>.
    /// </summary>
    public override ValueResult<UADataTypeDescription>[] FindDataTypeDescriptions(global::System.Collections.Generic.IReadOnlyList<UANodeId> dataTypeIdList, bool searchSupertypes)
    {
        // InternalFindDataTypeDescriptions returns one result per position of the list it is
        // given, duplicates included, and searchSupertypes is passed through unchanged.
        return dataTypeIdList.ChunkSelect(list => InternalFindDataTypeDescriptions(list, searchSupertypes), 0);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Overloads the equality operator.
    /// </summary>
    /// <param name="left">
    /// To the left of the operator.
    /// </param>
    /// <param name="right">
    /// To the right of the operator.
    /// </param>
    /// <returns>
    /// The result of the operation.
    /// </returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    public static bool operator ==([global::JetBrains.Annotations.CanBeNullAttribute] UAEndpointDataTypeSchema? left, [global::JetBrains.Annotations.CanBeNullAttribute] UAEndpointDataTypeSchema? right)
    {
        // The two-argument Equals here is the static object.Equals. It returns true for two nulls
        // or the same reference and false when only one side is null; otherwise it calls the
        // virtual Equals(object) above.
        return Equals(left, right);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Overloads the inequality operator.
    /// </summary>
    /// <param name="left">
    /// To the left of the operator.
    /// </param>
    /// <param name="right">
    /// To the right of the operator.
    /// </param>
    /// <returns>
    /// The result of the operation.
    /// </returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    public static bool operator !=([global::JetBrains.Annotations.CanBeNullAttribute] UAEndpointDataTypeSchema? left, [global::JetBrains.Annotations.CanBeNullAttribute] UAEndpointDataTypeSchema? right)
    {
        return !Equals(left, right);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Analogous to simple <c>Equals()</c> except comparing to a strongly typed instance.
    /// </summary>
    /// <param name="other">
    /// Instance to compare to.
    /// </param>
    /// <returns>
    /// The result of the operation; true if <paramref name="other"/> is considered equal to this instance.
    /// </returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    protected bool Equals([global::JetBrains.Annotations.NotNullAttribute] UAEndpointDataTypeSchema other)
    {
        // Reached only after the type check in Equals(object), so other has this run-time type.
        // The base part is compared first, and the endpoint descriptor only if that matches.
        return base.Equals(other) && EndpointDescriptor.Equals(other.EndpointDescriptor);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Retrieves or locates built-in OPC-UA types of specified data types.
    /// </summary>
    /// <param name="dataTypeIdList">
    /// List of data type IDs to retrieve or locate built-in types for.
    /// </param>
    /// 
    /// <param name="recursionLevel">
    /// For internal use only.
    /// </param>
    /// <returns>
    /// Array of results of the retrieval.
    /// </returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [global::JetBrains.Annotations.ItemNotNullAttribute]
    [global::JetBrains.Annotations.NotNullAttribute]
    protected ValueResult<UABuiltInType>[] LocateBuiltInTypes([global::JetBrains.Annotations.ItemNotNullAttribute] [global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IReadOnlyList<UANodeId> dataTypeIdList, int recursionLevel)
    {
        // Browsing HasSubtype in the inverse direction, limited to DataType nodes, yields the
        // supertype of each data type rather than its subtypes.
        var browseParameters = new UABrowseParameters(UANodeClass.DataType, UAReferenceTypeIds.HasSubtype)
        {
            BrowseDirections = UABrowseDirections.Inverse
        };

        var browseResults = dataTypeIdList.Select(id => new UABrowseArguments(EndpointDescriptor, id, browseParameters)).Select(arguments => _operationFactory.CreateBrowse(arguments)).ToList();
        // SingleResultSelector reduces each browse to the id of the single node it returned, or to
        // a failure carrying the browse error or the SingleResult error.
        var upwardReferenceResults = browseResults.Select(operation => SingleResultSelector(operation.Result)).ToList();

        // Failed browses become failed built-in type results. The supertype ids of the rest go
        // back to FindBuiltInTypes at the same recursion level, so a data type inherits whatever
        // its supertype resolves to. Example: a custom type whose supertype is Structure gets
        // ExtensionObject from the seeded cache without another browse.
        return upwardReferenceResults.IfThenElse(result => !result.Succeeded, list =>
        {
            return list.Select(result => ValueResult.FromFailed<UABuiltInType>(result));

        }, list =>
        {
            return FindBuiltInTypes(list.Select(result => result.Value).ToList(), recursionLevel);

        });
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Obtains a builtin OPC-UA type of specified data type.
    /// </summary>
    /// <param name="dataTypeIdList">
    /// List of data type ids to obtain built-in types for.
    /// </param>
    /// 
    /// <param name="recursionLevel">
    /// For internal use only.
    /// </param>
    /// <returns>
    /// Array of results of the retrieval.
    /// </returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [global::JetBrains.Annotations.ItemNotNullAttribute]
    [global::JetBrains.Annotations.NotNullAttribute]
    protected ValueResult<UABuiltInType>[] ObtainBuiltInTypes([global::JetBrains.Annotations.ItemNotNullAttribute] [global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IReadOnlyList<UANodeId> dataTypeIdList, int recursionLevel)
    {
        // The level rises once per step up the hierarchy. Description building starts
        // FindBuiltInTypes at 0, so the first call here runs at 1. Each round trip through
        // LocateBuiltInTypes, FindBuiltInTypes and RetrieveBuiltInTypes comes back here one
        // higher. A chain needing a 101st step fails every id in this batch, and that failure then
        // becomes the cached result of each type below it.
        if (++recursionLevel > 100)
            return dataTypeIdList.Select(id => ValueResult.Failure<UABuiltInType>(new CustomException("Maximum recursion level 100 exceeded in OPC UA data type schema.").SetErrorId("BriviNex.{E524569C}"))).ToArray();

        // Ids with an intrinsic simple type description are answered from that description. The
        // as-cast gives null both when there is no intrinsic description and when the intrinsic
        // one is of another kind; those ids are located by browsing.
        return dataTypeIdList.Zip(dataTypeIdList.Select(id => IntrinsicDataTypeDescriptionFromDataTypeId(id) as UASimpleTypeDescription),
            (id, description) => (id, description)).ToList().IfThenElse(tuple => tuple.description is not null, list =>
        {
            return list.Select(tuple => ValueResult.Success(tuple.description!.BuiltInType));

        }, list =>
        {
            return LocateBuiltInTypes(list.Select(tuple => tuple.id).ToList(), recursionLevel);
        });
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a copy of the object.
    /// </summary>
    /// <returns>
    /// The copy of the object.
    /// </returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [global::JetBrains.Annotations.NotNullAttribute]
    private UAEndpointDataTypeSchema DeepClone()
    {
        return new UAEndpointDataTypeSchema(this);
    }

    /// <summary>
    /// A null built-in type result means the walk ended without a built-in type, as at the seeded
    /// BaseDataType; this yields a successful null description rather than an error. A failure is
    /// passed on, and a success wraps the id, name and built-in type.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute]
    private static ValueResult<UADataTypeDescription> DataTypeDescriptionResultFromBuiltInTypeResult([global::JetBrains.Annotations.NotNullAttribute] UANodeId dataTypeId, [global::JetBrains.Annotations.NotNullAttribute] UAQualifiedName name, [global::JetBrains.Annotations.CanBeNullAttribute] ValueResult<UABuiltInType>? builtInTypeResult)
    {
        if (builtInTypeResult is null)
            return ValueResult.Success<UADataTypeDescription>(null!);
        if (!builtInTypeResult.Succeeded)
            return ValueResult.FromFailed<UADataTypeDescription>(builtInTypeResult);
        return ValueResult.Success<UADataTypeDescription>(new UASimpleTypeDescription(dataTypeId, name, builtInTypeResult.Value));

    }

    [global::JetBrains.Annotations.NotNullAttribute]
    private static ValueResult<UADataTypeDescription> DataTypeDescriptionResultFromDataTypeDefinition([global::JetBrains.Annotations.NotNullAttribute] UANodeId dataTypeId, [global::JetBrains.Annotations.NotNullAttribute] UAQualifiedName browseName, [global::JetBrains.Annotations.NotNullAttribute] UADataTypeDefinition dataTypeDefinition)
    {
        UADataTypeDescription typeDescription;
        // Enum definitions always get Int32 as their built-in type, whatever the node's supertype.
        // Structure descriptions take no built-in type here. Any other definition class becomes a
        // failure naming its run-time type, the id and the browse name.
        switch (dataTypeDefinition)
        {
            case UAEnumDefinition enumDefinition:
                typeDescription = new UAEnumDescription(dataTypeId, browseName, enumDefinition, UABuiltInType.Int32);
                break;
            case UAStructureDefinition structureDefinition:
                typeDescription = new UAStructureDescription(dataTypeId, browseName, structureDefinition);
                break;
            default:
                return ValueResult.Failure<UADataTypeDescription>(new CustomException($@"OPC UA endpoint data type schema encountered an unknown type of data type definition ""{dataTypeDefinition.GetType()}"" on data type ID ""{dataTypeId}"" with browse name ""{browseName}"".").SetErrorId("BriviNex.{B8D4FFB7}"));
        }

        return ValueResult.Success(typeDescription);
    }

    [global::JetBrains.Annotations.NotNullAttribute]
    private static ValueResult<UADataTypeDescription> DataTypeDescriptionResultFromOptionSetValues([global::JetBrains.Annotations.NotNullAttribute] UANodeId dataTypeId, [global::JetBrains.Annotations.NotNullAttribute] UAQualifiedName browseName, [global::JetBrains.Annotations.ItemNotNullAttribute] [global::JetBrains.Annotations.NotNullAttribute] string[] optionSetValues, UABuiltInType builtInType)
    {
        // The option set names become an enum definition; unlike enums built from a
        // DataTypeDefinition, the built-in type is the one found by the supertype walk.
        var typeDefinition = new UAEnumDefinition(optionSetValues);
        return ValueResult.Success<UADataTypeDescription>(new UAEnumDescription(dataTypeId, browseName, typeDefinition, builtInType));
    }

    [global::JetBrains.Annotations.NotNullAttribute]
    private static ValueResult<UADataTypeDescription> DataTypeDescriptionResultFromOptionSetValuesResult([global::JetBrains.Annotations.NotNullAttribute] UANodeId dataTypeId, [global::JetBrains.Annotations.NotNullAttribute] UAQualifiedName browseName, [global::JetBrains.Annotations.ItemNotNullAttribute] [global::JetBrains.Annotations.NotNullAttribute] string[] optionSetValues, [global::JetBrains.Annotations.CanBeNullAttribute] ValueResult<UABuiltInType>? builtInTypeResult)
    {
        // Unlike DataTypeDescriptionResultFromBuiltInTypeResult, a null built-in type is an error
        // here, because an option set description is not built without one.
        if (builtInTypeResult is null)
            return ValueResult.Failure<UADataTypeDescription>(new CustomException($"OPC UA endpoint data type schema found no built-in type for option set data type ID \"{dataTypeId}\" with browse name \"{browseName}\".").SetErrorId("BriviNex.{594B341B}"));
        if (!builtInTypeResult.Succeeded)
            return ValueResult.FromFailed<UADataTypeDescription>(builtInTypeResult);
        return DataTypeDescriptionResultFromOptionSetValues(dataTypeId, browseName, optionSetValues, builtInTypeResult.Value);
    }

    [global::JetBrains.Annotations.NotNullAttribute]
    private static ValueResult<UANodeId> SingleResultSelector([global::JetBrains.Annotations.NotNullAttribute] ValueResult<UANodeElementCollection> browseNodesResult)
    {
        // Failures are checked in order: first the browse itself, then SingleResult on the
        // returned nodes. The single node's id is returned only when both succeed.
        if (!browseNodesResult.Succeeded)
            return ValueResult.FromFailed<UANodeId>(browseNodesResult);
        var rowNodeElementResult = browseNodesResult.Value!.SingleResult();
        if (!rowNodeElementResult.Succeeded)
            return ValueResult.FromFailed<UANodeId>(rowNodeElementResult);
        return ValueResult.Success(rowNodeElementResult.Value!.NodeId);
    }

    [global::JetBrains.Annotations.NotNullAttribute]
    private static global::System.Exception TransformException([global::JetBrains.Annotations.NotNullAttribute] global::System.Exception exception)
    {
        // Serves as the exception transform for the three read-result conversions in
        // GetCombinedResult; it returns what Check.PassThroughNonNull gives back for the
        // exception.
        return Check.PassThroughNonNull(exception, nameof(exception));
    }

    #region IntrinsicTypeMappingCache

    /// <summary>
    /// Entry point for built-in type lookups, used at level 0 by description building and by
    /// LocateBuiltInTypes for supertypes. Ids are deduplicated; cached ids are read from the
    /// dictionary and the rest go to RetrieveBuiltInTypes, all under one lock. The lock is held
    /// across the browses, so concurrent lookups on one instance wait for each other. The nested
    /// calls made while walking upward run on the same thread and re-enter the lock, which a C#
    /// lock allows.
    /// </summary>
    [global::JetBrains.Annotations.ItemNotNullAttribute]
    [global::JetBrains.Annotations.NotNullAttribute]
    private ValueResult<UABuiltInType>[] FindBuiltInTypes([global::JetBrains.Annotations.ItemNotNullAttribute] [global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IReadOnlyList<UANodeId> dataTypeIdList, int recursionLevel)
    {
        // Deduplication sends each id to the server once and keeps ToDictionary below from meeting
        // a repeated key.
        var uniqueDataTypeIdList = new HashSet<UANodeId>(dataTypeIdList);
        (UANodeId Id, ValueResult<UABuiltInType> Result)[] resultTuples;
        lock (_builtInTypeResultDictionary)
        {
            resultTuples = uniqueDataTypeIdList.ToList()
                .IfThenElse(dataTypeId => _builtInTypeResultDictionary.ContainsKey(dataTypeId), list =>
                {
                    // A cached entry may be null, meaning no built-in type; it is passed on as is.
                    return list.Select(dataTypeId => (Id: dataTypeId, Result: _builtInTypeResultDictionary[dataTypeId]));

                }, ids =>
                {
                    return ids.Zip(RetrieveBuiltInTypes(ids, recursionLevel), (id, result) => (Id: id, Result: result));

                });
        }

        // Results are mapped back by id, so the output has one entry per input position, in input
        // order: [A, B, A] gives [rA, rB, rA].
        var builtInTypeResultDictionary = resultTuples.ToDictionary(tuple => tuple.Id, tuple => tuple.Result);
        return dataTypeIdList.Select(id => builtInTypeResultDictionary[id]).ToArray();
    }

    [global::JetBrains.Annotations.ItemNotNullAttribute]
    [global::JetBrains.Annotations.NotNullAttribute]
    private ValueResult<UABuiltInType>[] RetrieveBuiltInTypes([global::JetBrains.Annotations.ItemNotNullAttribute] [global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IReadOnlyList<UANodeId> dataTypeIdList, int recursionLevel)
    {
        // The only caller is FindBuiltInTypes, and the dictionary writes below rely on the lock it
        // holds.
        var result = ObtainBuiltInTypes(dataTypeIdList, recursionLevel);
        foreach (var tuple in dataTypeIdList.Zip(result, global::System.Tuple.Create))
        {
            // Each stored entry is a new ValueResult built from the obtained one with State set to
            // null, while the caller gets the original results. Null results are stored as null,
            // so later lookups see no built-in type without browsing again.
            _builtInTypeResultDictionary[tuple.Item1] = tuple.Item2 is not null ? new ValueResult<UABuiltInType>(tuple.Item2) { State = null } : null!;
        }

        return result;
    }

    #endregion

    #region DataTypeDescriptionCache

    /// <summary>
    /// Failed reads become failed descriptions. Entries with OptionSetValues take the option set
    /// path even when a DataTypeDefinition is also present, and the rest are handled by their
    /// definition.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute]
    private IEnumerable<(UANodeId Id, ValueResult<UADataTypeDescription>)> DataTypeDescriptionResultTuplesFromCombinedResults([global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IReadOnlyList<(UANodeId Id, ValueResult<(UAQualifiedName BrowseName, string[]? OptionSetValues, UADataTypeDefinition Definition)>)> combinedResultList, bool searchSupertypes)
    {
        return combinedResultList.IfThenElse(tuple => !tuple.Item2.Succeeded, list =>
        {
            return list.Select(tuple => (tuple.Id, ValueResult.FromFailed<UADataTypeDescription>(tuple.Item2)));

        }, list =>
        {
            return list
                .IfThenElse(tuple => tuple.Item2.Value!.OptionSetValues is {}, list2 => DataTypeDescriptionResultTuplesFromOptionSetValuesInputs(list2
                    .Select(tuple => (tuple.Id, tuple.Item2.Value!.BrowseName, tuple.Item2.Value.OptionSetValues!)).ToList()),
                list2 => DataTypeDescriptionResultTuplesFromDataTypeDefinitionInputList(list2.Select(tuple => (tuple.Id, tuple.Item2.Value!.BrowseName, tuple.Item2.Value.Definition)).ToList(), searchSupertypes));
        });
    }

    [global::JetBrains.Annotations.NotNullAttribute]
    private IEnumerable<(UANodeId Id, ValueResult<UADataTypeDescription>)> DataTypeDescriptionResultTuplesFromDataTypeDefinitionInputList([global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IReadOnlyList<(UANodeId Id, UAQualifiedName BrowseName, UADataTypeDefinition Definition)> inputList, bool searchSupertypes)
    {
        // A null DataTypeDefinition sends the type to the supertype path. Present definitions are
        // converted in parallel; order does not matter there because every tuple carries its id
        // and the results end up keyed by id.
        return inputList.IfThenElse(tuple => tuple.Definition is null, list =>
        {
            return DataTypeDescriptionResultTuplesFromTypesWithoutDataTypeDefinition(list
                .Select(tuple => (tuple.Id, tuple.BrowseName)).ToList(), searchSupertypes);

        }, list =>
        {
            return list.AsParallel().Select(tuple => (tuple.Id, DataTypeDescriptionResultFromDataTypeDefinition(tuple.Id, tuple.BrowseName, tuple.Definition)));
        });
    }

    [global::JetBrains.Annotations.NotNullAttribute]
    private IEnumerable<(UANodeId Id, ValueResult<UADataTypeDescription>)> DataTypeDescriptionResultTuplesFromTypesWithoutDataTypeDefinition([global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IReadOnlyList<(UANodeId Id, UAQualifiedName BrowseName)> inputList, bool searchSupertypes)
    {
        // Without supertype search such a type gets a successful null description. With it, the
        // built-in type is looked up from level 0 and, if one exists, wrapped in a simple type
        // description.
        if (!searchSupertypes)
            return inputList.Select(tuple => (tuple.Id, ValueResult.Success<UADataTypeDescription>(null!)));

        return inputList.Zip(FindBuiltInTypes(inputList.Select(tuple => tuple.Id).ToList(), 0), (tuple, result) => (tuple.Id, DataTypeDescriptionResultFromBuiltInTypeResult(tuple.Id, tuple.BrowseName, result)));
    }

    [global::JetBrains.Annotations.NotNullAttribute]
    private IEnumerable<(UANodeId Id, ValueResult<UADataTypeDescription>)> DataTypeDescriptionResultTuplesFromOptionSetValuesInputs([global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IReadOnlyList<(UANodeId Id, UAQualifiedName BrowseName, string[] OptionSetValues)> inputList)
    {
        // The built-in type of an option set comes from its supertype chain. Example: an option
        // set type whose supertype has an intrinsic simple description takes that description's
        // built-in type.
        return inputList.Zip(FindBuiltInTypes(inputList.Select(tuple => tuple.Id).ToList(), 0), (tuple, result) => (tuple.Id, DataTypeDescriptionResultFromOptionSetValuesResult(tuple.Id, tuple.BrowseName, tuple.OptionSetValues, result)));
    }

    #endregion

    [global::JetBrains.Annotations.ItemNotNullAttribute]
    [global::JetBrains.Annotations.NotNullAttribute]
    private ValueResult<UADataTypeDescription>[] InternalFindDataTypeDescriptions([global::JetBrains.Annotations.ItemNotNullAttribute] [global::JetBrains.Annotations.NotNullAttribute] global::System.Collections.Generic.IReadOnlyList<UANodeId> dataTypeIdList, bool searchSupertypes)
    {
        // Each distinct id is handled once. Intrinsic types need no server call, and only the
        // remaining ids are read.
        var uniqueDataTypeIdSet = new HashSet<UANodeId>(dataTypeIdList);
        var internalResultDictionary = new Dictionary<UANodeId, ValueResult<UADataTypeDescription>>();
        var unknownDataTypeIdSet = new HashSet<UANodeId>();
        foreach (UANodeId dataTypeId in uniqueDataTypeIdSet)
        {
            UADataTypeDescription? intrinsicTypeDescription = IntrinsicDataTypeDescriptionFromDataTypeId(dataTypeId);
            if (intrinsicTypeDescription is null)
                unknownDataTypeIdSet.AddNew(dataTypeId);
            else
                internalResultDictionary.AddNew(dataTypeId, ValueResult.Success(intrinsicTypeDescription));
        }

        // Three reads per unknown id, always in the order browse name, OptionSetValues property
        // (reached by a HasProperty browse path), DataTypeDefinition attribute. The reads for the
        // i-th id therefore sit at 3i, 3i+1 and 3i+2.
        UAReadOperation[] readOperations = unknownDataTypeIdSet.SelectMany(id => new[]
        {
            new UAReadArguments(EndpointDescriptor, id, UAAttributeId.BrowseName),
            new UAReadArguments(EndpointDescriptor, id + UABrowsePathElement.HasProperty(UABrowseNames.OptionSetValues)),
            new UAReadArguments(EndpointDescriptor, id, UAAttributeId.DataTypeDefinition)
        }).Select(arguments => _operationFactory.CreateRead(arguments)).ToArray();

        // The node id is taken back from the first read's arguments. AsParallel does not keep
        // order, and that does not matter because each tuple carries its id and is stored by id.
        var readResults = Enumerable.Range(0, readOperations.Length / 3).AsParallel()
            .Select(i => (nodeId: (UANodeId)readOperations[3 * i].Arguments.NodeDescriptor.NodeId,
                v1: readOperations[3 * i].Result, v2: readOperations[3 * i + 1].Result, v3: readOperations[3 * i + 2].Result))
            .Select(argument => GetCombinedResult(argument)).ToList();

        var resultTuples = DataTypeDescriptionResultTuplesFromCombinedResults(readResults, searchSupertypes);

        // Together with the intrinsic entries, this should give an entry for every distinct id;
        // the indexer lookup below expects one for each input id.
        foreach (var resultTuple in resultTuples)
            internalResultDictionary.AddNew(resultTuple.Id, resultTuple.Item2);

        // The output follows the input order, duplicates included. For [A, B, A], with A intrinsic
        // and B unknown, only B's three reads are issued. The result is [descA, descB, descA], and
        // both A slots hold the same result object.
        var count = dataTypeIdList.Count;
        var result = new ValueResult<UADataTypeDescription>[count];
        for (var i = 0; i < count; i++)
        {
            var id = dataTypeIdList[i];
            var valueResult = internalResultDictionary[id];

            result[i] = valueResult;
        }

        return result;
    }

    private (UANodeId Id, ValueResult<(UAQualifiedName BrowseName, string[]? OptionSetValues, UADataTypeDefinition Definition)>) GetCombinedResult((UANodeId Id, UAAttributeDataResult v1, UAAttributeDataResult v2, UAAttributeDataResult v3) argument)
    {
        // The checks run in read order and the first failure is returned. The browse name must be
        // a non-null value.
        var browseNameResult = argument.v1.ToNotNullValueResult<UAQualifiedName>(TransformException, () => new OperationArguments());
        if (!browseNameResult.Succeeded)
            return (argument.Id, ValueResult.FromFailed<(UAQualifiedName BrowseName, string[]? OptionSetValues, UADataTypeDefinition Definition)>(browseNameResult));
        var browseName = browseNameResult.Value!;

        // The OptionSetValues property is optional; when its value is null, the type later takes
        // the definition path instead of the option set path.
        var optionalNodeValueResult = argument.v2.ToOptionalNodeValueResult<string[]>(TransformException);
        if (!optionalNodeValueResult.Succeeded)
            return (argument.Id, ValueResult.FromFailed<(UAQualifiedName BrowseName, string[]? OptionSetValues, UADataTypeDefinition Definition)>(optionalNodeValueResult));
        string[]? optionSetValues = optionalNodeValueResult.Value;

        // The definition is optional too; a null value here routes the type to
        // DataTypeDescriptionResultTuplesFromTypesWithoutDataTypeDefinition.
        var dataTypeDefinitionResult = argument.v3.ToOptionalAttributeValueResult<UADataTypeDefinition>(TransformException);
        if (!dataTypeDefinitionResult.Succeeded)
            return (argument.Id, ValueResult.FromFailed<(UAQualifiedName BrowseName, string[]? OptionSetValues, UADataTypeDefinition Definition)>(dataTypeDefinitionResult));
        var dataTypeDefinition = dataTypeDefinitionResult.Value!;

        return (argument.Id, ValueResult.Success((browseName, optionSetValues, dataTypeDefinition)));
    }
}
