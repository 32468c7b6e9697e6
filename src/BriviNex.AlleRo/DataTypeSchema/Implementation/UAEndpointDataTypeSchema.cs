/*
 * Resolves OPC UA data type node IDs on one endpoint into data type descriptions, using browse and
 * read operations made by the operation factory. FindDataTypeDescriptions passes the IDs to
 * InternalFindDataTypeDescriptions. That method answers IDs with an intrinsic description
 * directly. For each remaining node it reads the browse name, the OptionSetValues property and the
 * DataTypeDefinition, then builds an option set, enum, structure or simple type description.
 * Built-in types are found by FindBuiltInTypes, which walks up the HasSubtype hierarchy through
 * RetrieveBuiltInTypes, ObtainBuiltInTypes and LocateBuiltInTypes, one recursion level per
 * supertype step. The results of that walk, failures included, are cached per node ID in a
 * dictionary shared by all calls and guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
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
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel.Internal;
using BriviNex.EasyOpc.UA.Operations;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.Implementation
{
    /// <summary>
    /// Provides OPC UA data type schema over an OPC UA endpoint.
    /// </summary>
    [DesignableAttribute(false)]
    [DisplayName(@"OPC UA Endpoint Data Type Schema")]
    internal class UAEndpointDataTypeSchema : UADataTypeSchema
    {
        #region Private Fields

        /// <summary>
        /// Cap on the level counted by ObtainBuiltInTypes. The top call from FindBuiltInTypes
        /// reaches level 1 and each step up the supertype chain adds one, so a walk that would need
        /// level 101 returns failures instead.
        /// </summary>
        private const int RecursionLevelMaximum = 100;

        /// <summary>
        /// Source of all browse and read operations; each operation's Result is taken after the
        /// whole batch of operations has been created.
        /// </summary>
        [NotNull]
        private readonly UAOperationFactory _operationFactory;

        /// <summary>
        /// Built-in type results per data type ID, read and written only under a lock on this
        /// dictionary. A null value means the ID has no built-in type. Failed results are stored as
        /// well, so later lookups of that ID get the stored failure back instead of browsing again.
        /// </summary>
        [ElementsCanBeNullAttribute]
        [NotNull]
        private readonly Dictionary<UANodeId, ValueResult<UABuiltInType>> _builtInTypeResultDictionary =
            new Dictionary<UANodeId, ValueResult<UABuiltInType>>();
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="operationFactory">Operation factory.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        public UAEndpointDataTypeSchema([NotNull] UAOperationFactory operationFactory,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            this.EndpointDescriptor = endpointDescriptor;
            this._operationFactory = operationFactory;

            // BaseDataType builtin type does not actually exist; it is an intermediate node for the discovery algorithm
            this._builtInTypeResultDictionary[UADataTypeIds.BaseDataType] = null;
            // A type whose supertype chain reaches Structure resolves to ExtensionObject here,
            // without browsing above Structure.
            this._builtInTypeResultDictionary[UADataTypeIds.Structure] =
                ValueResult.Success<UABuiltInType>(UABuiltInType.ExtensionObject);
        }
        #endregion

        #region Copy Constructor and Clone

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="endpointDataTypeSchema">Data type schema from which this object is to be initialized.</param>
        public UAEndpointDataTypeSchema([NotNull] UAEndpointDataTypeSchema endpointDataTypeSchema)
            // The copy gets a fresh built-in type cache, seeded by the other constructor.
            : this(new UAOperationFactory(endpointDataTypeSchema._operationFactory),
                new UAEndpointDescriptor(endpointDataTypeSchema.EndpointDescriptor))
        {
        }
        #endregion

        #region '==' and '!=' Operators

        /// <summary>
        /// '==' Operator.
        /// </summary>
        /// <param name="left">Left side of the operator.</param>
        /// <param name="right">Right side of the operator.</param>
        /// <returns>
        /// <b>True</b> if the specified objects are equal, <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAEndpointDataTypeSchema left,
            [CanBeNull] UAEndpointDataTypeSchema right)
        {
            // Static object.Equals returns true for the same reference and false when only one
            // side is null; otherwise it calls the overridden Equals below.
            return Equals(left, right);
        }

        /// <summary>
        /// '!=' Operator.
        /// </summary>
        /// <param name="left">Left side of the operator.</param>
        /// <param name="right">Right side of the operator.</param>
        /// <returns>
        /// <b>True</b> if the specified objects are not equal, <b>false</b> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] UAEndpointDataTypeSchema left,
            [CanBeNull] UAEndpointDataTypeSchema right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Private and Internal Static Methods

        /// <summary>
        /// A null built-in type result means the supertype walk found no built-in type; that
        /// becomes a successful null description, not a failure.
        /// </summary>
        [NotNull]
        private static ValueResult<UADataTypeDescription> DataTypeDescriptionResultFromBuiltInTypeResult(
            [NotNull] UANodeId dataTypeId, [NotNull] UAQualifiedName name,
            [CanBeNull] ValueResult<UABuiltInType> builtInTypeResult)
        {
            if (builtInTypeResult == null)
                return ValueResult.Success<UADataTypeDescription>(null);
            if (!builtInTypeResult.Succeeded)
                return ValueResult.FromFailed<UADataTypeDescription>(builtInTypeResult);
            return ValueResult.Success<UADataTypeDescription>(
                new UASimpleTypeDescription(dataTypeId, name, builtInTypeResult.Value));
        }

        /// <summary>
        /// Turns a definition read from the node into an enum or structure description; any other
        /// definition subclass gives a failure naming the node ID and browse name.
        /// </summary>
        [NotNull]
        private static ValueResult<UADataTypeDescription> DataTypeDescriptionResultFromDataTypeDefinition(
            [NotNull] UANodeId dataTypeId, [NotNull] UAQualifiedName browseName,
            [NotNull] UADataTypeDefinition dataTypeDefinition)
        {
            UADataTypeDescription description;

            switch (dataTypeDefinition)
            {
                case UAEnumDefinition enumDefinition:
                    // Enums built from a DataTypeDefinition get Int32 as their built-in type,
                    // while option sets take theirs from the supertype walk.
                    const UABuiltInType enumBuiltInType = UABuiltInType.Int32;
                    description = new UAEnumDescription(dataTypeId, browseName, enumDefinition, enumBuiltInType);
                    break;

                case UAStructureDefinition structureDefinition:
                    description = new UAStructureDescription(dataTypeId, browseName, structureDefinition);
                    break;

                default:
                    const string errorIdText = "{B8D4FFB7}";
                    return ValueResult.Failure<UADataTypeDescription>(
                        new CustomException(
                                $@"OPC UA endpoint data type schema encountered an unknown type of data type definition ""{
                                    dataTypeDefinition.GetType()}"" on data type ID ""{dataTypeId
                                }"" with browse name ""{browseName}"".").SetErrorId("BriviNex." + errorIdText));
            }

            return ValueResult.Success(description);
        }

        /// <summary>
        /// Builds an enum description from the option set's value names, using the built-in type
        /// the caller found.
        /// </summary>
        [NotNull]
        private static ValueResult<UADataTypeDescription> DataTypeDescriptionResultFromOptionSetValues(
            [NotNull] UANodeId dataTypeId, [NotNull] UAQualifiedName browseName,
            [ItemNotNull][NotNull] string[] optionSetValues, UABuiltInType builtInType)
        {
            var definition = new UAEnumDefinition(optionSetValues);
            return ValueResult.Success<UADataTypeDescription>(
                new UAEnumDescription(dataTypeId, browseName, definition, builtInType));
        }

        /// <summary>
        /// Unlike the simple type case, a null built-in type result here is an error, because an
        /// option set description cannot be built without a built-in type.
        /// </summary>
        [NotNull]
        private static ValueResult<UADataTypeDescription> DataTypeDescriptionResultFromOptionSetValuesResult(
            [NotNull] UANodeId dataTypeId, [NotNull] UAQualifiedName browseName,
            [ItemNotNull][NotNull] string[] optionSetValues, [CanBeNull] ValueResult<UABuiltInType> builtInTypeResult)
        {
            if (builtInTypeResult == null)
            {
                return ValueResult.Failure<UADataTypeDescription>(
                    new CustomException(
                            $@"OPC UA endpoint data type schema found no built-in type for option set data type ID ""{
                                dataTypeId}"" with browse name ""{browseName}"".").SetErrorId("BriviNex.{594B341B}"));
            }
            if (!builtInTypeResult.Succeeded)
                return ValueResult.FromFailed<UADataTypeDescription>(builtInTypeResult);
            return DataTypeDescriptionResultFromOptionSetValues(dataTypeId, browseName, optionSetValues,
                builtInTypeResult.Value);
        }

        /// <summary>
        /// Turns an inverse HasSubtype browse into the supertype's node ID; a failed browse, or a
        /// failure reported by SingleResult on the found nodes, is passed on instead.
        /// </summary>
        [NotNull]
        private static ValueResult<UANodeId> SingleResultSelector(
            [NotNull] ValueResult<UANodeElementCollection> browseNodesResult)
        {
            if (!browseNodesResult.Succeeded)
                return ValueResult.FromFailed<UANodeId>(browseNodesResult);
            ValueResult<UANodeElement> singleResultResult = browseNodesResult.Value.SingleResult();
            if (!singleResultResult.Succeeded)
                return ValueResult.FromFailed<UANodeId>(singleResultResult);
            return ValueResult.Success(singleResultResult.Value.NodeId);
        }

        /// <summary>
        /// Given to the result conversions in GetCombinedResult; it returns the same exception
        /// after a non-null check.
        /// </summary>
        [NotNull]
        private static Exception TransformException([NotNull] Exception exception)
        {
            return Check.PassThroughNonNull(exception, nameof(exception));
        }
        #endregion

        #region Public Instance methods

        /// <summary>
        /// Endpoint descriptor.
        /// </summary>
        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor { get; }
        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // The clone is made by the copy constructor, so it gets new factory and endpoint
            // descriptor objects built from this instance's.
            return this.DeepClone();
        }
        #endregion

        #region Public Method Overrides

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns>
        /// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type, so an instance of a derived class never equals an
            // instance of this class.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((UAEndpointDataTypeSchema)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiplication wrap on overflow; since * binds tighter than
                // ^, this is (base hash * 397) xor endpoint descriptor hash.
                return base.GetHashCode() * 397 ^ this.EndpointDescriptor.GetHashCode();
            }
        }

        /// <summary>
        /// Recursively browses for option set descriptions for option set data types, and for other (intermediate)
        /// types, built-in type of found OPC UA data types.
        /// </summary>
        /// <param name="dataTypeIdList">List of OPC UA data type identifiers that need to be searched.</param>
        /// <param name="searchSupertypes">Whether the OPC UA type hierarchy is to be traversed upwards, searching the
        /// supertypes of the UA type.</param>
        public override ValueResult<UADataTypeDescription>[] FindDataTypeDescriptions(
            [NotNull] [ItemNotNull] IReadOnlyList<UANodeId> dataTypeIdList, bool searchSupertypes)
        {
            // ChunkSelect hands parts of the ID list to InternalFindDataTypeDescriptions; each
            // array that method returns has one entry per ID of its part, in the same order,
            // duplicates included.
            return dataTypeIdList.ChunkSelect<UANodeId, ValueResult<UADataTypeDescription>>(
                list => this.InternalFindDataTypeDescriptions(list, searchSupertypes), 0);
        }

        #endregion

        #region IEquatable<UADataTypeSchema> Members

        /// <summary>
        /// Determines whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <b>True</b> if the current object is equal to the <paramref name="other"/> parameter,
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool Equals([NotNull] UAEndpointDataTypeSchema other)
        {
            // Only base equality and the endpoint descriptor decide equality; the operation
            // factory and the cache are not compared.
            return
                base.Equals(other) &&
                this.EndpointDescriptor.Equals(other.EndpointDescriptor);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Recursively browses for built-in type of found OPC UA data types.
        /// </summary>
        /// <param name="dataTypeIdList">List of OPC UA data type identifiers that need to be searched.</param>
        /// <param name="recursionLevel">Level of recursion. Usually zero on the top level.</param>
        [ItemNotNull]
        [NotNull]
        protected ValueResult<UABuiltInType>[] LocateBuiltInTypes(
            [NotNull] [ItemNotNull] IReadOnlyList<UANodeId> dataTypeIdList, int recursionLevel)
        {
            // An inverse HasSubtype browse limited to DataType nodes goes from a type to its
            // supertype.
            var browseParameters = new UABrowseParameters(UANodeClass.DataType, UAReferenceTypeIds.HasSubtype)
                {BrowseDirections = UABrowseDirections.Inverse};

            // All browse operations are created before any Result is read. IDs that do not yield a
            // single supertype get that failure. The others continue with FindBuiltInTypes on
            // their supertypes at the same recursion level, so the built-in type of a type is the
            // one found for its supertype; for example, a type directly under Structure gets
            // ExtensionObject from the seeded cache.
            return dataTypeIdList
                .Select(id => new UABrowseArguments(this.EndpointDescriptor, id, browseParameters))
                .Select(arguments => this._operationFactory.CreateBrowse(arguments))
                .ToList()
                .Select(operation => SingleResultSelector(operation.Result))
                .ToList()
                .IfThenElse<ValueResult<UANodeId>, ValueResult<UABuiltInType>>(
                    result => !result.Succeeded,
                    list => list.Select(result => ValueResult.FromFailed<UABuiltInType>(result)),
                    list => FindBuiltInTypes(list.Select(result => result.Value).ToList(), recursionLevel));
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Raises the recursion level, then answers IDs that have an intrinsic simple type
        /// description with that description's built-in type; all other IDs go to
        /// LocateBuiltInTypes to try their supertypes.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        protected ValueResult<UABuiltInType>[] ObtainBuiltInTypes([ItemNotNull][NotNull] IReadOnlyList<UANodeId> dataTypeIdList,
            int recursionLevel)
        {
            recursionLevel++;
            if (recursionLevel > RecursionLevelMaximum)
            {
                const string errorIdText = "{E524569C}";
                ValueResult<UABuiltInType> failureResult = ValueResult.Failure<UABuiltInType>(
                    new CustomException(
                        $@"Maximum recursion level {RecursionLevelMaximum} exceeded in OPC UA data type schema.")
                        .SetErrorId("BriviNex." + errorIdText));
                // Every ID of this call receives the same failure result object.
                return dataTypeIdList.Select(id => failureResult).ToArray();
            }

            // An ID with no intrinsic description, or with one that is not a simple type
            // description, gets null from the as cast and goes on to the supertype browse.
            return dataTypeIdList.Zip(
                    dataTypeIdList.Select(id => IntrinsicDataTypeDescriptionFromDataTypeId(id) as UASimpleTypeDescription),
                    (id, description) => (id, description))
                .ToList()
                .IfThenElse<ValueTuple<UANodeId, UASimpleTypeDescription>, ValueResult<UABuiltInType>>(
                    tuple => tuple.Item2 != null,
                    list => list.Select(tuple =>
                        ValueResult.Success<UABuiltInType>(tuple.Item2.BuiltInType)),
                    list => LocateBuiltInTypes(list.Select(tuple => tuple.Item1).ToList(), recursionLevel));
        }

        [NotNull]
        private IEnumerable<ValueTuple<UANodeId, ValueResult<UADataTypeDescription>>>
            DataTypeDescriptionResultTuplesFromDataTypeDefinitionInputList(
                [NotNull] IReadOnlyList<ValueTuple<UANodeId, UAQualifiedName, UADataTypeDefinition>> inputList,
                bool searchSupertypes)
        {
            // Nodes with a definition are converted in parallel, so their tuples may come back in
            // any order; callers store the tuples by node ID, so the order does not matter.
            return inputList.IfThenElse<ValueTuple<UANodeId, UAQualifiedName, UADataTypeDefinition>, ValueTuple<UANodeId, ValueResult<UADataTypeDescription>>>(
                tuple => tuple.Item3 == null,
                list => DataTypeDescriptionResultTuplesFromTypesWithoutDataTypeDefinition(list.Select(tuple => (tuple.Item1, tuple.Item2)).ToList(), searchSupertypes),
                list => list.AsParallel().Select(tuple => (tuple.Item1, DataTypeDescriptionResultFromDataTypeDefinition(tuple.Item1, tuple.Item2, tuple.Item3))));
        }

        /// <summary>
        /// Handles nodes that have neither option set values nor a data type definition. When
        /// searchSupertypes is false, each gets a successful null description. Otherwise its
        /// built-in type is looked up through the supertype walk, starting at recursion level 0,
        /// and turned into a simple type description.
        /// </summary>
        [NotNull]
        private IEnumerable<ValueTuple<UANodeId, ValueResult<UADataTypeDescription>>>
            DataTypeDescriptionResultTuplesFromTypesWithoutDataTypeDefinition(
                [NotNull] IReadOnlyList<ValueTuple<UANodeId, UAQualifiedName>> inputList, bool searchSupertypes)
        {
            if (!searchSupertypes)
            {
                return inputList.Select(tuple =>
                    (tuple.Item1, (ValueResult<UADataTypeDescription>)ValueResult.Success<UADataTypeDescription>(null)));
            }

            // FindBuiltInTypes returns one result per input ID in input order, which Zip relies on
            // to pair each node with its own result.
            return inputList.Zip(
                this.FindBuiltInTypes(inputList.Select(tuple => tuple.Item1).ToList(), 0),
                (tuple, result) => (tuple.Item1, DataTypeDescriptionResultFromBuiltInTypeResult(tuple.Item1,
                    tuple.Item2, result)));
        }

        [NotNull]
        private IEnumerable<ValueTuple<UANodeId, ValueResult<UADataTypeDescription>>>
            DataTypeDescriptionResultTuplesFromOptionSetValuesInputs(
                [NotNull] IReadOnlyList<ValueTuple<UANodeId, UAQualifiedName, string[]>> inputList)
        {
            // Option set nodes always get their built-in type through the supertype walk, whatever
            // searchSupertypes the caller passed.
            return inputList.Zip(
                this.FindBuiltInTypes(inputList.Select(tuple => tuple.Item1).ToList(), 0),
            (tuple, result) => (tuple.Item1,
                DataTypeDescriptionResultFromOptionSetValuesResult(tuple.Item1, tuple.Item2, tuple.Item3, result)));

        }

        [NotNull]
        private UAEndpointDataTypeSchema DeepClone()
        {
            return new UAEndpointDataTypeSchema(this);
        }

        /// <summary>
        /// Returns one built-in type result per entry of dataTypeIdList, in order; cached IDs are
        /// answered from the dictionary and the others are retrieved and then cached.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private ValueResult<UABuiltInType>[] FindBuiltInTypes([ItemNotNull][NotNull] IReadOnlyList<UANodeId> dataTypeIdList,
            int recursionLevel)
        {
            // Each distinct ID is resolved once; for IDs [A, B, A], only A and B are looked up,
            // and the returned array holds A's result at both of A's positions.
            var hashSet = new HashSet<UANodeId>(dataTypeIdList);
            (UANodeId, ValueResult<UABuiltInType>)[] results;

            // The lock stays held while uncached IDs are retrieved, including the server browsing
            // and the nested FindBuiltInTypes calls made by the supertype walk; a C# lock can be
            // taken again by the thread that already holds it.
            lock (this._builtInTypeResultDictionary)
            {
                // Dictionary usage
                results = hashSet.ToList().IfThenElse<UANodeId, (UANodeId, ValueResult<UABuiltInType>)>(
                    dataTypeId => this._builtInTypeResultDictionary.ContainsKey(dataTypeId),
                    list => list.Select(dataTypeId =>
                        (dataTypeId, this._builtInTypeResultDictionary[dataTypeId])),
                    ids => ids.Zip(this.RetrieveBuiltInTypes(ids, recursionLevel),
                        (id, result) => (id, result)));
            }

            // Results are keyed by ID here, so the order in which the two branches returned them
            // does not matter.
            var dictionary = results.ToDictionary(tuple => tuple.Item1, tuple => tuple.Item2);
            return dataTypeIdList.Select(id => dictionary[id]).ToArray();
        }

        /// <summary>
        /// Failed reads pass their failure on. Successful reads that have option set values take
        /// the option set path, even if a definition was also read. The remaining reads are split
        /// by whether a data type definition is present.
        /// </summary>
        [NotNull]
        private ValueTuple<UANodeId, ValueResult<UADataTypeDescription>>[]
            DataTypeDescriptionResultTuplesFromCombinedResults([NotNull]
                [ItemNotNull]
                IReadOnlyList<ValueTuple<UANodeId,
                    ValueResult<ValueTuple<UAQualifiedName, string[], UADataTypeDefinition>>>> combinedResultList,
                bool searchSupertypes)
        {
            return combinedResultList.IfThenElse<ValueTuple<UANodeId, ValueResult<ValueTuple<UAQualifiedName, string[], UADataTypeDefinition>>>,
                ValueTuple<UANodeId, ValueResult<UADataTypeDescription>>>(
                    tuple => !tuple.Item2.Succeeded,
                    list => list.Select(tuple =>
                        (tuple.Item1, ValueResult.FromFailed<UADataTypeDescription>(tuple.Item2))),
                    list => list.IfThenElse<ValueTuple<UANodeId, ValueResult<ValueTuple<UAQualifiedName, string[], UADataTypeDefinition>>>,
                        ValueTuple<UANodeId, ValueResult<UADataTypeDescription>>>(
                        tuple => tuple.Item2.Value.Item2 != null,
                        optionSetTuples => DataTypeDescriptionResultTuplesFromOptionSetValuesInputs(optionSetTuples.Select(tuple =>
                            (tuple.Item1, tuple.Item2.Value.Item1, tuple.Item2.Value.Item2)).ToList()),
                        definitionTuples => DataTypeDescriptionResultTuplesFromDataTypeDefinitionInputList(definitionTuples.Select(tuple =>
                            (tuple.Item1, tuple.Item2.Value.Item1, tuple.Item2.Value.Item3)).ToList(), searchSupertypes)));
        }

        /// <summary>
        /// Resolves one group of IDs in three steps: intrinsic descriptions first, then three reads
        /// per remaining node, then conversion of the read results. The returned array has one
        /// entry per input ID, in input order.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private ValueResult<UADataTypeDescription>[] InternalFindDataTypeDescriptions(
            [ItemNotNull][NotNull] IReadOnlyList<UANodeId> dataTypeIdList, bool searchSupertypes)
        {
            // Duplicate IDs are resolved once; the loop at the end copies the shared result into
            // every position where that ID appears.
            var hashSet = new HashSet<UANodeId>(dataTypeIdList);

            var result = new Dictionary<UANodeId, ValueResult<UADataTypeDescription>>();
            var descriptionLessIdSet = new HashSet<UANodeId>();

            // Scan for built-in types first
            foreach (var dataTypeId in hashSet)
            {
                UADataTypeDescription intrinsicDataTypeDescription = IntrinsicDataTypeDescriptionFromDataTypeId(dataTypeId);
                if (intrinsicDataTypeDescription is null)
                {
                    descriptionLessIdSet.AddNew(dataTypeId);
                    continue;
                }
                result.AddNew(dataTypeId, ValueResult.Success(intrinsicDataTypeDescription));
            }

            // Now do the rest, first reading asynchronously, then processing it
            UAReadOperation[] operations = descriptionLessIdSet.SelectMany(id => new[]
            {
                new UAReadArguments(this.EndpointDescriptor, id, UAAttributeId.BrowseName),
                new UAReadArguments(this.EndpointDescriptor,
                    id + UABrowsePathElement.HasProperty(UABrowseNames.OptionSetValues)),
                new UAReadArguments(this.EndpointDescriptor, id, UAAttributeId.DataTypeDefinition)
            }).Select(arguments => this._operationFactory.CreateRead(arguments)).ToArray();

            // The operations come in groups of three per node: browse name, OptionSetValues
            // property value, DataTypeDefinition. Group i uses indexes 3i, 3i+1 and 3i+2; with two
            // nodes, that is 0–2 and 3–5. The node ID comes from the first operation's arguments.
            // The parallel query may reorder groups, which is harmless because results are stored
            // by ID.
            var combinedResultList = Enumerable.Range(0, operations.Length / 3).AsParallel().Select(i => (
                ((UANodeArguments)operations[3 * i].Arguments).NodeDescriptor.NodeId,
                operations[3 * i].Result, operations[3 * i + 1].Result, operations[3 * i + 2].Result)).Select(GetCombinedResult)
                .ToList();

            // These tuples cover the nodes that went through the reads; together with the
            // intrinsic entries added above, they fill the lookup used below.
            foreach (var tuple in DataTypeDescriptionResultTuplesFromCombinedResults(combinedResultList, searchSupertypes))
            {
                result.AddNew(tuple.Item1, tuple.Item2);
            }

            var count = dataTypeIdList.Count;
            var array = new ValueResult<UADataTypeDescription>[count];
            for (var index = 0; index < count; index++)
            {
                var id = dataTypeIdList[index];
                // An ID listed more than once gets the same result object at each of its
                // positions.
                var value = result[id];
                array[index] = value;
            }
            return array;
        }

        /// <summary>
        /// Merges the three reads of one node into one result. The browse name must be present and
        /// non-null, while the option set values and data type definition are optional and come
        /// back as null when absent. The first failure, checked in that order, becomes the node's
        /// result.
        /// </summary>
        private (UANodeId, ValueResult<(UAQualifiedName, string[], UADataTypeDefinition)>) GetCombinedResult(
            (UANodeId, UAAttributeDataResult, UAAttributeDataResult, UAAttributeDataResult) argument)
        {
            var browseNameResult =
                argument.Item2.ToNotNullValueResult<UAQualifiedName>(TransformException, () => new OperationArguments());
            if (!browseNameResult.Succeeded)
                return (argument.Item1, ValueResult.FromFailed<(UAQualifiedName, string[], UADataTypeDefinition)>(
                    browseNameResult));
            var browseName = browseNameResult.Value;

            var optionSetValuesResult = argument.Item3.ToOptionalNodeValueResult<string[]>(TransformException);
            if (!optionSetValuesResult.Succeeded)
                return (argument.Item1, ValueResult.FromFailed<(UAQualifiedName, string[], UADataTypeDefinition)>(
                    optionSetValuesResult));
            var optionSetValues = optionSetValuesResult.Value;

            var dataTypeDefinitionResult =
                argument.Item4.ToOptionalAttributeValueResult<UADataTypeDefinition>(TransformException);
            if (!dataTypeDefinitionResult.Succeeded)
                return (argument.Item1, ValueResult.FromFailed<(UAQualifiedName, string[], UADataTypeDefinition
                    )>(dataTypeDefinitionResult));
            UADataTypeDefinition dataTypeDefinition = dataTypeDefinitionResult.Value;

            return (argument.Item1, ValueResult.Success<(UAQualifiedName, string[], UADataTypeDefinition)>((browseName,
                optionSetValues, dataTypeDefinition)));
        }

        /// <summary>
        /// Runs the supertype walk for uncached IDs and records each result in the cache, relying
        /// on ObtainBuiltInTypes returning results in the order of dataTypeIdList.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private ValueResult<UABuiltInType>[] RetrieveBuiltInTypes(
            [ItemNotNull][NotNull] IReadOnlyList<UANodeId> dataTypeIdList, int recursionLevel)
        {
            // Runs inside the lock taken by FindBuiltInTypes, so the dictionary writes below are
            // guarded by it.
            ValueResult<UABuiltInType>[] localResults = this.ObtainBuiltInTypes(dataTypeIdList, recursionLevel);

            foreach (Tuple<UANodeId, ValueResult<UABuiltInType>> tuple in dataTypeIdList.Zip(localResults,
                Tuple.Create))
            {
                ValueResult<UABuiltInType> storedResult;
                if (tuple.Item2 != null)
                {
                    // The cache gets a new result built from this one with State set to null; the
                    // array returned to the caller keeps the original result objects.
                    storedResult = new ValueResult<UABuiltInType>(tuple.Item2);
                    storedResult.State = null;
                }
                else
                    storedResult = null;
                // A null result is cached as null as well, so later lookups of this ID return null
                // without browsing again.
                this._builtInTypeResultDictionary[tuple.Item1] = storedResult;
            }
            return localResults;
        }
        #endregion
    }
}
