// Like the UA client data mapping (UAClientDataMapping).
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// An OPC Data Access item mapping of the client mapper: it takes part in reads, subscriptions and writes as its
    /// operations allow.
    /// </summary>
    [ComVisible(false)]
    [DisplayName("OPC-DA Client Item Mapping")]
    public sealed class DAClientItemMapping : DAItemMapping, IDAClientMapping
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientItemMapping"/> class.
        /// </summary>
        /// <param name="parent">The parent mapping, if any.</param>
        /// <param name="itemType">The type of the item value.</param>
        /// <param name="kind">Which part of the item operation result is mapped.</param>
        /// <param name="operations">The operations this mapping takes part in.</param>
        public DAClientItemMapping([CanBeNull] AbstractMapping parent, [NotNull] Type itemType, DAItemMappingKind kind,
            DAItemMappingOperations operations)
            : base(parent, Always.PassThroughNonNull(itemType, nameof(itemType)), kind)
        {
            Operations = operations;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientItemMapping"/> class, with no parent mapping.
        /// </summary>
        public DAClientItemMapping([NotNull] Type itemType, DAItemMappingKind kind, DAItemMappingOperations operations)
            : this(null, Always.PassThroughNonNull(itemType, nameof(itemType)), kind, operations)
        {
        }

        /// <summary>
        /// The item source of this mapping.
        /// </summary>
        [CanBeNull]
        public new DAClientItemSource MappingSource => (DAClientItemSource)base.MappingSource;

        /// <summary>
        /// The operations this mapping takes part in.
        /// </summary>
        public DAItemMappingOperations Operations { get; }

        /// <summary>
        /// Determines whether this mapping is currently subscribed. The item source counts its subscribed mappings.
        /// </summary>
        public bool Subscribed
        {
            get => _subscribed;
            internal set
            {
                if (_subscribed == value)
                    return;
                _subscribed = value;
                DAClientItemSource itemSource = MappingSource;
                if (itemSource != null)
                    itemSource.SubscriptionCount += value ? 1 : -1;
            }
        }

        private bool _subscribed;

        void IDAClientMapping.Get(DAClientOperationContext clientOperationContext)
        {
            // Items are read, not got; only property mappings take part in the Get operation.
        }

        void IDAClientMapping.Read(DAClientOperationContext clientOperationContext)
        {
            Always.RequiresNotNull(clientOperationContext, nameof(clientOperationContext));
            if ((Operations & DAItemMappingOperations.Read) != 0)
                clientOperationContext.RegisterReadItem(this);
        }

        void IDAClientMapping.Subscribe(DAClientOperationContext clientOperationContext, bool active)
        {
            Always.RequiresNotNull(clientOperationContext, nameof(clientOperationContext));
            if ((Operations & DAItemMappingOperations.Subscribe) == 0)
                return;
            if (active)
            {
                if (!Subscribed)
                    clientOperationContext.RegisterSubscribeItem(this);
            }
            else if (Subscribed)
                clientOperationContext.RegisterUnsubscribeItem(this);
        }

        void IDAClientMapping.Write(DAClientOperationContext clientOperationContext)
        {
            Always.RequiresNotNull(clientOperationContext, nameof(clientOperationContext));
            if ((Operations & DAItemMappingOperations.Write) != 0)
                clientOperationContext.RegisterWriteItem(this);
        }
    }
}
