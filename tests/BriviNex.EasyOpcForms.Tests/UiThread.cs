using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace BriviNex.EasyOpcForms.Tests
{
    /// <summary>
    /// Runs a test body on a UI (STA) thread, and lets it act on forms that a modal dialog opens.
    /// </summary>
    internal static class UiThread
    {
        static UiThread()
        {
            // Mono's file dialog opens in the folder it last used (kept in ~/.mono/mwf_config), else in the Desktop folder,
            // and stops on a message box where the machine has neither: the Desktop is the temporary directory here.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", System.IO.Path.GetTempPath());
            // It adds the chosen file to ~/.recently-used, and throws where that file is no well-formed XML (as one that two
            // processes wrote at once, or one cut short): such a file is removed, and the dialog writes a new one.
            var recentlyUsed = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".recently-used");
            try { new System.Xml.XmlDocument().Load(recentlyUsed); }
            catch (System.Xml.XmlException) { System.IO.File.Delete(recentlyUsed); }
            catch (System.IO.IOException) { }
        }

        /// <summary>Runs the body on a new STA thread and rethrows what it (or an unhandled UI exception) threw.</summary>
        public static void Run(Action body, int timeoutMilliseconds = 120000)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                ThreadExceptionEventHandler handler = (sender, e) => failure ??= e.Exception;
                Application.ThreadException += handler;
                try
                {
                    body();
                }
                catch (Exception exception)
                {
                    failure ??= exception;
                }
                finally
                {
                    Application.ThreadException -= handler;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(timeoutMilliseconds))
                throw new TimeoutException("The UI test did not finish in time; open forms: " + string.Join(", ",
                    Application.OpenForms.Cast<Form>().Select(f => f.GetType().FullName + " \"" + f.Text + "\"" +
                        TextsOf(f))) +
                    "; " + failure?.Message);
            if (failure != null)
                throw new Exception("The UI test failed: " + failure.Message, failure);
        }

        /// <summary>
        /// Polls (with a Windows Forms timer, so on the UI thread) for an open form that satisfies the predicate; once it
        /// is shown, runs the action on it. The action may return false to be called again on the next tick.
        /// </summary>
        public static void WhenFormOpens(Func<Form, bool> predicate, Func<Form, bool> action, int timeoutMilliseconds = 60000)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            var started = DateTime.UtcNow;
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && predicate(f));
                if (form == null)
                {
                    if ((DateTime.UtcNow - started).TotalMilliseconds > timeoutMilliseconds)
                    {
                        timer.Stop();
                        timer.Dispose();
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                            f.Close();
                    }
                    return;
                }
                bool done;
                try
                {
                    done = action(form);
                }
                catch
                {
                    timer.Stop();
                    timer.Dispose();
                    form.Close();
                    throw;
                }
                if (done)
                {
                    timer.Stop();
                    timer.Dispose();
                }
                else if ((DateTime.UtcNow - started).TotalMilliseconds > timeoutMilliseconds)
                {
                    timer.Stop();
                    timer.Dispose();
                    form.Close();
                }
            };
            timer.Start();
        }

        private static string TextsOf(Control control)
        {
            // A message box under Mono draws its text; it is kept in a private field.
            var field = control.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return field == null ? "" : " [" + field.GetValue(control) + "]";
        }

        /// <summary>The descendant controls, depth first: each child, then its own descendants.</summary>
        public static IEnumerable<Control> Descendants(Control root) =>
            root.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));

        /// <summary>Finds the first descendant control of the given type that satisfies the predicate.</summary>
        public static T Find<T>(Control root, Func<T, bool> predicate = null) where T : Control =>
            Descendants(root).OfType<T>().FirstOrDefault(t => predicate == null || predicate(t));

        /// <summary>Processes window messages for the given time.</summary>
        public static void Pump(int milliseconds)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
