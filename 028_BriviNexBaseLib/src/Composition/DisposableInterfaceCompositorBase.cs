using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Composition
{
/// <summary>
/// Base class for interface compositors supporting <see cref="IDisposable"/> interface.
/// </summary>
/// <typeparam name="TInterface"><see cref="IDisposable"/>-derived interface to be composed.</typeparam>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[CLSCompliant(true)]
[ComVisible(false)]
public abstract class DisposableInterfaceCompositorBase<TInterface> : InterfaceCompositorBase<TInterface>, IDisposable
    where TInterface : IDisposable
{
    /// <summary>
    /// Destructor.
    /// </summary>
    ~DisposableInterfaceCompositorBase()
    {
        // Dispose of unmanaged resources.
        Dispose(false);
    }

    /// <summary>
    /// Performs tasks associated with freeing, releasing, or resetting managed and unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // Do not change this code. Put clean-up code in Dispose(bool disposing) method.
        Dispose(true);
        // Runs after Dispose(true) so the finalizer will not call Dispose(false) again. If
        // Dispose(true) throws, the finalizer stays registered.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Records whether disposal has happened.
    /// </summary>
    private bool _disposed;

    /// <summary>
    /// Performs tasks associated with freeing, releasing, or resetting managed and unmanaged resources.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // Postcondition: after any Dispose call, with either argument, the instance counts as
        // disposed.
        Contract.Ensures(_disposed);
        _disposed = true;
    }
}
}
