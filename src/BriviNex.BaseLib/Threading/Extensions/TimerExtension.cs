namespace BriviNex.BaseLib.Threading.Extensions
{
    #region Using Directives

    using System.Runtime.InteropServices;
    using System.Threading;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;

    #endregion

    /// <summary>
    /// Provides extensions for the <see cref="Timer"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class TimerExtension
    {
        #region Public Extension Methods

        /// <summary>
        /// Wraps the timer in a <see cref="ITimerAbstraction"/> interface.
        /// </summary>
        /// <param name="timer">
        /// The instance of the <see cref="Timer"/> class this method extends. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        /// The wrapper. Never returns <c>null</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="timer"/> is <c>null</c>.
        /// </exception>
        [NotNull]
        public static ITimerAbstraction AsAbstraction([NotNull] this Timer timer)
        {
            Always.RequiresNotNull(timer, nameof(timer));

            // The wrapper takes the timer as is; the timer is not copied, so disposing either
            // affects the same timer.
            return new Timer2(timer);
        }

        #endregion
    }
}
