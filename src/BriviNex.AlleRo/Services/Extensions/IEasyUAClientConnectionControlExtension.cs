using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Services.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IEasyUAClientConnectionControl"/>.
    /// </summary>
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    [ComVisible(false)]
    public static class IEasyUAClientConnectionControlExtension
    {
        /// <summary>
        /// Locks the client OPC server connection, hold it alive until the returned object disposed.
        /// </summary>
        /// <param name="clientConnectionControl">The client connection control.</param>
        /// <param name="endpointDescriptor">Descriptor describing the connection endpoint.</param>
        /// <returns>
        /// New disposable object.
        /// Disposing it will release the connection lock, and the connection will be closed (if not otherwise locked).
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static IDisposable DisposableLockConnection(
            [NotNull] this IEasyUAClientConnectionControl clientConnectionControl,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // Both checks run before locking, so a null argument never leaves a lock taken.
            Always.RequiresNotNull(clientConnectionControl, nameof(clientConnectionControl));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            // The lock is taken immediately; the connection stays held until the returned object
            // is disposed.
            var lockHandle = clientConnectionControl.LockConnection(endpointDescriptor);
            // The lambda keeps the handle, so disposal releases exactly this lock and no other
            // lock on the same endpoint.
            return new ActionDefinedDisposable(() => clientConnectionControl.UnlockConnection(lockHandle));
        }
    }
}
