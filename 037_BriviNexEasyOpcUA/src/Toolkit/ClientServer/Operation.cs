/*
 * Pairs an operation's input arguments with the callback that receives its result. Both are kept
 * in read-only fields that only the constructor sets. No code here runs the callback, so callers
 * read Arguments and invoke OnComplete with the result.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    internal class Operation<TArguments, TResult>
    {
        /// <summary>
        /// Hidden from the debugger view, so only the Arguments and OnComplete properties show
        /// there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly TArguments _arguments;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private readonly Action<TResult> _onComplete;

        public Operation([NotNull] TArguments arguments, [NotNull] Action<TResult> onComplete)
        {
            _arguments = arguments;
            _onComplete = onComplete;
        }

        [NotNull]
        public TArguments Arguments
        {
            get
            {
                return _arguments;
            }
        }

        [NotNull]
        public Action<TResult> OnComplete
        {
            get
            {
                return _onComplete;
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
