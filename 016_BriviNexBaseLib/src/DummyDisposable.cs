using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{

/// <summary>
/// Dummy disposable.
/// </summary>
[PublicAPI]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.3, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class DummyDisposable : IDisposable
{
    /// <summary>
    /// A public parameterless constructor is kept alongside Instance, so callers may create
    /// separate instances that behave identically.
    /// </summary>
    public DummyDisposable()
    { }

    /// <summary>
    /// An instance of this class.
    /// </summary>
    [NotNull]
    public static readonly DummyDisposable Instance = new DummyDisposable();


    /// <summary>
    /// Disposes this instance.
    /// </summary>
    public void Dispose()
    {
    }
}

}
