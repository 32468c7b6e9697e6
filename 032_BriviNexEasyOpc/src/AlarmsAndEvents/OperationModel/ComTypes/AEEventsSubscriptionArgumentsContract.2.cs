/*
 * Code Contracts class for _AEEventsSubscriptionArguments. Assigning a null server descriptor or
 * null subscription parameters violates a precondition. State, SetState, the refresh flag, the
 * display string and cloning stay abstract and unchecked.
 */
using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
    // ReSharper disable once InconsistentNaming
    [ContractClassFor(typeof(_AEEventsSubscriptionArguments))]
    [CLSCompliant(false)]
    abstract class AEEventsSubscriptionArgumentsContract : _AEEventsSubscriptionArguments
    {
        public abstract string DisplayString { get; }

        public abstract object Clone();

        /// <summary>
        /// State may be null; nothing constrains it.
        /// </summary>
        public abstract object State { get; set; }

        public abstract void SetState(object state);

        [NotNull]
        ServerDescriptor _AEEventsSubscriptionArguments.ServerDescriptor
        {
            get { return default(ServerDescriptor); }
            [param: CanBeNull]
            set
            {
                Contract.Requires(value != null, "value");
            }
        }

        [NotNull]
        AESubscriptionParameters _AEEventsSubscriptionArguments.SubscriptionParameters
        {
            get { return default(AESubscriptionParameters); }
            [param: CanBeNull]
            set
            {
                Contract.Requires(value != null, "value");
            }
        }

        /// <summary>
        /// RefreshWhenActive is a plain flag with no condition attached.
        /// </summary>
        public abstract bool RefreshWhenActive { get; set; }
    }
}
