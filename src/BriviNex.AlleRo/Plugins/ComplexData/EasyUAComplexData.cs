namespace BriviNex.EasyOpc.UA.Plugins.ComplexData
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Collections.Generic.Internal;
    using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
    using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
    using BriviNex.BaseLib.Collections.ObjectModel.Internal;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.OperationModel.Generic;

    /// <summary>
    /// Miscellaneous data-related services to facilitate working with complex (extension object) data.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EasyUAComplexData
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="dataTypeModelProvider">Provides access to the data type model.</param>
        /// <param name="dataTypeDictionaryProvider">Provides access to the data type dictionaries.</param>
        /// <param name="dataTypeDefinitionProvider">Provides access to the data type system definitions.</param>
        /// <param name="serverTables">Provides access to the tables of the OPC UA server.</param>
        public EasyUAComplexData(
            [NotNull] DataTypeModel.IUADataTypeModelProvider dataTypeModelProvider,
            [NotNull] DataTypeModel.IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
            [NotNull] DataTypeModel.IUADataTypeDefinitionProvider dataTypeDefinitionProvider,
            [NotNull] Services.IUAServerTables serverTables)
        {
            // All four providers are checked before any field is set, so a null argument leaves no
            // partly built instance.
            Always.RequiresNotNull(dataTypeModelProvider, nameof(dataTypeModelProvider));
            Always.RequiresNotNull(dataTypeDictionaryProvider, nameof(dataTypeDictionaryProvider));
            Always.RequiresNotNull(dataTypeDefinitionProvider, nameof(dataTypeDefinitionProvider));
            Always.RequiresNotNull(serverTables, nameof(serverTables));

            _dataTypeDefinitionProvider = dataTypeDefinitionProvider;
            _dataTypeDictionaryProvider = dataTypeDictionaryProvider;
            _dataTypeModelProvider = dataTypeModelProvider;

            this.ServerTables = serverTables;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// The data type system definition provider.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DataTypeModel.IUADataTypeDefinitionProvider _dataTypeDefinitionProvider;

        /// <summary>
        /// The data type dictionary provider.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DataTypeModel.IUADataTypeDictionaryProvider _dataTypeDictionaryProvider;

        /// <summary>
        /// The data type model provider.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DataTypeModel.IUADataTypeModelProvider _dataTypeModelProvider;

        /// <summary>
        /// Provides access to the table of data type systems, keyed by the encoding node name.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly KeyedCollection<AddressSpace.UAQualifiedName, DataTypeModel.IUADataTypeSystem> _dataTypeSystemsByEncodingName =
            new SelectorDefinedKeyedCollection<AddressSpace.UAQualifiedName, DataTypeModel.IUADataTypeSystem>(
                (system) => system.EncodingName
            );

        /// <summary>
        /// Provides access to the table of data type systems, keyed by the extension object type.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly KeyedCollection<UAExtensionObjectType, DataTypeModel.IUADataTypeSystem> _dataTypeSystemsByExtensionObjectType =
            new SelectorDefinedKeyedCollection<UAExtensionObjectType, DataTypeModel.IUADataTypeSystem>(
                (system) => system.ExtensionObjectType
            );

        #endregion

        #region Public Properties

        /// <summary>
        /// The data type definition provider.
        /// </summary>
        [NotNull]
        public DataTypeModel.IUADataTypeDefinitionProvider DataTypeDefinitionProvider => _dataTypeDefinitionProvider;

        /// <summary>
        /// The data type dictionary provider.
        /// </summary>
        [NotNull]
        public DataTypeModel.IUADataTypeDictionaryProvider DataTypeDictionaryProvider => _dataTypeDictionaryProvider;

        /// <summary>
        /// The data type model provider.
        /// </summary>
        [NotNull]
        public DataTypeModel.IUADataTypeModelProvider DataTypeModelProvider => _dataTypeModelProvider;

        /// <summary>
        /// Provides access to the tables of the OPC UA server.
        /// </summary>
        [NotNull]
        public Services.IUAServerTables ServerTables { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the specified data type dictionaries to the specified data type systems.
        /// </summary>
        /// <param name="resultList">List of results from getting the data type dictionaries, only successful ones
        /// are processed: the dictionaries are added to their data type systems.</param>
        public void AddDataTypeDictionaries(
            [ItemNotNull][NotNull] IReadOnlyList<ValueResult<Tuple<DataTypeModel.IUADataTypeSystem, InformationModel.UAModelNodeDescriptor>>> resultList)
        {
            // Checks the list and every result in it for null, not just the list itself.
            Always.RequiresAllNotNull(resultList, nameof(resultList));

            // Failed results are dropped here without being reported; callers that need to know
            // about failures must look at resultList themselves.
            var tupleList = resultList
                .Where(result => result.Succeeded)
                .Select(result => result.Value)
                .ToList();

            this.AddDataTypeDictionaries(tupleList);
        }

        /// <summary>
        /// Finds an encoding ID for the extension object type.
        /// </summary>
        /// <param name="encodingNodeElementCollection">Collection of nodes containing information about the encoding node IDs.</param>
        /// <param name="extensionObjectType">Identification of the extension object type.</param>
        [NotNull]
        public ValueResult<AddressSpace.UANodeId> FindDataTypeEncodingId(
            [ItemNotNull][NotNull] AddressSpace.UANodeElementCollection encodingNodeElementCollection,
            UAExtensionObjectType extensionObjectType)
        {
            Always.RequiresAllNotNull(encodingNodeElementCollection, nameof(encodingNodeElementCollection));

            // The lookup goes by extension object type first and only then matches the system's
            // encoding name against the browse names, so a type with no registered system fails
            // before the collection is looked at.
            if (!_dataTypeSystemsByExtensionObjectType.TryGetValue(extensionObjectType, out var dataTypeSystem))
                return ValueResult.Failure<AddressSpace.UANodeId>(new Engine.UAEngineException(10001,
                    string.Format(CultureInfo.CurrentCulture, "No data type system is registered for the extension object type \"{0}\".", extensionObjectType)));

            var encodingName = dataTypeSystem.EncodingName;
            // The first element whose browse name matches is used; any later elements with the
            // same name are ignored.
            var encodingNodeElement = encodingNodeElementCollection
                .FirstOrDefault(element => element.BrowseName == encodingName);

            // The two failure codes tell the cases apart: 10001 means no system is registered for
            // the type, 10002 means a system was found but no node carries its encoding name.
            if (encodingNodeElement is null)
                return ValueResult.Failure<AddressSpace.UANodeId>(new Engine.UAEngineException(10002,
                    string.Format(CultureInfo.CurrentCulture, "No encoding node found for encoding name \"{0}\".", encodingName)));

            return ValueResult.Success(encodingNodeElement.NodeId);
        }

        /// <summary>
        /// Finds a data type system given the extension object type of the instance.
        /// </summary>
        /// <param name="extensionObjectType">UA extension object type to match.</param>
        /// <returns>The resulting data type system, or <c>null</c> if not found.</returns>
        [CanBeNull]
        public DataTypeModel.IUADataTypeSystem FindDataTypeSystem(UAExtensionObjectType extensionObjectType)
        {
            // A missing registration gives null rather than an exception; callers must check for
            // it.
            return _dataTypeSystemsByExtensionObjectType.TryGetValue(extensionObjectType, out var result)
                ? result
                : null;
        }

        /// <summary>
        /// Performs the specified action with all data type systems locked, i.e. under exclusive access.
        /// The action can for example safely modify them, or access non-thread-safe parts of them.
        /// </summary>
        public void PerformWithLockedDataTypeSystems([NotNull] Action action)
        {
            Always.RequiresNotNull(action, nameof(action));

            // Every registered system is used as its own monitor. Other code that locks a single
            // system will block here until the action ends. The lock covers only systems
            // registered at this moment; one registered during the action is not locked.
            _dataTypeSystemsByExtensionObjectType.ForAll(Monitor.Enter);
            try
            {
                // Monitor is reentrant, so the action may lock a system again on this same thread,
                // but it must not wait on another thread that needs any of these locks, or it will
                // deadlock.
                action();
            }
            finally
            {
                // Exits walk the same collection as the entries. If the action registers a new
                // system, this loop would try to exit a monitor that was never entered, so
                // registration must not happen inside the action.
                _dataTypeSystemsByExtensionObjectType.ForAll(Monitor.Exit);
            }
        }

        /// <summary>
        /// Registers the data type system.
        /// </summary>
        /// <param name="dataTypeSystem">Data type system to register.</param>
        public void RegisterDataTypeSystem([NotNull] DataTypeModel.IUADataTypeSystem dataTypeSystem)
        {
            Always.RequiresNotNull(dataTypeSystem, nameof(dataTypeSystem));

            // The system goes into both tables, keyed by encoding name and by extension object
            // type, so both keys must be unique across all registered systems. If the second add
            // fails, the first add is not undone and the tables stop matching.
            _dataTypeSystemsByEncodingName.AddNew(dataTypeSystem);
            _dataTypeSystemsByExtensionObjectType.AddNew(dataTypeSystem);
        }

        /// <summary>
        /// Finds a data type system given the encoding name of an instance.
        /// </summary>
        /// <param name="encodingName">UA qualified name of the encoding node.</param>
        /// <returns>The resulting data type system, or <c>null</c> if not found.</returns>
        [CanBeNull]
        public DataTypeModel.IUADataTypeSystem FindDataTypeSystem(
            [NotNull] AddressSpace.UAQualifiedName encodingName)
        {
            Always.RequiresNotNull(encodingName, nameof(encodingName));

            // Same null-on-miss rule as the lookup by extension object type; only the key differs.
            return _dataTypeSystemsByEncodingName.TryGetValue(encodingName, out var result)
                ? result
                : null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds the specified data type dictionaries.
        /// </summary>
        /// <param name="tupleList">Sequence of tuples containing the data type dictionaries and
        /// the data type systems.</param>
        private void AddDataTypeDictionaries(
            [ItemNotNull][NotNull] IReadOnlyList<Tuple<DataTypeModel.IUADataTypeSystem, InformationModel.UAModelNodeDescriptor>> tupleList)
        {
            // Entries whose system already holds the dictionary are passed over; only the rest are
            // fetched from the provider, and the tuple comparer lets OptimizingForEach treat equal
            // system/descriptor pairs as one.
            tupleList
                .ToList()
                .OptimizingForEach(
                    distinctTuples => distinctTuples
                        .IfThenElse(
                            (tuple) => tuple.Item1.HasDataTypeDictionary(tuple.Item2),
                            _ => { },
                            (tuples) =>
                            {
                                // Zip pairs each tuple with the result at the same position, so
                                // this relies on the provider returning exactly one result per
                                // requested ID, in request order; extra results on either side are
                                // dropped without notice.
                                tuples
                                    .Zip(
                                        _dataTypeDictionaryProvider.GetDataTypeDictionariesFromDataTypeDictionaryIds(
                                            tuples
                                                .Select((tuple) => tuple.Item2)
                                                .ToList()
                                        ),
                                        (tuple, result) => Tuple.Create(tuple, result)
                                    )
                                    .ForAll(
                                        (tuple) =>
                                        {
                                            // A failed fetch leaves that system without the
                                            // dictionary and raises nothing here, so a later
                                            // attempt can fetch it again.
                                            if (tuple.Item2.Succeeded)
                                            {
                                                tuple.Item1.Item1.AddDataTypeDictionary(tuple.Item1.Item2, tuple.Item2.Value);
                                            }
                                        }
                                    );
                            }
                        ),
                    new TupleEqualityComparer<DataTypeModel.IUADataTypeSystem, InformationModel.UAModelNodeDescriptor>()
                );
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// Defines the object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
