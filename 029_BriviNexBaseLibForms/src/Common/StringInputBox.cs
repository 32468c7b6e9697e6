using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Provides a simple input box for users to enter a string.
    /// An input box is a form that provides a label describing the information requested, a
    /// text box for data entry, and the OK and Cancel command buttons.
    /// </summary>
    internal static class StringInputBox
    {
        /// <summary>
        /// Displays an input box.
        /// </summary>
        /// <param name="label">The label to display.</param>
        /// <param name="inputText">The text for input.</param>
        /// <param name="caption">The caption.</param>
        /// <returns>
        /// Returns <b>null</b> in the case when the dialog was closed by the
        /// <see cref="DialogResult.Cancel">Cancel</see> result, else it returns the input string.
        /// </returns>
        [CanBeNull]
        public static string Show([LocalizationRequired(true), CanBeNull] string label, [LocalizationRequired(true), CanBeNull] string inputText,
            [LocalizationRequired(true), CanBeNull] string caption)
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            string inputString = null;
            // The form is disposed on exit, so the entered text must be copied out before the
            // using block ends.
            using (var stringInputForm = new StringInputForm())
            {
                stringInputForm.Text = caption;
                stringInputForm.Label = label;
                stringInputForm.InputText = inputText;
                // The text box is shown only in this overload; the message overloads leave it
                // hidden.
                stringInputForm.InputTextVisible = true;
                stringInputForm.Buttons = MessageBoxButtons.OKCancel;
                stringInputForm.StartPosition = FormStartPosition.CenterParent;
                // Any result other than OK, including closing the window, yields null, so an empty
                // string from OK can be told apart from a cancel.
                if (stringInputForm.ShowDialog() == DialogResult.OK)
                {
                    inputString = stringInputForm.InputText;
                }
            }
            return inputString;
        }

        /// <summary>
        /// Displays a message inside the dialog box which can be cancelled.
        /// </summary>
        /// <param name="text">The message text to display in the dialog.</param>
        /// <param name="caption">The caption to display in the dialog.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which
        /// icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that
        /// specifies the default button for the message box.</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        public static DialogResult Show([LocalizationRequired(true), CanBeNull] string text, [LocalizationRequired(true), CanBeNull] string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // Callers choose the buttons and icon here, so any DialogResult matching those buttons
            // may come back.
            using (var stringInputForm = new StringInputForm
                {
                    Text = caption,
                    Message = text,
                    Buttons = buttons,
                    DefaultButton = defaultButton,
                    MessageIcon = icon,
                    StartPosition = FormStartPosition.CenterParent,
                })
            {
                return stringInputForm.ShowDialog();
            }
        }

        /// <summary>
        /// Displays a message inside the dialog box which can be dismissed.
        /// </summary>
        /// <param name="text">The message text to display in the dialog.</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        public static DialogResult Show([LocalizationRequired(true), CanBeNull] string text)
        {
            // No caption is set, so the form keeps its default title.
            using (var stringInputForm = new StringInputForm
                {
                    Message = text,
                    Buttons = MessageBoxButtons.OK,
                    DefaultButton = MessageBoxDefaultButton.Button1,
                    StartPosition = FormStartPosition.CenterParent,
                })
            {
                return stringInputForm.ShowDialog();
            }
        }

        /// <summary>
        /// Displays a message and a caption inside the dialog box which can be dismissed.
        /// </summary>
        /// <param name="text">The message text to display in the dialog.</param>
        /// <param name="caption">The caption to display in the dialog.</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        public static DialogResult Show([LocalizationRequired(true), CanBeNull] string text, [LocalizationRequired(true), CanBeNull] string caption)
        {
            using (var stringInputForm = new StringInputForm
                {
                    Text = caption,
                    Message = text,
                    Buttons = MessageBoxButtons.OK,
                    DefaultButton = MessageBoxDefaultButton.Button1,
                    StartPosition = FormStartPosition.CenterParent,
                })
            {
                return stringInputForm.ShowDialog();
            }
        }

        /// <summary>
        /// Shows a form with caption, text and a checkbox.
        /// </summary>
        /// <param name="text">The text</param>
        /// <param name="caption">The caption</param>
        /// <param name="checkBoxText">The text for the checkbox</param>
        /// <param name="checkBoxChecked">The value for the checkbox, to be returned</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "3#")]
        public static DialogResult Show([LocalizationRequired(true), CanBeNull] string text, [LocalizationRequired(true), CanBeNull] string caption,
            [LocalizationRequired(true), CanBeNull] string checkBoxText, ref bool checkBoxChecked)
        {
            using (var stringInputForm = new StringInputForm
                {
                    Text = caption,
                    Message = text,
                    Buttons = MessageBoxButtons.OK,
                    DefaultButton = MessageBoxDefaultButton.Button1,
                    StartPosition = FormStartPosition.CenterParent,
                    CheckBoxText = checkBoxText,
                    Checked = checkBoxChecked
                })
            {
                // The checkbox state is read after the dialog closes but before disposal, so the
                // caller gets the user's final choice whatever button was used.
                var result = stringInputForm.ShowDialog();
                checkBoxChecked = stringInputForm.Checked;
                return result;
            }
        }

        /// <summary>
        /// Displays a message and a caption inside the dialog box which can be cancelled.
        /// </summary>
        /// <param name="text">The message text to display in the dialog.</param>
        /// <param name="caption">The caption to display in the dialog.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values.</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        public static DialogResult Show([LocalizationRequired(true), CanBeNull] string text, [LocalizationRequired(true), CanBeNull] string caption,
            MessageBoxButtons buttons)
        {
            // The first button is always the default here, whichever button set is passed.
            using (var stringInputForm = new StringInputForm
                {
                    Text = caption,
                    Message = text,
                    Buttons = buttons,
                    DefaultButton = MessageBoxDefaultButton.Button1,
                    StartPosition = FormStartPosition.CenterParent,
                })
            {
                return stringInputForm.ShowDialog();
            }
        }
    }
}
