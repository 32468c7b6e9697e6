using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Utilities
{
    /// <summary>
    /// Utilities for working with results of modal dialogs.
    /// </summary>
    [ComVisible(false)]
    public static class DialogResultUtilities
    {
        /// <summary>
        /// Selects a <see cref="DialogResult"/> value that would be a result of an <b>Escape</b> button press.
        /// </summary>
        /// <param name="dialogResults">
        /// Sequence of <see cref="DialogResult"/>-s that the dialog accepts as a result.
        /// </param>
        public static DialogResult SelectEscapeResult([NotNull] IEnumerable<DialogResult> dialogResults)
        {
            Always.RequiresNotNull(dialogResults, nameof(dialogResults));

            // The sequence is materialised once so that each Contains check does not re-enumerate
            // it.
            List<DialogResult> dialogResultList = dialogResults.ToList();
            // Candidates are checked in priority order Cancel, No, Abort; for { Yes, No, Cancel }
            // the result is Cancel. If none is present, FirstOrDefault gives DialogResult.None, whose
            // value is zero.
            return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Abort }.
                FirstOrDefault((result) => dialogResultList.Contains(result));
        }
    }
}
