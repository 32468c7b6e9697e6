/*
 * Code Contracts class bound to _EasyAEClient through ContractClassFor. It states the argument and
 * result rules for the alarms-and-events client interface. Browse and query methods promise
 * non-null element collections. Descriptor-based operations require non-null server and node
 * descriptors, typed as object. ChangeEventSubscription validates the notification rate, and
 * PullNotification validates its timeout. RefreshEventSubscription, UnsubscribeEvents,
 * UnsubscribeAllEvents, CustomReference and Isolated are left abstract and carry no contract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
// ReSharper disable InconsistentNaming
// ReSharper disable StyleCop.SA1306

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    // ==================================================

    [ContractClassFor(typeof(_EasyAEClient))]
    internal abstract class _EasyAEClientContract : _EasyAEClient
    {
        #region _EasyAEClient Members

        /// <summary>
        /// Clone must produce a non-null object.
        /// </summary>
        public object Clone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public abstract string CustomReference
        {
            get;
            set;
        }

        /// <inheritdoc />
        public EasyAEInstanceParameters InstanceParameters
        {
            get
            {
                // InstanceParameters never returns null on read and requires a non-null value on
                // write, so the client always has instance parameters to read.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEInstanceParameters>();
                return default(BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEInstanceParameters);
            }
            set
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract bool Isolated
        {
            get;
            set;
        }

        public EasyAEAdaptableParameters IsolatedParameters
        {
            get
            {
                // IsolatedParameters follows the same non-null rule whatever Isolated is set to.
                // The contract does not tie the two properties together.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEAdaptableParameters>();
                return default(BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEAdaptableParameters);
            }
            set
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public StringObjectDictionary LicenseInfo
        {
            get
            {
                // LicenseInfo is read-only and promises a non-null dictionary.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary>();
                return default(BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary);
            }
        }

        public int PullNotificationQueueCapacity
        {
            set
            {
                // The capacity may be zero, but negative values fail with
                // ArgumentOutOfRangeException: 0 passes and -1 fails.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

        public void AcknowledgeCondition(object serverDescriptor, object sourceDescriptor, string conditionName, DateTime activeTime, int cookie, string acknowledgerId, string comment)
        {
            // Only the two descriptors are required. The condition name, active time, cookie,
            // acknowledger id and comment have no precondition here.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
        }

        public AENodeElementCollection BrowseAreas(string machineName, string serverClass, string parentQualifiedName)
        {
            // BrowseAreas and BrowseSources take plain strings with no precondition and promise
            // only a non-null collection. The contract does not rule out an empty collection.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElementCollection>();
            return default(BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElementCollection);
        }

        public AENodeElementCollection BrowseNodes(object serverDescriptor, object parentNodeDescriptor, object browseParameters)
        {
            // All three inputs must be non-null. Unlike in BrowseAreas, the parent is a descriptor
            // object rather than a qualified-name string.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(parentNodeDescriptor, "parentNodeDescriptor");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(browseParameters, "browseParameters");

            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElementCollection>();
            return default(BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElementCollection);
        }

        public ServerElementCollection BrowseServers(string location)
        {
            // There is no condition on location, but the returned server collection must not be
            // null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<ServerElementCollection>();
            return default(ServerElementCollection);
        }

        public AENodeElementCollection BrowseSources(string machineName, string serverClass, string parentQualifiedName)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElementCollection>();
            return default(BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElementCollection);
        }

        public void ChangeEventSubscription(int handle, int notificationRate, object filter, bool active)
        {
            // The rate is validated by calling AEUtilities.ValidateNotificationRate directly, with
            // the parameter name passed along, rather than through Contract.Requires. The handle
            // and the active flag are unconstrained.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(filter, "filter");
        }

        public AECategoryElementCollection QueryEventCategories(object serverDescriptor, int eventTypes)
        {
            // The server descriptor must be non-null, and the returned category collection must
            // not be null either.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventTypes, "eventTypes");

            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AECategoryElementCollection>();
            return default(BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AECategoryElementCollection);
        }

        public AEConditionElementCollection QuerySourceConditions(object serverDescriptor, object sourceNodeDescriptor)
        {
            // Both descriptors are required, and the returned condition collection must not be
            // null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sourceNodeDescriptor, "sourceNodeDescriptor");

            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AEConditionElementCollection>();
            return default(BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AEConditionElementCollection);
        }

        /// <summary>
        /// Abstract, so refreshing by handle has no contract, and the handle value is not checked
        /// here.
        /// </summary>
        public abstract void RefreshEventSubscription(int handle);

        public int SubscribeEvents(object serverDescriptor, object subscriptionParameters, bool refreshWhenActive, object state)
        {
            // The server descriptor and subscription parameters are required. refreshWhenActive
            // and state are unconstrained, and no condition is placed on the returned handle.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");

            return default(int);
        }

        /// <summary>
        /// The unsubscribe operations are abstract and have no contract.
        /// </summary>
        public abstract void UnsubscribeAllEvents();

        public abstract void UnsubscribeEvents(int handle);

        #endregion

        #region _EasyAEClient Members

        public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
        {
            // The timeout must satisfy TimeoutUtilities.IsValidTimeout, or ArgumentException is
            // raised. No non-null postcondition is stated for the returned notification.
            Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            return default(BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAENotificationEventArgs);
        }

        #endregion

        public abstract string DisplayString
        {
            get;
        }

        #region _EasyAEClient Members

        /// <summary>
        /// In this explicit GetType implementation, this.GetType() resolves to
        /// System.Object.GetType rather than to this member.
        /// </summary>
        System.Type _EasyAEClient.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
