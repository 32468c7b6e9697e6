using System;

using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Server;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.Server
{
    /// <summary>
    /// Specification of a subscribed item.
    /// </summary>
    internal class UAServerSubscribedItem : ToolkitSubscribedItem
    {
        [NotNull]
        private readonly UAServerHost _serverHost;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAServerSubscribedItem" /> class.
        /// </summary>
        /// <param name="serverHost">The server host object.</param>
        /// <param name="variableState">The variable state being monitored.</param>
        /// <param name="monitoredItem">The monitored item.</param>
        /// <param name="context">The context.</param>
        /// <param name="dataAction">The data action.</param>
        public UAServerSubscribedItem([NotNull] UAServerHost serverHost, [NotNull] BaseVariableState variableState,
            [NotNull] ISampledDataChangeMonitoredItem monitoredItem, [NotNull] ServerSystemContext context,
            [NotNull] Action<ServiceResult?, DataValue?> dataAction)
            : base(
                Check.PassThroughNonNull(variableState, nameof(variableState)),
                Check.PassThroughNonNull(monitoredItem, nameof(monitoredItem)),
                Check.PassThroughNonNull(context, nameof(context)),
                Check.PassThroughNonNull(dataAction, nameof(dataAction)))
        {
            // The host is the only link back for change and removal reports. Unlike the other
            // arguments, it is not null-checked here.
            _serverHost = serverHost;
        }

        /// <summary>
        /// Modifies this instance.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Modify(ServerSystemContext context)
        {
            // Modification is passed to the host, which owns the reaction to a monitored item
            // changing.
            _serverHost.OnSubscribedItemModified(Check.PassThroughNonNull(context, nameof(context)), this);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public override void Dispose()
        {
            // Disposal does not free anything itself. It reports the removal to the host, with the
            // context the item was created with.
            _serverHost.OnSubscribedItemRemoved(Context, this);
        }
    }
}
