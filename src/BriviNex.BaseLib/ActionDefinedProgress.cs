using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib
{

/// <summary>
/// Progress provider whose reporting is defined by an action.
/// </summary>
/// <typeparam name="T">The type of progress update value.</typeparam>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public class ActionDefinedProgress<T> : IProgress<T>
{
    [NotNull]
    private readonly Action<T> _reportAction;


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="reportAction">The action to invoke for each reported progress value.</param>
    public ActionDefinedProgress([NotNull] Action<T> reportAction)
    {
        // The action is stored once and never replaced, so Report can call it without a null
        // check.
        Always.RequiresNotNull(reportAction, nameof(reportAction));

        _reportAction = reportAction;
    }

    /// <summary>
    /// Reports a progress update.
    /// </summary>
    /// <param name="value">The value of the updated progress.</param>
    public void Report([CanBeNull] T value)
    {
        // Each report runs synchronously on the calling thread; any exception from the action
        // reaches the caller.
        _reportAction(value);
    }


    /// <summary>
    /// Does nothing when reported to.
    /// </summary>
    [NotNull]
    public static readonly ActionDefinedProgress<T> Empty = new ActionDefinedProgress<T>(_ => { });
}

}
