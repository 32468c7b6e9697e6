/*
 * Abstract base for one sampled item bound to a variable. It keeps the variable state, the
 * monitored item, the server context and a callback taking a service result and a data value, all
 * fixed at construction. SubscriptionHandled is its only mutable state. Subclasses define how
 * Modify applies a new context and what Dispose releases.
 */
using System;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Server;


namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{
    internal abstract class ToolkitSubscribedItem : IDisposable
    {
        protected ToolkitSubscribedItem([NotNull] BaseVariableState variableState,
            [NotNull] ISampledDataChangeMonitoredItem monitoredItem, [NotNull] ServerSystemContext context,
            [NotNull] Action<ServiceResult, DataValue> dataAction)
        {
            Context = context;
            DataAction = dataAction;
            MonitoredItem = monitoredItem;
            VariableState = variableState;
        }

        [NotNull]
        public ServerSystemContext Context { get; }

        [NotNull]
        public Action<ServiceResult, DataValue> DataAction { get; }

        [NotNull]
        public ISampledDataChangeMonitoredItem MonitoredItem { get; }

        public bool SubscriptionHandled { get; set; }

        [NotNull]
        public BaseVariableState VariableState { get; }

        public abstract void Modify([NotNull] ServerSystemContext context);

        public abstract void Dispose();
    }
}
