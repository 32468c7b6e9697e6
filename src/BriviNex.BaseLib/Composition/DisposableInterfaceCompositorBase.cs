using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Composition;

[CLSCompliant(true)]
[ComVisible(false)]
public abstract class DisposableInterfaceCompositorBase<TInterface> : InterfaceCompositorBase<TInterface>, IDisposable where TInterface : IDisposable
{
    private bool _disposed;

    ~DisposableInterfaceCompositorBase()
    {
        // From the finalizer only the flag is set; the services are not disposed, because they may
        // already be finalized.
        Dispose(false);
    }

    public void Dispose()
    {
        // Do not change this code. Put cleanup code in Dispose(bool disposing).
        Dispose(true);
        // After an explicit dispose the finalizer has nothing left to do.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The _disposed flag makes repeated calls do nothing, so each service is disposed at most
    /// once.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // Check to see if Dispose has already been called.
        if (!_disposed)
        {
            // If disposing equals true, dispose all managed and unmanaged resources.
            if (disposing)
            {
                // Dispose managed resources.
                foreach (TInterface nItem in Interfaces)
                {
                    // An exception from one service stops the loop, leaves the rest undisposed and
                    // leaves _disposed false.
                    nItem.Dispose();
                }
            }

            // Note disposing has been done.
            _disposed = true;
        }
    }
}
