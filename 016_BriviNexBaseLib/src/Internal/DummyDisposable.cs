using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal
{

#region DummyDisposable type

/// <summary>
/// An IDisposable that does nothing.
/// </summary>
/// <remarks>
/// You can use this when an IDisposable (such as in a using statement) needs to be created,
/// but no dispose action is actually needed.
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
    "Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class DummyDisposable: IDisposable
{
    /// <summary>
    /// Does nothing.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// An IDisposable singleton dummy instance (reference) that does nothing.
    /// </summary>
    /// <remarks>
    /// You can use this when an IDisposable (such as in a using statement) needs to be created,
    /// but no dispose action is actually needed.
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly DummyDisposable Instance = new DummyDisposable();

}

#endregion

}
