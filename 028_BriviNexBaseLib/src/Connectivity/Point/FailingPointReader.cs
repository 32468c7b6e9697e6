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
    /// Failing point reader.
    /// </summary>
    /// <remarks>
    /// Used for testing and emulation purposes.
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class FailingPointReader : PointActor, IPointReader
    {
        private readonly Action<object> failArgumentsActionField;

        /// <summary>
        /// Initializes a new instance of the <see cref="FailingPointReader"/> class.
        /// </summary>
        public FailingPointReader([NotNull] Action<object> failArgumentsAction)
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
        /// Reads a point.
        /// </summary>
        /// <param name="point">
        /// Object (usually a string) that identifies the point.
        /// </param>
        /// <param name="parameters">
        /// Object (usually a structure) that specifies extra parameters
        /// for the read operation, or null.
        /// </param>
        /// <param name="arguments">
        /// Object (usually a structure) that specifies and/or receives extra
        /// arguments of the operation.
        /// </param>
        public void Read(
            object point,
            object parameters,
            object arguments)
        {
            // Reading does nothing except hand the arguments to the action, so all observable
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
