/*
 * Calls OpcPSBoxing.AssureBoxing on the server descriptor, or on the technologies, of each browse,
 * query, condition and subscribe call before forwarding it to the base class. This happens only
 * when the inner client reported COM among its supported technologies at construction. Calls that
 * carry no server descriptor, such as changing, refreshing or unsubscribing by handle and pulling
 * notifications, are not overridden and pass straight through. Boxing always comes before the
 * inner call, so it runs even if that call then fails.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    /// <summary>
    /// Proxy-stub Boxing Easy OPC-A&amp;E Client.
    /// </summary>
    [DisplayName("Proxy-stub Boxing Easy OPC-A&E Client")]
    internal class PSBoxingEasyAEClient : ForwardingEasyAEClient
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PSBoxingEasyAEClient([NotNull] IEasyAEClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // The base constructor call runs first, so innerClient has been through
            // Check.PassThroughNonNull before its SupportedTechnologies is read; the value is kept
            // as a snapshot and is not read again.
            _supportedTechnologies = innerClient.SupportedTechnologies;
        }

        public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        public override void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime,
            long cookie, string acknowledgerId, string comment)
        {
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
        }

        public override ServerElementCollection BrowseServers([ValueDomain(typeof(LocationValueDomain))] string location, OpcTechnologies technologies)
        {
            // BrowseServers has no server descriptor, so the requested technologies are passed to
            // AssureBoxing instead.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(technologies);
            return base.BrowseServers(location, technologies);
        }

        public override AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public override AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }

        public override AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
        {
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        public override int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
        {
            // The descriptor comes from the subscription arguments, which are read here only when
            // COM is supported.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(arguments.ServerDescriptor);
            return base.SubscribeEvents(arguments);
        }

        private bool SupportsCom
        {
            // HasFlag is true whenever the Com bit is set, whatever other bits are present: Com
            // combined with another technology still boxes, while a value without Com skips every
            // AssureBoxing call.
            get { return _supportedTechnologies.HasFlag(OpcTechnologies.Com); }
        }
        private readonly OpcTechnologies _supportedTechnologies;
    }
}
