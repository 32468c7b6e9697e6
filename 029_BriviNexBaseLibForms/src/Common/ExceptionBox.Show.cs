/*
 * Holds the public entry points of ExceptionBox. Each single-exception overload fills in missing
 * arguments and ends in the three-argument overload. That overload calls the private Show with the
 * read-only view, custom-order tab, toolbar removal and caption copying all switched on, and with
 * the resource measure label for the column width. Overloads without a caption use the resource
 * caption format, and overloads without detectUrls pass true. The list overloads check their
 * exceptions argument through ContractUtils.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{
    [ComVisible(false)]
    public static partial class ExceptionBox
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Show([CanBeNull] Exception exception, [CanBeNull, LocalizationRequired(true)] string captionFormat,
            bool detectUrls)
        {
            // The argument order changes here, since the private overload takes captionFormat
            // first. The following three true values map to readOnly, addPropertyCustomOrderTab
            // and removeToolbar, and the later true maps to copyCaptionToClipboard.
            Show(captionFormat, exception, true, true, true, Resource1.ExceptionBox_ExceptionMeasureLabel, true, detectUrls);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Show([CanBeNull] Exception exception, [CanBeNull, LocalizationRequired(true)] string captionFormat)
        {
            // With no detectUrls given, URL detection defaults to true.
            Show(exception, captionFormat, true);
        }

        public static void Show([CanBeNull] Exception exception, bool detectUrls)
        {
            Show(exception, Resource1.ExceptionBox_ExceptionCaption_TextFormat, detectUrls);
        }

        public static void Show([CanBeNull] Exception exception)
        {
            // This behaves the same as Show(exception, true), but calls the three-argument
            // overload directly with the resource caption format.
            Show(exception, Resource1.ExceptionBox_ExceptionCaption_TextFormat, true);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Show([NotNull] System.Collections.Generic.IList<Exception> exceptions, [CanBeNull, LocalizationRequired(true)] string caption,
            bool detectUrls, int selectedIndex)
        {
            ContractUtils.RequiresNotNull(exceptions, nameof(exceptions));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Show([NotNull] System.Collections.Generic.IList<Exception> exceptions, [CanBeNull, LocalizationRequired(true)] string caption,
            int selectedIndex)
        {
            ContractUtils.RequiresNotNull(exceptions, nameof(exceptions));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void Show([NotNull] System.Collections.Generic.IList<Exception> exceptions, [CanBeNull, LocalizationRequired(true)] string caption)
        {
            ContractUtils.RequiresNotNull(exceptions, nameof(exceptions));
        }

        public static void Show([NotNull] System.Collections.Generic.IList<Exception> exceptions, bool detectUrls, int selectedIndex)
        {
            ContractUtils.RequiresNotNull(exceptions, nameof(exceptions));
        }

        public static void Show([NotNull] System.Collections.Generic.IList<Exception> exceptions, int selectedIndex)
        {
            ContractUtils.RequiresNotNull(exceptions, nameof(exceptions));
        }

        public static void Show([NotNull] System.Collections.Generic.IList<Exception> exceptions)
        {
            ContractUtils.RequiresNotNull(exceptions, nameof(exceptions));
        }
    }
}
