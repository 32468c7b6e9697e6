using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Allows to display exception in a simple modal form, with detailed information available on a tabbed page.
    /// </summary>
    [ComVisible(false)]
    public static class ExceptionBox
    {
        /// <summary>
        ///	Displays an exception dialog.
        /// </summary>
        /// <param name="captionFormat">Required format string for the caption. Can be null.</param>
        /// <param name="exception">The exception to be displayed (null allowed).</param>
        /// <param name="readOnly">When true, the attribute grid cannot be modified by the user.</param>
        /// <param name="addPropertyCustomOrderTab">When true, adds the "Order" tab for custom attribute ordering.</param>
        /// <param name="removeToolbar">When true, removes the toolbar from the grid.</param>
        /// <param name="measureLabel">Label text to initially measure the label column with. Can be null.</param>
        /// <param name="copyCaptionToClipboard">A value indicating whether the caption should automatically be copied to clipboard.</param>
        /// <param name="detectUrls">A value indicating whether URLs should be detected and should become clickable.</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        private static void Show([LocalizationRequiredAttribute(true), CanBeNull]string captionFormat,
            [CanBeNull]Exception exception, bool readOnly, bool addPropertyCustomOrderTab, bool removeToolbar,
            [LocalizationRequiredAttribute(false), CanBeNull]string measureLabel, bool copyCaptionToClipboard, bool detectUrls)
        {
            // The using block disposes the form once the modal ShowDialog call returns.
            using (var form = new ExceptionForm())
            {
                // captionFormat gets the exception type name as argument 0, and a null exception
                // passes an empty string. A format string with a malformed placeholder or an index
                // above 0 makes string.Format throw before the dialog opens.
                form.Text = string.Format(
                    CultureInfo.CurrentCulture,
                    captionFormat ?? "",
                    exception == null ? "" : exception.GetType().Name);
                form.Exception = exception;
                form.StartPosition = FormStartPosition.CenterParent;
                form.CopyCaptionToClipboard = copyCaptionToClipboard;
                form.DetectUrls = detectUrls;
                // The Order tab is added before the label width and sort order are set, so those
                // settings also apply to the grid it adds.
                if (addPropertyCustomOrderTab)
                    form.AddPropertyCustomOrderTab(readOnly, true, removeToolbar, true);
                if (measureLabel != null)
                    form.SetInitialLabelColumnWidthByMeasureLabel(measureLabel);
                form.PropertySort = PropertySort.Alphabetical;
                form.ShowDialog();
            }
        }

        /// <summary>
        ///	Displays an exception dialog, given the exception and its caption.
        /// </summary>
        /// <param name="exception">The exception to be displayed (null allowed).</param>
        /// <param name="captionFormat">Required format string for the caption. Can be null.</param>
        /// <param name="detectUrls">A value indicating whether URLs should be detected and should become clickable.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Show([CanBeNull]Exception exception, [LocalizationRequiredAttribute(true), CanBeNull]string captionFormat, bool detectUrls)
        {
            // The public overloads always use a read-only grid, the Order tab, no toolbar, the
            // standard measure label and copying the caption to the clipboard; only the caption
            // and URL detection can vary.
            Show(captionFormat, exception, true, true, true, Resource1.ExceptionBox_ExceptionMeasureLabel, true, detectUrls);
        }

        /// <summary>
        ///	Displays an exception dialog, given the exception and its caption.
        /// </summary>
        /// <param name="exception">The exception to be displayed (null allowed).</param>
        /// <param name="captionFormat">Required format string for the caption. Can be null.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Show([CanBeNull]Exception exception, [LocalizationRequiredAttribute(true), CanBeNull]string captionFormat)
        {
            Show(exception, captionFormat, true);
        }

        /// <summary>
        ///	Displays an exception dialog, given the exception.
        /// </summary>
        /// <param name="exception">The exception to be displayed (null allowed).</param>
        /// <param name="detectUrls">A value indicating whether URLs should be detected and should become clickable.</param>
        public static void Show([CanBeNull]Exception exception, bool detectUrls)
        {
            Show(exception, Resource1.ExceptionBox_ExceptionCaption_TextFormat, detectUrls);
        }

        /// <summary>
        ///	Displays an exception dialog, given the exception.
        /// </summary>
        /// <param name="exception">The exception to be displayed (null allowed).</param>
        public static void Show([CanBeNull]Exception exception)
        {
            // Same as Show(exception, true): the default caption format, with URL detection on.
            Show(exception, Resource1.ExceptionBox_ExceptionCaption_TextFormat, true);
        }

        /// <summary>
        ///	Displays a dialog with multiple exceptions, given caption and the list of exceptions.
        /// </summary>
        /// <param name="caption">The caption (may be null).</param>
        /// <param name="exceptions">List of exceptions to be displayed. Cannot be null.</param>
        /// <param name="readOnly">When true, the attribute grid cannot be modified by the user.</param>
        /// <param name="addPropertyCustomOrderTab">When true, adds the "Order" tab for custom attribute ordering.</param>
        /// <param name="removeToolbar">When true, removes the toolbar from the grid.</param>
        /// <param name="measureLabel">Label text to initially measure the label column with. Can be null.</param>
        /// <param name="copyCaptionToClipboard">A value indicating whether the caption should automatically be copied to clipboard.</param>
        /// <param name="detectUrls">A value indicating whether URLs should be detected and should become clickable.</param>
        /// <param name="selectedIndex">Index of the exception to be initially selected (-1: last exception).</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        private static void Show([LocalizationRequiredAttribute(true), CanBeNull]string caption, [NotNull]System.Collections.Generic.IList<Exception> exceptions,
            bool readOnly, bool addPropertyCustomOrderTab, bool removeToolbar, [LocalizationRequiredAttribute(false), CanBeNull]string measureLabel,
            bool copyCaptionToClipboard, bool detectUrls, int selectedIndex)
        {
            // The caption is used as is, unlike the single-exception path, which treats it as a
            // format string; braces in it need no escaping.
            using (var form = new ExceptionForm {Text = caption})
            {
                form.Exceptions = exceptions;
                form.StartPosition = FormStartPosition.CenterParent;
                form.CopyCaptionToClipboard = copyCaptionToClipboard;
                form.DetectUrls = detectUrls;
                // SelectedIndex is set after Exceptions, so the index refers to the list just
                // assigned; -1 selects the last exception.
                form.SelectedIndex = selectedIndex;
                if (addPropertyCustomOrderTab)
                    form.AddPropertyCustomOrderTab(readOnly, true, removeToolbar, true);
                if (measureLabel != null)
                    form.SetInitialLabelColumnWidthByMeasureLabel(measureLabel);
                form.PropertySort = PropertySort.Alphabetical;
                form.ShowDialog();
            }
        }

        /// <summary>
        ///	Displays a dialog with multiple exceptions, given the list of exceptions and the caption.
        /// </summary>
        /// <param name="exceptions">List of exceptions to be displayed. Cannot be null.</param>
        /// <param name="caption">The caption (may be null).</param>
        /// <param name="detectUrls">A value indicating whether URLs should be detected and should become clickable.</param>
        /// <param name="selectedIndex">Index of the exception to be initially selected (-1: last exception).</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Show([NotNull]System.Collections.Generic.IList<Exception> exceptions, [LocalizationRequiredAttribute(true), CanBeNull]string caption,
            bool detectUrls, int selectedIndex)
        {
            // Each public list overload checks for null itself, so the error names the caller's
            // parameter before the private method is reached.
            if (exceptions == null)
                throw new ArgumentNullException("exceptions");
            Show(caption, exceptions, true, true, true, Resource1.ExceptionBox_ExceptionMeasureLabel, true, detectUrls, selectedIndex);
        }

        /// <summary>
        ///	Displays a dialog with multiple exceptions, given the list of exceptions and the caption.
        /// </summary>
        /// <param name="exceptions">List of exceptions to be displayed. Cannot be null.</param>
        /// <param name="caption">The caption (may be null).</param>
        /// <param name="selectedIndex">Index of the exception to be initially selected (-1: last exception).</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Show([NotNull]System.Collections.Generic.IList<Exception> exceptions, [LocalizationRequiredAttribute(true), CanBeNull]string caption, int selectedIndex)
        {
            if (exceptions == null)
                throw new ArgumentNullException("exceptions");
            Show(exceptions, caption, true, selectedIndex);
        }

        /// <summary>
        ///	Displays a dialog with multiple exceptions, given the list of exceptions and the caption.
        /// </summary>
        /// <param name="exceptions">List of exceptions to be displayed. Cannot be null.</param>
        /// <param name="caption">The caption (may be null).</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Show([NotNull]System.Collections.Generic.IList<Exception> exceptions, [LocalizationRequiredAttribute(true), CanBeNull]string caption)
        {
            if (exceptions == null)
                throw new ArgumentNullException("exceptions");
            // With no index given, -1 is used, so the last exception is selected first.
            Show(exceptions, caption, -1);
        }

        /// <summary>
        ///	Displays a dialog with multiple exceptions, given the list of exceptions, and the default caption.
        /// </summary>
        /// <param name="exceptions">List of exceptions to be displayed. Cannot be null.</param>
        /// <param name="detectUrls">A value indicating whether URLs should be detected and should become clickable.</param>
        /// <param name="selectedIndex">Index of the exception to be initially selected (-1: last exception).</param>
        public static void Show([NotNull]System.Collections.Generic.IList<Exception> exceptions, bool detectUrls, int selectedIndex)
        {
            if (exceptions == null)
                throw new ArgumentNullException("exceptions");
            Show(exceptions, Resource1.ExceptionBox_ExceptionsCaption, detectUrls, selectedIndex);
        }

        /// <summary>
        ///	Displays a dialog with multiple exceptions, given the list of exceptions and the default caption.
        /// </summary>
        /// <param name="exceptions">List of exceptions to be displayed. Cannot be null.</param>
        /// <param name="selectedIndex">Index of the exception to be initially selected (-1: last exception).</param>
        public static void Show([NotNull]System.Collections.Generic.IList<Exception> exceptions, int selectedIndex)
        {
            if (exceptions == null)
                throw new ArgumentNullException("exceptions");
            Show(exceptions, Resource1.ExceptionBox_ExceptionsCaption, true, selectedIndex);
        }

        /// <summary>
        ///	Displays a dialog with multiple exceptions, given the list of exceptions and the default caption.
        /// </summary>
        /// <param name="exceptions">List of exceptions to be displayed. Cannot be null.</param>
        public static void Show([NotNull]System.Collections.Generic.IList<Exception> exceptions)
        {
            if (exceptions == null)
                throw new ArgumentNullException("exceptions");
            // Uses the default caption, URL detection and selection of the last exception, the
            // same as the other shorter list overloads.
            Show(exceptions, Resource1.ExceptionBox_ExceptionsCaption, true, -1);
        }
    }
}
