/*
 * Gathers the Code Contracts conditions for _AESubscriptionParameters. A NotificationRate value
 * must pass AEUtilities.IsValidNotificationRate, with ArgumentException as the declared failure.
 * Filter can be neither set to null nor return null, and CopyTo needs a non-null target.
 */
using System;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    [ContractClassFor(typeof(_AESubscriptionParameters))]
    internal abstract class AESubscriptionParametersContract : _AESubscriptionParameters
    {
        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }

        public abstract bool Active { get; set; }

        public int NotificationRate
        {
            set
            {
                // The accepted range is whatever IsValidNotificationRate defines;
                // ChangeEventSubscription in the client contract checks its rate through
                // AEUtilities.ValidateNotificationRate instead.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidNotificationRate(value), nameof(value));
            }
        }

        public AESubscriptionFilter Filter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AESubscriptionFilter>();

                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        public void CopyTo(object target)
        {
            ContractUtils.RequiresNotNull(target, nameof(target));
        }

        Type _AESubscriptionParameters.GetType()
        {
            return this.GetType();
        }
    }
}
