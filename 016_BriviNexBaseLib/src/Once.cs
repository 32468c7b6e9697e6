using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib
{

/// <summary>
/// Defines action that is to be executed only once.
/// </summary>
[PublicAPI]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public class Once
{

    [NotNull]
    private readonly Lazy<object> _lazy;

    /// <summary>
    /// Constructs a new instance.
    /// </summary>
    /// <param name="action">A regular delegate that lays out the action to perform.</param>
    public Once([NotNull] Action action)
    {
        Always.RequiresNotNull(action, nameof(action));

        // Lazy with its default thread-safe mode runs the action at most once, even when several
        // threads call Execute together.
        _lazy = new Lazy<object>(
            () =>
            {
                action.Invoke();
                // The value is a placeholder; only the side effect of the action matters.
                return null!;
            });
    }

    /// <summary>
    /// True if the action was already executed, false otherwise.
    /// </summary>
    public bool IsDone => _lazy.IsValueCreated;

    /// <summary>
    /// Executes the action if it was not executed before; otherwise, does nothing.
    /// </summary>
    public void Execute()
    {
        // If the action throws, Lazy caches the exception, so later calls rethrow it and IsDone
        // stays false.
        ObjectUtilities.Ignore(_lazy.Value);
    }

}

}
