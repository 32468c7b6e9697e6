using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Globalization;

namespace BriviNex.BaseLib.Forms.Common
{
    [ComVisible(false)]
    public static class ShowStandardBox
    {
        /// <summary>
        /// Shows a message box with suggestion to restart the application.
        /// </summary>
        /// <param name="owner">
        /// Any object that implements System.Windows.Forms.IWin32Window that represents the
        /// top-level window that will own the modal dialog box.
        /// </param>
        /// <returns>True if the Yes button was clicked, False otherwise.</returns>
        public static bool ApplicationRestart([CanBeNull] IWin32Window owner)
        {
            // Yes is the default button, so pressing Enter accepts the restart; closing the box
            // any other way returns false.
            return RtlAwareMessageBox.Show(owner, Resource1.ShowStandardBox_ApplicationRestart_Text,
                Resource1.ShowStandardBox_ApplicationRestart_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }
    }

}
