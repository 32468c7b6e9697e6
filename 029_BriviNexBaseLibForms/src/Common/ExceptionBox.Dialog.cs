/*
 * Builds a modal ExceptionForm for one exception and shows it, then disposes it when the dialog
 * closes. The caption comes from a format string and the exception's type name. Before showing, it
 * can add a custom-order property tab, size the label column from a measure label, and switch to
 * alphabetical sorting. A second private overload takes a list of exceptions and a selected index,
 * and checks the list through ContractUtils.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{
    public static partial class ExceptionBox
    {
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static void Show([CanBeNull, LocalizationRequired(true)] string captionFormat, [CanBeNull] Exception exception,
            bool readOnly, bool addPropertyCustomOrderTab, bool removeToolbar,
            [CanBeNull, LocalizationRequired(false)] string measureLabel, bool copyCaptionToClipboard, bool detectUrls)
        {
            // The using block disposes the form after ShowDialog returns, because a form shown
            // modally is not disposed when it closes.
            using (var instance = new ExceptionForm
            {
                Text = string.Format(CultureInfo.CurrentCulture, captionFormat ?? "", exception == null ? "" : exception.GetType().Name),
                Exception = exception,
                StartPosition = FormStartPosition.CenterParent,
                CopyCaptionToClipboard = copyCaptionToClipboard,
                DetectUrls = detectUrls
            })
            {
                if (addPropertyCustomOrderTab)
                    instance.AddPropertyCustomOrderTab(readOnly, true, removeToolbar, true);
                if (measureLabel != null)
                    instance.SetInitialLabelColumnWidthByMeasureLabel(measureLabel);
                instance.PropertySort = PropertySort.Alphabetical;
                instance.ShowDialog();
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static void Show([CanBeNull, LocalizationRequired(true)] string caption, [NotNull] System.Collections.Generic.IList<Exception> exceptions,
            bool readOnly, bool addPropertyCustomOrderTab, bool removeToolbar,
            [CanBeNull, LocalizationRequired(false)] string measureLabel, bool copyCaptionToClipboard, bool detectUrls, int selectedIndex)
        {
            ContractUtils.RequiresNotNull(exceptions, nameof(exceptions));
        }
    }
}
