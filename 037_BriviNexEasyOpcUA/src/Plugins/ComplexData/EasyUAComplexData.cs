using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Xml.XPath;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Services;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData
{
    /// <summary>
    /// A component that helps work with complex UA data.
    /// </summary>
    [ComVisible(false)]
    public class EasyUAComplexData
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataTypeModelProvider">
        ///     Data type model provider.
        /// </param>
        /// <param name="dataTypeDictionaryProvider">
        ///     Data type dictionary provider.
        /// </param>
        /// <param name="dataTypeDefinitionProvider">
        ///     Data type definition provider.
        /// </param>
        /// <param name="serverTables">
        ///     Server tables.
        /// </param>
        // ReSharper disable ParameterOnlyUsedForPreconditionCheck.Local
        public EasyUAComplexData(
            [NotNull] IUADataTypeModelProvider dataTypeModelProvider,
            [NotNull] IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
            [NotNull] IUADataTypeDefinitionProvider dataTypeDefinitionProvider,
            [NotNull] IUAServerTables serverTables)
        {
            // The providers are only stored here; each one is validated up front so that the
            // NotNull properties below hold for the object's whole lifetime.
            Always.RequiresNotNull(dataTypeModelProvider, "dataTypeModelProvider");
            Always.RequiresNotNull(dataTypeDictionaryProvider, "dataTypeDictionaryProvider");
            Always.RequiresNotNull(dataTypeDefinitionProvider, "dataTypeDefinitionProvider");
            Always.RequiresNotNull(serverTables, "serverTables");

            _dataTypeDefinitionProvider = dataTypeDefinitionProvider;
            _dataTypeDictionaryProvider = dataTypeDictionaryProvider;
            _dataTypeModelProvider = dataTypeModelProvider;
            ServerTables = serverTables;
        }
        // ReSharper restore ParameterOnlyUsedForPreconditionCheck.Local

        /// <summary>
        /// Add data type dictionaries from the list of specified result pairs (data type system and data type dictionary ID).
        /// </summary>
        /// <param name="resultList">
        ///     Result list.
        /// </param>
        public void AddDataTypeDictionaries(
            [NotNull] [ItemNotNull] IReadOnlyList<ValueResult<Tuple<IUADataTypeSystem, UAModelNodeDescriptor>>> resultList)
        {
            Always.RequiresAllNotNull(resultList, "resultList");

            // Failed results are dropped silently here, so an empty or all-failed list is a no-op
            // rather than an error.
            var resultPairListFiltered = resultList
                .Where(result => result.Succeeded)
                .Select(result => result.Value)
                .ToList();

            AddDataTypeDictionaries(resultPairListFiltered);       
        }

        /// <summary>
        /// Find data type encoding ID inside the specified encoding node element collection corresponding
        /// to specified extension object type.
        /// </summary>
        /// <param name="encodingNodeElementCollection">
        ///     Encoding node element collection.
        /// </param>
        /// <param name="extensionObjectType">
        ///     Extension object type.
        /// </param>
        /// <returns>
        ///     The data type encoding ID.
        /// </returns>
        [NotNull]
        public ValueResult<UANodeId> FindDataTypeEncodingId(
            [NotNull] [ItemNotNull] UANodeElementCollection encodingNodeElementCollection,
            UAExtensionObjectType extensionObjectType)
        {
            Always.RequiresAllNotNull(encodingNodeElementCollection, "encodingNodeElementCollection");

            IUADataTypeSystem system;
            // Lookup is by extension object type, which is unique per registered system; the
            // encoding name is then taken from that system.
            if (!_dataTypeSystemsByExtensionObjectType.TryGetValue(extensionObjectType, out system))
            {
                // Failures are returned as results rather than thrown, so callers must check
                // Succeeded before reading the node ID.
                return ValueResult.Failure<UANodeId>(new UAEngineException(10001,
                    string.Format(CultureInfo.CurrentCulture,
                        @"No data type system is registered for the extension object type ""{0}"".",
                        extensionObjectType)));
            }
            var encodingName = system.EncodingName;

            // The first element whose browse name equals the system's encoding name wins; any
            // later duplicates are ignored.
            var nodeElement = encodingNodeElementCollection.FirstOrDefault(element => element.BrowseName == encodingName);
            if (nodeElement == null)
            {
                return ValueResult.Failure<UANodeId>(new UAEngineException(10002,
                    string.Format(CultureInfo.CurrentCulture,
                        @"No encoding node found for encoding name ""{0}"".",
                        encodingName)));
            }

            return ValueResult.Success(nodeElement.NodeId);
        }

        /// <summary>
        /// Finds a data type system for the specified extension object type.
        /// </summary>
        /// <param name="extensionObjectType">
        ///     Extension object type.
        /// </param>
        /// <returns>
        ///     The data type system.
        /// </returns>
        [CanBeNull]
        public IUADataTypeSystem FindDataTypeSystem(UAExtensionObjectType extensionObjectType)
        {
            IUADataTypeSystem system;
            // Returns null instead of failing when no system is registered for the type; this
            // overload has no argument to check.
            return _dataTypeSystemsByExtensionObjectType.TryGetValue(extensionObjectType, out system)
                ? system
                : null;
        }

        /// <summary>
        /// Performs specified action while data type systems are locked. The locking is done in the order as defined in the
        /// enumerable object.
        /// </summary>
        /// <param name="action">
        ///     Action.
        /// </param>
        public void PerformWithLockedDataTypeSystems([NotNull] Action action)
        {
            Always.RequiresNotNull(action, "action");

            // ReSharper disable ImplicitlyCapturedClosure
            // ReSharper disable LoopCanBeConvertedToQuery
            _dataTypeSystemsByExtensionObjectType.ForAll(Monitor.Enter);
            // ReSharper enable LoopCanBeConvertedToQuery
            try
            {
                action.Invoke();
            }
            finally
            {
                // Exits run in the same order as the enters, so locks are released first-acquired
                // first; Monitor.Exit on each system object pairs with the Monitor.Enter above,
                // and the finally block makes sure they are released even when the action throws.
                _dataTypeSystemsByExtensionObjectType.ForAll(Monitor.Exit);
            }
            // ReSharper restore ImplicitlyCapturedClosure
        }

        /// <summary>
        /// Registers a new data type system.
        /// </summary>
        /// <param name="dataTypeSystem">
        ///     Data type system.
        /// </param>
        /// <remarks>
        ///     <para>
        ///         An exception is thrown if the system is already registered.
        ///     </para>
        /// </remarks>
        public void RegisterDataTypeSystem([NotNull] IUADataTypeSystem dataTypeSystem)
        {
            Always.RequiresNotNull(dataTypeSystem, "dataTypeSystem");

            // Both maps must hold the same set of systems. If the second add throws because the
            // extension object type is already taken, the system stays registered by encoding name
            // only.
            _dataTypeSystemsByEncodingName.AddNew(dataTypeSystem);
            _dataTypeSystemsByExtensionObjectType.AddNew(dataTypeSystem);
        }

        /// <summary>
        /// Data type definition provider being used.
        /// </summary>
        [NotNull]
        public IUADataTypeDefinitionProvider DataTypeDefinitionProvider
        {
            get { return _dataTypeDefinitionProvider; }
        }

        /// <summary>
        /// Data type dictionary (XML) provider being used.
        /// </summary>
        [NotNull]
        public IUADataTypeDictionaryProvider DataTypeDictionaryProvider
        {
            get { return _dataTypeDictionaryProvider; }
        }

        /// <summary>
        /// Data type model provider being used.
        /// </summary>
        [NotNull]
        public IUADataTypeModelProvider DataTypeModelProvider
        {
            get { return _dataTypeModelProvider; }
        }

        /// <summary>
        /// Server tables being used.
        /// </summary>
        [NotNull]
        public IUAServerTables ServerTables { get; }

        /// <summary>
        /// Finds a data type system for the specified encoding name.
        /// </summary>
        /// <param name="encodingName">
        ///     Encoding name.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
            Justification = "This is a method really, intentionally.")]
        [CanBeNull]
        public IUADataTypeSystem FindDataTypeSystem([NotNull] UAQualifiedName encodingName)
        {
            Always.RequiresNotNull(encodingName, "encodingName");

            IUADataTypeSystem system;
            // Keys compare by UAQualifiedName equality, so the namespace index as well as the name
            // must match.
            return _dataTypeSystemsByEncodingName.TryGetValue(encodingName, out system)
                ? system
                : null;
        }

        private void AddDataTypeDictionaries([ItemNotNull] [NotNull]
        IReadOnlyList<Tuple<IUADataTypeSystem, UAModelNodeDescriptor>> tupleList)
        {
            // Wrap the list so that it cannot change during the operation
            var tupleListOpt = tupleList.ToList();

            // Items are grouped using the tuple equality comparer, so duplicate (system,
            // dictionary ID) pairs are handled as one. Pairs whose system already holds that
            // dictionary are skipped, and only the remaining ones are fetched from the server in a
            // single batch call.
            tupleListOpt.OptimizingForEach(list2 =>
            {
                list2.IfThenElse(tuples => tuples.Item1.HasDataTypeDictionary(tuples.Item2),
                    tuples =>
                    {
                    },
                    tuples =>
                        // Process
                        tuples.Zip(_dataTypeDictionaryProvider.GetDataTypeDictionariesFromDataTypeDictionaryIds(
                                tuples.Select(tuple => tuple.Item2).ToList()),
                            Tuple.Create)
                            .ForAll(tuple =>
                            {
                                // A failed fetch is skipped without any report, so that system
                                // simply stays without that dictionary.
                                if (tuple.Item2.Succeeded)
                                    tuple.Item1.Item1.AddDataTypeDictionary(tuple.Item1.Item2, tuple.Item2.Value);
                            })
                );

            }, new TupleEqualityComparer<IUADataTypeSystem, UAModelNodeDescriptor>());
        }

        /// <summary>
        /// ObjectInvariant method required by Code Contracts.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Used by Code Contracts.")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IUADataTypeDefinitionProvider _dataTypeDefinitionProvider;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IUADataTypeDictionaryProvider _dataTypeDictionaryProvider;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IUADataTypeModelProvider _dataTypeModelProvider;

        /// <summary>A map from encoding item to registered data type system.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private readonly KeyedCollection<UAQualifiedName, IUADataTypeSystem> _dataTypeSystemsByEncodingName =
            new SelectorDefinedKeyedCollection<UAQualifiedName, IUADataTypeSystem>(system => system.EncodingName);

        /// <summary>A map from extension object type to registered data type system.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private readonly KeyedCollection<UAExtensionObjectType, IUADataTypeSystem> _dataTypeSystemsByExtensionObjectType =
            new SelectorDefinedKeyedCollection<UAExtensionObjectType, IUADataTypeSystem>(system => system.ExtensionObjectType);
    }
}
