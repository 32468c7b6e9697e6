/*
 * Implements node registration by passing both calls to an inner implementation given at
 * construction, with argument checks done in this layer before each inner call.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.OperationModel;  

namespace BriviNex.EasyOpc.UA.Services.Implementation
{
    /// <summary>
    /// Forwards <see cref="IEasyUAClientNodeRegistration"/> functionality.
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ForwardingEasyUAClientNodeRegistration : IEasyUAClientNodeRegistration
    {
        /// <summary>
        /// Set once by the constructor; all registration and unregistration calls go to it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IEasyUAClientNodeRegistration _innerClientNodeRegistration;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="innerClientNodeRegistration">Inner object to which the operations are delegated.</param>
        public ForwardingEasyUAClientNodeRegistration([NotNull] IEasyUAClientNodeRegistration innerClientNodeRegistration)
        {
            // Rejects a null inner object up front, so later calls need no null check.
            Always.RequiresNotNull(innerClientNodeRegistration, "innerClientNodeRegistration");

            _innerClientNodeRegistration = innerClientNodeRegistration;
        }

        /// <inheritdoc/>
        public int[] RegisterMultipleNodes(UANodeArguments[] nodeArgumentsArray)
        {
            // The array goes through the all-non-null pass-through helper, and the handles
            // returned by the inner object are returned as they are.
            return _innerClientNodeRegistration.RegisterMultipleNodes(
                Always.PassThroughAllNonNull(nodeArgumentsArray, "nodeArgumentsArray")
                );
        }

        /// <inheritdoc/>
        public void UnregisterMultipleNodes(IEnumerable<int> handlesToUnregister)
        {
            // Only the sequence reference goes through the non-null helper here; the handle values
            // themselves are passed to the inner object without being checked by this layer.
            _innerClientNodeRegistration.UnregisterMultipleNodes(
                Always.PassThroughNonNull(handlesToUnregister, "handlesToUnregister")
                );
        }
    }
}
