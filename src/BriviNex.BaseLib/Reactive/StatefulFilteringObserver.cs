using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Reactive
{
    /// <summary>
    /// Observer wrapper which passes only the values accepted by a stateful predicate to another observer.
    /// </summary>
    [ComVisible(false)]
    public class StatefulFilteringObserver<TValue, TState> : IObserver<TValue>
    {
        /// <summary>
        /// Filters values with a predicate that also depends on a state value. The state is updated
        /// after every value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IObserver<TValue> _innerObserver;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Func<TState, TValue, bool> _predicate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TState _state;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Func<TState, TValue, TState> _transition;

        /// <summary>
        /// Creates a new instance of this filtering observer.
        /// </summary>
        /// <param name="innerObserver">An inner observer which gets the filtered values.</param>
        /// <param name="predicate">A predicate which decides whether to pass the value to the inner observer.</param>
        /// <param name="transition">
        /// A transition function which computes the new state;
        /// the function takes the current state and incoming value.
        /// </param>
        public StatefulFilteringObserver([NotNull] IObserver<TValue> innerObserver, [NotNull] Func<TState, TValue, bool> predicate,
            [NotNull] Func<TState, TValue, TState> transition)
            : this(innerObserver.PassThroughNonNull(nameof(innerObserver)), predicate.PassThroughNonNull(nameof(predicate)),
                transition.PassThroughNonNull(nameof(transition)),
                default)
        {
        }

        /// <summary>
        /// Creates a new instance of this filtering observer.
        /// </summary>
        /// <param name="innerObserver">An inner observer which gets the filtered values.</param>
        /// <param name="predicate">A predicate which decides whether to pass the value to the inner observer.</param>
        /// <param name="transition">
        /// A transition function which computes the new state;
        /// the function takes the current state and incoming value.
        /// </param>
        /// <param name="initialState">The initial state.</param>
        public StatefulFilteringObserver([NotNull] IObserver<TValue> innerObserver, [NotNull] Func<TState, TValue, bool> predicate, [NotNull] Func<TState, TValue, TState> transition, TState initialState)
        {
            Always.RequiresNotNull(innerObserver, nameof(innerObserver));
            Always.RequiresNotNull(predicate, nameof(predicate));
            Always.RequiresNotNull(transition, nameof(transition));

            _innerObserver = innerObserver;
            _predicate = predicate;
            _state = initialState;
            _transition = transition;
        }

        #region Public methods

        public void OnCompleted()
        {
            _innerObserver.OnCompleted();
        }

        public void OnError(Exception error)
        {
            Always.RequiresNotNull(error, nameof(error));

            _innerObserver.OnError(error);
        }

        public void OnNext([CanBeNull] TValue value)
        {
            // The predicate sees the state as it was before this value.
            if (_predicate(_state, value))
            {
                _innerObserver.OnNext(value);
            }
            // The state advances for every value, including those the predicate rejected. The
            // filter decision therefore never sees its own value's transition.
            _state = _transition(_state, value);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// An empty hook.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
