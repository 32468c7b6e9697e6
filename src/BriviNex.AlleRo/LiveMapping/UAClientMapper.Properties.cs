using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

#nullable enable

namespace BriviNex.EasyOpc.UA.LiveMapping
{
    #region Class UAClientMapper - Properties

    partial class UAClientMapper
    {
        /// <summary>
        /// Gets ths client object that this mapper uses to make OPC operations.
        /// </summary>
        [Browsable(false)]
        [Description("The client object that this mapper uses to make OPC operations.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IEasyUAClient Client
        {
// ReSharper disable PossibleNullReferenceException
            [Pure]
            get => _client;
// ReSharper restore PossibleNullReferenceException
            set
            {
                // Pre-conditions
                Always.RequiresNotNull(value, nameof(value));
                // It does not make sense to change the client when there are active mappings.
                Always.RequiresState(value == Client || SubscribedMonitoredItemCount == 0,
                    "Cannot change the client object in the OPC-UA mapper while there are monitored items subscribed to by the mapper.");

                // No unsubscribe or other cleanup happens here; the guard above is what stops
                // subscriptions from being orphaned on the old client.
                _client = value;
            }
        }

        /// <summary>
        /// For internal use - function that handles deferred mapping of nodes.
        /// </summary>
        /// <value>
        /// Deferred mapping function.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [CanBeNull]
        public Func<UAMappingContext, Type, object?>? DeferredMapNodeFunction
        {
            // Used by DeferredMapNode, which throws while this is null.
            [Pure]
            get => _deferredMapNodeFunction;
            set => _deferredMapNodeFunction = value;
        }

        /// <summary>
        /// Gets or sets the fastest sampling interval allowed by this mapper.
        /// </summary>
        /// <value>The fastest sampling interval allowed by this mapper.</value>
        [DisplayName("Fastest Sampling Interval"), Description("The fastest sampling interval allowed by this mapper.")]
        [DefaultValue(0)]
        [PropertyBehavior(true)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int FastestSamplingInterval
        {
            [Pure]
            get => _fastestSamplingInterval;
            // Not validated; zero or negative disables the sampling floor.
            set => _fastestSamplingInterval = value;
        }

        /// <summary>
        /// Gets or sets the default <see cref="UAMappingContext"/> object to be used when
        /// a mapper needs to create a new context for an execution.
        /// </summary>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public new UAMappingContext MappingContextTemplate
        {
            // This cast assumes the base only ever holds a UAMappingContext, which this type's
            // setter enforces.
            [Pure]
            get => (UAMappingContext) base.MappingContextTemplate;
            set
            {
                // Null is rejected here, although the constructors accept a null template and fall
                // back to a default.
                Always.RequiresNotNull(value, nameof(value));
                base.MappingContextTemplate = value;
            }
        }

        /// <summary>
        /// Gets the mapping provider to be used by the mapper to create mappings for requested paths.
        /// </summary>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public new UAMappingProvider MappingProvider
        {
            // Safe only because every constructor passes a UAMappingProvider or copies from
            // another UAClientMapper.
            [Pure]
            get => (UAMappingProvider) base.MappingProvider;
        }

        /// <summary>
        /// Gets all the mappings that were created by this mapper.
        /// </summary>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public new IEnumerable<UAMapping> Mappings
        {
// ReSharper disable once AssignNullToNotNullAttribute
            [Pure]
            get => base.Mappings.Cast<UAMapping>();
        }

        /// <summary>
        /// Gets the number of subscribed monitored items.
        /// </summary>
        [Browsable(false)]
        public int SubscribedMonitoredItemCount
        {
            // Unsynchronized read; a value read outside the Serialize lock can be stale.
            [Pure]
            get => _subscribedMonitoredItemCount;

            // Private so only ProcessSubscribes and ProcessUnsubscribes adjust it, both inside the
            // lock.
            private set => _subscribedMonitoredItemCount = value;
        }
    }
    #endregion
}
