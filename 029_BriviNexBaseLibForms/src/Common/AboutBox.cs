/*
 * Shows the about dialog modally through the static Show, creating the form for that call only and
 * disposing it once the dialog closes.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Forms.Dialogs;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <include file='Common/AboutBox.xdoc' path='doc/class[@name="AboutBox"]/*' />
    [ComVisible(false)]
    public static class AboutBox
    {
        /// <include file='Common/AboutBox.xdoc' path='doc/class[@name="AboutBox"]/method[@name="Show"]/*' />
        public static void Show()
        {
            // The using block disposes the form even if ShowDialog throws.
            using (var aboutForm = new AboutForm())
                aboutForm.ShowDialog();
        }
    }
}
