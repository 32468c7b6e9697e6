/*
 * States that PullNotificationQueueCapacity may be set only to zero or more; a negative value is
 * declared to fail with ArgumentOutOfRangeException.
 */
using System;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    [ContractClassFor(typeof(IEasyAEClientEnqueuing))]
    internal abstract class IEasyAEClientEnqueuingContract : IEasyAEClientEnqueuing
    {
        public int PullNotificationQueueCapacity
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }
    }
}
