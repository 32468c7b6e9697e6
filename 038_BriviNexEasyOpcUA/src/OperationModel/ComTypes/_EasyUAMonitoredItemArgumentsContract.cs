/*
 * Declares code contracts for _EasyUAMonitoredItemArguments, tied to it by ContractClassFor. Only
 * Clone has a body, and it states one postcondition: a non-null result. Every other member is
 * abstract and adds no condition, so null endpoint, node, attribute, range or parameter values are
 * not excluded here.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains code contracts for <see cref="_EasyUAMonitoredItemArguments"/>.
    /// </summary>
    [ContractClassFor(typeof(_EasyUAMonitoredItemArguments))]
    internal abstract class _EasyUAMonitoredItemArgumentsContract : _EasyUAMonitoredItemArguments
    {
        #region _OperationArguments Members

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            // A non-void method must return something, so default(object) is only there to
            // compile. The contract is the EnsuresNotNullResult call above it.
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

        public abstract Boolean AutoConditionRefresh { get; set; }

        public abstract UAMonitoringParameters MonitoringParameters { get; set; }

        public abstract UASubscriptionParameters SubscriptionParameters { get; set; }

        #endregion
    }
}
