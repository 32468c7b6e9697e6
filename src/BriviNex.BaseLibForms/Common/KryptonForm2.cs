/*
 * A KryptonForm that closes itself when Escape is pressed without modifier keys, if
 * CloseOnEscapeKey is set.
 */
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class KryptonForm2 : KryptonForm
    {
        public bool CloseOnEscapeKey { get; set; }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Handle the key only if no modifier key is active
            if (CloseOnEscapeKey && (ModifierKeys == Keys.None) && (keyData == Keys.Escape))
            {
                Close();
                // True marks Escape as handled, so base processing is skipped.
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
