using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal;

/// <summary>
///     The null-disposable instance for the given IDisposable interface type.
/// </summary>
/// <remarks>
///     <para>
///         This is similar to <see cref="ActionDefinedDisposable.Null" />, but the static typed instance concept
///         allows for a simpler usage if a public method returns a Null disposable.
///     </para>
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, " +
        "PublicKeyToken=c45dd07c296c13ff")]
public sealed class DummyDisposable : IDisposable
{
    #region Dispose

    /// <summary>
    ///     Executes tasks defined by freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
    }

    #endregion

    /// <summary>
    ///     The instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    // ReSharper disable once HeapView.CanAvoidClosure
    public static readonly DummyDisposable Instance = new();
}
