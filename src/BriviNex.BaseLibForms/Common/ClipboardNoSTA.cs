using System;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Provides utility methods for accessing the Windows Forms Clipboard.
    /// </summary>
    /// <remarks>
    /// The Windows Forms <see cref="Clipboard"/> class can only be used on threads with <i>apartment state</i> set to STA.
    /// Call the methods in this class wherever you would call the corresponding Windows Forms clipboard methods,
    /// and they will simply work, regardless of apartment state of the current thread.
    /// </remarks>
    internal static class ClipboardNoSTA
    {
        #region Public Methods

        /// <summary>
        /// Processes the action on an STA thread.
        /// </summary>
        /// <param name="action">Action to execute in STA context.</param>
        public static void DoIt([NotNull] Action action)
        {
	        // An STA caller runs the action inline, with no extra thread.
	        if (ThreadUtilities.IsCurrentThreadSta())
            {
                // This thread is fine as is
                action();
                return;
            }

	        // Otherwise the action runs on a new thread, and the caller blocks in Join until it
	        // finishes.
	        var thread = ThreadFactory.Instance.Create(() =>
	        {
		        action();
	        });
	        // A background thread cannot keep the process alive if the caller is torn down while
	        // waiting.
	        thread.IsBackground = true;
	        thread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, "BriviNex.ClipboardNoSTA.DoIt");
	        // The apartment state must be set before Start; the clipboard needs STA.
	        thread.SetApartmentState(ApartmentState.STA);
	        thread.Start();
	        thread.Join();
        }

        /// <summary>
        /// Puts a string on the Clipboard.
        /// </summary>
        /// <remarks>
        /// This method can be called on a thread with any apartment state (STA, MTA, Unknown).
        /// </remarks>
        /// <param name="text">Text to put on the Clipboard.</param>
        public static void SetText([NotNull] string text)
        {
	        // Same pattern as DoIt: run inline on STA, otherwise on a dedicated STA thread.
	        if (ThreadUtilities.IsCurrentThreadSta())
            {
                Clipboard.SetText(text);
                return;
            }

            // Spawn a thread; an exception on it is passed back to the caller
            Exception error = null;
            var thread = ThreadFactory.Instance.Create(() =>
            {
                try
                {
                    Clipboard.SetText(text);
                }
                catch (Exception exception)
                {
                    error = exception;
                }
            });
            thread.IsBackground = true;
            thread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, "BriviNex.ClipboardNoSTA.SetText");
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw error;
        }

        /// <summary>
        /// Retrieves the text from the Clipboard if it exists; if not, returns an empty string.
        /// </summary>
        /// <remarks>
        /// This method can be called on a thread with any apartment state (STA, MTA, Unknown).
        /// </remarks>
        /// <returns>Text from the Clipboard.</returns>
        [NotNull]
        public static string GetText()
        {
	        if (ThreadUtilities.IsCurrentThreadSta())
            {
                return Clipboard.GetText();
            }

	        // The closure writes text on the spawned thread. Join guarantees the write is complete
	        // before the value is read here.
	        string text = null;
	        var thread = ThreadFactory.Instance.Create(() =>
	        {
		        text = Clipboard.GetText();
	        });
	        thread.IsBackground = true;
	        thread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, "BriviNex.ClipboardNoSTAGetText");
	        thread.SetApartmentState(ApartmentState.STA);
	        thread.Start();
	        thread.Join();
	        // Ensures a non-null result even if nothing was assigned.
	        return text ?? string.Empty;
        }

        #endregion
    }
}
