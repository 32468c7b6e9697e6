using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

// Disable XML Doc Comment warnings
#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// Provides a simple input box for entering strings.
/// </summary>
[ComVisible(false)]
public static class StringInputBox
{

#region Public class methods.

/// <summary>
/// Shows a window for input of strings.
/// </summary>
/// <param name="label">The label to show.</param>
/// <param name="inputText">Input text to show.</param>
/// <param name="caption">Title of the window.</param>
/// <returns>The new text.</returns>
[CanBeNull]
public static string Show([CanBeNull, LocalizationRequired]string label, [CanBeNull, LocalizationRequired]string inputText, [CanBeNull, LocalizationRequired]string caption)
{
    // Perform
    using (var form = new StringInputForm())
    {
        // A null caption or label is passed straight to the form.
        form.Text = caption;
        form.Label = label;
        form.InputText = inputText;
        // The text field is shown only in this overload, and every other overload leaves it at the
        // form's default.
        form.InputTextVisible = true;
        // The OK/Cancel pair is fixed here so that the result check below can tell acceptance
        // apart from dismissal.
        form.Buttons = MessageBoxButtons.OKCancel;
        // ShowDialog is called without an owner, so the parent is the active window. Without one,
        // CenterParent has no parent to center on.
        form.StartPosition = FormStartPosition.CenterParent;
        var dialogResult = form.ShowDialog();
        // Null means the input was cancelled or closed. An empty string means OK was pressed with
        // no text, so callers must tell the two apart.
        return (dialogResult == DialogResult.OK) ? form.InputText : null;
    }
}

/// <summary>
/// Shows a window for input of strings.
/// </summary>
/// <param name="text">The text to show.</param>
/// <param name="caption">Title of the window.</param>
/// <param name="buttons">One of MessageBoxButtons values that specifies which buttons to display on the window.</param>
/// <param name="icon">One of the MessageBoxIcon values that specifies which icon to display on the window.</param>
/// <param name="defaultButton">One of the MessageBoxDefaultButton values that specifies the default button for the window.</param>
/// <returns>One of the DialogResult values.</returns>
public static DialogResult Show([CanBeNull, LocalizationRequired]string text, [CanBeNull, LocalizationRequired]string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
{
    // Perform
    using (var form = new StringInputForm())
    {
        form.Text = caption;
        form.Message = text;
        form.Buttons = buttons;
        // The default button refers to a position among the chosen buttons. It is passed through
        // unchecked even if that position does not exist for the given set.
        form.DefaultButton = defaultButton;
        form.MessageIcon = icon;
        form.StartPosition = FormStartPosition.CenterParent;
        var dialogResult = form.ShowDialog();
        return dialogResult;
    }
}

/// <summary>
/// Shows a window for input of strings.
/// </summary>
/// <param name="text">The text to show.</param>
/// <returns>One of the DialogResult values.</returns>
public static DialogResult Show([CanBeNull, LocalizationRequired]string text)
{
    // Perform
    using (var form = new StringInputForm())
    {
        // No caption is set here, so the title is whatever the form defines.
        form.Message = text;
        form.Buttons = MessageBoxButtons.OK;
        form.DefaultButton = MessageBoxDefaultButton.Button1;
        form.StartPosition = FormStartPosition.CenterParent;
        var dialogResult = form.ShowDialog();
        return dialogResult;
    }
}

/// <summary>
/// Shows a window for input of strings.
/// </summary>
/// <param name="text">The text to show.</param>
/// <param name="caption">Title of the window.</param>
/// <returns>One of the DialogResult values.</returns>
public static DialogResult Show([LocalizationRequired, CanBeNull]string text, [CanBeNull, LocalizationRequired]string caption)
{
    // Perform
    using (var form = new StringInputForm())
    {
        form.Text = caption;
        form.Message = text;
        form.Buttons = MessageBoxButtons.OK;
        form.DefaultButton = MessageBoxDefaultButton.Button1;
        form.StartPosition = FormStartPosition.CenterParent;
        var dialogResult = form.ShowDialog();
        return dialogResult;
    }
}

/// <summary>
/// Shows a window for input of strings.
/// </summary>
/// <param name="text">The text to show.</param>
/// <param name="caption">Title of the window.</param>
/// <param name="checkBoxText">Text of the check-box, if it is not null.</param>
/// <param name="checkBoxChecked">Determines whether the check-box is checked.</param>
/// <returns>One of the DialogResult values.</returns>
[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "3#")]
public static DialogResult Show([LocalizationRequired, CanBeNull]string text, [LocalizationRequired, CanBeNull]string caption, [CanBeNull, LocalizationRequired]string checkBoxText, ref bool checkBoxChecked)
{
    // Perform
    using (var form = new StringInputForm())
    {
        form.Text = caption;
        form.Message = text;
        form.Buttons = MessageBoxButtons.OK;
        form.DefaultButton = MessageBoxDefaultButton.Button1;
        form.StartPosition = FormStartPosition.CenterParent;

        // A null check-box text is passed to the form, which decides how it handles it.
        form.CheckBoxText = checkBoxText;
        form.Checked = checkBoxChecked;

        var dialogResult = form.ShowDialog();
        // The check-box state is copied back however the dialog closed, including when it is
        // closed without OK.
        checkBoxChecked = form.Checked;
        return dialogResult;
    }
}

/// <summary>
/// Shows a window for input of strings.
/// </summary>
/// <param name="text">The text to show.</param>
/// <param name="caption">Title of the window.</param>
/// <param name="buttons">One of MessageBoxButtons values that specifies which buttons to display on the window.</param>
/// <returns>One of the DialogResult values.</returns>
public static DialogResult Show([LocalizationRequired, CanBeNull]string text, [LocalizationRequired, CanBeNull]string caption, MessageBoxButtons buttons)
{
    // Perform
    using (var form = new StringInputForm())
    {
        form.Text = caption;
        form.Message = text;
        form.Buttons = buttons;
        form.DefaultButton = MessageBoxDefaultButton.Button1;
        form.StartPosition = FormStartPosition.CenterParent;
        var dialogResult = form.ShowDialog();
        return dialogResult;
    }
}

#endregion

}

}
