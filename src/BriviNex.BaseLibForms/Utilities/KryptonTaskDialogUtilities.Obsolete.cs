using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;

namespace BriviNex.BaseLib.Forms.Utilities
{
    /// <summary>
    /// Utilities for working with Krypton forms.
    /// </summary>
    [ComVisible(false)]
    public static class KryptonTaskDialogUtilities
    {
        /// <summary>
        /// Displays a modal Krypton Task Dialog.
        /// </summary>
        /// <param name="owner">
        /// The <see cref="IWin32Window"/> that will own the dialog box.
        /// </param>
        /// <param name="windowTitle">
        /// The window title.
        /// </param>
        /// <param name="mainInstruction">
        /// The main instruction.
        /// </param>
        /// <param name="content">
        /// The content, which can be empty if there is no content that would need expansion.
        /// </param>
        /// <param name="icon">
        /// The icon displayed in the dialog.
        /// </param>
        /// <param name="commonButtons">
        /// The common buttons.
        /// </param>
        /// <returns>
        /// A Task dialog result.
        /// </returns>
        /// <remarks>
        /// This method is for making porting easy in some cases.
        /// New code should simply call <see cref="KryptonTaskDialog"/>'s <c>ShowDialog</c> method directly.
        /// </remarks>
        public static DialogResult Show([CanBeNull] IWin32Window owner, [NotNull] string windowTitle,
            [NotNull] string mainInstruction, [NotNull] string content,
            MessageBoxIcon icon, TaskDialogButtons commonButtons)
        {
            // Checks run before the dialog is created, so invalid arguments never allocate a
            // dialog.
            Always.RequiresNotNull(windowTitle, nameof(windowTitle));
            Always.RequiresNotNull(mainInstruction, nameof(mainInstruction));
            Always.RequiresNotNull(content, nameof(content));

            // The using block disposes the dialog after the modal call returns, including when
            // ShowDialog throws.
            using (KryptonTaskDialog dlg = new KryptonTaskDialog())
            {
                dlg.WindowTitle = windowTitle;
                dlg.MainInstruction = mainInstruction;
                dlg.Content = content;
                // MessageBoxIcon values are passed straight through, so callers ported from
                // MessageBox keep their icon choice.
                dlg.Icon = icon;
                dlg.CommonButtons = commonButtons;
                // ShowDialog blocks until the user closes the dialog; a null owner is passed
                // through unchanged, with no owner chosen here.
                DialogResult dialogResult = dlg.ShowDialog(owner);
                return dialogResult;
            }
        }
    }
}
