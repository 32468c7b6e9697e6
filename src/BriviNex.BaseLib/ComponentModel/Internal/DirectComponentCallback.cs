/*
 * Implements the component callback by running the action at once on the calling thread. A shared
 * instance serves all callers because the class holds no state.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Invokes the callback action directly.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DirectComponentCallback : IComponentCallback
{

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly DirectComponentCallback Instance = new DirectComponentCallback();

    public bool CallbackAction(string name, Action action)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(action, nameof(action));

        // Exceptions from the action reach the caller. True is returned only after the action has
        // completed.
        action();
        return true;
    }

}
}
