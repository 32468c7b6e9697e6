using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Widgets;

/// <summary>
/// Provides information when an event is processed.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, " + AssemblyRef.BriviNexUnitTestLib)]
public class ProcessedEventArgs : HandledEventArgs
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public ProcessedEventArgs()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="eventArgs">Event arguments of the other event.</param>
    public ProcessedEventArgs([NotNull] ProcessedEventArgs eventArgs)
    {
        // precondition(s)
        Always.RequiresNotNull(eventArgs, nameof(eventArgs));

        // Only Handled is copied; this is the class's whole state.
        Handled = eventArgs.Handled;
    }

    /// <summary>
    /// Returns a string representing the instance.
    /// </summary>
    /// <returns>String.</returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Example: "Handled: True".
        return $"{nameof(Handled)}: {Handled}";
    }
}
