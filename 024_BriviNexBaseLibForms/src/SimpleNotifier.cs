using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

using Debug = System.Diagnostics.Debug;
using Thread = System.Threading.Thread;

// Disable XML Doc Comment warnings
#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// Provides multiple “message boxes” that can pop up on top of the GUI.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class SimpleNotifier : INotifier
{

#region Construction.

/// <summary>
/// Initializes a new instance of this class.
/// </summary>
public SimpleNotifier()
    : this((IWin32Window)null)
{
}

/// <summary>
/// Initializes a new instance of this class.
/// </summary>
/// <param name="owner">
/// Owner window for this “message box”.
/// <para>
/// If you specify an owner window, the “message box” will appear on top of that owner window.
/// </para>
/// </param>
public SimpleNotifier([CanBeNull] IWin32Window owner)
    : this(owner, GetNotifierPanelSize())
{
}

/// <summary>
/// Initializes a new instance of this class.
/// </summary>
/// <param name="owner">
/// Owner window for this “message box”.
/// <para>
/// If you specify an owner window, the “message box” will appear on top of that owner window.
/// </para>
/// </param>
/// <param name="controlAreaSize">
/// The size of the control area within the “message box”, in pixels.
/// </param>
public SimpleNotifier([CanBeNull] IWin32Window owner, Size controlAreaSize)
{
    // A null owner is kept as is, and ShowDialog then picks the active window as owner.
    Owner = owner;
    ControlAreaSize = controlAreaSize;
}

/// <summary>
/// Initializes a new instance of this class.
/// </summary>
/// <param name="controlAreaSize">
/// The size of the control area within the “message box”, in pixels.
/// </param>
public SimpleNotifier(Size controlAreaSize)
    : this(null, controlAreaSize)
{
}

#endregion

#region Private methods.

/// <summary>
/// Returns the first direct child button whose DialogResult equals the timeout result, so Enter
/// triggers the same outcome a timeout would. Nested buttons are not searched, and null means no
/// accept button.
/// </summary>
[CanBeNull]
[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
private static Button FindAcceptButton([NotNull] Control control, DialogResult defaultResult)
{
    return (
        control.Controls.Cast<Control>().
        FirstOrDefault(c => (c is Button) && (((Button) c).DialogResult == defaultResult))
    ) as Button;
}

/// <summary>
/// Only direct children are searched, and the first button whose DialogResult is Cancel wins. With
/// null, Escape does not close the form through a cancel button.
/// </summary>
[CanBeNull]
[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
private static Button FindCancelButton([NotNull] Control control)
{
    return (
        control.Controls.Cast<Control>().
        FirstOrDefault(c => (c is Button) && (((Button) c).DialogResult == DialogResult.Cancel))
    ) as Button;
}

/// <summary>
/// A throwaway form is created and disposed just to read its panel size, so the default size
/// matches the form's layout.
/// </summary>
private static Size GetNotifierPanelSize()
{
    // Get the size of the notifier panel for empty user control to be embedded.
    using (var form = new SimpleNotifierForm())
    {
        return form.PanelSize;
    }
}

#endregion

#region Public properties.

/// <summary>
/// Owner window.
/// </summary>
[CanBeNull]
public IWin32Window Owner { get; private set; }


/// <summary>
/// The size of the control area within the “message box”, in pixels.
/// </summary>
public Size ControlAreaSize { get; private set; }

#endregion

#region Public methods.

/// <summary>
/// Shows a pop-up window.
/// </summary>
/// <param name="createControlFunc">Function that creates a control. The control will be suitably hosted for display.
/// Should not be <b>null</b> (<b>Nothing</b> in Visual Basic).</param>
/// <param name="retrieveResultsAction">Action that retrieves results from the control after it has been closed. Again, should not be <b>null</b>.</param>
/// <param name="defaultResult">The result to be used in case of timeout.</param>
/// <param name="millisecondsTimeout">Number of milliseconds of timeout.</param>
/// <param name="description">Description lines, which will be shown to the user.
/// <para>
/// This parameter should not be <b>null</b> (<b>Nothing</b> in Visual Basic).
/// Use empty string to show no description.
/// </para> 
/// </param>
/// <param name="messageBoxIcon">Icon to use.</param>
/// <returns>The result value.</returns>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public DialogResult Show(Func<Control> createControlFunc, Action<Control, DialogResult> retrieveResultsAction,
    DialogResult defaultResult, int millisecondsTimeout, string description, MessageBoxIcon messageBoxIcon)
{
    if (createControlFunc == null)
        throw new ArgumentNullException("createControlFunc");
    if (retrieveResultsAction == null)
        throw new ArgumentNullException("retrieveResultsAction");
    if (description == null)
        throw new ArgumentNullException("description");

    // Execute
    using (var control = createControlFunc())
    {
        // The control must still be alive here, because the results are read from it before the
        // using block disposes it.
        var result = ShowControl(control, defaultResult, millisecondsTimeout, description, messageBoxIcon);
        // This also runs on timeout, with the default result, so the callback must cope with a
        // control the user never confirmed.
        retrieveResultsAction(control, result);
        return result;
    }
}

[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
private DialogResult ShowControl([NotNull] Control control, DialogResult defaultResult, int millisecondsTimeout,
    [NotNull] string description, MessageBoxIcon messageBoxIcon)
{
    // Search the controls for "Ok" and "Cancel" buttons.
    var okButton = FindAcceptButton(control, defaultResult);
    // Both searches run before the form hosts the control, so they see the control's own children,
    // not the form's.
    var cancelButton = FindCancelButton(control);

    // Setup the window and its control and show.
    using (var form = new SimpleNotifierForm())
    {
        // The panel size is set before the control is attached, so the control gets laid out in
        // the final area.
        form.PanelSize = ControlAreaSize;
        form.Text = description;
        form.Control = control;
        form.MessageBoxIcon = messageBoxIcon;
        form.TimeoutResult = defaultResult;
        form.DialogTimeout = millisecondsTimeout;
        form.AcceptButton = okButton;
        form.CancelButton = cancelButton;
        // This blocks until the user closes the form or the timeout passes. The form is disposed
        // here, but the caller's control is disposed by Show.
        var result = form.ShowDialog(Owner);
        control.Parent = null;
        return result;
    }
}

#endregion

}

}
