using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Globalization;

namespace BriviNex.BaseLib.Forms.Internal
{
    /// <summary>
    /// Opens internet resources (links) for the user.
    /// </summary>
    [ComVisible(false)]
    internal static class InternetUtilities
    {
        /// <summary>
        /// Starts the process or opens the browser for a link that the user has chosen. A failure is reported to
        /// the user in a message box.
        /// </summary>
        /// <param name="owner">The window that owns the message box. Can be <b>null</b>.</param>
        /// <param name="urlString">The link (an URL, or a file or program name).</param>
        /// <param name="mustNotBlock">Whether the caller must not wait for the process to start.</param>
        public static void UserStartProcessOrOpenBrowser([CanBeNull] IWin32Window owner, [NotNull] string urlString, bool mustNotBlock)
        {
            Always.RequiresNotNull(urlString, nameof(urlString));

            if (mustNotBlock)
            {
                // The failure, if any, is reported on the thread of the owner window.
                var control = owner as Control;
                Task.Run(() => StartProcess(urlString)).ContinueWith(task =>
                {
                    if (task.Result != null)
                        ReportFailure(owner, urlString, task.Result);
                }, control != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Default);
                return;
            }

            Exception exception = StartProcess(urlString);
            if (exception != null)
                ReportFailure(owner, urlString, exception);
        }

        [CanBeNull]
        private static Exception StartProcess([NotNull] string urlString)
        {
            try
            {
                using (Process.Start(new ProcessStartInfo(urlString) { UseShellExecute = true }))
                {
                }
                return null;
            }
            catch (Exception exception) when (exception is InvalidOperationException || exception is System.ComponentModel.Win32Exception ||
                                              exception is System.IO.FileNotFoundException || exception is PlatformNotSupportedException)
            {
                return exception;
            }
        }

        private static void ReportFailure([CanBeNull] IWin32Window owner, [NotNull] string urlString, [NotNull] Exception exception)
        {
            RtlAwareMessageBox.Show(owner, $"Cannot open \"{urlString}\": {exception.Message}", "Open Link",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
