using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    /// <summary>
    /// Creates an object equivalent to the <see cref="EasyAEClient"/>, except that it wraps the inner client object
    /// with another one that is able to properly initialize COM security if the inner one doesn't support it.
    /// </summary>
    /// <include file='Ehs.xml' path='doc/class[@name="ForwardingEasyAEClient"]/*' />
    [DisplayName("COM Security Initializing OPC-A&E Client")]
    internal class ComSecurityInitializingEasyAEClient : ForwardingEasyAEClient
    {
        [NotNull]
        private readonly OpcComSecurityInitialization _comSecurityInitialization;
        /// <summary>
        /// Captured once at construction; a later change in the inner client's supported
        /// technologies is not seen by this wrapper.
        /// </summary>
        private readonly OpcTechnologies _supportedTechnologies;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComSecurityInitializingEasyAEClient"/> class.
        /// </summary>
        public ComSecurityInitializingEasyAEClient([NotNull] IEasyAEClient innerClient,
            [NotNull] ComManagement comManagement)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            _comSecurityInitialization = new OpcComSecurityInitialization(comManagement);
            // Read from the inner client directly because the constructor has already checked it
            // for null on the way to the base.
            _supportedTechnologies = innerClient.SupportedTechnologies;
        }

        /// <summary>
        /// Returns the condition state for the specified node and condition name.
        /// </summary>
        public override AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            if (this.SupportsCom)
            {
                // COM security must be set up before the inner client contacts the server; the
                // server descriptor lets the initialization pick the target.
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            }

            return base.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        /// <summary>
        /// Acknowledges the specified condition.
        /// </summary>
        public override void AcknowledgeCondition(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, System.DateTime activeTime, long cookie,
            string acknowledgerId, string comment)
        {
            if (this.SupportsCom)
            {
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            }

            base.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
        }

        /// <summary>
        /// Returns the collection of descriptors of all available OPC-AE servers at the given location.
        /// </summary>
        public override ServerElementCollection BrowseServers(
            [BriviNex.BaseLib.Annotations.ValueDomain(typeof(BriviNex.BaseLib.ValueDomains.LocationValueDomain))] string location,
            OpcTechnologies technologies)
        {
            if (this.SupportsCom)
            {
                // No server is known yet when browsing, so the requested technologies are passed
                // instead of a descriptor.
                this._comSecurityInitialization.AssureInitialization(this, technologies);
            }

            return base.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Queries the type of address space organization of the OPC server and (optionally) retrieves
        /// its node descriptors.
        /// </summary>
        public override BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElementCollection BrowseNodes(
            ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor,
            AEBrowseParameters browseParameters)
        {
            if (this.SupportsCom)
            {
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            }

            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Queries the server on maximal event categories (and optionally, conditions, subconditions and an arbitrary
        /// set of child attributes) that the server is able to provide event notifications for, together with
        /// the event attributes for these categories.
        /// </summary>
        public override BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AECategoryElementCollection QueryEventCategories(
            ServerDescriptor serverDescriptor, AEEventType eventTypes)
        {
            if (this.SupportsCom)
            {
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            }

            return base.QueryEventCategories(serverDescriptor, eventTypes);
        }

        /// <summary>
        /// Queries the conditions and subconditions of an event source node.
        /// </summary>
        public override BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AEConditionElementCollection QuerySourceConditions(
            ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
        {
            if (this.SupportsCom)
            {
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            }

            return base.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }

        /// <summary>
        /// Subscribes to events based on specified arguments. The server will call back every so often
        /// to report events using the <see cref="BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient.Notification"/> event.
        /// </summary>
        public override int SubscribeEvents(BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArguments arguments)
        {
            if (this.SupportsCom)
            {
                // The server comes from the subscription arguments; a null arguments object fails
                // here before reaching the inner client.
                this._comSecurityInitialization.AssureInitialization(this, arguments.ServerDescriptor);
            }

            return base.SubscribeEvents(arguments);
        }

        #region Private members

        /// <summary>
        /// True only when the inner client reported COM among its supported technologies; otherwise
        /// every operation skips the security step.
        /// </summary>
        private bool SupportsCom => this._supportedTechnologies.HasFlag(OpcTechnologies.Com);

        #endregion
    }
}
