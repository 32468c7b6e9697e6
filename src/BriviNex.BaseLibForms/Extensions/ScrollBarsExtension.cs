using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="ScrollBars"/>.
    /// </summary>
    [ComVisible(false)]
    public static class ScrollBarsExtension
    {
        /// <summary>
        /// Determines whether the set of scroll bars contains all the specified scroll bars.
        /// </summary>
        /// <param name="scrollBars">The set of scroll bars (for example, the visible ones).</param>
        /// <param name="testedScrollBars">The scroll bars to look for.</param>
        /// <returns><b>true</b> if all of <paramref name="testedScrollBars"/> are in <paramref name="scrollBars"/>.</returns>
        public static bool HasScrollBars(this ScrollBars scrollBars, ScrollBars testedScrollBars)
        {
            return (scrollBars & testedScrollBars) == testedScrollBars;
        }
    }
}
