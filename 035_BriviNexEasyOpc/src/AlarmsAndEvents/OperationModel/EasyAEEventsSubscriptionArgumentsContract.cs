/*
 * Declares Code Contracts classes for three COM-visible interfaces, each tied to its interface by
 * ContractClassFor so that the conditions written in its bodies apply to every implementation of
 * that interface. Only members that must never be null have bodies: ServerDescriptor and
 * SubscriptionParameters of _AEEventsSubscriptionArguments, and Arguments of
 * _EasyAENotificationEventArgs. Each such getter ensures a non-null result and each setter
 * requires a non-null value. Every other member is declared abstract and adds no condition.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.DataModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    #region _AEEventsSubscriptionArguments Interface

    /// <summary>
    /// Contract class for <see cref="_AEEventsSubscriptionArguments"/>.
    /// </summary>
    [ContractClassFor(typeof(_AEEventsSubscriptionArguments))]
    internal abstract class AEEventsSubscriptionArgumentsContract : _AEEventsSubscriptionArguments
    {
        #region _AEEventsSubscriptionArguments Members

        /// <summary>
        /// Abstract members impose no contract; implementers are free to return or accept any value
        /// here, including null for State.
        /// </summary>
        public abstract string DisplayString { get; }

        public abstract object State { get; set; }

        /// <summary>
        /// Getter and setter together make null illegal in both directions: callers never receive a
        /// null descriptor, and assigning null fails the precondition.
        /// </summary>
        public ServerDescriptor ServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                // The postcondition on the previous line is what implementations must honour; the
                // value returned here is not used as a result of any implementation.
                return default(ServerDescriptor);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Same rule as ServerDescriptor: no null on read or write.
        /// </summary>
        public AESubscriptionParameters SubscriptionParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AESubscriptionParameters>();
                return default(AESubscriptionParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract bool RefreshWhenActive { get; set; }

        /// <summary>
        /// Unqualified GetType binds to object.GetType, not to this explicit implementation, so the
        /// call does not recurse and yields the runtime type.
        /// </summary>
        Type _AEEventsSubscriptionArguments.GetType()
        {
            return GetType();
        }

        #endregion
    }

    #endregion

    #region _EasyAEEventsSubscriptionArguments interface

    /// <summary>
    /// Contract class for <see cref="_EasyAEEventsSubscriptionArguments"/>.
    /// </summary>
    [ContractClassFor(typeof(_EasyAEEventsSubscriptionArguments))]
    internal abstract class EasyAEEventsSubscriptionArgumentsContract : _EasyAEEventsSubscriptionArguments
    {
        #region _EasyAEEventsSubscriptionArguments Members

        public abstract string DisplayString { get; }

        public abstract object State { get; set; }

        /// <summary>
        /// Unlike the contract above, these members are abstract, so this interface's contract adds
        /// no non-null condition on ServerDescriptor or SubscriptionParameters.
        /// </summary>
        public abstract ServerDescriptor ServerDescriptor { get; set; }

        public abstract AESubscriptionParameters SubscriptionParameters { get; set; }

        public abstract bool RefreshWhenActive { get; set; }

        Type _EasyAEEventsSubscriptionArguments.GetType()
        {
            return GetType();
        }

        #endregion
    }

    #endregion

    #region _EasyAENotificationEventArgs Interface

    /// <summary>
    /// Contract class for <see cref="_EasyAENotificationEventArgs"/>.
    /// </summary>
    [ContractClassFor(typeof(_EasyAENotificationEventArgs))]
    internal abstract class EasyAENotificationEventArgsContract : _EasyAENotificationEventArgs
    {
        #region _EasyAENotificationEventArgs Members

        public abstract string DisplayString { get; }

        public abstract ExceptionCollection Diagnostics { get; set; }

        public abstract int DiagnosticsCount { get; }

        public abstract string DiagnosticsSummary { get; }

        public abstract int ErrorCode { get; set; }

        public abstract string ErrorMessage { get; set; }

        public abstract string ErrorMessageBrief { get; }

        public abstract Exception Exception { get; set; }

        public abstract bool Succeeded { get; }

        /// <summary>
        /// Arguments is the only member of the notification contract with conditions: a non-null
        /// value on set and a non-null result on get.
        /// </summary>
        public EasyAEEventsSubscriptionArguments Arguments
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();
                return default(EasyAEEventsSubscriptionArguments);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract bool Refresh { get; set; }

        public abstract bool RefreshComplete { get; set; }

        public abstract bool EnabledChanged { get; set; }

        public abstract bool ActiveChanged { get; set; }

        public abstract bool AcknowledgedChanged { get; set; }

        public abstract bool QualityChanged { get; set; }

        public abstract bool SeverityChanged { get; set; }

        public abstract bool SubconditionChanged { get; set; }

        public abstract bool MessageChanged { get; set; }

        public abstract bool AttributeChanged { get; set; }

        public abstract AEEventData EventData { get; set; }

        /// <summary>
        /// Left abstract, so no range is enforced on the mask or on the individual change flags
        /// above.
        /// </summary>
        public abstract short ChangeMask { get; set; }

        /// <summary>
        /// As in the other contracts, this resolves to object.GetType and returns the runtime type
        /// without recursion.
        /// </summary>
        Type _EasyAENotificationEventArgs.GetType()
        {
            return GetType();
        }

        #endregion
    }

    #endregion
}
