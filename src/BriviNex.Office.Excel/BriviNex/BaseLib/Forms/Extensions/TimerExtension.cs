namespace BriviNex.BaseLib.Forms.Extensions
{
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// Provides extensions for the Windows Forms <see cref="Timer"/> class.
    /// </summary>
    [ComVisible(false)]
    internal static class TimerExtension
    {
        /// <summary>
        /// Makes a running timer tick as soon as possible, instead of waiting for its interval to pass.
        /// </summary>
        /// <param name="timer">The timer to trigger. Must not be <c>null</c>.</param>
        /// <remarks>
        /// The interval is shortened to 1 millisecond, which restarts the running timer; the tick handler is expected
        /// to set the interval back. A stopped timer stays stopped.
        /// </remarks>
        public static void Trigger([NotNull] this Timer timer)
        {
            Always.RequiresNotNull(timer, nameof(timer));

            timer.Interval = 1;
        }
    }
}
