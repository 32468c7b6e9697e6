using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// Creates <see cref="MemoizedComputation{TInput,TOutput}"/> instances with type inference.
    /// </summary>
    [ComVisible(false)]
    public static class MemoizedComputation
    {
        /// <summary>
        /// Creates a memoized computation of the given function, comparing inputs by the default equality comparer.
        /// </summary>
        /// <param name="function">The function to memoize.</param>
        [NotNull]
        public static MemoizedComputation<TInput, TOutput> FromFunc<TInput, TOutput>([NotNull] Func<TInput, TOutput> function)
        {
            return new MemoizedComputation<TInput, TOutput>(function);
        }

        /// <summary>
        /// Creates a memoized computation of the given function, comparing inputs by the given equality comparer.
        /// </summary>
        /// <param name="function">The function to memoize.</param>
        /// <param name="equalityComparer">The comparer for checking computation inputs for equality.</param>
        [NotNull]
        public static MemoizedComputation<TInput, TOutput> FromFunc<TInput, TOutput>([NotNull] Func<TInput, TOutput> function,
            [NotNull] IEqualityComparer<TInput> equalityComparer)
        {
            return new MemoizedComputation<TInput, TOutput>(function, equalityComparer);
        }
    }

    /// <summary>
    /// A computation that remembers its previous input and output, and returns the remembered output
    /// without computing again when it is asked for an equal input.
    /// </summary>
    /// <typeparam name="TInput">The type of the computation input.</typeparam>
    /// <typeparam name="TOutput">The type of the computation output.</typeparam>
    /// <threadsafety static="true" instance="true"/>
    [ComVisible(false)]
    public sealed class MemoizedComputation<TInput, TOutput>
    {
        /// <summary>
        /// Creates a memoized computation that compares inputs by the default equality comparer.
        /// </summary>
        /// <param name="function">The function to memoize.</param>
        public MemoizedComputation([NotNull] Func<TInput, TOutput> function)
            : this(function, EqualityComparer<TInput>.Default)
        {
        }

        /// <summary>
        /// Creates a memoized computation that compares inputs by the given equality comparer.
        /// </summary>
        /// <param name="function">The function to memoize.</param>
        /// <param name="equalityComparer">The comparer for checking computation inputs for equality.</param>
        public MemoizedComputation([NotNull] Func<TInput, TOutput> function, [NotNull] IEqualityComparer<TInput> equalityComparer)
        {
            Always.RequiresNotNull(function, nameof(function));
            Always.RequiresNotNull(equalityComparer, nameof(equalityComparer));

            _function = function;
            _equalityComparer = equalityComparer;
        }

        /// <summary>
        /// Yields the output for the given input: the remembered one when the input equals the previous input,
        /// otherwise the newly computed one, which is then remembered.
        /// </summary>
        /// <param name="input">The computation input.</param>
        /// <returns>The computation output.</returns>
        public TOutput Yield(TInput input)
        {
            lock (_serialize)
            {
                if (_hasValue && _equalityComparer.Equals(_input, input))
                    return _output;

                // An exception from the function propagates, and nothing is remembered.
                TOutput output = _function(input);
                _input = input;
                _output = output;
                _hasValue = true;
                return output;
            }
        }

        /// <summary>
        /// Returns a function that yields the outputs of this memoized computation.
        /// </summary>
        [NotNull]
        public Func<TInput, TOutput> ToFunc() => Yield;

        [NotNull] private readonly Func<TInput, TOutput> _function;

        [NotNull] private readonly IEqualityComparer<TInput> _equalityComparer;

        [NotNull] private readonly object _serialize = new object();

        private bool _hasValue;

        private TInput _input;

        private TOutput _output;
    }
}
