/*
 * Adds a handler to the current AppDomain's AssemblyResolve event when constructed and removes it
 * on Dispose. The handler returns null, so it never supplies an assembly to the runtime.
 */
using System.Reflection;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.Surface
{
    /// <summary>
    /// Class implementing an "AppDomain.AssemblyResolve" handler.
    /// Internal use only!
    /// </summary>
    internal class AppDomainAssemblySurfaceResolver : System.IDisposable
    {
        private bool _disposed;

        private bool _assemblyResolveHooked;

        public AppDomainAssemblySurfaceResolver()
        {
            System.AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            // Recorded so that Dispose removes the handler only when it was added.
            _assemblyResolveHooked = true;
        }

        /// <summary>
        /// Only the first call acts. Later calls find _disposed set and return, and the disposing
        /// argument does not change what happens. Until disposal, the AppDomain event keeps this
        /// instance reachable.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (_assemblyResolveHooked)
                {
                    System.AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                    _assemblyResolveHooked = false;
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        [CanBeNull]
        private Assembly CurrentDomain_AssemblyResolve([NotNull] object sender, [NotNull] System.ResolveEventArgs args)
        {
            return null;
        }
    }
}
