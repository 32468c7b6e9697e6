/*
 * Lists the Code Contracts conditions that each IEasyAEClient implementation inherits. Server
 * descriptors and most other reference arguments of the querying, acknowledging, browsing and
 * subscribing members must be non-null, and most returned collections and states must be non-null
 * too. Timing arguments are checked by shared helpers in AEUtilities and TimeoutUtilities. Members
 * left abstract, such as the handle check, refresh and unsubscribe calls, carry no conditions, and
 * IServiceProvider is implemented as well so that GetService can appear here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    [ContractClassFor(typeof(IEasyAEClient))]
    internal abstract class IEasyAEClientContract : IEasyAEClient, IServiceProvider
    {
        /// <summary>
        /// Implementations must return a non-null sequence of Int32Range; this contract does not
        /// rule out an empty one.
        /// </summary>
        public IEnumerable<Int32Range> HandleRanges
        {
            get { ContractUtils.EnsuresNotNullResult<IEnumerable<Int32Range>>(); return null; }
        }

        public abstract OpcTechnologies SupportedTechnologies { get; }

        public abstract bool IsKnownEventSubscriptionHandle(int handle);

        /// <summary>
        /// All four arguments, including the attributes array, must be non-null; an empty
        /// attributes array is not excluded by this contract.
        /// </summary>
        public AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor,
            string conditionName, long[] attributes)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            ContractUtils.RequiresNotNull(conditionName, nameof(conditionName));
            ContractUtils.RequiresNotNull(attributes, nameof(attributes));
            ContractUtils.EnsuresNotNullResult<AEConditionState>();

            return null;
        }

        public void AcknowledgeCondition(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor,
            string conditionName, System.DateTime activeTime,
            long cookie, string acknowledgerId, string comment)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            ContractUtils.RequiresNotNull(conditionName, nameof(conditionName));
            // A DateTime whose Kind is Local or Unspecified fails with ArgumentException, so
            // callers must convert the value to UTC first.
            Contract.Requires<ArgumentException>(activeTime.Kind == System.DateTimeKind.Utc,
                "The arguments activeTime must be in UTC.");
            ContractUtils.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            ContractUtils.RequiresNotNull(comment, nameof(comment));
        }

        public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            ContractUtils.RequiresNotNull(browseParameters, nameof(browseParameters));
            ContractUtils.EnsuresNotNullResult<AENodeElementCollection>();

            return null;
        }

        public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(eventTypes, nameof(eventTypes));
            ContractUtils.EnsuresNotNullResult<AECategoryElementCollection>();

            return null;
        }

        public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            // Unlike the other members, the source descriptor may be null; when it is given, its
            // QualifiedName must be set. The non-generic Requires declares no specific exception
            // type.
            Contract.Requires((sourceNodeDescriptor == null) || sourceNodeDescriptor.QualifiedName != null);
            ContractUtils.EnsuresNotNullResult<AEConditionElementCollection>();

            return null;
        }

        public int SubscribeEvents(ServerDescriptor serverDescriptor,
            AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive,
            EasyAENotificationEventHandler callback, object state)
        {
            // Only the server descriptor and parameters are required; callback and state may be
            // null, and no postcondition restricts the returned handle.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            return 0;
        }

        public void ChangeEventSubscription(int handle,
            int notificationRate, AESubscriptionFilter filter, bool active)
        {
            // Here the rate goes through AEUtilities.ValidateNotificationRate rather than
            // IsValidNotificationRate inside Contract.Requires. The filter must also be non-null,
            // while handle and active are unconstrained.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            ContractUtils.RequiresNotNull(filter, nameof(filter));
        }

        public abstract void RefreshEventSubscription(int handle);

        public abstract void UnsubscribeEvents(int handle);

        public abstract void UnsubscribeAllEvents();

        public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
        {
            // The timeout must satisfy TimeoutUtilities.IsValidTimeout, or ArgumentException is
            // declared. No postcondition is set, so a null result is allowed.
            Contract.Requires<System.ArgumentException>(
                BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            return null;
        }

        /// <summary>
        /// Occurs when a failure is detected during an event notification.
        /// </summary>
        public event FailureEventHandler EventingFailure;

        public event EasyAENotificationEventHandler Notification;

        public abstract object GetService(System.Type serviceType);
    }
}
