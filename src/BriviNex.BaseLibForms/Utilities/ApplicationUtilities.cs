using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Utilities
{
    /// <summary>
    /// Utilities for forms and controls.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public static class ApplicationUtilities
    {
        /// <summary>
        /// Returns the main form of the application.
        /// </summary>
        /// <returns>
        /// The returned value is the main or first form of the application, or <b>null</b> if there is none.
        /// </returns>
        [CanBeNull]
        public static Form GetMainForm()
        {
            // OpenForms lists forms in the order they were opened and drops closed ones, so index
            // zero is the earliest form still open, not necessarily the one passed to
            // Application.Run.
            FormCollection forms = Application.OpenForms;
            // With no open forms the result is null rather than an exception.
            return (forms.Count > 0) ? forms[0] : null;
        }

        /// <summary>
        /// Tries to restart the application.
        /// </summary>
        /// <returns>
        /// Returns <b>null</b> if there is no exception, otherwise returns the exception.
        /// </returns>
        [CanBeNull]
        public static Exception TryRestart()
        {
            try
            {
                // On success Restart starts a new instance and begins shutting this one down, so
                // callers should expect the process to exit.
                Application.Restart();
            }
            catch (ArgumentException exception)
            {
                return exception;
            }
            catch (FileNotFoundException exception)
            {
                return exception;
            }
            catch (NotSupportedException exception)
            {
                return exception;
            }
            catch (NullReferenceException exception)
            {
                return exception;
            }
            catch (PathTooLongException exception)
            {
                return exception;
            }
            catch (Win32Exception exception)
            {
                return exception;
            }
            // Only the listed exception types are turned into a return value; any other exception
            // propagates to the caller.
            return null;
        }
    }
}
