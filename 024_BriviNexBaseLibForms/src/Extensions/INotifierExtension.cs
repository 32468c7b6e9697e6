// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Forms.Extensions
// ReSharper restore CheckNamespace
{

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;


/// <summary>
/// Extension methods for <see cref="INotifier"/>.
/// </summary>
[ComVisible(false)]
public static class INotifierExtension
{

/// <summary>
/// Shows a dialog that allows the user to enter a value or edit a form, and returns it.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static DialogResult Show<TControl>([NotNull] this INotifier notifier, [NotNull] Func<TControl> createControlFunc,
    [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
    DialogResult defaultResult, int millisecondsTimeout,
    [NotNull] string description, MessageBoxIcon messageBoxIcon)
    where TControl: Control
{
    Contract.Requires<ArgumentNullException>(notifier != null, "notifier");
    Contract.Requires<ArgumentNullException>(createControlFunc != null, "createControlFunc");
    Contract.Requires<ArgumentNullException>(retrieveResultsAction != null, "retrieveResultsAction");
    Contract.Requires<ArgumentNullException>(description != null, "description");
    {
    // The notifier works on plain Control, so this wrapper casts back to TControl before calling
    // the typed action. The cast holds only as long as the notifier passes in the control that
    // createControlFunc made.
    Action<Control, DialogResult> untypedRetrieveResultAction = delegate(Control untypedControl, DialogResult dialogResult)
        {
        var typedControl = (TControl) untypedControl;
        retrieveResultsAction(typedControl, dialogResult);
        };

    // createControlFunc is passed straight through; Func<TControl> converts to Func<Control> by
    // delegate covariance, as TControl is a reference type.
    return notifier.Show(createControlFunc, untypedRetrieveResultAction, defaultResult, millisecondsTimeout, description, messageBoxIcon);
    }
}


/// <summary>
/// Shows a dialog that allows the user to enter a value or edit a form, and returns it.
/// </summary>
/// <typeparam name="TControl">
/// Type of the returning control.
/// </typeparam>
/// <param name="notifier">
/// Notifier object instance.
/// </param>
/// <param name="createControlFunc">
/// A function that creates a control that is hosted in the dialog box.
/// </param>
/// <param name="retrieveResultsAction">
/// Action to do with the control after the dialog has been shown, which retrieves edited results of the editing.
/// The action should check the DialogResult argument whether it is OK.
/// </param>
/// <param name="defaultResult">
/// Default result that is determined by the operation (accept or cancel).
/// </param>
/// <param name="millisecondsTimeout">
/// Milliseconds timeout before the operation is cancelled.
/// </param>
/// <param name="description">
/// Text that appears in the dialog box.
/// </param>
/// <returns>
/// The dialog result.
/// </returns>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static DialogResult Show<TControl>([NotNull] this INotifier notifier, [NotNull] Func<TControl> createControlFunc,
    [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
    DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description)
    where TControl: Control
{
    Contract.Requires<ArgumentNullException>(notifier != null, "notifier");
    Contract.Requires<ArgumentNullException>(createControlFunc != null, "createControlFunc");
    Contract.Requires<ArgumentNullException>(retrieveResultsAction != null, "retrieveResultsAction");
    Contract.Requires<ArgumentNullException>(description != null, "description");

    // Without an icon, Asterisk is used.
    return notifier.Show(createControlFunc, retrieveResultsAction, defaultResult, millisecondsTimeout, description, MessageBoxIcon.Asterisk);
}


/// <summary>
/// Shows a dialog that allows the user to enter a value or edit a form, and returns it.
/// This overload has no timeout, which means that the operation will be non-cancellable.
/// </summary>
public static DialogResult Show<TControl>([NotNull] this INotifier notifier, [NotNull] Func<TControl> createControlFunc,
    [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
    DialogResult defaultResult, [NotNull] string description)
    where TControl: Control
{
    Contract.Requires<ArgumentNullException>(notifier != null, "notifier");
    Contract.Requires<ArgumentNullException>(createControlFunc != null, "createControlFunc");
    Contract.Requires<ArgumentNullException>(retrieveResultsAction != null, "retrieveResultsAction");
    Contract.Requires<ArgumentNullException>(description != null, "description");

    // -1 means no timeout, so the dialog stays until the user closes it.
    return notifier.Show(createControlFunc, retrieveResultsAction, defaultResult, -1, description);
}


/// <summary>
/// Shows a dialog that allows the user to enter a value or edit a form, and returns it.
/// </summary>
/// <typeparam name="TControl">
/// Type of the returning control.
/// </typeparam>
/// <param name="notifier">
/// Notifier object instance.
/// </param>
/// <param name="createControlFunc">
/// A function that creates a control that is hosted in the dialog box.
/// </param>
/// <param name="retrieveResultsAction">
/// Action to do with the control after the dialog has been shown, which retrieves edited results of the editing.
/// The action should check the DialogResult argument whether it is OK.
/// </param>
/// <param name="defaultResult">
/// Default result that is determined by the operation (accept or cancel).
/// </param>
/// <param name="description">
/// Text that appears in the dialog box.
/// </param>
/// <param name="icon">
/// Icon of the dialog box.
/// </param>
/// <returns>
/// The dialog result.
/// </returns>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public static DialogResult Show<TControl>([NotNull] this INotifier notifier, [NotNull] Func<TControl> createControlFunc,
    [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
    DialogResult defaultResult,
    [NotNull] string description, MessageBoxIcon icon)
    where TControl: Control
{
    Contract.Requires<ArgumentNullException>(notifier != null, "notifier");
    Contract.Requires<ArgumentNullException>(createControlFunc != null, "createControlFunc");
    Contract.Requires<ArgumentNullException>(retrieveResultsAction != null, "retrieveResultsAction");
    Contract.Requires<ArgumentNullException>(description != null, "description");

    // -1 means no timeout, as in the overload without an icon.
    return notifier.Show(createControlFunc, retrieveResultsAction, defaultResult, -1, description, icon);
}


/// <summary>
/// Shows a dialog that allows the user to enter a value or edit a form, and returns it.
/// </summary>
public static DialogResult Show<TControl>([NotNull] this INotifier notifier, [NotNull] Func<TControl> createControlFunc,
    [NotNull] Action<TControl, DialogResult> retrieveResultsAction, [NotNull] string description)
    where TControl: Control
{
    Contract.Requires<ArgumentNullException>(notifier != null, "notifier");
    Contract.Requires<ArgumentNullException>(createControlFunc != null, "createControlFunc");
    Contract.Requires<ArgumentNullException>(retrieveResultsAction != null, "retrieveResultsAction");
    Contract.Requires<ArgumentNullException>(description != null, "description");

    // Without a default outcome, OK is used, and the dialog has no timeout.
    return notifier.Show(createControlFunc, retrieveResultsAction, DialogResult.OK, description);
}


/// <summary>
/// Shows a dialog that allows the user to enter a value or edit a form, and returns it.
/// </summary>
/// <typeparam name="TControl">
/// Type of the returning control.
/// </typeparam>
/// <param name="notifier">
/// Notifier object instance.
/// </param>
/// <param name="createControlFunc">
/// A function that creates a control that is hosted in the dialog box.
/// </param>
/// <param name="retrieveResultsAction">
/// Action to do with the control after the dialog has been shown, which retrieves edited results of the editing.
/// The action should check the DialogResult argument whether it is OK.
/// </param>
/// <param name="description">
/// Text that appears in the dialog box.
/// </param>
/// <param name="icon">
/// Icon of the dialog box.
/// </param>
/// <returns>
/// The dialog result.
/// </returns>
public static DialogResult Show<TControl>([NotNull] this INotifier notifier, [NotNull] Func<TControl> createControlFunc,
    [NotNull] Action<TControl, DialogResult> retrieveResultsAction, [NotNull] string description, MessageBoxIcon icon)
    where TControl: Control
{
    Contract.Requires<ArgumentNullException>(notifier != null, "notifier");
    Contract.Requires<ArgumentNullException>(createControlFunc != null, "createControlFunc");
    Contract.Requires<ArgumentNullException>(retrieveResultsAction != null, "retrieveResultsAction");
    Contract.Requires<ArgumentNullException>(description != null, "description");

    // Without a default outcome, OK is used; the dialog has no timeout.
    return notifier.Show(createControlFunc, retrieveResultsAction, DialogResult.OK, description, icon);
}


/// <summary>
/// Shows a dialog that allows the user to enter a value or edit a form, and returns it.
/// </summary>
public static DialogResult Show([NotNull] this INotifier notifier, [NotNull] Func<Control> createControlFunc,
    [NotNull] string description, MessageBoxIcon icon)
{
    Contract.Requires<ArgumentNullException>(notifier != null, "notifier");
    Contract.Requires<ArgumentNullException>(createControlFunc != null, "createControlFunc");
    Contract.Requires<ArgumentNullException>(description != null, "description");

    // The results action does nothing, since the caller only needs the dialog result.
    return notifier.Show(createControlFunc, (control, dialogResult) => {}, DialogResult.OK, description, icon);
}

}

}
