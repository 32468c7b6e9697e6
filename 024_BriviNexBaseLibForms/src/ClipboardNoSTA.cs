using System;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// This class supports accessing Windows clipboard without requiring the main thread in STA state.
    /// </summary>
    internal static class ClipboardNoSTA
    {
        /// <summary>
        /// Sets the clipboard to a text.
        /// </summary>
        /// <param name="text">Text to be copied to the clipboard. Cannot be null.</param>
        /// <remarks>If not called in a STA thread, creates and uses a temporary STA thread to do the job.</remarks>
        public static void SetText([NotNull] string text)
        {
            // Clipboard calls require an STA thread, so callers on MTA or thread-pool threads are
            // served through a helper thread instead.
            if (IsSTAThread())
            {
                // Running in a STA thread, no problem
                Clipboard.SetText(text);
            }
            else
            {
                // Not running in a STA thread; create a temporary STA thread
                Exception error = null;
                var thread = new Thread(() =>
                {
                    try
                    {
                        Clipboard.SetText(text);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                });
                thread.Name = "ClipboardNoSTA.SetText";
                // The apartment state must be set before Start; it cannot be changed once the
                // thread is running.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // Join blocks the caller until the text is on the clipboard. An exception on the
                // helper thread is passed back to the caller.
                thread.Join();
                if (error != null)
                    throw error;
            }
        }

        /// <summary>
        /// Gets the clipboard as text.
        /// </summary>
        /// <returns>Text from the clipboard. Cannot be null.</returns>
        /// <remarks>
        /// <para>If not called in a STA thread, creates and uses a temporary STA thread to do the job.</para>
        /// <para>Returns an empty string if there is no text on the clipboard.</para>
        /// </remarks>
        [NotNull]
        // ReSharper disable AssignNullToNotNullAttribute
        public static string GetText()
        {
            if (IsSTAThread())
            {
                // Running in a STA thread, no problem
                return Clipboard.GetText();
            }
            else
            {
                // Not running in a STA thread; create a temporary STA thread
                string text = null;
                // The lambda writes to the captured local, and Join below ensures the write is
                // finished before text is read.
                var thread = new Thread(() => text = Clipboard.GetText());
                thread.Name = "ClipboardNoSTA.GetText";
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
                // Never return null, even if the temporary thread has not obtained any text
                if (text == null)
                    text = string.Empty;
                return text;
            }
        }

        /// <summary>
        /// Returns a value determining whether the current thread is a STA thread.
        /// </summary>
        private static bool IsSTAThread()
        {
            return Thread.CurrentThread.GetApartmentState() == ApartmentState.STA;
        }
    }
}
