using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Threading
{
    /// <summary>
    /// Provides an \"enhanced\" operations on time which are faster and simpler that the standard ones.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Equivalent extension methods are provided for <c>System.DateTime</c> and <c>System.TimeSpan</c>.
    /// The usage of the direct methods may be referred to as <i>legacy</i>.
    /// </para>
    /// <para>
    /// Most of the functions are supplied with an overload with suffix in the form of <c>n</c> for <c>UInt32</c> (legacy),
    /// <c>i</c> for <c>Int32</c>,
    /// and <c>l</c> for <c>Int64</c> arguments.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class TimePlus
    {
        /// <summary>
        /// Calculates the interval between two values of the <c>Environment.TickCount</c> property that might be passed to
        /// the <see cref="IsIntervalOver(int,int)"/> method.
        /// </summary>
        /// <param name="startTick">Start tick.</param>
        /// <param name="stopTick">The stop tick.</param>
        /// <returns>
        /// Interval between two values of the <c>Environment.TickCount</c> property that might be passed to
        /// the <see cref="IsIntervalOver(int,int)"/> method.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This function is not performance critical.
        /// </para>
        /// </remarks>
        /// <seealso cref="IsIntervalOver(int,int)"/>
        public static int IntervalBetween(int startTick, int stopTick)
        {
            // The arithmetic is unchecked, so a wrapped counter gives a value instead of an
            // overflow exception.
            unchecked
            {
                // For a stop tick equal to or after the start tick, this is the plain difference;
                // equal ticks give 0. When the tick counter wrapped from int.MaxValue to
                // int.MinValue, the unchecked difference wraps back to the elapsed time: start =
                // int.MaxValue - 5 and stop = int.MinValue + 10 give 16 ms.
                return stopTick - startTick;
            }
        }

        /// <summary>
        /// Determines whether specified interval in milliseconds has already elapsed.
        /// </summary>
        /// <param name="startTick">Value of <c>Environment.TickCount</c> property that was recorded at the start time.</param>
        /// <param name="interval">Value representing the number of milliseconds elapsed.</param>
        /// <returns>True if the interval is over; otherwise, false.</returns>
        /// <remarks>
        /// <para>
        ///  This method uses <c>Environment.TickCount</c> for current count information source.
        /// </para>
        /// <para>
        /// This function is not performance critical.
        /// </para>
        /// </remarks>
        /// <seealso cref="Environment.TickCount"/>
        public static bool IsIntervalOver(int startTick, int interval)
        {
            // Samples Environment.TickCount once and delegates to the three-argument form.
            return IsIntervalOver(startTick, interval, Environment.TickCount);
        }

        /// <summary>
        /// Determines whether specified interval in milliseconds has already elapsed according to the tick count provided.
        /// </summary>
        /// <param name="startTick">Value of <c>Environment.TickCount</c> property that was recorded at the start time.</param>
        /// <param name="interval">
        /// Value representing the number of milliseconds after which the function should return <c>true</c>.
        /// </param>
        /// <param name="tickCount">Current tick count.</param>
        /// <returns>True if the interval is over; otherwise, false.</returns>
        /// <remarks>
        /// <para>
        /// This function is not performance critical.
        /// </para>
        /// </remarks>
        public static bool IsIntervalOver(int startTick, int interval, int tickCount)
        {
            unchecked
            {
                // The values are reinterpreted as unsigned, so the signed TickCount range wraps in
                // the same way as the uint counter. An interval of -1 becomes uint.MaxValue, which
                // means infinite.
                return IsIntervalOver((uint)startTick, (uint)interval, (uint)tickCount);
            }
        }

        /// <summary>
        /// Determines whether specified interval in milliseconds has already elapsed.
        /// </summary>
        /// <param name="startTick">Value of <c>Environment.TickCount</c> property that was recorded at the start time.</param>
        /// <param name="interval">Value representing the number of milliseconds elapsed.</param>
        /// <returns>True if the interval is over; otherwise, false.</returns>
        /// <remarks>
        /// <para>
        ///  This method uses <c>Environment.TickCount</c> for current count information source.
        /// </para>
        /// <para>
        /// This function is performance critical.
        /// </para>
        /// </remarks>
        /// <seealso cref="Environment.TickCount"/>
        public static bool IsIntervalOver(uint startTick, uint interval)
        {
            unchecked
            {
                // The cast keeps the bit pattern, so negative TickCount values map to the upper
                // half of the uint range.
                return IsIntervalOver(startTick, interval, (uint)Environment.TickCount);
            }
        }

        /// <summary>
        /// Determines whether specified interval in milliseconds has already elapsed according to the tick count provided.
        /// </summary>
        /// <param name="startTick">Value of <c>Environment.TickCount</c> property that was recorded at the start time.</param>
        /// <param name="interval">
        /// Value representing the number of milliseconds after which the function should return <c>true</c>.
        /// </param>
        /// <param name="tickCount">Current tick count.</param>
        /// <returns>True if the interval is over; otherwise, false.</returns>
        /// <remarks>
        /// <para>
        /// This function is performance critical.
        /// </para>
        /// </remarks>
        public static bool IsIntervalOver(uint startTick, uint interval, uint tickCount)
        {
            unchecked
            {
                // An interval of uint.MaxValue (-1 as int) means infinite, so this always returns
                // false.
                if (interval == uint.MaxValue)
                {
                    // Special value to let system wait infinitely; this function will never return true.
                    return false;
                }

                // This sum may wrap past uint.MaxValue; the check below detects that case.
                uint stopTick = startTick + interval;

                // A wrap shows as stopTick < startTick. For example, start = 0xFFFFFFF0 and
                // interval = 0x20 give stop = 0x10. The interval is over only when the tick count
                // lies in the range [0x10, 0xFFFFFFF0).
                if (stopTick < startTick)
                {
                    // Counter normally wrap around between "uint.MaxValue" and 0 (zero).
                    // Interval is over if the current tick count is between StopTick (inclusive) and
                    // StartTick (exclusive)
                    return (tickCount >= stopTick) && (tickCount < startTick);
                }
                // Interval is over if the current tick count is either:
                // less than StartTick, or
                // greater or equal to StopTick.
                return (tickCount < startTick) || (tickCount >= stopTick);
            }
        }

        /// <summary>
        /// Calculates a timeout to be passed in to a time-sensitive function which should time out precisely at a
        /// specified number of milliseconds after a start event occurred.
        /// </summary>
        /// <param name="startTick">Value of <c>Environment.TickCount</c> property that was recorded at the start time.</param>
        /// <param name="interval">
        /// Value representing the number of milliseconds after which the function should time out.
        /// </param>
        /// <param name="tickCount">Current tick count.</param>
        /// <returns>
        /// Timeout to be passed in to a time-sensitive function.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This function can and should be used anytime you have a function calling another function twice,
        /// and you need to make sure there is an overall timeout for both these function calls.
        /// </para>
        /// <para>
        /// By convention, the -1 return codes from this function mean <i>infinity</i>, i.e. no timing out
        /// even if the interval is passed.
        /// </para>
        /// <para>
        /// This function is not performance critical.
        /// </para>
        /// </remarks>
        public static int TimeoutSince(int startTick, int interval, int tickCount)
        {
            // The round trip keeps the bit pattern, so an infinite result of uint.MaxValue comes
            // back as -1 (Timeout.Infinite).
            return unchecked((int)TimeoutSince((uint)startTick, (uint)interval, (uint)tickCount));
        }

        /// <summary>
        /// Calculates a timeout to be passed in to a time-sensitive function which should time out precisely at a
        /// specified number of milliseconds after a start event occurred.
        /// </summary>
        /// <param name="startTick">Value of <c>Environment.TickCount</c> property that was recorded at the start time.</param>
        /// <param name="interval">
        /// Value representing the number of milliseconds after which the function should time out.
        /// </param>
        /// <param name="tickCount">Current tick count.</param>
        /// <returns>
        /// Timeout to be passed in to a time-sensitive function.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This function can and should be used anytime you have a function calling another function twice,
        /// and you need to make sure there is an overall timeout for both these function calls.
        /// </para>
        /// <para>
        /// By convention, the -1 return codes from this function mean <i>infinity</i>, i.e. no timing out
        /// even if the interval is passed.
        /// </para>
        /// <para>
        /// This function is performance critical.
        /// </para>
        /// </remarks>
        [System.Diagnostics.Contracts.ContractVerification(false)]
        public static uint TimeoutSince(uint startTick, uint interval, uint tickCount)
        {
            unchecked
            {
                // An infinite interval gives an infinite timeout, uint.MaxValue, which is -1 as
                // int.
                if (interval == uint.MaxValue)
                {
                    return uint.MaxValue;
                }

                // This sum may wrap past uint.MaxValue, in the same way as in IsIntervalOver.
                uint stopTick = startTick + interval;

                if (stopTick < startTick)
                {
                    // With a wrapped stop, the remaining time is stopTick - tickCount, which is
                    // computed modulo 2^32. For example, stop = 0x10 and tick = 0xFFFFFFF8 give
                    // 0x18 = 24 ms left.
                    return tickCount >= stopTick && tickCount < startTick
                        ? 0 : (stopTick - tickCount);
                }
                // The result is 0 once the interval is over, otherwise the time left. For example,
                // start = 1000, interval = 500 and tick = 1200 give 300.
                return tickCount < startTick || tickCount >= stopTick
                    ? 0 : (stopTick - tickCount);
            }
        }

    }
}
