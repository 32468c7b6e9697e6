using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Diagnostics.Extensions
{
    /// <summary>
    /// Provides a few convenience extension methods for the <see cref='System.Diagnostics.Process'/> class.
    /// </summary>
    [ComVisible(false)]
    public static class ProcessExtension
    {
        /// <summary>
        /// Gets the normalized process name.
        /// </summary>
        /// <returns>A String that represents the <b>process</b>.</returns>
        /// <remarks>
        /// The .NET Framework process name may contain a "#<i>n</i>" suffix. This method removes the suffix, if present.
        /// </remarks>
        [SecuritySafeCritical]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string NormalizedProcessName([NotNull]this Process process)
        {
            // The string is the name reported by ArgumentNullException, so it must match the
            // parameter name.
            ContractUtils.RequiresNotNull(process, "process");
            ContractUtils.EnsuresNotNullResult<string>();
            // The "#n" suffix is removed so that instances of one program report the same name.
            return StringUtils.Normalize(process.ProcessName);
        }
    }
}
