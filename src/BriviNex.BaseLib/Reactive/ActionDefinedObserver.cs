using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Reactive
{
    /// <summary>
    /// An observer whose behavior is given by actions (delegates).
    /// </summary>
    [ComVisible(false)]
    public class ActionDefinedObserver<T> : IObserver<T>
    {
        /// <summary>
        /// Creates an observer that calls the given action for each value, and ignores the errors and the completion.
        /// </summary>
        /// <param name="onNextAction">The action called for each value.</param>
        public ActionDefinedObserver([NotNull] Action<T> onNextAction)
            : this(onNextAction, _ => { }, () => { })
        {
        }

        /// <summary>
        /// Creates an observer that calls the given actions.
        /// </summary>
        /// <param name="onNextAction">The action called for each value.</param>
        /// <param name="onErrorAction">The action called when the provider has experienced an error condition.</param>
        /// <param name="onCompletedAction">The action called when the provider has finished sending notifications.</param>
        public ActionDefinedObserver([NotNull] Action<T> onNextAction, [NotNull] Action<Exception> onErrorAction,
            [NotNull] Action onCompletedAction)
        {
            Always.RequiresNotNull(onNextAction, nameof(onNextAction));
            Always.RequiresNotNull(onErrorAction, nameof(onErrorAction));
            Always.RequiresNotNull(onCompletedAction, nameof(onCompletedAction));

            _onNextAction = onNextAction;
            _onErrorAction = onErrorAction;
            _onCompletedAction = onCompletedAction;
        }

        /// <summary>
        /// Provides the observer with new data.
        /// </summary>
        /// <param name="value">Value received by the provider.</param>
        public void OnNext([CanBeNull] T value) => _onNextAction(value);

        /// <summary>
        /// Notifies the observer that the provider has experienced an error condition.
        /// </summary>
        /// <param name="error">An object that provides additional information about the error.</param>
        public void OnError([NotNull] Exception error) => _onErrorAction(error);

        /// <summary>
        /// Notifies the observer that the provider has finished sending push-based notifications.
        /// </summary>
        public void OnCompleted() => _onCompletedAction();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Action<T> _onNextAction;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Action<Exception> _onErrorAction;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Action _onCompletedAction;
    }
}
