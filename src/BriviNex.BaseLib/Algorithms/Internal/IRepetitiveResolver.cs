using System;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// Resolves values repetitively.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IRepetitiveResolver<TValue>
    {
        /// <summary>
        /// Begins to resolve a value given in the parameters.
        /// When this value is resolved, invoke a callback.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        object BeginResolving([JetBrains.Annotations.NotNull] TValue value,
            [JetBrains.Annotations.NotNull] Action<ValueResult<TValue>> resolvedAction);

        /// <summary>
        /// Ends the repetitive resolution.
        /// This method pairs up with <see cref="BeginResolving"/>.
        /// </summary>
        void EndResolving([JetBrains.Annotations.NotNull] object handle);

        /// <summary>
        /// A callback which receives any exceptions raised during the repetitive resolution.
        /// </summary>
        event ExceptionEventHandler Access;
    }
}
