using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>Utilities and helpers (not intended for direct use).</summary>
    [ComVisible(false), PublicAPI]
    public static class CommonUtilities
    {
        /// <summary>
        /// Performs a licensed action, and catches (and displays in a message box) any
        /// <see cref="LicenseException"/> that might have been thrown, if this is a trial library.
        /// </summary>
        /// <param name="owner">The owner window for the message box.</param>
        /// <param name="licensedAction">The licensed action.</param>
        /// <returns>
        ///   <b>True</b> if the action was performed successfully;
        ///   <b>False</b> if a <see cref="LicenseException"/> was thrown.
        ///   </returns>
        public static bool PerformLicensedAction([CanBeNull] IWin32Window owner, [NotNull] Action licensedAction)
        {
            // The null check comes before the try, so a missing action fails the caller instead of
            // being reported as a licence problem.
            Always.RequiresNotNull(licensedAction, "licensedAction");

            try
            {
                // Only LicenseException is caught here; any other exception propagates to the
                // caller unchanged.
                licensedAction();
            }
            catch (LicenseException exception)
            {
                // A null message is replaced by an empty string so the error box always gets text.
                ErrorBox.ShowText(owner, Resource1.Utilities_PerformedLicensedAction_PerformLicensedAction_Error_Caption,
                    exception.Message ?? "");
                return false;
            }

            return true;
        }
    }
}
