using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Services.Implementation
{
    /// <summary>
    /// Allows for easy intercepting of asynchronously received server condition changed events and re-launching the task
    /// to (perhaps expensively) transform the values and only after doing that, delegating it to other
    /// recipients of the event.
    /// </summary>
    /// <remarks>
    /// Name 'Delegating' is somewhat misnomer: rather than delegating the execution of the same method
    /// to execute on different thread, this class allows for additional transformations of the event
    /// arguments that may be expensive in terms of computing resources.
    /// </remarks>
    internal class DelegatingEasyUAClientConnectionMonitoring : ForwardingEasyUAClientConnectionMonitoring
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="innerClientConnectionMonitoring">
        /// Inner instance of the interface to which the actual work is delegated.
        /// </param>
        public DelegatingEasyUAClientConnectionMonitoring([NotNull] IEasyUAClientConnectionMonitoring innerClientConnectionMonitoring)
            : base(Check.PassThroughNonNull(innerClientConnectionMonitoring, "innerClientConnectionMonitoring"))
        {
        }

        /// <summary>
        /// When transformation is on, pulled events get the same per-event clone-and-transform as
        /// pushed ones, so both delivery paths give equal results.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyUAServerConditionChangedEventArgs[]
            PullMultipleServerConditionChanges([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            EasyUAServerConditionChangedEventArgs[] eventArgsArray =
                base.PullMultipleServerConditionChanges(maximumCount, millisecondsTimeout);
            // A null result from the base is passed through unchanged, without transformation.
            if (eventArgsArray == null)
                return null;
            if (DoesUndelegateServerConditionChangedEventArgs)
            {
                // Each element is handled independently in parallel; the transform must be
                // thread-safe. Select on AsParallel does not preserve order unless AsOrdered is
                // used.
                eventArgsArray = eventArgsArray.AsParallel().AsOrdered().Select(UndelegateServerConditionChangedEventArgs).ToArray();
            }
            return eventArgsArray;
        }

        /// <summary>
        /// Defaults to false, so a subclass that overrides nothing forwards events untouched and
        /// adds no cloning cost.
        /// </summary>
        protected virtual bool DoesInterceptServerConditionChanged => false;

        protected virtual bool DoesTransformServerConditionChangedEventArgs => false;

        /// <summary>
        /// Sealed so subclasses customize only through the flag properties and
        /// TransformServerConditionChangedEventArgs, never by replacing the whole handler.
        /// </summary>
        protected sealed override void InnerClientConnectionMonitoringOnServerConditionChanged(object sender, EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
        {
            if (DoesUndelegateServerConditionChangedEventArgs)
            {
                serverConditionChangedEventArgs = UndelegateServerConditionChangedEventArgs(serverConditionChangedEventArgs);
            }
            base.InnerClientConnectionMonitoringOnServerConditionChanged(sender, serverConditionChangedEventArgs);
        }

        [NotNull]
        protected virtual EasyUAServerConditionChangedEventArgs TransformServerConditionChangedEventArgs(
            [NotNull] EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
        {
            return serverConditionChangedEventArgs;
        }


        /// <summary>
        /// The interception flag alone turns on cloning; the transform flag is consulted only
        /// within the clone step.
        /// </summary>
        protected bool DoesUndelegateServerConditionChangedEventArgs => DoesInterceptServerConditionChanged;

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Undelegates the perhaps "expensive" transformations done while processing the event.
        /// </summary>
        [NotNull]
        private EasyUAServerConditionChangedEventArgs UndelegateServerConditionChangedEventArgs(
            [NotNull] EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
        {
            // A shallow copy, so the transform can reassign fields without affecting the instance
            // other recipients of the original event may hold; referenced objects are still
            // shared.
            serverConditionChangedEventArgs = (EasyUAServerConditionChangedEventArgs)serverConditionChangedEventArgs.MemberwiseClone();
            if (DoesTransformServerConditionChangedEventArgs)
                serverConditionChangedEventArgs = TransformServerConditionChangedEventArgs(serverConditionChangedEventArgs);
            return serverConditionChangedEventArgs;
        }
    }
}
#pragma warning restore 1591
