namespace BriviNex.BaseLib.Reactive
{
    #region Using directives

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics;

    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    ///   An observer that wraps given delegates for the <see cref="IObserver{T}.OnNext"/>,
    ///   <see cref="IObserver{T}.OnError"/> and <see cref="IObserver{T}.OnCompleted"/> methods.
    /// </summary>
    /// <typeparam name="T">
    ///   The type of elements in the producer sequence.
    /// </typeparam>
    [ComVisible(false)]
    public class ActionObserver<T> : IObserver<T>
    {
        /// <summary>
        /// Null means completion notifications are silently ignored.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Action _onCompletedAction;

        /// <summary>
        /// Null means error notifications are dropped after the argument check in OnError.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Action<Exception> _onErrorAction;

        /// <summary>
        /// This is the only delegate the constructor requires, so OnNext can call it without a null
        /// test.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Action<T> _onNextAction;

        /// <summary>
        ///   Creates an observer object with the given action that is called when the observed
        ///   sequence produces a value.
        /// </summary>
        /// <param name="onNextAction">
        ///   The action to execute for each element in the observable sequence.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="onNextAction"/> is <b>null</b>.
        /// </exception>
        public ActionObserver(
            [NotNull] Action<T> onNextAction)
            : this(
                Always.PassThroughNonNull(onNextAction, "onNextAction"),
                (Action<Exception>) null,
                (Action) null)
        {
        }

        /// <summary>
        ///   Creates an observer object with the given action that is called when the observed
        ///   sequence produces a value and another action that is called when the observed
        ///   sequence terminates with an exception.
        /// </summary>
        /// <param name="onNextAction">
        ///   The action to execute for each element in the observable sequence.
        /// </param>
        /// <param name="onErrorAction">
        ///   The action to execute when the observable sequence terminates due to an exception.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="onNextAction"/> is <b>null</b>.
        /// </exception>
        public ActionObserver(
            [NotNull] Action<T> onNextAction,
            [CanBeNull] Action<Exception> onErrorAction)
            : this(
                Always.PassThroughNonNull(onNextAction, "onNextAction"),
                onErrorAction,
                (Action) null)
        {
        }

        /// <summary>
        ///   Creates an observer object with the given action that is called when the observed
        ///   sequence produces a value and another action that is called when the observed
        ///   sequence terminates without an exception.
        /// </summary>
        /// <param name="onNextAction">
        ///   The action to execute for each element in the observable sequence.
        /// </param>
        /// <param name="onCompletedAction">
        ///   The action to execute when the observable sequence terminates without an exception.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="onNextAction"/> is <b>null</b>.
        /// </exception>
        public ActionObserver(
            [NotNull] Action<T> onNextAction,
            [CanBeNull] Action onCompletedAction)
            : this(
                Always.PassThroughNonNull(onNextAction, "onNextAction"),
                (Action<Exception>) null,
                onCompletedAction)
        {
        }

        /// <summary>
        ///   Creates an observer object with the given action that is called when the observed
        ///   sequence produces a value and other actions that are called when the observed
        ///   sequence terminates without an exception or with an exception.
        /// </summary>
        /// <param name="onNextAction">
        ///   The action to execute for each element in the observable sequence.
        /// </param>
        /// <param name="onErrorAction">
        ///   The action to execute when the observable sequence terminates due to an exception.
        /// </param>
        /// <param name="onCompletedAction">
        ///   The action to execute when the observable sequence terminates without an exception.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="onNextAction"/> is <b>null</b>.
        /// </exception>
        public ActionObserver(
            [NotNull] Action<T> onNextAction,
            [CanBeNull] Action<Exception> onErrorAction,
            [CanBeNull] Action onCompletedAction)
        {
            // This repeats the check done in the chaining constructors so that direct calls to
            // this overload are also guarded.
            Always.RequiresNotNull(onNextAction, "onNextAction");

            // Fields
            _onCompletedAction = onCompletedAction;
            _onErrorAction = onErrorAction;
            // The fields are readonly and set only here, so the delegates of an observer never
            // change after construction.
            _onNextAction = onNextAction;
        }

        /// <summary>
        ///   Notifies the observer that the provider has finished sending push-based notifications.
        /// </summary>
        public void OnCompleted()
        {
            // If not null, execute the action
            _onCompletedAction?.Invoke();
        }

        /// <summary>
        ///   Notifies the observer that the provider has experienced an error condition.
        /// </summary>
        /// <param name="error">
        ///   An object that provides additional information about the error. 
        /// </param>
        public void OnError(Exception error)
        {
            // Check arguments
            Always.RequiresNotNull(error, "error");

            // If not null, execute the action
            _onErrorAction?.Invoke(error);
        }

        /// <summary>
        ///   Provides the observer with new data. 
        /// </summary>
        /// <param name="value">
        ///   The current notification information. 
        /// </param>
        public void OnNext(T value)
        {
            // Execute the action
            _onNextAction(value);
        }
    }
}
