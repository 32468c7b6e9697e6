/*
 * Implements the connection lock interface by handing each call to an inner implementation
 * supplied at construction, with argument checks done in this layer first.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Services.Implementation
{
    /// <summary>
    /// Forwards <see cref="IEasyUAClientConnectionControl"/> functionality.
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ForwardingEasyUAClientConnectionControl : IEasyUAClientConnectionControl
    {
        /// <summary>
        /// Target of every call; it is set once in the constructor and never replaced.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IEasyUAClientConnectionControl _innerClientConnectionControl;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="innerClientConnectionControl">Inner object to which the operations are delegated.</param>
        public ForwardingEasyUAClientConnectionControl([NotNull] IEasyUAClientConnectionControl innerClientConnectionControl)
        {
            // A null inner object is rejected here, at construction, so the methods below can call
            // it without further checks.
            Always.RequiresNotNull(innerClientConnectionControl, "innerClientConnectionControl");

            _innerClientConnectionControl = innerClientConnectionControl;
        }

        /// <inheritdoc/>
        public int LockConnection(UAEndpointDescriptor endpointDescriptor)
        {
            // The descriptor goes through a non-null pass-through check before the inner call, and
            // the inner handle is returned unchanged.
            return _innerClientConnectionControl.LockConnection(
                Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor")
                );
        }

        /// <inheritdoc/>
        public void UnlockConnection(int lockHandle)
        {
            // The handle is passed on with no check in this layer; deciding whether it is valid is
            // left to the inner implementation.
            _innerClientConnectionControl.UnlockConnection(
                lockHandle
                );
        }
    }
}
