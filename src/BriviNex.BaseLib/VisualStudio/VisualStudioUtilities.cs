namespace BriviNex.BaseLib.VisualStudio
{
    /// <summary>
    /// Helper methods for&#0160;Microsoft Visual Studio.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class VisualStudioUtilities
    {
        /// <summary>
        /// Returns a value indicating whether the current assembly is running under Microsoft
        /// Visual Studio or another development environment.</summary>
        public static bool RunningInVS
        {
            // Always false here, so code guarded by this property takes its non-development path
            // everywhere.
            get
            {
                return false;
            }
        }
    }
}
