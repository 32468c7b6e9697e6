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
    /// Failing point subscriber (subscriber that raises the point changed event unconditionally and at once).
    /// </summary>
    /// <remarks>
    /// Used for testing and emulation purposes.
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class FailingPointSubscriber : PointActor, IPointSubscriber
    {
        private readonly Action<object> failArgumentsActionField;

        /// <summary>
        /// Initializes a new instance of the <see cref="FailingPointSubscriber"/> class.
        /// </summary>
        public FailingPointSubscriber([NotNull] Action<object> failArgumentsAction)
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
        /// <para>
        /// Starts a subscription.
        /// </para>
        /// </summary>
        /// <param name="state">
        /// Client state. It is not examined or changed by any library code, but is passed to event handlers.
        /// </param>
        /// <param name="point">
        /// Object (usually a string) that identifies the point to be monitored.
        /// </param>
        /// <param name="parameters">
        /// Object (usually a structure) that specifies extra parameters
        /// for the subscription operation.
        /// </param>
        /// <param name="arguments">
        /// Object (usually a structure) that specifies and/or receives extra arguments
        /// of the operation.
        /// </param>
        /// <returns>
        /// Object that identifies a single subscription, i.e. a subscribed point,
        /// or null if the operation failed.
        /// </returns>
        public object Subscribe(
            object state,
            object point,
            object parameters,
            object arguments)
        {
            // The action runs first, so a throwing action stops the call before any event is
            // raised.
            this.failArgumentsActionField(arguments);

            // The event is raised synchronously on the calling thread, before Subscribe returns,
            // and only when a handler is attached. The args constructor rejects null point,
            // parameters or arguments, so those inputs throw here.
            this.PointChanged?.Invoke(this, new PointChangedEventArgs(state, point, parameters, arguments));

            // Null is returned always, which the contract defines as a failed subscription, so
            // callers get no handle to unsubscribe with.
            return null;
        }

        /// <summary>
        /// Stops a subscription.
        /// </summary>
        /// <param name="handle">
        /// Handle that identifies a subscription (subscribed point)
        /// returned by a call to the <see cref="Subscribe">Subscribe()</see> method.
        /// </param>
        public void Unsubscribe(object handle)
        {
            // Do nothing
        }

        /// <summary>
        /// <para>
        /// Event that is fired whenever the value or status of any monitored point changes.
        /// </para>
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<PointChangedEventArgs> PointChanged;

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The constructor rejects null, and the field is readonly, so the action can always be
            // invoked.
            Contract.Invariant(this.failArgumentsActionField != null);
        }
    }
}
