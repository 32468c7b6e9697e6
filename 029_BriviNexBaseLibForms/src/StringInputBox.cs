using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Provides methods for a use of a &quot;string input box&quot;.
    /// </summary>
    [ComVisible(false)]
    public static class StringInputBox
    {
        /// <summary>
        /// Displays an input form in the application's main window, with expression showing.
        /// </summary>
        [CanBeNull]
        public static string Show([LocalizationRequired(true)][CanBeNull] string label, [LocalizationRequired(true)][CanBeNull] string inputText, [LocalizationRequired(true)][CanBeNull] string caption)
        {
            // The result is read inside the using block, so InputText is taken before the form is
            // disposed.
            string returnValue;
            using (StringInputForm form = new StringInputForm())
            {
                form.Text = caption;
                form.Label = label;
                form.InputText = inputText;
                // This is the only overload that shows the input field. The others show just a
                // message with buttons.
                form.InputTextVisible = true;
                form.Buttons = MessageBoxButtons.OKCancel;
                form.StartPosition = FormStartPosition.CenterParent;
                // Only OK yields the entered text. Cancel or closing the form returns null, which
                // lets callers tell a cancel apart from an accepted empty string.
                returnValue = (form.ShowDialog() == DialogResult.OK) ? form.InputText : null;
            }
            return returnValue;
        }

        /// <summary>
        /// Displays an input form in the application's main window.
        /// </summary>
        public static DialogResult Show([LocalizationRequired(true)][CanBeNull] string text, [LocalizationRequired(true)][CanBeNull] string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            DialogResult result;
            using (StringInputForm form = new StringInputForm())
            {
                form.Text = caption;
                form.Message = text;
                form.Buttons = buttons;
                form.DefaultButton = defaultButton;
                form.MessageIcon = icon;
                form.StartPosition = FormStartPosition.CenterParent;
                result = form.ShowDialog();
            }
            return result;
        }

        /// <summary>
        /// Displays an input form in the application's main window.
        /// </summary>
        public static DialogResult Show([LocalizationRequired(true)][CanBeNull] string text)
        {
            DialogResult result;
            using (StringInputForm form = new StringInputForm())
            {
                // No caption is set here, so the title stays whatever the form defines by default.
                form.Message = text;
                form.Buttons = MessageBoxButtons.OK;
                form.DefaultButton = MessageBoxDefaultButton.Button1;
                form.StartPosition = FormStartPosition.CenterParent;
                result = form.ShowDialog();
            }
            return result;
        }

        /// <summary>
        /// Displays an input form in the application's main window.
        /// </summary>
        public static DialogResult Show([LocalizationRequired(true)][CanBeNull] string text, [LocalizationRequired(true)][CanBeNull] string caption)
        {
            DialogResult result;
            using (StringInputForm form = new StringInputForm())
            {
                form.Text = caption;
                form.Message = text;
                form.Buttons = MessageBoxButtons.OK;
                form.DefaultButton = MessageBoxDefaultButton.Button1;
                form.StartPosition = FormStartPosition.CenterParent;
                result = form.ShowDialog();
            }
            return result;
        }

        /// <summary>
        /// Displays an input form in the application's main window.
        /// </summary>
        /// <param name="text">
        ///   Text that describes the dialog box.
        /// </param>
        /// <param name="caption">
        ///   Text of the caption.
        /// </param>
        /// <param name="checkBoxText">
        ///   Text of the checkbox.
        /// </param>
        /// <param name="checkBoxChecked">
        ///   A reference to the current/resulting checked state of the checkbox.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "3#")]
        public static DialogResult Show([LocalizationRequired(true)][CanBeNull] string text, [LocalizationRequired(true)][CanBeNull] string caption,
            [LocalizationRequired(true)][CanBeNull] string checkBoxText, ref bool checkBoxChecked)
        {
            DialogResult result;
            using (StringInputForm form = new StringInputForm())
            {
                form.Text = caption;
                form.Message = text;
                form.Buttons = MessageBoxButtons.OK;
                form.DefaultButton = MessageBoxDefaultButton.Button1;
                form.StartPosition = FormStartPosition.CenterParent;
                form.CheckBoxText = checkBoxText;
                form.Checked = checkBoxChecked;
                result = form.ShowDialog();
                // The checkbox state is copied back whatever button closed the dialog, and before
                // the form is disposed. A cancelled dialog can therefore still change
                // checkBoxChecked.
                checkBoxChecked = form.Checked;
            }
            return result;
        }

        /// <summary>
        /// Displays an input form in the application's main window.
        /// </summary>
        public static DialogResult Show([LocalizationRequired(true)][CanBeNull] string text, [LocalizationRequired(true)][CanBeNull] string caption,
            MessageBoxButtons buttons)
        {
            DialogResult result;
            using (StringInputForm form = new StringInputForm())
            {
                form.Text = caption;
                form.Message = text;
                form.Buttons = buttons;
                // The first button is always the default here, whatever the buttons argument is.
                // Use the overload that takes defaultButton to choose another.
                form.DefaultButton = MessageBoxDefaultButton.Button1;
                form.StartPosition = FormStartPosition.CenterParent;
                result = form.ShowDialog();
            }
            return result;
        }
    }
}
