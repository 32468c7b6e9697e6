#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

#endregion

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// <strong>
    /// Contract class for <see cref="_EasyAEClient">EasyAEClient</see>.
    /// Contains methods that are invoked on an instance of <see cref="_EasyAEClient">EasyAEClient</see>
    /// inside inbuilt contracts.
    /// </strong>
    /// </summary>
    [ContractClassFor(typeof(_EasyAEClient))]
    internal abstract class _EasyAEClientContract : _EasyAEClient
    {
        /// <summary>
        /// User-defined string that identifies the object in human-readable form.
        /// </summary>
        public abstract string DisplayString { get; }

        /// <summary>
        /// Custom reference (custom object).
        /// </summary>
        public abstract string CustomReference { get; set; }

        /// <summary>
        /// Instance parameters of the OPC component.
        /// </summary>
        public EasyAEInstanceParameters InstanceParameters
        {
            // The getter promises a non-null result; the returned default exists only so the
            // contract body compiles and is never the real value.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEInstanceParameters>();
                return default(EasyAEInstanceParameters);
            }

            // Setting null is rejected, which is what lets the getter promise a non-null result.
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// Use an isolated instance.
        /// </summary>
        public abstract bool Isolated { get; set; }

        /// <summary>
        /// Parameters of the isolated instance of the OPC component. If <see cref="Isolated"/> property is <c>false</c>,
        /// these parameters are ignored.
        /// </summary>
        public EasyAEAdaptableParameters IsolatedParameters
        {
            // Same rule as InstanceParameters: callers may rely on a non-null value here even
            // while Isolated is false.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEAdaptableParameters>();
                return default(EasyAEAdaptableParameters);
            }

            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// License information from BriviNex EasyOPC DataAccess component.
        /// </summary>
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                // Callers may read LicenseInfo without a null check; the dictionary itself may
                // still be empty.
                ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();
                return default(StringObjectDictionary);
            }
        }

        /// <summary>
        /// Capacity of the notification queue.
        /// </summary>
        public int PullNotificationQueueCapacity
        {
            // Zero is allowed and negative values raise ArgumentOutOfRangeException; only the
            // setter carries a contract.
            set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
        }

        /// <summary>
        /// Acknowledges one or more conditions, based on the specified parameters.
        /// </summary>
        public void AcknowledgeCondition(object serverDescriptor, object sourceDescriptor,
            string conditionName, DateTime activeTime, int cookie,
            string acknowledgerId, string comment)
        {
            // Only the two descriptors are required; the condition name, acknowledger and comment
            // strings may be null here.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
        }

        /// <summary>
        /// Obtain children of the specified parent node (area).
        /// </summary>
        public AENodeElementCollection BrowseAreas(string machineName, string serverClass,
            string parentQualifiedName)
        {
            // No argument is checked, so null machine, class or parent names pass through; only a
            // non-null collection is promised.
            ContractUtils.EnsuresNotNullResult<AENodeElementCollection>();
            return default(AENodeElementCollection);
        }

        /// <summary>
        /// Obtain children of the specified parent node.
        /// </summary>
        public AENodeElementCollection BrowseNodes(object serverDescriptor, object parentNodeDescriptor,
            object browseParameters)
        {
            // All three browse arguments are required, unlike BrowseAreas and BrowseSources, which
            // take plain strings.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(parentNodeDescriptor, "parentNodeDescriptor");
            ContractUtils.RequiresNotNull(browseParameters, "browseParameters");
            ContractUtils.EnsuresNotNullResult<AENodeElementCollection>();
            return default(AENodeElementCollection);
        }

        /// <summary>
        /// Browses the list of event servers on the specified machine.
        /// </summary>
        public ServerElementCollection BrowseServers(string location)
        {
            // A null or empty location passes the contract; the result collection is never null,
            // though it may be empty.
            ContractUtils.EnsuresNotNullResult<ServerElementCollection>();
            return default(ServerElementCollection);
        }

        /// <summary>
        /// Obtain children of the specified parent node (event source).
        /// </summary>
        public AENodeElementCollection BrowseSources(string machineName, string serverClass,
            string parentQualifiedName)
        {
            ContractUtils.EnsuresNotNullResult<AENodeElementCollection>();
            return default(AENodeElementCollection);
        }

        /// <summary>
        /// Changes/re-enables the event subscription that was previously established by the <see cref="SubscribeEvents"/>
        /// method.
        /// </summary>
        public void ChangeEventSubscription(int handle, int notificationRate, object filter, bool active)
        {
            // The rate check is done by AEUtilities before the null check on filter, so a bad rate
            // is reported first.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
        }

        /// <summary>
        /// Queries event categories.
        /// </summary>
        public AECategoryElementCollection QueryEventCategories(object serverDescriptor, int eventTypes)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            // eventTypes is an int, so this null check can never fail once it is boxed.
            ContractUtils.RequiresNotNull(eventTypes, "eventTypes");
            ContractUtils.EnsuresNotNullResult<AECategoryElementCollection>();
            return default(AECategoryElementCollection);
        }

        /// <summary>
        /// Queries available conditions for the specified event source.
        /// </summary>
        public AEConditionElementCollection QuerySourceConditions(object serverDescriptor,
            object sourceNodeDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(sourceNodeDescriptor, "sourceNodeDescriptor");
            ContractUtils.EnsuresNotNullResult<AEConditionElementCollection>();
            return default(AEConditionElementCollection);
        }

        /// <summary>
        /// Refreshes the specified cached event subscription.
        /// </summary>
        public abstract void RefreshEventSubscription(int handle);

        /// <summary>
        /// Creates an event subscription to an OPC server. This method enables your applications to easily consume
        /// OPC Alarms &amp; Events events.
        /// </summary>
        public int SubscribeEvents(object serverDescriptor, object subscriptionParameters,
            bool refreshWhenActive, object state)
        {
            // The returned handle carries no contract; refreshWhenActive and state are
            // unconstrained and state may be null.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            return default(int);
        }

        /// <summary>
        /// Unsubscribes from (destroys) all subscriptions that were previously established by the
        /// <see cref="M:BriviNex.EasyOpc.AlarmsAndEvents._EasyAEClient.SubscribeEvents" /> method.
        /// </summary>
        public abstract void UnsubscribeAllEvents();

        /// <summary>
        /// Unsubscribes from (destroys) the specified cached event subscription that was previously established by the
        /// <see cref="SubscribeEvents(object,object,bool,object)"/> method.
        /// </summary>
        public abstract void UnsubscribeEvents(int handle);

        #region '_EasyAEClient' Pull Methods

        /// <summary>
        /// Gets the notification at the beginning of the notification queue and removes it.
        /// </summary>
        public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
        {
            // The timeout must pass TimeoutUtilities.IsValidTimeout, otherwise ArgumentException
            // is raised.
            Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            return default(EasyAENotificationEventArgs);
        }

        #endregion

        /// <summary>
        /// Explicit implementation so the interface's GetType resolves to the runtime type of the
        /// instance.
        /// </summary>
        Type _EasyAEClient.GetType()
        {
            return GetType();
        }
    }
}
