/*
 * Declares code contracts for _UAMonitoredItemArguments. Clone must return non-null.
 * MonitoringParameters and SubscriptionParameters must be non-null both when read and when
 * assigned. Endpoint, node, attribute, index range and AutoConditionRefresh members are abstract
 * and state nothing. The _EasyUAMonitoredItemArguments contract declares both parameter properties
 * abstract, so only this contract adds non-null rules for them.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains code contracts for <see cref="_UAMonitoredItemArguments"/>.
    /// </summary>
    [ContractClassFor(typeof(_UAMonitoredItemArguments))]
    internal abstract class _UAMonitoredItemArgumentsContract : _UAMonitoredItemArguments
    {
        #region _OperationArguments Members

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public abstract string DisplayString { get; }

        public abstract object State { get; set; }

        public abstract void SetState(object state);

        #endregion
        #region _OperationArguments Members

        public abstract UAEndpointDescriptor EndpointDescriptor { get; set; }

        public abstract UANodeDescriptor NodeDescriptor { get; set; }

        public abstract UAAttributeId AttributeId { get; set; }

        public abstract UAIndexRangeList IndexRangeList { get; set; }

        #endregion

        #region _UAMonitoredItemArguments Members

        /// <summary>
        /// A plain bool, so no null rule applies.
        /// </summary>
        public abstract Boolean AutoConditionRefresh { get; set; }

        /// <summary>
        /// The getter ensures a non-null result, and the setter rejects null through
        /// RequiresNotNull.
        /// </summary>
        public UAMonitoringParameters MonitoringParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();

                return default(UAMonitoringParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Same rule as MonitoringParameters: non-null on read, and non-null required on write.
        /// </summary>
        public UASubscriptionParameters SubscriptionParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();

                return default(UASubscriptionParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion
    }
}
