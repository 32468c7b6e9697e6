using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Analysis.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    /// Provides extension methods on the <see cref="MessagesPanel"/> type.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public static class MessagesPanelExtension
    {
        /// <summary>
        /// Updates the messages according to the <see cref="ValueAnalyzer"/> messages
        /// for the specified value.
        /// </summary>
        /// <param name="messagesPanel">The messages panel.</param>
        /// <param name="valueAnalyzer">The value analyzer.</param>
        /// <param name="value">The value.</param>
        public static void UpdateFromValueAnalysis([NotNull] this MessagesPanel messagesPanel,
            [NotNull] ValueAnalyzer valueAnalyzer, [CanBeNull] object value)
        {
            // Both checks run before anything is computed, so a failing argument leaves the panel
            // untouched.
            Always.RequiresNotNull(messagesPanel, "messagesPanel");
            Always.RequiresNotNull(valueAnalyzer, "valueAnalyzer");

            // A null value is never passed to the analyzer; all three lists end up empty, which
            // clears the panel.
            IReadOnlyList<string> errorMessages = (value != null)
                ? valueAnalyzer.GetErrorMessages(value).ToList()
                : (IReadOnlyList<string>) (new List<string>());

            // Errors gate the rest: with one or more errors, the warning and info analyzers are
            // never called, so the panel only ever shows errors. For example, two errors and three
            // possible warnings yield 2, 0 and 0 messages.
            bool hasError = (errorMessages.Count != 0);

            IReadOnlyList<string> warningMessages = (!hasError && (value != null))
                ? valueAnalyzer.GetWarningMessages(value).ToList()
                : (IReadOnlyList<string>) (new List<string>());

            // Each list is materialized with ToList here, so each analyzer call is enumerated
            // exactly once.
            IReadOnlyList<string> infoMessages = (!hasError && (value != null))
                ? valueAnalyzer.GetInfoMessages(value).ToList()
                : (IReadOnlyList<string>) (new List<string>());

            // ReSharper disable once AssignNullToNotNullAttribute
            messagesPanel.ErrorMessages = errorMessages.ToObservableCollection();
            // ReSharper disable once AssignNullToNotNullAttribute
            messagesPanel.WarningMessages = warningMessages.ToObservableCollection();
            // ReSharper disable once AssignNullToNotNullAttribute
            messagesPanel.InfoMessages = infoMessages.ToObservableCollection();
        }
    }
}
