using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal
{
    /// <summary>
    /// Implements a notifiable read-only model provider that delegates to an inner provider.
    /// </summary>
    internal class UANotifiableReadOnlyModelProvider : IUANotifyModelChange, IUAReadOnlyModelProvider
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UANotifiableReadOnlyModelProvider(
            [NotNull] IUAReadOnlyModelProvider innerReadOnlyModelProvider)
        {
            _innerReadOnlyModelProvider = innerReadOnlyModelProvider;
            // Subscribes through a weak handler, so the inner provider's event does not keep this
            // wrapper alive; the removal callback lets the mimic detach itself from the inner
            // event.
            innerReadOnlyModelProvider.ModelUpdate += new WeakEventHandlerMimic<UAModelUpdateEventArgs>(InnerReadOnlyModelProviderOnModelChange,
                handler => innerReadOnlyModelProvider.ModelUpdate -= handler);
        }

        #region IUAReadOnlyModelProvider Members

        /// <summary>
        /// Performs a browse operation on a node of the model.
        /// </summary>
        /// <param name="modelNodeDescriptor">Descriptor of an address space node.</param>
        /// <param name="browseParameters">Parameters for the browse operation.</param>
        public UANodeElementCollectionResult Browse(UAModelNodeDescriptor modelNodeDescriptor, UABrowseParameters browseParameters)
        {
            return _innerReadOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Gets the data type of a node from the model.
        /// </summary>
        public ValueResult<UANodeId> GetDataTypeId(UAModelNodeDescriptor modelNodeDescriptor)
        {
           return _innerReadOnlyModelProvider.GetDataTypeId(modelNodeDescriptor);
        }

        /// <summary>
        /// Gets the value rank of a node from the model.
        /// </summary>
        public ValueResult<int> GetValueRank(UAModelNodeDescriptor modelNodeDescriptor)
        {
            return _innerReadOnlyModelProvider.GetValueRank(modelNodeDescriptor);
        }

        /// <summary>
        /// Determines whether the node represented by descriptor is a model node.
        /// </summary>
        /// <param name="modelNodeDescriptor">Address space node descriptor.</param>
        /// <returns>
        /// True if the node is a model node; false otherwise. Also, false if the node does not exist.
        /// </returns>
        public bool IsModelNode(UAModelNodeDescriptor modelNodeDescriptor)
        {
            return _innerReadOnlyModelProvider.IsModelNode(modelNodeDescriptor);
        }

        /// <summary>
        /// Notifies of a model change.
        /// </summary>
        public void NotifyModelChange(UAEndpointDescriptor endpointDescriptor,
            IReadOnlyList<UAModelChangeElement> modelChangeElementList)
        {
            // See if this connection has been lost; if so, ignore these notifications.
            // ReSharper disable once InconsistentlySynchronizedField
            lock (_unfeasibleEndpointDescriptorSet)
            {
                // Notices for an endpoint whose address space is being rebuilt are dropped. The
                // lock covers only the lookup, so the event is raised outside it and handlers
                // cannot block the set.
                if (_unfeasibleEndpointDescriptorSet.Contains(endpointDescriptor))
                    return;
            }

            // Invoke the ModelUpdate event
            ModelUpdate?.Invoke(this, new UAModelUpdateEventArgs(endpointDescriptor, modelChangeElementList));
        }

        /// <summary>
        /// Subscribes the event source to the endpoint.
        /// </summary>
        public void SubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
        {
            _innerReadOnlyModelProvider.SubscribeEndpoint(endpointDescriptor, weak);
        }

        /// <summary>
        /// Unsubscribes the event source from the endpoint.
        /// </summary>
        public void UnsubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
        {
            _innerReadOnlyModelProvider.UnsubscribeEndpoint(endpointDescriptor, weak);
        }
        #endregion

        #region IUANotifyModelChange Members

        /// <summary>
        /// Occurs when the event source reports a change in the model.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<UAModelUpdateEventArgs> ModelUpdate;
        #endregion

        #region Private Methods and Properties

        /// <exclude />
        [NotNull]
        private readonly IUAReadOnlyModelProvider _innerReadOnlyModelProvider;

        /// <exclude />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        private readonly HashSet<UAEndpointDescriptor> _unfeasibleEndpointDescriptorSet =
            new HashSet<UAEndpointDescriptor>();

        /// <summary>
        /// Reacts to model updates reported by the inner model provider.
        /// </summary>
        private void InnerReadOnlyModelProviderOnModelChange([NotNull] object sender,
            [NotNull] UAModelUpdateEventArgs eventArgs)
        {
            // ReSharper disable once InconsistentlySynchronizedField
            lock (_unfeasibleEndpointDescriptorSet)
            {
                // An AddressSpaceUpdateBegins notice mutes the endpoint, and any other kind from
                // the inner provider unmutes it. The set holds each descriptor once, so repeated
                // begins need only one later notice to clear it.
                if (eventArgs.Kind == UAModelUpdateKind.Unfeasible)
                    _unfeasibleEndpointDescriptorSet.Add(eventArgs.EndpointDescriptor);
                else
                    _unfeasibleEndpointDescriptorSet.Remove(eventArgs.EndpointDescriptor);
            }
            // The inner notice, including the begin notice itself, is always forwarded unchanged
            // after the set is updated. Listeners therefore see the muting already in effect.
            ModelUpdate?.Invoke(this, eventArgs);
        }
        #endregion
    }
}
