using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// Searches, by bisection, for the largest argument in an interval for which a boolean outcome is true (such as
    /// "a transfer of this size stays within the limit"), where the outcomes are not computed here but pushed in as they
    /// are observed.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The interval starts as [initial low, initial high]. A true outcome at an argument raises the low bound to it; a
    /// false outcome lowers the high bound to it, and the high bound is no longer a candidate itself.
    /// </para>
    /// <para>
    /// <see cref="NewArgument"/> is the argument to try next: the high bound while it is still a candidate (when
    /// equality is allowed), the middle of the interval while the interval is wider than the allowed difference, and
    /// the low bound once the search has converged.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public class PushDrivenBisectionOfDoubleToBoolean
    {
        /// <summary>
        /// Creates the search over the given interval.
        /// </summary>
        /// <param name="initialLow">The initial low bound, taken as an argument with a true outcome.</param>
        /// <param name="initialHigh">The initial high bound.</param>
        /// <param name="equalityAllowed">Whether the high bound is itself a candidate until a false outcome is pushed
        /// for it.</param>
        /// <param name="maximumDelta">The interval width at which the search has converged.</param>
        /// <param name="maximumQuotient">The interval width, as a share of the high bound, at which the search has
        /// converged.</param>
        public PushDrivenBisectionOfDoubleToBoolean(double initialLow, double initialHigh, bool equalityAllowed,
            double maximumDelta, double maximumQuotient)
        {
            Always.Requires<ArgumentOutOfRangeException>(initialLow <= initialHigh, nameof(initialHigh));
            Always.Requires<ArgumentOutOfRangeException>(maximumDelta >= 0, nameof(maximumDelta));
            Always.Requires<ArgumentOutOfRangeException>(maximumQuotient >= 0, nameof(maximumQuotient));

            InitialLow = initialLow;
            InitialHigh = initialHigh;
            EqualityAllowed = equalityAllowed;
            MaximumDelta = maximumDelta;
            MaximumQuotient = maximumQuotient;

            IntervalLow = initialLow;
            IntervalHigh = initialHigh;
            _highIsCandidate = equalityAllowed;
        }

        /// <summary>Whether the high bound is a candidate until a false outcome is pushed for it.</summary>
        public bool EqualityAllowed { get; }

        /// <summary>The initial high bound.</summary>
        public double InitialHigh { get; }

        /// <summary>The initial low bound.</summary>
        public double InitialLow { get; }

        /// <summary>The current high bound.</summary>
        public double IntervalHigh
        {
            get
            {
                lock (_serialize)
                    return _intervalHigh;
            }
            private set => _intervalHigh = value;
        }

        /// <summary>The current low bound: the largest argument known to give a true outcome.</summary>
        public double IntervalLow
        {
            get
            {
                lock (_serialize)
                    return _intervalLow;
            }
            private set => _intervalLow = value;
        }

        /// <summary>The interval width at which the search has converged.</summary>
        public double MaximumDelta { get; }

        /// <summary>The interval width, as a share of the high bound, at which the search has converged.</summary>
        public double MaximumQuotient { get; }

        /// <summary>
        /// The argument to try next.
        /// </summary>
        public double NewArgument
        {
            get
            {
                lock (_serialize)
                {
                    if (_highIsCandidate)
                        return _intervalHigh;
                    double width = _intervalHigh - _intervalLow;
                    if (width <= MaximumDelta || width <= MaximumQuotient * Math.Abs(_intervalHigh))
                        return _intervalLow;
                    return _intervalLow + width / 2;
                }
            }
        }

        /// <summary>
        /// Takes in the outcome observed for an argument.
        /// </summary>
        /// <param name="argument">The argument.</param>
        /// <param name="outcome">The outcome for the argument.</param>
        /// <returns>Whether the interval has changed.</returns>
        public bool Push(double argument, bool outcome)
        {
            lock (_serialize)
            {
                if (outcome)
                {
                    if (argument <= _intervalLow)
                        return false;
                    _intervalLow = argument;
                    if (_intervalLow >= _intervalHigh)
                    {
                        // The high bound itself (or more) has proven good.
                        _intervalHigh = _intervalLow;
                        _highIsCandidate = EqualityAllowed;
                    }
                    return true;
                }

                if (argument > _intervalHigh || (argument == _intervalHigh && !_highIsCandidate))
                    return false;
                _intervalHigh = argument;
                _highIsCandidate = false;
                // A false outcome at or below the low bound means that what was learned no longer holds (the limit has
                // gone down): the search starts again from the initial low bound.
                if (_intervalLow >= argument)
                    _intervalLow = Math.Min(InitialLow, argument);
                return true;
            }
        }

        private readonly object _serialize = new();

        private double _intervalHigh;

        private double _intervalLow;

        private bool _highIsCandidate;
    }
}
