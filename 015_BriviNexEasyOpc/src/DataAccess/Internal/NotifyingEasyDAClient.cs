using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
#pragma warning disable 649 // suppress "never assigned" warnings

    // ReSharper disable RedundantAttributeUsageProperty
    // ReSharper disable ArrangeXmlDocLineBreaks

    /// <summary>
    /// Provides a version of EasyDAClient that raises its events through a notifying widget.
    /// </summary>
    [ComVisible(false)]
    public class NotifyingEasyDAClient : DelegatingEasyDAClient
    {
        // --- Newable: Constraints ---------------------------------------------

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="innerClient">Inner client to forward the calls to.</param>
        /// <param name="notifyingWidget">Widget that provides ability to post notifications to UI thread.</param>
        public NotifyingEasyDAClient(
            [NotNull] IEasyDAClient innerClient,
            [NotNull] NotifyingWidget notifyingWidget)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            // The widget is kept for every later event dispatch, so it is rejected here rather
            // than on the first notification.
            notifyingWidget.RequiresNotNull(nameof(notifyingWidget));

            _notifyingWidget = notifyingWidget;
        }
        #region Protected internal definitions

        /// <summary>
        /// Gets a value indicating whether the method call interception is enabled for the
        /// <c cref="IEasyDAClient.ItemChanged"/>.
        /// </summary>
        protected override bool DoesInterceptItemChanged
        {
            // Item change notifications are always intercepted so that they reach subscribers
            // through the widget instead of directly from the inner client.
            get {return true;}
        }

        /// <summary>
        /// Gets a value indicating whether the transformation of item subscription arguments
        /// can fail.
        /// </summary>
        protected override bool ItemSubscriptionArgumentsTransformationCanFail
        {
            // Returning false tells the base class that passing subscription arguments on to the
            // inner client needs no failure handling.
            get {return false;}
        }

        /// <summary>
        /// Invokes an event handler using the specified arguments.
        /// </summary>
        /// <param name="eventingFailureEventHandler">The handler to invoke.</param>
        /// <param name="failureEventArgs">The arguments to pass to the delegate.</param>
        protected override void InvokeEventingFailureEventHandler(FailureEventHandler eventingFailureEventHandler, FailureEventArgs failureEventArgs)
        {
            // Only the arguments are required; a null handler is still passed on to the widget.
            failureEventArgs.RequiresNotNull(nameof(failureEventArgs));

            // A null handler stays null instead of being wrapped, so the widget is never handed a
            // delegate that points at nothing.
            _notifyingWidget.Raise(eventingFailureEventHandler == null ? null : new EventHandler<FailureEventArgs>(eventingFailureEventHandler), failureEventArgs);
        }

        /// <summary>
        /// Invokes an event handler using the specified arguments.
        /// </summary>
        /// <param name="itemChangedEventHandler">The handler to invoke.</param>
        /// <param name="itemChangedEventArgs">The arguments to pass to the delegate.</param>
        protected override void InvokeItemChangedEventHandler(EasyDAItemChangedEventHandler itemChangedEventHandler, EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            itemChangedEventArgs.RequiresNotNull(nameof(itemChangedEventArgs));

            // The handler is adapted to the generic EventHandler form the widget raises, which
            // moves dispatch onto the widget's notification path.
            _notifyingWidget.Raise(itemChangedEventHandler == null ? null : new EventHandler<EasyDAItemChangedEventArgs>(itemChangedEventHandler), itemChangedEventArgs);
        }
        #endregion

        // --- Fields: ----------------------------------------------------------

#pragma warning disable 169
        /// <summary>
        /// Widget used for notifications.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly NotifyingWidget _notifyingWidget;
#pragma warning restore 169
    }
}
