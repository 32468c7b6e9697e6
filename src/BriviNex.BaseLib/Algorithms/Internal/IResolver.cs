using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    // ==================================================================
    /// <summary>
    /// An object that resolves a value to another value.
    /// The input value can be any object (this is basically a generalized lookup table).
    /// </summary>
    // ==================================================================
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IResolver<TValue>
    {
        /// <summary>
        /// Starts an asynchronous resolve and returns a non-null handle; the action receives the
        /// result.
        /// </summary>
        [NotNull]
        object BeginResolving([NotNull] TValue value, [NotNull] Action<ValueResult<TValue>> resolvedAction);


        /// <summary>
        /// Callers pass back the handle from BeginResolving, including after they stopped waiting
        /// for the result.
        /// </summary>
        void EndResolving([NotNull] object handle);


        // ------------------------------------------------------------------
        /// <summary>
        /// Occurs when an exception happens.
        /// </summary>
        // ------------------------------------------------------------------
        event ExceptionEventHandler Access;
    }
}
