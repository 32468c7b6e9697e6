using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// A moving minimum aggregator, which maintains a window of values over an input data sequence and computes the minimum over those values.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    public class MovingMinimumAggregator : WindowAggregator<double, VoidObject, double>
    {
        /// <summary>
        /// Backing field for the current minimum.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _minimum = double.MaxValue;

        /// <summary>
        /// Initializes a new instance of the class with the specified window size and minimum number of values required for a valid result.
        /// </summary>
        /// <param name="windowSize">The size of the window (the number of input values participating in a single window).</param>
        /// <param name="minimumValues">The minimum number of values required before the aggregator produces a valid result (aggregate). Until the required number of values are supplied, <see cref="IWindowAggregator{TInput,TGetParameters,TAggregate}.GetAggregate"/> throws exception.</param>
        public MovingMinimumAggregator(int windowSize, int minimumValues)
            : base(windowSize, minimumValues)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with the specified window size.
        /// </summary>
        /// <param name="windowSize">The size of the window (the number of input values participating in a single window).</param>
        public MovingMinimumAggregator(int windowSize)
            : this(windowSize, windowSize)
        {
        }

        #region WindowAggregator<double, VoidObject, double> Members
        /// <inheritdoc/>
        public override double GetAggregate(VoidObject parameters)
        {
            Always.RequiresNotNull(parameters, nameof(parameters));
            Always.RequiresState(HasAggregate);

            return _minimum;
        }
        #endregion
        #region WindowAggregator<double, double> Members
        /// <inheritdoc/>
        protected override void AddValue(double value)
        {
            // MaxValue is the starting value, so the first value added always becomes the minimum.
            base.AddValue(value);

            if (value < _minimum)
                _minimum = value;
        }

        /// <inheritdoc/>
        protected override void RemoveValue(double value)
        {
            base.RemoveValue(value);

            // The value being removed is still the first element of the list at this point.
            if (value == _minimum)
                _minimum = ValueList.Skip(1).DefaultIfEmpty(double.MaxValue).Min();
        }
        #endregion
    }

    /// <summary>
    /// A simple moving average aggregator, which maintains a window of values over an input data sequence and computes the simple moving average over those values.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    public class SimpleMovingAverageAggregator : WindowAggregator<double, VoidObject, double>
    {
        /// <summary>
        /// Running sum of the input values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _sum;

        /// <summary>
        /// Initializes a new instance of the class with the specified window size and minimum number of values required for a valid result.
        /// </summary>
        /// <param name="windowSize">The size of the window (the number of input values participating in a single window).</param>
        /// <param name="minimumValues">The minimum number of values required before the aggregator produces a valid result (aggregate).Until the required number of values are supplied, <see cref="IWindowAggregator{TInput,TGetParameters,TAggregate}.GetAggregate"/> throws exception.</param>
        public SimpleMovingAverageAggregator(int windowSize, int minimumValues)
            : base(windowSize, minimumValues)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with the specified window size.
        /// </summary>
        /// <param name="windowSize">The size of the window (the number of input values participating in a single window).</param>
        public SimpleMovingAverageAggregator(int windowSize)
            : this(windowSize, windowSize)
        {
        }

        #region WindowAggregator<double, VoidObject, double> Members
        /// <inheritdoc/>
        public override double GetAggregate(VoidObject parameters)
        {
            Always.RequiresNotNull(parameters, nameof(parameters));
            Always.RequiresState(HasAggregate);

            // Valid only while HasAggregate holds, which needs at least one value, so the count
            // here is never zero. Example: sum 9 over 3 values gives 3.
            return _sum / ValueList.Count;
        }
        #endregion
        #region WindowAggregator<double, double> Members
        /// <inheritdoc/>
        protected override void AddValue(double value)
        {
            base.AddValue(value);
            _sum += value;
        }

        /// <inheritdoc/>
        protected override void RemoveValue(double value)
        {
            base.RemoveValue(value);
            // The running sum can pick up floating-point rounding error over long sequences,
            // because values are added and subtracted one at a time.
            _sum -= value;
        }
        #endregion
    }
}
