// Like the UA client operation context (UAClientOperationContext).
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Collects, for one operation of the OPC Data Access client mapper, the mappings to process, grouped by their
    /// sources.
    /// </summary>
    [ComVisible(false)]
    public sealed class DAClientOperationContext : AbstractOperationContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientOperationContext"/> class.
        /// </summary>
        /// <param name="clientMapper">The client mapper that performs the operation.</param>
        public DAClientOperationContext([NotNull] DAClientMapper clientMapper)
        {
            Always.RequiresNotNull(clientMapper, nameof(clientMapper));
            ClientMapper = clientMapper;
        }

        /// <summary>
        /// The client mapper that performs the operation.
        /// </summary>
        [NotNull]
        public DAClientMapper ClientMapper { get; }

        [NotNull]
        public SourceToMappingsDictionary<DAPropertySource, DAClientPropertyMapping> GetPropertyDictionary { get; } =
            new SourceToMappingsDictionary<DAPropertySource, DAClientPropertyMapping>();

        [NotNull]
        public SourceToMappingsDictionary<DAClientItemSource, DAClientItemMapping> ReadItemDictionary { get; } =
            new SourceToMappingsDictionary<DAClientItemSource, DAClientItemMapping>();

        [NotNull]
        public SourceToMappingsDictionary<DAClientItemSource, DAClientItemMapping> SubscribeItemDictionary { get; } =
            new SourceToMappingsDictionary<DAClientItemSource, DAClientItemMapping>();

        [NotNull]
        public SourceToMappingsDictionary<DAClientItemSource, DAClientItemMapping> UnsubscribeItemDictionary { get; } =
            new SourceToMappingsDictionary<DAClientItemSource, DAClientItemMapping>();

        [NotNull]
        public SourceToMappingsDictionary<DAClientItemSource, DAClientItemMapping> WriteItemDictionary { get; } =
            new SourceToMappingsDictionary<DAClientItemSource, DAClientItemMapping>();

        public void RegisterGetProperty([NotNull] DAClientPropertyMapping clientPropertyMapping) =>
            RegisterOperation(Always.PassThroughNonNull(clientPropertyMapping, nameof(clientPropertyMapping)), GetPropertyDictionary);

        public void RegisterReadItem([NotNull] DAClientItemMapping clientItemMapping) =>
            RegisterOperation(Always.PassThroughNonNull(clientItemMapping, nameof(clientItemMapping)), ReadItemDictionary);

        public void RegisterSubscribeItem([NotNull] DAClientItemMapping clientItemMapping)
        {
            Always.RequiresNotNull(clientItemMapping, nameof(clientItemMapping));
            // A subscription needs the group parameters (the update rate), from the mapping context of the item.
            if (clientItemMapping.MappingSource != null && clientItemMapping.MappingSource.GroupParameters == null)
                throw new ExecutionException("The OPC-DA item source has no group parameters (update rate) to subscribe with.");
            RegisterOperation(clientItemMapping, SubscribeItemDictionary);
        }

        public void RegisterUnsubscribeItem([NotNull] DAClientItemMapping clientItemMapping) =>
            RegisterOperation(Always.PassThroughNonNull(clientItemMapping, nameof(clientItemMapping)), UnsubscribeItemDictionary);

        public void RegisterWriteItem([NotNull] DAClientItemMapping clientItemMapping) =>
            RegisterOperation(Always.PassThroughNonNull(clientItemMapping, nameof(clientItemMapping)), WriteItemDictionary);
    }
}
