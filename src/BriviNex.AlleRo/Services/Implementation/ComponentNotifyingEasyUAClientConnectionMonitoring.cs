using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Diagnostics;
using BriviNex.EasyOpc.UA.OperationModel;  
namespace BriviNex.EasyOpc.UA.Services.Implementation
{
    /// <summary>
    /// Forwards <see cref="IEasyUAClientConnectionMonitoring"/> functionality.
    /// Events are delegated using the specified <see cref="IComponentNotify"/> interface.
    /// </summary>
    internal sealed class ComponentNotifyingEasyUAClientConnectionMonitoring : ForwardingEasyUAClientConnectionMonitoring
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IComponentNotify _componentNotify;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="innerClientConnectionMonitoring">Inner object to which the operations are delegated.</param>
        /// <param name="componentNotify">Object that implements the <see cref="IComponentNotify"/> interface.</param>
        public ComponentNotifyingEasyUAClientConnectionMonitoring([NotNull] IEasyUAClientConnectionMonitoring innerClientConnectionMonitoring,
            [NotNull] IComponentNotify componentNotify)
            : base(Check.PassThroughNonNull(innerClientConnectionMonitoring, "innerClientConnectionMonitoring"))
        {
            // Not null-checked here, unlike the inner monitoring object, so a null value fails
            // only when the first event is raised.
            _componentNotify = componentNotify;
        }

        /// <inheritdoc/>
        protected override void InvokeServerConditionChangedEventHandler(EasyUAServerConditionChangedEventHandler serverConditionChangedEventHandler,
            EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
        {
            // The library handler delegate is rewrapped as a generic EventHandler for
            // IComponentNotify. A null handler stays null rather than being wrapped, so the
            // notifier sees that no one is subscribed.
            _componentNotify.Raise(
                serverConditionChangedEventHandler is null ? null : new EventHandler<EasyUAServerConditionChangedEventArgs>(serverConditionChangedEventHandler.Invoke),
                serverConditionChangedEventArgs);
        }
    }
}
