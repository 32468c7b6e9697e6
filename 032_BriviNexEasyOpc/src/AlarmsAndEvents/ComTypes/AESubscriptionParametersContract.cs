/*
 * Code Contracts class for _AESubscriptionParameters. On assignment it requires a valid
 * notification rate and a non-null filter. It promises non-null results from Clone and from the
 * Filter getter, and CopyTo requires a target. Active and StandardName are left abstract, without
 * contracts.
 */
using System;
using System.Diagnostics.Contracts;
// ReSharper disable InconsistentNaming
// ReSharper disable StyleCop.SA1306

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    // ==================================================

    [ContractClassFor(typeof(_AESubscriptionParameters))]
    internal abstract class AESubscriptionParametersContract : _AESubscriptionParameters
    {
        #region _AESubscriptionParameters Members

        public object Clone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract bool Active
        {
            get;
            set;
        }

        public int NotificationRate
        {
            set
            {
                // A rate rejected by IsValidNotificationRate fails with an ArgumentException whose
                // message is "value".
                Contract.Requires<ArgumentException>(AEUtilities.IsValidNotificationRate(value), "value");
            }
        }

        public AESubscriptionFilter Filter
        {
            get
            {
                // Reading Filter never yields null, and the setter below rejects null, so the
                // property always holds a filter.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.AESubscriptionFilter>();
                return default(BriviNex.EasyOpc.AlarmsAndEvents.AESubscriptionFilter);
            }
            set
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract string StandardName
        {
            get;
            set;
        }

        /// <summary>
        /// CopyTo only requires a non-null target. The contract does not constrain the target's
        /// type, even though it is declared as Object.
        /// </summary>
        public void CopyTo(Object target)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(target, "target");
        }

        #endregion

        public abstract string DisplayString
        {
            get;
        }

        #region _AESubscriptionParameters Members

        System.Type _AESubscriptionParameters.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
