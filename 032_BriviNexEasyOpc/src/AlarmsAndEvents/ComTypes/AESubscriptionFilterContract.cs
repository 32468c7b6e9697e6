/*
 * Code Contracts class for _AESubscriptionFilter. Clone must return non-null, and the event-type
 * and severity setters validate incoming values through AEUtilities on entry to any implementing
 * setter.
 */
using System;
using System.Diagnostics.Contracts;
// ReSharper disable InconsistentNaming
// ReSharper disable StyleCop.SA1306

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    // ==================================================

    [ContractClassFor(typeof(_AESubscriptionFilter))]
    internal abstract class AESubscriptionFilterContract : _AESubscriptionFilter
    {
        #region _AESubscriptionFilter Members

        public object Clone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public AEEventType EventTypes
        {
            set
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
                // Checked after the null test, so the value is converted to long only once it is
                // known to be non-null. False is passed as the second argument to
                // IsValidEventTypeFilter.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidEventTypeFilter((long)value, false));
            }
        }

        public int LowSeverity
        {
            set
            {
                // LowSeverity and HighSeverity each use the one-argument IsValidEventSeverity,
                // unlike the event data's Severity setter, which passes allowZero. No relation
                // between the low and high bounds is required here.
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value));
            }
        }

        public int HighSeverity
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value));
            }
        }

        #endregion

        public abstract string DisplayString
        {
            get;
        }

        #region _AESubscriptionFilter Members

        System.Type _AESubscriptionFilter.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
