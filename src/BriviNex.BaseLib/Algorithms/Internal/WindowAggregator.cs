using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// A base class for window aggregators, which maintain a window of values over an input data sequence and compute a result (aggregate) over them.
    /// </summary>
    /// <typeparam name="TInput">The input type (the type of values in the input data sequence).</typeparam>
    /// <typeparam name="TGetParameters">The type of parameters of the <see cref="GetAggregate"/> method.</typeparam>
    /// <typeparam name="TAggregate">The type of output values (aggregates).</typeparam>
    [ComVisible(false)]
    [Designable(false)]
    public abstract class WindowAggregator<TInput, TGetParameters, TAggregate> : IWindowAggregator<TInput, TGetParameters, TAggregate>
    {
        #region ISequenceAggregator<TInput, TGetParameters, TAggregate> Members
        /// <inheritdoc/>
        public abstract TAggregate GetAggregate(TGetParameters parameters);
        #endregion
        /// <summary>
        /// Initializes a new instance of the class with the specified window size and minimum number of values required for a valid result.
        /// </summary>
        /// <param name="windowSize">The size of the window (the number of input values participating in a single window).</param>
        /// <param name="minimumValues">The minimum number of values required before the aggregator produces a valid result (aggregate). Until the required number of values are supplied, <see cref="GetAggregate"/> throws exception.</param>
        protected WindowAggregator(int windowSize, int minimumValues)
        {
            // Both must be at least 1; minimumValues may be larger than windowSize, in which case
            // HasAggregate never becomes true.
            Always.Requires<ArgumentOutOfRangeException>(minimumValues >= 1, nameof(minimumValues));
            Always.Requires<ArgumentOutOfRangeException>(windowSize >= 1, nameof(windowSize));

            MinimumValues = minimumValues;
            // The list capacity is set to the window size, so the list never grows past it.
            ValueList = new List<TInput>(windowSize);
            WindowSize = windowSize;
        }
        /// <summary>
        /// Gets a boolean indicating whether the aggregator has a valid result (aggregate).
        /// </summary>
        public bool HasAggregate
        {
            get { return ValueCount >= MinimumValues; }
        }
        /// <summary>
        /// Gets the minimum number of values required before the aggregator produces a valid result (aggregate).
        /// </summary>
        public int MinimumValues { get; }
        /// <summary>
        /// Gets the number of values that the aggregator currently participates in a single window.
        /// </summary>
        public int ValueCount
        {
            get { return ValueList.Count; }
        }
        /// <summary>
        /// Gets the size of the window (the number of input values that the aggregator participates in a single window).
        /// </summary>
        public int WindowSize { get; }
        #region ISink<TInput> Members
        /// <inheritdoc/>
        public void OnNext(TInput value)
        {
            // When the window is full the oldest value goes first. The hook runs before the list
            // changes, so inside RemoveValue and AddValue the list still has its old contents.
            if (ValueList.Count == WindowSize)
            {
                RemoveValue(ValueList[0]);
                ValueList.RemoveAt(0);
            }

            AddValue(value);
            ValueList.Add(value);
        }
        #endregion
        #region WindowAggregator<TInput, TAggregate> Members
        /// <summary>
        /// Adds a value to the window aggregator.
        /// </summary>
        /// <param name="value">The value to be added.</param>
        protected virtual void AddValue([CanBeNull] TInput value)
        {
        }
        /// <summary>
        /// Removes a value value from the window aggregator.
        /// </summary>
        /// <param name="value">The value to be removed.</param>
        protected virtual void RemoveValue([CanBeNull] TInput value)
        {
        }
        #endregion

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Gets the list of values currently in the window.
        /// </summary>
        [ItemCanBeNull]
        [NotNull]
        protected List<TInput> ValueList { get; }
    }
}
