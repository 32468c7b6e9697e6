using System;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    /// <summary>
    /// PrepareSdk has an empty body, so calling it any number of times has no effect.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public static class GlobalUtilities
    {
        /// <summary>
        /// Prepares the UA SDK, so that it can work properly. The function can be called more than once.
        /// </summary>
        public static void PrepareSdk()
        {
        }
    }
}
