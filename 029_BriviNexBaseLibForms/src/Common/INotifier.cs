using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Forms.Common
{
// Provides notification using the supplied control.
[ContractClass(typeof(INotifierContract))]
internal interface INotifier
{

    // IMPORTANT:
    // Unlike MessageBox.Show, this method does not process Application.DoEvents, so if called in a non-message (machine-dependent) thread, 
    // it needs a following statement with an explicit Application.DoEvents call. E.g. (in C#):
    // result = notifier.Show(() => contorl, results => control.results, DialogResult.None);
    // Application.DoEvents();

    // Shows an message box with description.
    DialogResult Show(
        [NotNull] Func<Control> createControlFunc,
        [NotNull] Action<Control, DialogResult> retrieveResultsAction,
        DialogResult defaultResult,
        int millisecondsTimeout,
        [NotNull] string description,
        MessageBoxIcon messageBoxIcon);

    Size ControlAreaSize
    {
        get;
    }
}


// Specifies contracts for interface INotifier
[ContractClassFor(typeof(INotifier))]
internal abstract class INotifierContract : INotifier
{
    /// <summary>
    /// Implementations receive a non-null factory, result callback and description. defaultResult
    /// and millisecondsTimeout are not checked here, so their ranges are up to each implementation.
    /// </summary>
    public DialogResult Show(
        Func<Control> createControlFunc,
        Action<Control, DialogResult> retrieveResultsAction,
        DialogResult defaultResult,
        int millisecondsTimeout,
        string description,
        MessageBoxIcon messageBoxIcon)
    {
        ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
        ContractUtils.RequiresNotNull(retrieveResultsAction, "retrieveResultsAction");
        ContractUtils.RequiresNotNull(description, "description");
        return default(DialogResult);
    }

    public abstract Size ControlAreaSize
    {
        get;
    }
}

}
