using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Net;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Implementation;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    /// <summary>
    /// Wraps another client and, when COM is among the supported technologies, calls
    /// OpcPSBoxing.AssureBoxing before each forwarded call; every other call passes through the
    /// base class unchanged.
    /// </summary>
    internal class PSBoxingEasyAEClient : DelegatingEasyAEClient
    {
        #region Private Fields

        private readonly OpcTechnologies _supportedTechnologies;

        #endregion
        #region Constructor

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PSBoxingEasyAEClient([NotNull] IEasyAEClient baseClient) : base(baseClient)
        {
            // The base constructor has already received baseClient by the time this check runs, so
            // a null argument is reported here, after the base constructor.
            ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));
        }

        #endregion
        #region Public Methods

        public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            // AssureBoxing is called before the forward, so the wrapped client only ever sees a
            // descriptor that has gone through it. The same guard-then-forward order repeats in
            // every override below.
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
        }

        /// <summary>
        /// Browses OPC services provided on a specified computer.
        /// </summary>
        /// <param name="location">The host name or IP address of the computer to browse,
        /// or <b>null</b> to use the local computer.</param>
        /// <param name="technologies">The flags denoting OPC technologies to provide servers for.</param>
        /// <returns>Collection containing detailed information about the OPC services found.</returns>
        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // Here the technology flags are passed to AssureBoxing instead of a server descriptor,
            // because no server is named yet when browsing.
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(technologies);
            }
            return base.BrowseServers(location, technologies);
        }

        public override AddressSpace.AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public override AddressSpace.AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }

        public override AddressSpace.AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        /// <summary>
        /// Subscribes to receive events.
        /// </summary>
        /// <param name="serverDescriptor">The server.</param>
        /// <param name="subscriptionParameters">The parameters specifying the content of the subscription.
        /// </param>
        /// <param name="refreshWhenActive">Whether to refresh the subscription when the client goes active.</param>
        /// <param name="callback">Subscription callback method invoked for event notifications, or <b>null</b>.</param>
        /// <param name="state">User-defined argument to be passed to the callback.</param>
        /// <returns>A handle identifying the subscription.</returns>
        public override int SubscribeEvents(ServerDescriptor serverDescriptor,
            AESubscriptionParameters subscriptionParameters, bool refreshWhenActive,
            EasyAENotificationEventHandler callback, object state)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            // The handle comes straight from the wrapped client, so later calls that use it must
            // go to that same client.
            return base.SubscribeEvents(serverDescriptor, subscriptionParameters, refreshWhenActive, callback, state);

        }

        #endregion
        #region Private Properties

        /// <summary>
        /// This is true when the Com flag is set, even if other technology flags are also set.
        /// </summary>
        private bool SupportsCom => _supportedTechnologies.HasFlag(OpcTechnologies.Com);

        #endregion
    }
}
