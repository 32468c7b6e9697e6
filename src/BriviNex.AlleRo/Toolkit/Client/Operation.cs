using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// Represents a background operation which can be performed by the <see cref="UAClientEngine"/> instance.
    /// </summary>
    /// <typeparam name="TArguments">The type of the arguments class that provide input to the operation.</typeparam>
    /// <typeparam name="TResult">The type of the action passed to the operation, to be executed upon completion.</typeparam>
    internal class Operation<TArguments, TResult>
    {
        /// <summary>
        /// Creates a new instance of the <see cref="Operation{TArguments,TResult}"/> class with
        /// the specified arguments and completion action.
        /// </summary>
        /// <param name="arguments">Arguments for the operation.</param>
        /// <param name="onComplete">Supplies a method to be executed at the completion of the operation.</param>
        public Operation([NotNull] TArguments arguments, [NotNull] System.Action<TResult> onComplete)
        {
            // Values are stored as given; derived classes check for null, because this constructor
            // does not.
            _arguments = arguments;
            _onComplete = onComplete;
        }

        [NotNull]
        public TArguments Arguments
        {
            get { return _arguments; }
        }

        [NotNull]
        public System.Action<TResult> OnComplete
        {
            get { return _onComplete; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly TArguments _arguments;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        readonly System.Action<TResult> _onComplete;

        #region Object Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
