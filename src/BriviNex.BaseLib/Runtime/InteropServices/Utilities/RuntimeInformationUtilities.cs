using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace BriviNex.BaseLib.Runtime.InteropServices.Utilities
{
    /// <summary>
    /// Various quick computations related to .NET.
    /// </summary>
    /// <remarks>
    /// This class exposes quickly computing properties dealing with the .NET framework or platform
    /// that are best computed once.
    /// They are quickly accessible for standard packages in the library, which need them for dynamic
    /// decisions in a common way.
    /// </remarks>
    [ComVisible(false)]
    public static class RuntimeInformationUtilities
    {
        /// <summary>
        /// Evaluates to <c>true</c> if the .NET implementation is .NET Framework.
        /// </summary>
        /// <seealso cref="System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription"/>
        /// <seealso cref="NetImplementationIsNetFramework"/>
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'FrameworkDescription' is unsupported on: 'ios', 'maccatalyst', 'tvos'
        public static readonly bool NetImplementationIsNetFramework
            = RuntimeInformation.FrameworkDescription?.StartsWith(".NET Framework", System.StringComparison.Ordinal) is true;
#pragma warning restore CA1416

        /// <summary>
        /// Evaluates to <c>true</c> if the operating system is Microsoft Windows, <c>false</c> otherwise.
        /// </summary>
        /// <remarks>
        /// This should be used instead of calls to <see cref="System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform"/>,
        /// which presumably recompute this value every time.
        /// </remarks>
        /// <seealso cref="RuntimeInformation.IsOSPlatform"/>
        /// <seealso cref="OSPlatformIsWindows"/>
        [SupportedOSPlatformGuard("windows")]
        public static readonly bool OSPlatformIsWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
    }
}
