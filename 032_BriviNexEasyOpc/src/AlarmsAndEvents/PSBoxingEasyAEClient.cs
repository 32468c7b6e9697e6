/*
 * Wraps another IEasyAEClient and forwards each overridden alarms-and-events call to it through
 * the delegating base class. The constructor reads the wrapped client's supported technologies
 * once. Before forwarding, each override checks whether that set includes Com. If it does, the
 * override passes the server descriptor to OpcPSBoxing.AssureBoxing, or, in BrowseServers, the
 * technologies value. Without Com in the set, every call is forwarded with its arguments
 * untouched. Every override checks first and forwards second, so a new override should keep that
 * order.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Decorates any <see cref="IEasyAEClient"/> implementation so that OPC Proxy/Stub COM automatic marshalling
    /// (PSBoxing) is performed, if necessary.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    internal class PSBoxingEasyAEClient: DelegatingEasyAEClient
    {
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the PSBoxingEasyAEClient class.
        /// </summary>
        /// <param name="baseClient">
        /// The base <see cref="IEasyAEClient"/> implementation.
        /// </param>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PSBoxingEasyAEClient([NotNull] IEasyAEClient baseClient) : base(baseClient)
        {
            // Verification of the reference
            ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));

            // The value is read once, after the null check, and kept for the wrapper's lifetime.
            // SupportsCom tests this copy on each call rather than asking the wrapped client
            // again.
            _supportedTechnologies = baseClient.SupportedTechnologies;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            // Boxing runs only when the captured flags include Com. A value with Com set triggers
            // it; a value without Com skips straight to the forwarding call.
            if (SupportsCom)
            {
                // Assure OLE boxing on serverDescriptor:ComDescriptor
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            // Forwarding comes after the boxing step, so the wrapped client gets the descriptor
            // only after AssureBoxing has handled it.
            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public override void AcknowledgeCondition(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime, long cookie,
            string acknowledgerId,
            string comment)
        {
            // This is the same Com test as in the other overrides; of the acknowledgement
            // arguments, only the server descriptor is passed to AssureBoxing.
            if (SupportsCom)
            {
                // Assure OLE boxing on serverDescriptor:ComDescriptor
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            // All seven acknowledgement arguments are forwarded unchanged and in the same order.
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId,
                comment);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // Assure PSBoxing on technologies
            if (SupportsCom)
            {
                // Browsing servers takes no server descriptor, so the technologies argument is
                // what goes through boxing instead.
                OpcPSBoxing.AssureBoxing(technologies);
            }
            // This call runs whether or not boxing ran; the technologies value passed on is the
            // same variable that was given to AssureBoxing.
            return base.BrowseServers(location, technologies);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            // Only the server descriptor is boxed; the parent node descriptor and browse
            // parameters are not.
            if (SupportsCom)
            {
                // Assure OLE boxing on serverDescriptor:ComDescriptor
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            // Only the server descriptor is boxed; the event type filter passes through as given.
            if (SupportsCom)
            {
                // Assure OLE boxing on serverDescriptor:ComDescriptor
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            // The server descriptor gets the same Com-gated boxing before the conditions of a
            // source node are queried.
            if (SupportsCom)
            {
                // Assure OLE boxing on serverDescriptor:ComDescriptor
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public override int SubscribeEvents(ServerDescriptor serverDescriptor,
            AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive, EasyAENotificationEventHandler callback, object state)
        {
            // The server descriptor is boxed before the subscription is created; callback and
            // state are passed on untouched.
            if (SupportsCom)
            {
                // Assure OLE boxing on serverDescriptor:ComDescriptor
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            // The int returned by the wrapped client is handed back to the caller unchanged.
            return base.SubscribeEvents(serverDescriptor, subscriptionParameters, refreshWhenActive, callback, state);
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private bool SupportsCom => _supportedTechnologies.HasFlag(OpcTechnologies.Com);

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        private readonly OpcTechnologies _supportedTechnologies;
    }
}
