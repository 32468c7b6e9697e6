using BriviNex.BaseLib.Collections.Specialized;
using System;
using System.Collections.Generic;
using System.Security;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Diagnostics.Utilities
{
    /// <summary>
    /// Provides generic diagnostics methods.
    /// </summary>
    [ComVisible(false)]
    public static partial class DiagnosticsUtilities
    {
        /// <summary>
        /// Collects the information about the current application.
        /// </summary>
        /// <returns>
        /// A collection of string where <i>name</i> property is a key and <i>value</i> is the value.
        /// </returns>
        [NotNull]
        [SecuritySafeCritical]
        public static StringObjectDictionary CollectApplicationInfo()
        {
            ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();
            var result = new StringObjectDictionary();
            result.Add("ProcessUser", CurrentUserNameAndSid());
            // GetEntryAssembly returns null when called from unmanaged hosts.
            result.Add("ProcessFile", System.Reflection.Assembly.GetEntryAssembly()?.Location ?? "");
            // Pointer size is 8 bytes only in a 64-bit process.
            result.Add("64BitProcess", (IntPtr.Size == 8).ToString());
            result.Add("CLRVersion", MscorlibFileVersion());

            return result;
        }

        /// <summary>
        /// Writes the beep sound to indicate error.
        /// </summary>
        public static void ErrorBeep()
        {
            // Frequency 1600 Hz, duration 100 ms; the call blocks for that time.
            System.Console.Beep(1600, 100);
        }
    }
}
