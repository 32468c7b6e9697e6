/*
 * Acts as a resolver for dataset subscription descriptors that fails every request with one
 * exception fixed at construction. Callers get a failure result through the normal callback
 * instead of a descriptor.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    internal class FailingResolver : IResolver<UADataSetSubscriptionDescriptor>
    {
        [NotNull] private readonly System.Exception _exception;

        public FailingResolver([NotNull] System.Exception exception)
        {
            _exception = exception;
        }

        /// <summary>
        /// Runs the callback synchronously before returning and hands back this instance as the
        /// handle, so EndResolving has nothing to release.
        /// </summary>
        public object BeginResolving(UADataSetSubscriptionDescriptor value, System.Action<ValueResult<UADataSetSubscriptionDescriptor>> resolvedAction)
        {
            resolvedAction(ValueResult.Failure<UADataSetSubscriptionDescriptor>(_exception));
            return this;
        }

        public void EndResolving(object handle)
        {
        }

        [field: System.NonSerialized]
        public event BriviNex.BaseLib.ExceptionEventHandler Access;

        [field: System.NonSerialized]
        public event BriviNex.BaseLib.FailureEventHandler TransientFailure;
    }
}
