using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	/// Provides ad-hoc string input form.
	/// </summary>
	[ComVisible(false)]
	[PublicAPI]
	public static class StringInputBox
	{
		/// <summary>
		/// Displays the input box and returns the entered string.
		/// </summary>
		/// <param name="owner">Any object that implements <see cref="IWin32Window"/> that represents the top-level
		/// window that will own the input box.</param>
		/// <param name="label">Text label.</param>
		/// <param name="inputText">Initial text to populate the editable string.</param>
		/// <param name="caption">The text to display in the title bar.</param>
		/// <returns>The entered string, or <c>null</c> if cancelled.</returns>
		[CanBeNull]
		public static string Show([CanBeNull] IWin32Window owner,
			[LocalizationRequired] [CanBeNull] string label,
			[LocalizationRequired] [CanBeNull] string inputText,
			[LocalizationRequired] [CanBeNull] string caption)
		{
			// The form is disposed when the method returns; InputText is read before that, inside
			// the return expression.
			using var form = new StringInputForm();
			form.Text = caption;
			form.Label = label;
			form.InputText = inputText;
			// The same form also serves as a message box, so the edit field must be switched on
			// explicitly for input mode.
			form.InputTextVisible = true;
			form.Buttons = MessageBoxButtons.OKCancel;
			form.StartPosition = FormStartPosition.CenterParent;
			// Only an OK result returns the edited text; Cancel, closing the window or any other
			// result yields null, so callers can tell cancellation from an empty string.
			return (form.ShowDialog(owner) == DialogResult.OK) ? form.InputText : null;
		}

		/// <summary>
		/// Displays a message window, also known as a message box.
		/// </summary>
		/// <param name="owner">Any object that implements <see cref="IWin32Window"/> that represents the top-level
		/// window that will own the modal dialog box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to
		/// display in the message box.</param>
		/// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display
		/// in the message box.</param>
		/// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies
		/// the default button for the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show([CanBeNull] IWin32Window owner,
			[LocalizationRequired] [CanBeNull] string text,
			[LocalizationRequired] [CanBeNull] string caption,
			MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			// Every Show overload builds a fresh form, so no state carries over between calls.
			using var form = new StringInputForm();
			form.Text = caption;
			form.Message = text;
			form.Buttons = buttons;
			form.DefaultButton = defaultButton;
			form.MessageIcon = icon;
			// CenterParent centres on the owner; when owner is null there is no parent to centre
			// on.
			form.StartPosition = FormStartPosition.CenterParent;
			return form.ShowDialog(owner);
		}

		/// <summary>
		/// Displays a message window, also known as a message box.
		/// </summary>
		/// <param name="owner">Any object that implements <see cref="IWin32Window"/> that represents the top-level
		/// window that will own the modal dialog box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show([CanBeNull] IWin32Window owner,
			[LocalizationRequired] [CanBeNull] string text)
		{
			// No caption is set here, so the title bar keeps whatever text the form has by
			// default.
			using var form = new StringInputForm();
			form.Message = text;
			form.Buttons = MessageBoxButtons.OK;
			// Button1 is the only button when Buttons is OK, so it also receives Enter.
			form.DefaultButton = MessageBoxDefaultButton.Button1;
			form.StartPosition = FormStartPosition.CenterParent;
			return form.ShowDialog(owner);
		}

		/// <summary>
		/// Displays a message window, also known as a message box.
		/// </summary>
		/// <param name="owner">Any object that implements <see cref="IWin32Window"/> that represents the top-level
		/// window that will own the modal dialog box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar of the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show([CanBeNull] IWin32Window owner,
			[LocalizationRequired] [CanBeNull] string text,
			[LocalizationRequired] [CanBeNull] string caption)
		{
			using var form = new StringInputForm();
			form.Text = caption;
			form.Message = text;
			form.Buttons = MessageBoxButtons.OK;
			form.DefaultButton = MessageBoxDefaultButton.Button1;
			form.StartPosition = FormStartPosition.CenterParent;
			return form.ShowDialog(owner);
		}

		/// <summary>
		/// Displays a message window, also known as a message box.
		/// </summary>
		/// <param name="owner">Any object that implements <see cref="IWin32Window"/> that represents the top-level
		/// window that will own the modal dialog box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar of the message box.</param>
		/// <param name="checkBoxText">The text to display as a check box.</param>
		/// <param name="checkBoxChecked">Whether the check box should be checked.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show([CanBeNull] IWin32Window owner,
			[LocalizationRequired] [CanBeNull] string text,
			[LocalizationRequired] [CanBeNull] string caption,
			[LocalizationRequired] [CanBeNull] string checkBoxText, ref bool checkBoxChecked)
		{
			using var form = new StringInputForm();
			form.Text = caption;
			form.Message = text;
			form.Buttons = MessageBoxButtons.OK;
			form.DefaultButton = MessageBoxDefaultButton.Button1;
			form.StartPosition = FormStartPosition.CenterParent;
			// The check box text is assigned before the state so both are in place before the
			// dialog is shown.
			form.CheckBoxText = checkBoxText;
			form.Checked = checkBoxChecked;
			// ShowDialog blocks until the dialog closes; the check box state is read afterwards so
			// the caller's ref value reflects the user's final choice whatever button closed the
			// form.
			var dialogResult = form.ShowDialog(owner);
			// Written back unconditionally, so cancelling or closing the window still updates
			// checkBoxChecked rather than leaving the caller's original value.
			checkBoxChecked = form.Checked;
			return dialogResult;
		}

		/// <summary>
		/// Displays a message window, also known as a message box.
		/// </summary>
		/// <param name="owner">Any object that implements <see cref="IWin32Window"/> that represents the top-level
		/// window that will own the modal dialog box.</param>
		/// <param name="text">The text to display in the message box.</param>
		/// <param name="caption">The text to display in the title bar of the message box.</param>
		/// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to
		/// display in the message box.</param>
		/// <returns>One of the <see cref="DialogResult"/> values.</returns>
		public static DialogResult Show([CanBeNull] IWin32Window owner,
			[LocalizationRequired] [CanBeNull] string text,
			[LocalizationRequired] [CanBeNull] string caption,
			MessageBoxButtons buttons)
		{
			using var form = new StringInputForm();
			form.Text = caption;
			form.Message = text;
			form.Buttons = buttons;
			// The first button is always the default here; use the overload taking
			// MessageBoxDefaultButton to choose another, for example Button2 to make No the
			// default in a YesNo box.
			form.DefaultButton = MessageBoxDefaultButton.Button1;
			form.StartPosition = FormStartPosition.CenterParent;
			return form.ShowDialog(owner);
		}
	}
}
