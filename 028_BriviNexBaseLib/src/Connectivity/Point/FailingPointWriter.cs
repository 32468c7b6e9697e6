using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// Failing point writer.
    /// </summary>
    /// <remarks>
    /// Used for testing and emulation purposes.
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class FailingPointWriter : PointActor, IPointWriter
    {
        private readonly Action<object> failArgumentsActionField;

        /// <summary>
        /// Initializes a new instance of the <see cref="FailingPointWriter"/> class.
        /// </summary>
        public FailingPointWriter([NotNull] Action<object> failArgumentsAction)
        {
            ContractUtils.RequiresNotNull(failArgumentsAction, "failArgumentsAction");

            this.failArgumentsActionField = failArgumentsAction;
        }

        /// <summary>
        /// Gets the fail arguments action.
        /// </summary>
        [NotNull]
        public Action<object> FailArgumentsAction
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return this.failArgumentsActionField; }
        }

        /// <summary>
        /// Writes one point.
        /// </summary>
        /// <param name="point">
        /// Object (usually a string) that identifies the point.
        /// </param>
        /// <param name="parameters">
        /// Object (usually a structure) that specifies extra parameters
        /// for the write operation, or null.
        /// </param>
        /// <param name="arguments">
        /// Object (usually a structure) that specifies and/or receives extra
        /// arguments of the operation.
        /// </param>
        public void Write(
            object point,
            object parameters,
            object arguments)
        {
            // Writing does nothing except hand the arguments to the action, so all observable
            // behaviour comes from that action.
            this.failArgumentsActionField(arguments);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The constructor check and the readonly field keep this invariant true for the
            // object's lifetime.
            Contract.Invariant(this.failArgumentsActionField != null);
        }
    }
}
