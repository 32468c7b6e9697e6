namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains contract assertions for <see cref="_EasyUASubscriptionChangeArguments"/>.
    /// </summary>
    [ContractClassFor(typeof(_EasyUASubscriptionChangeArguments))]
    internal abstract class _EasyUASubscriptionChangeArgumentsContract : _EasyUASubscriptionChangeArguments
    {
        #region _OperationArguments Members

        /// <summary>
        /// Contract: Clone never returns null.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            
            // Only satisfies the compiler.
            return default(object);
        }

        #endregion
        #region _OperationArguments Members

        /// <summary>
        /// Gets a summary of the values of this <see cref="_OperationArguments"/> instance, for purposes such as
        /// logging/tracing.
        /// </summary>
        /// <value>
        /// A summary of the values of this <see cref="_OperationArguments"/> instance, for purposes such as
        /// logging/tracing.
        /// </value>
        public abstract string DisplayString { get; }

        /// <summary>
        /// Sets the custom state of this <see cref="_OperationArguments"/> instance.
        /// </summary>
        /// <param name="state">
        /// The custom state to set.
        /// </param>
        public abstract void SetState(object state);

        #endregion
        #region _EasyUASubscriptionChangeArguments Members

        /// <summary>
        /// The handle has no declared range; zero and negative values are not excluded here.
        /// </summary>
        public abstract int Handle { get; set; }

        #endregion
        #region _EasyUASubscriptionChangeArguments Members

        /// <summary>
        /// State may be null; no condition is declared.
        /// </summary>
        public abstract object State { get; set; }

        #endregion

        #region _EasyUASubscriptionChangeArguments Members

        public abstract Boolean AutoConditionRefresh { get; set; }

        /// <summary>
        /// Monitoring parameters are never null, whether read or assigned.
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
        /// Subscription parameters are never null, whether read or assigned.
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
