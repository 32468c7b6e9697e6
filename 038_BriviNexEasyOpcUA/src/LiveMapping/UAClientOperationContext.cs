using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.UA.Operations;

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    /// <summary>
    /// Context for the <see cref="UAClientMapper"/>.
    /// </summary>
    [CLSCompliant(true), ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class UAClientOperationContext : AbstractOperationContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientOperationContext"/> class.
        /// </summary>
        /// <param name="clientMapper">The client mapper.</param>
        public UAClientOperationContext([NotNull] UAClientMapper clientMapper)
        {
            // A null mapper is rejected here, so every context is tied to a mapper from the start;
            // the invariant below relies on ClientMapper never being null.
            ContractUtils.RequiresNotNull(clientMapper, "clientMapper");
            ClientMapper = clientMapper;
            ReadDataDictionary = new SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping>();
            SubscribeDataDictionary = new SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping>();
            UnsubscribeDataDictionary = new SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping>();
            WriteDataDictionary = new SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping>();
        }

        /// <summary>
        /// Gets the client mapper to which this context belongs.
        /// </summary>
        [NotNull]
        public UAClientMapper ClientMapper { get; private set; }

        /// <summary>
        /// Gets a dictionary containing the registered read operations.
        /// </summary>
        [NotNull]
        public SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping> ReadDataDictionary { get; private set; }

        /// <summary>
        /// Gets a dictionary containing the registered data subscribe operations.
        /// </summary>
        [NotNull]
        public SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping> SubscribeDataDictionary { get; private set; }

        /// <summary>
        /// Gets a dictionary containing the registered data unsubscribe operations.
        /// </summary>
        [NotNull]
        public SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping> UnsubscribeDataDictionary { get; private set; }

        /// <summary>
        /// Gets a dictionary containing the registered write operations.
        /// </summary>
        [NotNull]
        public SourceToMappingsDictionary<UAClientDataMappingSource, UAClientDataMapping> WriteDataDictionary { get; private set; }

        /// <summary>
        /// Registers a client data mapping as participating in the <see cref="UAClientMapper.ReadData"/> operation.
        /// </summary>
        /// <param name="clientDataMapping">The client data mapping.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void RegisterReadData([NotNull] UAClientDataMapping clientDataMapping)
        {
            // A null mapping is rejected before registration, so the read dictionary never
            // receives a null mapping from this method.
            ContractUtils.RequiresNotNull(clientDataMapping, "clientDataMapping");
        }

        /// <summary>
        /// Registers a client data mapping as participating in the <see cref="UAClientMapper.SubscribeData"/> operation.
        /// </summary>
        /// <param name="clientDataMapping">The client data mapping.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void RegisterSubscribeData([NotNull] UAClientDataMapping clientDataMapping)
        {
            // A null mapping is rejected the same way as in RegisterReadData, which keeps the
            // subscribe dictionary free of null mappings.
            ContractUtils.RequiresNotNull(clientDataMapping, "clientDataMapping");
        }
        
        /// <summary>
        /// Registers a client data mapping as participating in the <see cref="UAClientMapper.UnsubscribeData"/> operation.
        /// </summary>
        /// <param name="clientDataMapping">The client data mapping.</param>
        public void RegisterUnsubscribeData([NotNull] UAClientDataMapping clientDataMapping)
        {
            // This method has no CA1062 suppression, yet it still rejects null through the
            // contract helper.
            ContractUtils.RequiresNotNull(clientDataMapping, "clientDataMapping");
        }

        /// <summary>
        /// Registers a client data mapping as participating in the <see cref="UAClientMapper.WriteData"/> operation.
        /// </summary>
        /// <param name="clientDataMapping">The client data mapping.</param>
        public void RegisterWriteData([NotNull] UAClientDataMapping clientDataMapping)
        {
            ContractUtils.RequiresNotNull(clientDataMapping, "clientDataMapping");
        }

        #region Object Invariant

        /// <summary>
        /// Code Contracts checks these conditions after every public member runs. Any new
        /// constructor or setter path must leave the mapper and all four dictionaries non-null, or
        /// the invariant fails.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(ClientMapper != null);
            System.Diagnostics.Contracts.Contract.Invariant(ReadDataDictionary != null);
            System.Diagnostics.Contracts.Contract.Invariant(SubscribeDataDictionary != null);
            System.Diagnostics.Contracts.Contract.Invariant(UnsubscribeDataDictionary != null);
            System.Diagnostics.Contracts.Contract.Invariant(WriteDataDictionary != null);
        }

        #endregion
    }
}
