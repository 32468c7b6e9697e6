using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>A message box which displays information about an exception or multiple exceptions.
    /// </summary>
    [ComVisible(false)]
    public static class ExceptionBox
    {
        /// <summary>
        /// Shows information about an exception in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="captionFormat">The caption format.</param>
        /// <param name="detectUrls">If <see langword="true" />, URL detection is used in the display.</param>
        public static void ShowOne(IWin32Window? owner, Exception? exception, string? captionFormat, bool detectUrls)
        {
            // All public single-exception overloads end here with the same fixed settings:
            // read-only, custom order tab added, toolbar removed, label width measured from the
            // resource label, and caption copying enabled.
            ShowOne(owner, captionFormat, exception, readOnly: true, addPropertyCustomOrderTab: true,
                removeToolbar: true, Resource1.ExceptionBox_ExceptionMeasureLabel, true, detectUrls);
        }

        /// <summary>
        /// Shows information about an exception in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="captionFormat">The caption format.</param>
        public static void ShowOne(IWin32Window? owner, Exception? exception, string? captionFormat)
        {
            // URL detection defaults to on.
            ShowOne(owner, exception, captionFormat, true);
        }

        /// <summary>
        /// Shows information about an exception in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="detectUrls">If <see langword="true" />, URL detection is used in the display.</param>
        public static void ShowOne(IWin32Window? owner, Exception? exception, bool detectUrls)
        {
            ShowOne(owner, exception, Resource1.ExceptionBox_ExceptionCaption_TextFormat, detectUrls);
        }

        /// <summary>
        /// Shows information about an exception in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exception">The exception.</param>
        public static void ShowOne(IWin32Window? owner, Exception? exception)
        {
            ShowOne(owner, exception, Resource1.ExceptionBox_ExceptionCaption_TextFormat, true);
        }

        /// <summary>
        /// Shows information about one or multiple exceptions in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exceptions">The exceptions.</param>
        public static void ShowOneOrMultiple(IWin32Window? owner, IReadOnlyList<Exception> exceptions)
        {
            Always.RequiresAllNotNull(exceptions, nameof(exceptions));

            // Exactly one exception gets the single view with the default caption. An empty list
            // goes to the multiple view, just as two or more exceptions do.
            if (exceptions.Count == 1)
                ShowOne(owner, exceptions[0]);
            else
                ShowMultiple(owner, exceptions);
        }

        /// <summary>
        /// Shows information about multiple exceptions in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exceptions">The exceptions.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="detectUrls">If <see langword="true" />, URL detection is used in the display.</param>
        /// <param name="selectedIndex">Index of the selected exception.</param>
        public static void ShowMultiple(IWin32Window? owner, IReadOnlyList<Exception> exceptions, string? caption, bool detectUrls,
            int selectedIndex)
        {
            // Every public overload repeats the check because each one can be called directly.
            Always.RequiresAllNotNull(exceptions, nameof(exceptions));

            // These are the same fixed settings as in the single view. Only the caption, URL
            // detection and selection vary between the overloads.
            ShowMultiple(owner, caption, exceptions, readOnly: true, addPropertyCustomOrderTab: true,
                removeToolbar: true,
                Resource1.ExceptionBox_ExceptionMeasureLabel, true, detectUrls, selectedIndex);
        }

        /// <summary>
        /// Shows information about multiple exceptions in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exceptions">The exceptions.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="selectedIndex">Index of the selected exception.</param>
        public static void ShowMultiple(IWin32Window? owner, IReadOnlyList<Exception> exceptions, string? caption, int selectedIndex)
        {
            Always.RequiresAllNotNull(exceptions, nameof(exceptions));

            ShowMultiple(owner, exceptions, caption, true, selectedIndex);
        }

        /// <summary>
        /// Shows information about multiple exceptions in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exceptions">The exceptions.</param>
        /// <param name="caption">The caption.</param>
        public static void ShowMultiple(IWin32Window? owner, IReadOnlyList<Exception> exceptions, string? caption)
        {
            Always.RequiresAllNotNull(exceptions, nameof(exceptions));

            // Overloads without a selection pass -1. The index is not range-checked anywhere in
            // this class.
            ShowMultiple(owner, exceptions, caption, -1);
        }

        /// <summary>
        /// Shows information about multiple exceptions in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exceptions">The exceptions.</param>
        /// <param name="detectUrls">If <see langword="true" />, URL detection is used in the display.</param>
        /// <param name="selectedIndex">Index of the selected exception.</param>
        public static void ShowMultiple(IWin32Window? owner, IReadOnlyList<Exception> exceptions, bool detectUrls, int selectedIndex)
        {
            Always.RequiresAllNotNull(exceptions, nameof(exceptions));

            ShowMultiple(owner, exceptions, Resource1.ExceptionBox_ExceptionsCaption, detectUrls, selectedIndex);
        }

        /// <summary>
        /// Shows information about multiple exceptions in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exceptions">The exceptions.</param>
        /// <param name="selectedIndex">Index of the selected exception.</param>
        public static void ShowMultiple(IWin32Window? owner, IReadOnlyList<Exception> exceptions, int selectedIndex)
        {
            Always.RequiresAllNotNull(exceptions, nameof(exceptions));

            ShowMultiple(owner, exceptions, Resource1.ExceptionBox_ExceptionsCaption, true, selectedIndex);
        }

        /// <summary>
        /// Shows information about multiple exceptions in a message box (using a modal form).
        /// </summary>
        /// <param name="owner">The exception's owner window.</param>
        /// <param name="exceptions">The exceptions.</param>
        public static void ShowMultiple(IWin32Window? owner, IReadOnlyList<Exception> exceptions)
        {
            Always.RequiresAllNotNull(exceptions, nameof(exceptions));

            ShowMultiple(owner, exceptions, Resource1.ExceptionBox_ExceptionsCaption, true, -1);
        }

        /// <summary>
        /// The parameter order differs from the public overloads because the caption comes before
        /// the exception. Positional arguments must be checked against this signature.
        /// </summary>
        private static void ShowOne(IWin32Window? owner, string? captionFormat, Exception? exception, bool readOnly,
            bool addPropertyCustomOrderTab, bool removeToolbar, string? measureLabel, bool copyCaptionToClipboard,
            bool detectUrls)
        {
            using var form = new ExceptionForm();
            // The caption is a composite format string with the exception type name as {0}. A null
            // format gives an empty caption, and a null exception gives an empty name. Example:
            // "Exception: {0}" with an InvalidOperationException gives "Exception:
            // InvalidOperationException". Braces meant literally must be doubled, or String.Format
            // throws a FormatException.
            form.Text = String.Format(null, captionFormat ?? "", exception?.GetType().Name ?? "");
            form.Exception = exception;
            form.StartPosition = FormStartPosition.CenterParent;
            form.CopyCaptionToClipboard = copyCaptionToClipboard;
            form.DetectUrls = detectUrls;
            if (addPropertyCustomOrderTab)
                form.AddPropertyCustomOrderTab(readOnly, true, removeToolbar, true);
            // A null label skips the initial width measurement. The public paths always supply
            // one.
            if (measureLabel is not null)
                form.SetInitialLabelColumnWidthByMeasureLabel(measureLabel);
            form.PropertySort = PropertySort.Alphabetical;
            // ShowDialog blocks until the form closes, and the using declaration disposes the form
            // afterwards.
            form.ShowDialog(owner);
        }

        private static void ShowMultiple(IWin32Window? owner, string? caption, IReadOnlyList<Exception> exceptions,
            bool readOnly, bool addPropertyCustomOrderTab, bool removeToolbar, string? measureLabel,
            bool copyCaptionToClipboard, bool detectUrls, int selectedIndex)
        {
            using var form = new ExceptionForm();
            // Unlike the single-exception view, the caption is used as it stands, so braces need
            // no escaping here.
            form.Text = caption;
            form.Exceptions = exceptions;
            form.StartPosition = FormStartPosition.CenterParent;
            form.CopyCaptionToClipboard = copyCaptionToClipboard;
            form.DetectUrls = detectUrls;
            form.SelectedIndex = selectedIndex;
            if (addPropertyCustomOrderTab)
                form.AddPropertyCustomOrderTab(readOnly, true, removeToolbar, true);
            if (measureLabel is not null)
                form.SetInitialLabelColumnWidthByMeasureLabel(measureLabel);
            form.PropertySort = PropertySort.Alphabetical;
            form.ShowDialog(owner);
        }
    }
}
