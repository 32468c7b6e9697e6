/*
 * An inert subscription monitor: ClientSubscriptionCount is always zero, and none of its three
 * lifecycle events is raised by this class.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.Services.Internal;
using BriviNex.BaseLib.ComponentModel;


namespace BriviNex.EasyOpc.UA.Services.Implementation
{
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    internal class StoppedEasyUAServerSubscriptionMonitoring : IEasyUAServerSubscriptionMonitoring
    {
        [ThrowsNothing]
        public StoppedEasyUAServerSubscriptionMonitoring()
        {
        }

        [ThrowsNothing]
        public int ClientSubscriptionCount => 0;

        /// <summary>
        /// Shared instance; with no state to hold, one object can serve every caller.
        /// </summary>
        [NotNull]
        public static readonly StoppedEasyUAServerSubscriptionMonitoring Instance = new StoppedEasyUAServerSubscriptionMonitoring();

        /// <summary>
        /// NonSerialized on each event's backing field keeps attached handlers out of any
        /// serialized form of the object.
        /// </summary>
        [field: NonSerialized]
        public event EasyUAClientSubscriptionLifecycleEventHandler ClientSubscriptionChanged;

        [field: NonSerialized]
        public event EasyUAClientSubscriptionLifecycleEventHandler ClientSubscriptionCreated;

        [field: NonSerialized]
        public event EasyUAClientSubscriptionLifecycleEventHandler ClientSubscriptionDeleted;
    }
}
